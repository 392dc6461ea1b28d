using System;

namespace DraviRa
{
    /// <summary>
    /// The build settings file (BuildParams): the language codes this build ships. With more than
    /// one, the device language decides.
    /// </summary>
    [Serializable]
    public class AMBuildParams
    {
        public string[] language;
    }
}
