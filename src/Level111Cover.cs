/*
 * Shows one of a configurable set of cover states chosen by name, each with a sprite and an
 * optional fire object, and starts in the Empty state.
 */
using UnityEngine;

public class Level111Cover : MonoBehaviour
{
    [System.Serializable]
    public class State
    {
        public enum Name
        {
            Left,
            Right,
            Empty,
        }

        public Name name;
        public Sprite sprite;
        public GameObject fire;
    }

    /// <summary>
    /// Current state; null until Start has applied one.
    /// </summary>
    State _state;
    public State[] states;
    public SpriteRenderer spriteRendererComponent;

    #region Life cycle

    void Start()
    {
        SwitchState(State.Name.Empty);
    }

    #endregion

    /// <summary>
    /// Names with no matching entry in states are ignored, leaving the current state and its fire
    /// untouched; otherwise the old fire is turned off before the new sprite and fire are applied.
    /// </summary>
    public void SwitchState(State.Name name)
    {
        var state = GetStateByName(name);
        if (state != null)
        {
            DeactivateCurrentState();
            ApplyState(state);
        }
    }

    /// <summary>
    /// Linear search that returns the first entry with the name, so later entries with the same
    /// name are never used.
    /// </summary>
    State GetStateByName(State.Name name)
    {
        foreach (var state in states)
        {
            if (state.name == name)
            {
                return state;
            }
        }
        return null;
    }

    void DeactivateCurrentState()
    {
        if (_state != null && _state.fire != null)
        {
            _state.fire.SetActive(false);
        }
    }

    void ApplyState(State state)
    {
        _state = state;
        spriteRendererComponent.sprite = _state.sprite;
        if (_state.fire != null)
        {
            _state.fire.SetActive(true);
        }
    }

    public State GetState()
    {
        return _state;
    }
}
