/*
 * Lets the player focus light with the loupe item to ignite the TNT. A press shows the loupe view
 * at the pointer, but the loupe follows the drag only when the target item is selected. The
 * focused-light sprite brightens as the loupe nears the required point. At 70% brightness the fire
 * starts, input stops, and a three-second timer leads to the explosion. The explosion knocks the
 * house, swaps in the broken planks and opens the room. Releasing the pointer hides the loupe and
 * ends following.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level021Light : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public LevelController controller;
    public GameObject loupeView;
    public GameObject tntViewFire;
    public GameObject explosion;
    public GameObject tntView;
    public GameObject planks01;
    public GameObject planks02;
    public GameObject brokenPlanks01;
    public GameObject brokenPlanks02;
    public GameObject house;
    public SpriteRenderer focusedLight;
    public Transform requiredPoint;
    public Entity targetEntity;
    private GameManager gameManager;
    private Vector3 initialPosition;
    private Vector3 touchPosition;
    private Vector3 targetPosition;
    private AudioManager audioManager;
    private bool loupeSelected;
    private System.Action onFireComplete;
    private System.Action onExploded;
    public AudioClip explodeSound;
    public AudioClip fireSound;

    void Start()
    {
        targetPosition = new Vector3();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
        // Only the z of this captured position is used later, which keeps the loupe on its
        // original depth plane.
        initialPosition = loupeView.transform.position;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        loupeSelected = false;
        onFireComplete = OnFireComplete;
        onExploded = OnExploded;
    }

    private void OnFireComplete()
    {
        explosion.SetActive(true);
        explosion.GetComponent<Animator>().SetTrigger("Blowup");
        tntView.SetActive(false);
        // The explosion grows to triple scale in 0.2 s, shrinks to zero over the next 0.1 s and
        // fades from 0.3 s. The house knock starts when the growth ends.
        LeanTween.scale(explosion, new Vector3(3, 3, 1), 0.2f).setOnComplete(onExploded);
        LeanTween.scale(explosion, new Vector3(0, 0, 1), 0.1f).setDelay(0.2f);
        LeanTween.alpha(explosion, 0, 0.2f).setDelay(0.3f);
        audioManager.PlaySound(explodeSound);
    }

    private void OnExploded()
    {
        house.transform.localPosition = new Vector3(0.2f, 0, -0.05f);
        LeanTween.moveLocalX(house, 0, 1).setEase(LeanTweenType.easeOutElastic);
        planks01.SetActive(false);
        planks02.SetActive(false);
        brokenPlanks01.SetActive(true);
        brokenPlanks02.SetActive(true);
        controller.OpenRoom();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        // The loupe view appears on every press, but it moves with the drag only when the target
        // item is selected.
        if ((selectedCell != null) && selectedCell.GetEntity().Equals(targetEntity)) {
            loupeSelected = true;
        }
        loupeView.SetActive(true);
        targetPosition.Set(Camera.main.ScreenToWorldPoint(eventData.position).x, Camera.main.ScreenToWorldPoint(eventData.position).y, initialPosition.z);
        loupeView.transform.position = targetPosition;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (loupeSelected)
        {
            targetPosition.Set(Camera.main.ScreenToWorldPoint(eventData.position).x, Camera.main.ScreenToWorldPoint(eventData.position).y, initialPosition.z);
            loupeView.transform.position = targetPosition;
            if (Vector2.Distance(requiredPoint.position, loupeView.transform.position) < 0.3f)
            {
                // Alpha falls linearly with distance inside a 0.3 radius: distance 0 gives 1, 0.09
                // gives 0.7 and 0.3 gives 0.
                float alpha = 1 - (Vector2.Distance(requiredPoint.position, loupeView.transform.position) / 0.3f);
                focusedLight.color = new Color(1, 1, 1, alpha);
                // The fire threshold therefore means the loupe must be within 0.09 units of the
                // required point.
                if (alpha >= 0.7f)
                {
                    tntViewFire.SetActive(true);
                    gameObject.GetComponent<Collider2D>().enabled = false;
                    loupeSelected = false;
                    loupeView.SetActive(false);
                    // The loupe is already inactive, so this three-second alpha tween works as a
                    // delay before OnFireComplete.
                    LeanTween.alpha(loupeView, 1, 3).setOnComplete(onFireComplete);
                    audioManager.PlaySound(fireSound);
                }
            } else
            {
                focusedLight.color = new Color(1, 1, 1, 0);
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        loupeSelected = false;
        loupeView.SetActive(false);
    }
}
