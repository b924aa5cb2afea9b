/*
 * Applies the selected inventory item to a cut wire. The item is consumed at once, but the button
 * is only unlocked when the wire's 1 s fade-in completes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level053Cut : MonoBehaviour, IPointerClickHandler {

    public Entity requiredEntity;
    public LevelController levelController;
    private GameManager gameManager;
    public Level053Button button;
    public AudioClip electroSound;

    private void Start() {
        // Finds the GameManager object by name once, in Start, before any tap.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    public void OnPointerClick(PointerEventData eventData) {

        Cell cell = gameManager.GetInventoryController().FindSelectedCell();

        // Does nothing when no inventory cell is selected or it holds a different entity.
        if (cell != null && cell.GetEntity().Equals(requiredEntity)) {

            GetComponent<SpriteRenderer>().DOFade(1f, 1f).OnComplete(() => { button.unlocked = true; });

            cell.Clean();
            AudioManager.Instance.PlaySound(electroSound);

        }

    }

}
