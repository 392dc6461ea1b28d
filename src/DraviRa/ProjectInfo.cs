/*
 * Static storage for project settings: language and resolution lists, banner method and position
 * as strings, orientation, a load flag and a table of quality presets. TypeJson has two values,
 * ProjectInfo and BuildParams.
 */
using UnityEngine;

namespace DraviRa
{
    static class AMProjectInfoInside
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
        /// Starts false, so readers can tell whether the fields have been filled.
        /// </summary>
        public static bool _loaded = false;

        /// <summary>
        /// One quality preset: a ram value paired with a quality level and a master texture limit.
        /// </summary>
        public struct CustomQualitySetting
        {
            public int ram;
            public int qualityLevel;
            public int masterTextureLimit;

        }

        public static CustomQualitySetting[] customQualitySettings;
    }

    public enum TypeJson
    {
        ProjectInfo,
        BuildParams
    }
}
