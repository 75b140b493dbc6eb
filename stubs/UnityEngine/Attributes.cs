// Stand-in for Unity's script attributes: AddComponentMenu, HideInInspector, SerializeField (the editor's hints; nothing reads them).
using System;

namespace UnityEngine
{
    /// <summary>Where the editor's component menu lists a script.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    /// <summary>Keeps a field out of the inspector.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>Serializes a private field.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
