using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// OnDoorUnlocked opens the room through the assigned LevelController.
/// </summary>
public class Level012Key : MonoBehaviour
{
	public LevelController controller;

	public void OnDoorUnlocked()
    {
		controller.OpenRoom();
    }
}
