/*
 * A component with no members; attaching it adds only its type.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelButtonsContainer : MonoBehaviour
{
}
