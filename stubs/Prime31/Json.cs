// Stand-in for Prime31's Json, JsonObject, JsonArray and HTTPVerb (plain: the shapes the graph answers use).
using System.Collections.Generic;

namespace Prime31
{
    /// <summary>
    /// Json settings; the stand-in parses no text, so the flag changes nothing.
    /// </summary>
    public static class Json
    {
        public static bool useSimpleJson;
    }

    /// <summary>
    /// A JSON object of a graph answer.
    /// </summary>
    public class JsonObject : Dictionary<string, object>
    {
    }

    /// <summary>
    /// A JSON array of a graph answer.
    /// </summary>
    public class JsonArray : List<object>
    {
    }

    public enum HTTPVerb { GET }
}
