// A small working replacement of the SmartLocalization plug-in (not the real package): loads the
// game's language file (Resources/Languages/<code>.txt, one key=value a line) and tells the
// listeners when the language changes.
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    public class LanguageManager
    {
        static LanguageManager instance;
        readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance => instance ??= new LanguageManager();

        LanguageManager() { EngineHost.Cleared += () => instance = null; }

        public event ChangeLanguageEventHandler OnChangeLanguage;

        public string LoadedLanguage { get; private set; }

        public void ChangeLanguage(string languageCode)
        {
            var file = Resources.Load<TextAsset>("Languages/" + languageCode);
            if (file == null) return;
            texts.Clear();
            foreach (var line in file.text.Split('\n'))
            {
                int i = line.IndexOf('=');
                if (i > 0) texts[line.Substring(0, i).Trim()] = line.Substring(i + 1).TrimEnd('\r').Replace("\\n", "\n");
            }
            LoadedLanguage = languageCode;
            OnChangeLanguage?.Invoke(this);
        }

        public string GetTextValue(string key) => key != null && texts.TryGetValue(key, out var v) ? v : null;
    }
}
