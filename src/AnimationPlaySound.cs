/*
 * Gives three parameterless methods that each hand one assigned clip to the shared AudioManager,
 * so animation events or UI callbacks can play them.
 */
using UnityEngine;

public class AnimationPlaySound:MonoBehaviour
{
    public AudioClip sound00;
    public AudioClip sound01;
    public AudioClip sound02;
    
    public void PlaySound00()
    {
        AudioManager.Instance.PlaySound(sound00);
    }

    public void PlaySound01()
    {
        AudioManager.Instance.PlaySound(sound01);
    }

    public void PlaySound02()
    {
        AudioManager.Instance.PlaySound(sound02);
    }
}
