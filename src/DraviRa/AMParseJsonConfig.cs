using UnityEngine;

namespace DraviRa
{
    /// <summary>
    /// Reads the settings files bundled as Resources text, each named by TypeJson. A getter returns
    /// null when its file is missing.
    /// </summary>
    public static class AMParseJsonConfig
    {
        public static AMProjectInfo GetAMProjectInfo()
        {
            TextAsset asset = Resources.Load<TextAsset>(TypeJson.ProjectInfo.ToString());
            if (asset == null)
                return null;
            return JsonUtility.FromJson<AMProjectInfo>(asset.text);
        }

        public static AMBuildParams GetAMBuildParams()
        {
            TextAsset asset = Resources.Load<TextAsset>(TypeJson.BuildParams.ToString());
            if (asset == null)
                return null;
            return JsonUtility.FromJson<AMBuildParams>(asset.text);
        }
    }
}
