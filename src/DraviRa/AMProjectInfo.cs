using System;

namespace DraviRa
{
    /// <summary>
    /// The project settings file (ProjectInfo): the language codes the project has texts for.
    /// </summary>
    [Serializable]
    public class AMProjectInfo
    {
        public string[] availableLanguages;
    }
}
