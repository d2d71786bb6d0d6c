using System.Collections.Generic;

namespace Animals
{
    /// <summary>
    /// The texts of the current language, by key, from the entries the scene sets.
    /// </summary>
    public class LocalizationController : Controller
    {
        public List<Translation> translations = new List<Translation>();

        public Dictionary<string, string> currentTranslation = new Dictionary<string, string>();

        public override void Init()
        {
            base.Init();
            foreach (Translation translation in translations)
            {
                currentTranslation[translation.key] = translation.text;
            }
        }
    }

    [System.Serializable]
    public class Translation
    {
        public string key;
        public string text;
    }
}
