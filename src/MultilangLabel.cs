/*
 * Fills a UI Text with the translation for translationKey and registers itself with GameManager on
 * start. OnLanguageChanged rereads the translation and writes it to the Text component on the same
 * object.
 */
using UnityEngine;
using SmartLocalization;

public class MultilangLabel : MonoBehaviour
{
    public string translationKey;
    private LanguageManager languageManager;

    void Start()
    {
        languageManager = LanguageManager.Instance;
        GameManager.Instance.RegisterMultilanguageLabel(this);
        OnLanguageChanged();
    }

    public void OnLanguageChanged() { gameObject.GetComponent<UnityEngine.UI.Text>().text = languageManager.GetTextValue(translationKey); }
}
