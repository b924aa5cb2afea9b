/*
 * Passes Lock and Unlock straight through to the assigned level controller.
 */
using UnityEngine;

public class IndustrialController : MonoBehaviour
{
    public LevelController controller;

	public void Lock()
	{
        this.controller.Lock();
	}

	public void Unlock()
    {
        this.controller.Unlock();
	}
}
