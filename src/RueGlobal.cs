/*
 * Keeps one persistent set of named global bools, ints, floats and strings behind static getters
 * and setters keyed by tag enums. Awake keeps the first instance, marks its GameObject to survive
 * scene loads, and destroys the whole GameObject of any later copy. Each tag selects a list slot
 * by subtracting one from its enum value, so NONE is skipped with a default result and list order
 * has to follow tag order. Static calls made before any Awake has run find UniqueInstance still
 * null.
 */
using System.Collections.Generic;
using UnityEngine;
[AddComponentMenu("RueFrameWork/RueGlobal")]
public class RueGlobal : MonoBehaviour
{
    /// <summary>
    /// The Show flags and NameSearch are only stored here. Nothing in this class reads them.
    /// </summary>
    public bool ShowStrings, ShowIntegers, ShowFloats, ShowBooleans;
	/// <summary>
	/// Capacity 4 only presizes the list, which still starts with zero entries. HideInInspector
	/// hides these public lists from the default Inspector, but Unity still serializes them.
	/// </summary>
	[HideInInspector]public List<GlobalString> Strings = new List<GlobalString>(4);
    [HideInInspector]public List<GlobalInt> Integers = new List<GlobalInt>(4);
    [HideInInspector]public List<GlobalFloat> Floats = new List<GlobalFloat>(4);
    [HideInInspector]public List<GlobalBool> Booleans = new List<GlobalBool>(4);
    public string NameSearch = string.Empty;

    public static RueGlobal UniqueInstance;
    void Awake()
    {
        // Unity's bool check on an Object is false for both null and destroyed objects. If the
        // earlier instance was destroyed, a new one takes over here.
        if (UniqueInstance) { Destroy(gameObject); return; }
        DontDestroyOnLoad(gameObject);
        UniqueInstance = this;
    }
	
    public static bool GetValue(GlobalBoolTag Tag)
    {
        if (Tag == GlobalBoolTag.NONE) { return false; }
        // Example: a tag whose enum value is 3 reads Booleans[2]. A tag value greater than Count
        // throws ArgumentOutOfRangeException.
        return UniqueInstance.Booleans[(int)Tag - 1].Value;
    }

    public static void SetValue(GlobalBoolTag Tag, bool Value)
    {
        if (Tag == GlobalBoolTag.NONE) { return; }
        UniqueInstance.Booleans[(int)Tag - 1].Value = Value;
    }

    public static int GetValue(GlobalIntTag Tag)
    {
        if (Tag == GlobalIntTag.NONE) { return 0; }
        return UniqueInstance.Integers[(int)Tag - 1].Value;
    }

    public static void SetValue(GlobalIntTag Tag, int Value)
    {
        if (Tag == GlobalIntTag.NONE) { return; }
        UniqueInstance.Integers[(int)Tag - 1].Value = Value;
    }

    public static float GetValue(GlobalFloatTag Tag)
    {
        if (Tag == GlobalFloatTag.NONE) { return 0f; }
        return UniqueInstance.Floats[(int)Tag - 1].Value;
    }

    public static void SetValue(GlobalFloatTag Tag, float Value)
    {
        if (Tag == GlobalFloatTag.NONE) { return; }
        UniqueInstance.Floats[(int)Tag - 1].Value = Value;
    }

    public static string GetValue(GlobalStringTag Tag)
    {
        if (Tag == GlobalStringTag.NONE) { return string.Empty; }
        return UniqueInstance.Strings[(int)Tag - 1].Value;
    }

    public static void SetValue(GlobalStringTag Tag, string Value)
    {
        if (Tag == GlobalStringTag.NONE) { return; }
        UniqueInstance.Strings[(int)Tag - 1].Value = Value;
    }
}

/// <summary>
/// These four serializable name/value classes are what Unity stores inside RueGlobal's lists.
/// </summary>
[System.Serializable]
public class GlobalBool
{
    public bool Value = false;
    public string Name = "newBool";
}
[System.Serializable]
public class GlobalInt
{
    public int Value = 0;
    public string Name = "newInt";
}
[System.Serializable]
public class GlobalFloat
{
    public float Value = 0f;
    public string Name = "newFloat";
}
[System.Serializable]
public class GlobalString
{
    public string Name = "newString";
    public string Value = string.Empty;
}
