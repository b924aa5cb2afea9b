/*
 * A tap locks the level controller and slides objectToMove over one second. It goes to local y 6
 * when underwater is set, or back to the origin otherwise. After arrival it raises onGoDown or
 * onGoUp and then unlocks.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class SubmarineHole : MonoBehaviour, IPointerClickHandler
{
    public bool underwater;
    public LevelController controller;
    public GameObject objectToMove;

    public Action onGoDown;
    public Action onGoUp;

    private Vector3 insidePosition;
    private Vector3 outsidePosition;
    private Action onMoveComplete;

    void Start()
    {
        insidePosition = new Vector3(0, 0, 0);
        outsidePosition = new Vector3(0, 6f, 0);
    }

    private void Unlock()
    {
        this.controller.Unlock();
    }

    private void GoUnderwater() 
    {
        LeanTween.moveLocal(this.objectToMove, outsidePosition, 1.0f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(
            ()=> 
            {
                if (this.onGoDown != null) this.onGoDown();
                this.Unlock();
            }
        );        
    }

    private void GoInside()
    {
		LeanTween.moveLocal(this.objectToMove, insidePosition, 1.0f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(
            () => 
            {
                if (this.onGoUp != null) this.onGoUp();
                this.Unlock();
            }
        );  
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Locking before the tween keeps the controller locked until the move's completion
        // callback unlocks it. The underwater flag itself is never changed here.
        this.controller.Lock();
		if (this.underwater)
		{
			GoUnderwater();
		}
		else
		{
			GoInside();
		}
    }
}
