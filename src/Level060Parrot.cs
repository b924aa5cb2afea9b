/*
 * A singing parrot. Sign plays its audio source when sound is enabled and shows the singing visual
 * for 0.5 s. A tap sings and sends this parrot's symbol to the controller, unless the controller
 * is locked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level060Parrot : MonoBehaviour, IPointerClickHandler
{
    public GameObject stateNormal;
    public GameObject stateSign;
    public AudioSource source;
    public Level060Controller controller;
    public string symbol;

    public void OnPointerClick(PointerEventData eventData)
    {
        // The melody coroutine sets this same flag, so taps are not processed during playback.
        if (!controller.locked)
        {
            Sign();
            controller.EnterPasswordSymbol(symbol);
        }
    }

    public void Sign()
    {
        StartCoroutine(SignEnumerator());
    }

    private IEnumerator SignEnumerator()
    {
        // Audio follows the global sound setting, but the visual swap always happens.
        if (AudioManager.Instance.GetSoundEnabled())
        {
            source.Play();
        }
        stateNormal.SetActive(false);
        stateSign.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        stateNormal.SetActive(true);
        stateSign.SetActive(false);            
    }
}
