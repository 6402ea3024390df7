using System;
using SimpleJson;

/// <summary>
/// Typed reads of a JsonObject's values, as ConfigLoad uses them.
/// </summary>
public static class JsonObjectExtensions
{
    public static int GetInt(this JsonObject Obj, string Key)
    {
        return Convert.ToInt32(Obj[Key]);
    }

    public static float GetFloat(this JsonObject Obj, string Key)
    {
        return Convert.ToSingle(Obj[Key]);
    }

    public static string GetString(this JsonObject Obj, string Key)
    {
        return Convert.ToString(Obj[Key]);
    }

    public static JsonObject GetJsonObject(this JsonObject Obj, string Key)
    {
        return Obj[Key] as JsonObject;
    }
}
