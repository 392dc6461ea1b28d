/*
 * Static stores for build parameters and project information, each with a _loaded flag. There is
 * also a global TypeJson enum with two values, separate from DraviRa.TypeJson.
 */
using UnityEngine;

public static class MBuildParams
{
    public static string bundle;
    public static string innerID;
    public static string platform;
    public static string[] language;
    public static string payment;
    public static bool unlock;
    public static bool hasBanner;
    /// <summary>
    /// Defaults to false until some code sets it, so readers can check it before trusting the other
    /// fields.
    /// </summary>
    public static bool _loaded;
}

/// <summary>
/// Same fields as DraviRa.AMProjectInfoInside minus quality settings, but a separate static store.
/// </summary>
public static class MProjectInfo
{
    public static string[] availableLanguages;
    public static string[] resolutions;
    public static string bannerMethod;
    public struct banPos
    {
        public string x;
        public string y;
    }
    public static banPos bannerPosition;
    public static string orientation;
    /// <summary>
    /// Same role as MBuildParams._loaded, but for the project information fields.
    /// </summary>
    public static bool _loaded;
}

public enum TypeJson
{
    ProjectInfo,
    BuildParams
}
