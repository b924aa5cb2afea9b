/*
 * A clickable scene item that flies into the inventory's next free cell when pushed. Push claims
 * the cell, hides the item, reparents it and scales it to fit. It then spawns a PushEffect object
 * that LeanTween moves to the cell. On arrival, OnPushComplete shows the item again inside the
 * cell. Cell reads combineWith and combineResult to decide which items merge.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class Entity : MonoBehaviour, IPointerClickHandler
{
    // Set where declared, like the positions below, not in Start: an item that was never
    // active, such as a usage result, is pushed before its Start has run.
    private float flyingSpeed = 10f;
    public Sprite drawableOnPickup;
    public Entity combineWith;
    public Entity combineResult;
    private Cell freeCell;
    private GameObject pushEffect;
    private GameManager gameManager;

    /// <summary>
    /// This is the local spot inside the cell where the item appears on arrival. awayPosition is
    /// where it is parked while hidden during the flight.
    /// </summary>
    private Vector3 inventoryPosition = new Vector3(0f, 0f, -16f);
    private Vector3 defaultObjectScale;
    private Vector3 awayPosition = new Vector3(0f, 0f, -100f);

    private Action onPushCompleteAction;
    private Action onPushAction;
    private Action onSelect;
    private Action onDeselect;

    public HelpBehaviour help;
    public HelpBehaviour.Requirement onPickupRequirement;
    public HelpBehaviour.Requirement onSelectRequirement;
    public HelpBehaviour.Requirement onDeselectRequirement;

    private AudioManager audioManager;

    private AudioClip onPickSound;

    private void Start()
    {
        onPickSound = (AudioClip) Resources.Load("Sounds/PickItem", typeof(AudioClip));
        audioManager = FindObjectOfType<AudioManager>();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        onPushCompleteAction = OnPushComplete;
    }

    /// <summary>
    /// This acts only after a push has spawned an effect. Turning off the loop lets the particles
    /// end after their current cycle.
    /// </summary>
    private void OnPushComplete()
    {
        if (pushEffect != null)
        {
            gameObject.SetActive(true);
            gameObject.transform.localPosition = inventoryPosition;
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
            pushEffect.GetComponent<ParticleSystem>().loop = false;
        }
    }

    public virtual void Use()
    {
    }

    public void SetOnPushAction(Action action)
    {
        onPushAction = action;
    }

    public virtual Entity GetCombineWith()
    {
        return combineWith;
    }

    /// <summary>
    /// The base version calls Equals on combineWith, so callers must first check that
    /// GetCombineWith is not null.
    /// </summary>
    public virtual bool EqualsCombineWith(Entity entity)
    {
        return GetCombineWith().Equals(entity);
    }

    public Entity GetCombineResult()
    {
        return combineResult;
    }

    // Called via custom animation event during push action animation
    public void PushAnimationEvent()
    {
        Push(1f);
    }

    public void Push()
    {
        Push(1f);
    }

    public void OnDeselect()
    {
        if (onDeselect != null)
            onDeselect();
    }

    public void OnSelect()
    {
        if (onSelect != null)
            onSelect();
    }

    /// <summary>
    /// duration multiplies the flight time distance / flyingSpeed. A distance of 5 with duration 1
    /// takes 0.5 s, and duration 0 arrives at once. The pick sound plays even when the inventory is
    /// full. It is skipped while audioManager is still null before Start.
    /// </summary>
    public void Push(float duration)
    {
        if (audioManager != null)
        {
            audioManager.PlaySound(onPickSound);
        }

        // With no free cell, the item stays in the scene unchanged.
        freeCell = GameManager.Instance.GetInventoryController().GetFreeCell();
        if (freeCell != null)
        {
            // The Animator is stopped so it can't overwrite the pickup sprite or the new scale.
            if (gameObject.GetComponent<Animator>() != null)
            {
                gameObject.GetComponent<Animator>().enabled = false;
            }

            if (drawableOnPickup != null)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = drawableOnPickup;
            }

            // The cell is claimed at once, before the flight ends.
            freeCell.SetEntity(this);
            pushEffect = (GameObject) Instantiate(Resources.Load("PushEffect"));
            pushEffect.transform.position = gameObject.transform.position;

            // The sprite's bounds are scaled by 100 and checked against a slot limit of 100 wide
            // and 109 tall. Bounds are read before the scale changes.
            float width = gameObject.GetComponent<SpriteRenderer>().bounds.size.x * 100;
            float height = gameObject.GetComponent<SpriteRenderer>().bounds.size.y * 100;

            float newScale = 1f;
            // For a width of 200 and a height of 109, the ratios are 2 and 1, so newScale is 0.5.
            if (width > 100 || height > 109)
            {
                // The side that overflows its slot size the most sets the scale.
                if (width / 100 > height / 109)
                {
                    newScale = 1 / (width / 100);
                }
                else
                {
                    newScale = 1 / (height / 109);
                }
            }

            // The item stays inactive until OnPushComplete turns it back on.
            gameObject.SetActive(false);
            gameObject.transform.localScale = new Vector3(newScale, newScale, 1);
            gameObject.transform.parent = freeCell.gameObject.transform;
            gameObject.transform.localPosition = awayPosition;

            // The collider is shrunk and disabled so that, once shown in the cell, the item no
            // longer takes clicks that would call Push again.
            Collider2D collider = gameObject.GetComponent<Collider2D>();
            if (collider != null)
            {
                if (collider is BoxCollider2D)
                {
                    (collider as BoxCollider2D).size = Vector2.zero;
                }
                else if (collider is CircleCollider2D)
                {
                    (collider as CircleCollider2D).radius = 0f;
                }

                collider.enabled = false;
            }

            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1;
            gameObject.GetComponent<SpriteRenderer>().enabled = false;

            float distance = Vector2.Distance(pushEffect.transform.position, freeCell.transform.position);
            // The flight time grows with distance, so every item moves at the same speed.
            LeanTween.move(pushEffect, freeCell.transform.position, duration * (distance / flyingSpeed))
                .setOnComplete(OnPushComplete);

            // onPushAction runs as soon as the flight starts, not when it ends.
            if (onPushAction != null)
                onPushAction();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Push();
    }
}
