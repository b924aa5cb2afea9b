/*
 * Runs a repeat-the-melody puzzle. PlayMelody makes the parrots sing a fixed sequence while locked
 * blocks input. Each parrot tap appends that parrot's symbol through EnterPasswordSymbol, and the
 * room opens when the typed string equals validPassword.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Level060Controller : MonoBehaviour
{
    public Level060Parrot parrot00;
    public Level060Parrot parrot01;
    public Level060Parrot parrot02;
    public Level060Parrot parrot03;
    public SpriteRenderer playButton;
    public bool locked;
    public LevelController controller;
    public string currentPassword = string.Empty;
    public string validPassword = "0123120231";

    void Start()
    {
        // Pulses the play button forever: a 2 s fade out, then a 2 s fade in, looped with -1.
        Sequence seq = DOTween.Sequence();
        seq.Append(playButton.DOFade(0f, 2f));
        seq.Append(playButton.DOFade(1f, 2f));
        seq.SetLoops(-1);
    }

    public void EnterPasswordSymbol(string symbol)
    {
        currentPassword += symbol;
        if (currentPassword.Equals(validPassword))
        {
            controller.OpenRoom();
        }
        else if (currentPassword.Length >= validPassword.Length || !validPassword.Substring(0, currentPassword.Length).Equals(currentPassword))
        {
            // Cleared as soon as the input reaches full length or stops being a prefix of
            // validPassword, and the wrong symbol is dropped with it. Example: taps giving "013"
            // are not a prefix of "0123120231", so the entry becomes empty and the next tap starts
            // over.
            currentPassword = string.Empty;
        }
    }

    public void PlayMelody()
    {
        if (!locked)
        {
            // StartCoroutine runs MelodyEnumerator up to its first wait at once, so locked is
            // already true when this returns.
            StartCoroutine(MelodyEnumerator());
            // Listening to the melody discards any partial entry.
            currentPassword = string.Empty;
        }
    }

    private IEnumerator MelodyEnumerator()
    {
        // Parrot taps check this flag, so input is ignored for the whole 6.5 s sequence (1 + 0.9 +
        // 0.8 + 0.7 + 0.6 + 5 × 0.5).
        locked = true;
        parrot00.Sign();
        yield return new WaitForSeconds(1f);
        parrot01.Sign();
        yield return new WaitForSeconds(0.9f);
        parrot02.Sign();
        yield return new WaitForSeconds(0.8f);
        parrot03.Sign();
        yield return new WaitForSeconds(0.7f);
        parrot01.Sign();
        yield return new WaitForSeconds(0.6f);
        parrot02.Sign();
        yield return new WaitForSeconds(0.5f);
        parrot00.Sign();
        yield return new WaitForSeconds(0.5f);
        parrot02.Sign();
        yield return new WaitForSeconds(0.5f);
        parrot03.Sign();
        yield return new WaitForSeconds(0.5f);
        parrot01.Sign();
        yield return new WaitForSeconds(0.5f);
        locked = false;
    }
}
