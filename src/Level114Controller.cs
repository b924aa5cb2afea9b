/*
 * Runs a line-drawing puzzle. A press near an Initial node makes it current and gives it a line.
 * Dragging stretches the current node's line, and each node the line reaches becomes current and
 * starts a new line. Each link drawn is passed to every cube, which counts down. Releasing before
 * the puzzle is solved resets every node and cube and returns all lines to the pool. Check marks
 * the puzzle solved when all cubes are valid and slides the panel away before opening the room.
 * Lines come from a pool built in Awake; DequeueLine moves them from the cache queue to the used
 * queue.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level114Controller : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    [SerializeField]
    private AudioClip _successSound;

    [SerializeField]
    private AudioClip _errorSound;

    [SerializeField]
    private AudioClip _cubeSound;

    [SerializeField]
    private AudioClip _tapSound;

    [SerializeField]
    private AudioClip _toggleSound;

    public Level114Line linePrefab;
    public Transform linesCacheGroup;
    public List<Level114Cube> cubes;
    public Collider2D buttonCollider;
    public GameObject activeCircle;

    public List<Level114Node> _nodesList;

    public LevelController controller;

    private Queue<Level114Line> _linesCache;
    private Queue<Level114Line> _usedLinesQueue;
    private Level114Node _currentNode;
    private bool _completed;

    public AudioClip CubeSound => _cubeSound;

    private void Awake()
    {
        // The pool holds 64 lines and never grows, so one attempt can use at most 64 lines before
        // Queue.Dequeue throws on the empty cache.
        const int startSize = 64;
        _usedLinesQueue = new Queue<Level114Line>();
        _linesCache = new Queue<Level114Line>();
        for (var i = 0; i < startSize; i++)
        {
            var line = Instantiate(linePrefab);
            line.gameObject.SetActive(false);
            EnqueueLine(line);
        }
    }

    public void Check()
    {
        foreach (var cube in cubes)
        {
            if (!cube.Valid())
            {
                return;
            }
        }

        // Set before the tween starts so further presses, drags and releases no longer change the
        // drawing.
        _completed = true;
        activeCircle.SetActive(true);
        AudioManager.Instance.PlaySound(_successSound);
        // Waits 1 s, plays the toggle sound when the move starts, then slides to local x 10 over 1
        // s with an InBack ease before hiding itself and opening the room.
        transform
            .DOLocalMoveX(10f, 1f)
            .OnComplete(() =>
            {
                gameObject.SetActive(false);
                controller.OpenRoom();
            })
            .SetEase(Ease.InBack)
            .SetDelay(1f)
            .OnStart(() => AudioManager.Instance.PlaySound(_toggleSound));

    }

    /// <summary>
    /// Tracking the line in the used queue is what lets OnPointerUp return every line of an
    /// attempt.
    /// </summary>
    public Level114Line DequeueLine()
    {
        var line = _linesCache.Dequeue();
        line.gameObject.SetActive(true);
        _usedLinesQueue.Enqueue(line);
        return line;
    }

    /// <summary>
    /// Reparents the line back under the cache group, undoing the reparenting to a node done when
    /// the line is appended.
    /// </summary>
    public void EnqueueLine(Level114Line line)
    {
        _linesCache.Enqueue(line);
        line.gameObject.SetActive(false);
        line.transform.SetParent(linesCacheGroup);
    }

    /// <summary>
    /// Each activation takes a fresh line from the pool, and the previous node's line stays where
    /// it was drawn.
    /// </summary>
    public void ActivateNode(Level114Node node)
    {
        _currentNode = node;
        _currentNode.AppendLine();
    }

    /// <summary>
    /// After completion a release only clears the current node, so the finished drawing stays on
    /// screen.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        _currentNode = null;

        if (!_completed)
        {
            foreach (var node in _nodesList)
            {
                node.Reset();
            }

            // Returns every line used in the failed attempt to the cache, where it is deactivated
            // again.
            while (_usedLinesQueue.Count > 0)
            {
                EnqueueLine(_usedLinesQueue.Dequeue());
            }

            foreach (var cube in cubes)
            {
                cube.Reset();
            }

            AudioManager.Instance.PlaySound(_errorSound);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!_completed && _currentNode != null)
        {
            _currentNode.UpdateLineLength(eventData.pointerCurrentRaycast.worldPosition);
        }
    }

    /// <summary>
    /// Every Initial node within 0.3 world units of the press is activated; if several qualify,
    /// each gets a line and the last one in the list stays current.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!_completed)
        {
            foreach (var node in _nodesList)
            {
                if (node.type == Level114Node.Type.Initial)
                {
                    if (Vector2.Distance(node.transform.position, eventData.pointerCurrentRaycast.worldPosition) <= 0.3f)
                    {
                        ActivateNode(node);
                        AudioManager.Instance.PlaySound(_tapSound);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Passes the link, in the order drawn, to every cube so each can count it.
    /// </summary>
    public void OnLinked(Level114Node nodeLeft, Level114Node nodeRight)
    {
        foreach (var cube in cubes)
        {
            cube.OnLinkActivated(nodeLeft, nodeRight);
        }
    }
}
