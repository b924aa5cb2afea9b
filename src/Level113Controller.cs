/*
 * Steps through a list of presets one at a time: when a preset reports itself solved, its lamp
 * lights, the next preset is shown and checked, and after the last one the panel slides away and
 * opens the room.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Level113Controller : MonoBehaviour
{
    [SerializeField] AudioClip _successSound;

    [SerializeField] AudioClip _toggleSound;

    [SerializeField] AudioClip _rotateSound;

    int _currentPresetIndex;

    public List<Level113Preset> presets;
    public List<GameObject> lamps;

    public LevelController level;

    public AudioClip RotateSound
    {
        get
        {
            return _rotateSound;
        }
    }

    void Start()
    {
        // Checks the first preset at once, so a preset that starts solved advances without any
        // tap.
        presets[_currentPresetIndex].Check();
    }

    public void OnPresetActivated(float delay)
    {
        StartCoroutine(SwitchCoroutine(delay));
    }

    IEnumerator SwitchCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);

        // lamps is indexed like presets, so it needs at least as many entries.
        lamps[_currentPresetIndex].SetActive(true);

        AudioManager.Instance.PlaySound(_successSound);
        yield return new WaitForSeconds(0.5f);

        presets[_currentPresetIndex].gameObject.SetActive(false);
        _currentPresetIndex++;
        if (_currentPresetIndex < presets.Count)
        {
            presets[_currentPresetIndex].gameObject.SetActive(true);
            presets[_currentPresetIndex].Check();
        }
        else
        {
            // Steps back so the index stays within presets, and the last preset is shown again
            // while the panel leaves.
            _currentPresetIndex--;
            presets[_currentPresetIndex].gameObject.SetActive(true);
            transform.DOLocalMoveX(10, 1).SetEase(Ease.InBack).SetDelay(0.2f).OnComplete(() =>
            {
                gameObject.SetActive(false);
                level.OpenRoom();
            }).OnStart(() =>
            {
                AudioManager.Instance.PlaySound(_toggleSound);
            });
        }
    }
}
