using UnityEngine;
using UnityEngine.EventSystems;

public class Level049Box : MonoBehaviour, IPointerClickHandler {

    public Sprite boxOpened;
    public Level049Cog[] cogs;
    public AudioClip openSound;

    private bool opened;
    private int cogsCount;

    public bool IsOpened() {

        return opened;

    }

    /// <summary>
    /// Shows the next hidden cog of the box, so each floor cog that flies in can be taken out.
    /// </summary>
    public void AddCog() {

        cogs[cogsCount].gameObject.SetActive(true);
        cogsCount++;

    }

    public void OnPointerClick(PointerEventData eventData) {

        // The box opens once; the floor cogs react to taps only after that.
        if (!opened) {

            opened = true;
            GetComponent<SpriteRenderer>().sprite = boxOpened;
            AudioManager.Instance.PlaySound(openSound);

        }

    }

}
