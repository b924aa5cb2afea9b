/*
 * Runs the explosion sequence when the detonator is clicked after the lock reports both detonator
 * and TNT placed. The click pushes the handle down over one second. Near the one-second mark the
 * Blowup animation fires, the wire, TNT and lock sprites cross-fade, and the house is knocked 0.2
 * units right and springs back. When the new wire has faded in, the old pieces are deactivated and
 * the room opens.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level018Detonator : MonoBehaviour, IPointerClickHandler
{
    public Level018Lock doorLock;
    public GameObject handler;
    public GameObject wireBefore;
    public GameObject wireAfter;
    public GameObject tnt01;
    public GameObject tnt02;
    public GameObject lockBefore;
    public GameObject lockAfter;
    public GameObject explosion;
    public GameObject house;
    public LevelController controller;
    private GameManager gameManager;
    private System.Action onExplode;
    private System.Action onBeforeExplode;
    public AudioClip explodeSound;
    public AudioClip activateSound;
    private AudioManager audioManager;

    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
        onExplode = OnExplode;
        onBeforeExplode = OnBeforeExplode;
    }

    private void OnBeforeExplode()
    {
        house.transform.localPosition = new Vector3(0.2f, 0, 0);
        LeanTween.moveLocalX(house, 0, 1).setEase(LeanTweenType.easeOutElastic);
    }

    private void OnExplode()
    {
        wireBefore.SetActive(false);
        tnt01.SetActive(false);
        tnt02.SetActive(false);
        lockBefore.SetActive(false);
        controller.OpenRoom();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (doorLock.isReadyToExplode())
        {
            // With the collider off, further clicks cannot restart the sequence.
            gameObject.GetComponent<Collider2D>().enabled = false;
            LeanTween.moveLocalY(handler, 0.567f, 1).setEase(LeanTweenType.easeInOutExpo).setOnComplete(onBeforeExplode);
            wireAfter.SetActive(true);
            LeanTween.alpha(wireAfter, 1, 0.2f).setDelay(1).setOnComplete(onExplode);
            LeanTween.alpha(wireBefore, 0, 0.2f).setDelay(1);
            LeanTween.alpha(tnt01, 0, 0.2f).setDelay(1);
            LeanTween.alpha(tnt02, 0, 0.2f).setDelay(1);
            lockAfter.SetActive(true);
            LeanTween.alpha(lockAfter, 1, 0.2f).setDelay(1);
            LeanTween.alpha(lockBefore, 0, 0.2f).setDelay(1);
            // A zero-length alpha tween with a 0.9 s delay acts as a timer, so Blowup fires just
            // before the 1 s cross-fades begin.
            LeanTween.alpha(explosion, 0, 0).setDelay(0.9f).setOnComplete(() => 
            {
                explosion.GetComponent<Animator>().SetTrigger("Blowup");
            });

            audioManager.PlaySound(explodeSound, 1f);
            audioManager.PlaySound(activateSound);
        }
    }
}
