/*
 * A counter showing how many more times its links must be drawn. It starts at defaultValue, and
 * each drawn link that matches one of its entries lowers it by one and plays the cube sound. The
 * text shows the number while it is positive, OK at zero and X below zero. It counts as valid only
 * at exactly zero, so drawing a link too often fails.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level114Cube : MonoBehaviour
{
    [SerializeField]
    private Level114Controller _controller;

    public List<Link> links;

    public int defaultValue;

    private TextMesh _textMeshComponent;

    private int _value;

    private void Awake()
    {
        _textMeshComponent = GetComponent<TextMesh>();
        // Reset here sets the starting value and the text before the first frame.
        Reset();
    }

    public void DecreaseValue()
    {
        _value--;
        OnValueChanged();
        AudioManager.Instance.PlaySound(_controller.CubeSound);
    }

    public bool Valid()
    {
        return _value == 0;
    }

    public void Reset()
    {
        _value = defaultValue;
        OnValueChanged();
    }

    public void OnLinkActivated(Level114Node nodeLeft, Level114Node nodeRight)
    {
        foreach (var link in links)
        {
            // The match ignores direction. A link listed twice counts twice per stroke: with
            // defaultValue 2, two matches show OK and a third shows X.
            if (link.nodeLeft.Equals(nodeLeft) && link.nodeRight.Equals(nodeRight) ||
                link.nodeLeft.Equals(nodeRight) && link.nodeRight.Equals(nodeLeft))
            {
                DecreaseValue();
            }
        }
    }

    private void OnValueChanged()
    {
        if (_value > 0)
        {
            _textMeshComponent.text = string.Format("{0}", _value);
        }
        else if (_value < 0)
        {
            _textMeshComponent.text = "X";
        }
        else
        {
            _textMeshComponent.text = "OK";
        }
    }

    
    [System.Serializable]
    public class Link
    {
        public Level114Node nodeLeft;
        public Level114Node nodeRight;
    }
}
