/*
 * A lever holder takes a lever item and, after the lever is placed, switches once to open the
 * doors. The first tap with the required item starts PlaceLever and uses up the item. leverPlaced
 * is set only when PlaceLever() is called. A later tap then activates the lever.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class Level007LeverHolder : MonoBehaviour, IPointerClickHandler
{
	public Entity requiredEntity;
	public GameObject lever;
	public RoomController roomController;
	
	private GameManager gameManager;
	private bool leverPlaced;

	private AudioManager audioManager;
	public AudioClip switchSound;

	// Use this for initialization
	void Start()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
		leverPlaced = false;
	}

	public void PlaceLever()
	{
		leverPlaced = true;
	}

	public void OpenDoors()
	{
		roomController.GetComponent<Animator>().SetTrigger("OpenDoors");
	}

	public void OnPointerClick(PointerEventData eventData) {
		Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
		// This check runs before the leverPlaced check. The same tap can still activate only if
		// PlaceLever() has already set the flag.
		if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity))
		{
			GetComponent<Animator>().SetTrigger("PlaceLever");
			selectedCell.Clean();
		}
		if (leverPlaced)
		{
			// Turning off the collider stops any further taps, so Activate and the switch sound
			// happen once.
			GetComponent<Collider2D>().enabled = false;
			GetComponent<Animator>().SetTrigger("Activate");
			audioManager.PlaySound(switchSound);
		}
	}
}
