/*
 * Shows one achievement's progress from PlayerPrefs. Sync reads a stored parts count and four
 * per-part picked flags, using keys built from achievementName. It then picks a material for each
 * of the four icons and writes a localized name, location and status text. MainMenuController
 * calls Sync on every instance when the achievements panel opens.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class AchievementController : MonoBehaviour
{
    public string achievementName;
    public Image achIcon00;
    public Image achIcon01;
    public Image achIcon02;
    public Image achIcon03;
    public Text achDescription;
    public Material maskMaterial;
    public Material defaultMaterial;

    public void Sync() 
    {
        // A missing count key reads as 0, so a fresh achievement takes the else branch. The count
        // and the four picked flags are separate keys and are not cross-checked here.
        if (PlayerPrefs.GetInt("Achievements." + achievementName + ".PartsCollected") >= 4)
        {
            achIcon00.material = defaultMaterial;
            achIcon01.material = defaultMaterial;
            achIcon02.material = defaultMaterial;
            achIcon03.material = defaultMaterial;
            achDescription.text = LanguageManager.Instance.GetTextValue("Artefact") + ": " + LanguageManager.Instance.GetTextValue("Achievements." + achievementName + ".Name") + "\n";
            achDescription.text += LanguageManager.Instance.GetTextValue("Location") + ": " + LanguageManager.Instance.GetTextValue("Achievements." + achievementName + ".Location") + "\n";
            achDescription.text += LanguageManager.Instance.GetTextValue("Achievement.Collected");
        }
        else 
        {
            // Every icon is masked first, then each part whose picked flag is above zero is
            // revealed; for example, flags set for 00 and 03 leave icons 01 and 02 masked.
            achIcon00.material = maskMaterial;
            achIcon01.material = maskMaterial;
            achIcon02.material = maskMaterial;
            achIcon03.material = maskMaterial;
            if (PlayerPrefs.GetInt("Achievements." + achievementName + ".00.Picked", 0) > 0) achIcon00.material = defaultMaterial;
			if (PlayerPrefs.GetInt("Achievements." + achievementName + ".01.Picked", 0) > 0) achIcon01.material = defaultMaterial;
			if (PlayerPrefs.GetInt("Achievements." + achievementName + ".02.Picked", 0) > 0) achIcon02.material = defaultMaterial;
			if (PlayerPrefs.GetInt("Achievements." + achievementName + ".03.Picked", 0) > 0) achIcon03.material = defaultMaterial;
			achDescription.text = LanguageManager.Instance.GetTextValue("Artefact") + ": " + LanguageManager.Instance.GetTextValue("Achievements." + achievementName + ".Name") + "\n";
			achDescription.text += LanguageManager.Instance.GetTextValue("Location") + ": " + LanguageManager.Instance.GetTextValue("Achievements." + achievementName + ".Location") + "\n";
            // The status line shows the stored count against a fixed total of four, so a count of
            // 2 reads as part 2 of 4 in the current language.
            achDescription.text += LanguageManager.Instance.GetTextValue("Notification.Part") + ": " + PlayerPrefs.GetInt("Achievements." + achievementName + ".PartsCollected") + " " + LanguageManager.Instance.GetTextValue("Notification.Of") + " 4";
        }
    }
}
