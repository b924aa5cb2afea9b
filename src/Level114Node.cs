/*
 * A puzzle node holding links to neighbour nodes, each with an angle, a distance and a used flag.
 * While it is current, UpdateLineLength aims its line at the pointer. It picks an unused link
 * within 25 degrees of the pointer's direction, turns the line to that link's angle and stretches
 * it to the pointer's distance. Once the pointer reaches the link's distance, the line is fixed in
 * length, the far node becomes current, the link is marked used from both ends and reported, and a
 * check runs if either end is a finish. Reset clears the line and every used flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level114Node : MonoBehaviour
{
    public Level114Controller controller;
    public List<Link> links;
    public Type type;

    private Level114Line _line;

    public void MarkBackLinkAsUsed(Level114Node node)
    {
        for (int i = 0; i < links.Count; i++)
        {
            // Link is a struct, so links[i] returns a copy and the changed copy must be written
            // back for the flag to stick.
            var link = links[i];
            if (link.node.Equals(node))
            {
                link.used = true;
                links[i] = link;
                // Only the first link pointing back to that node is marked.
                break;
            }
        }
    }

    public bool LineAppended()
    {
        return _line != null;
    }

    public void Reset()
    {
        _line = null;
        for (int i = 0; i < links.Count; i++)
        {
            var link = links[i];
            link.used = false;
            links[i] = link;
        }
    }

    public void AppendLine()
    {
        _line = controller.DequeueLine();
        _line.transform.SetParent(transform);
        _line.transform.localEulerAngles = Vector3.zero;
        // A new line starts 0.03 below the node's centre with no rotation and minimum length.
        _line.transform.localPosition = Vector3.zero + new Vector3(0f, -0.03f, 0f);
        _line.SetLength(0f);
    }

    public void UpdateLineLength(Vector2 pointerPosition)
    {
        if (LineAppended())
        {
            var distance = Vector2.Distance(pointerPosition, transform.position);
            if (distance >= 0.1f)
            {
                var dir = pointerPosition - (Vector2)transform.position;
                // Adding 180 turns the pointer's direction by half a turn. A pointer straight to
                // the right gives 0 + 180 = 180, which matches link angles from 155 to 205;
                // DeltaAngle handles the wrap, so 350 and 10 are 20 apart.
                var angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 180f;
                for (int i = 0; i < links.Count; i++)
                {
                    if (!links[i].used)
                    {
                        if (Mathf.Abs(Mathf.DeltaAngle(angle, links[i].angle)) <= 25f)
                        {
                            var distanceFromParent = Vector2.Distance(transform.position, pointerPosition);

                            _line.transform.localEulerAngles = new Vector3(0f, 0f, links[i].angle - 270f);
                            _line.transform.localPosition = Vector3.zero + new Vector3(
                                0.03f * Mathf.Cos(links[i].angle * Mathf.Deg2Rad),
                                0.03f * Mathf.Sin(links[i].angle * Mathf.Deg2Rad),
                                0f);
                            _line.SetLength(distanceFromParent);

                            // On reaching the link's full distance, the line is set to that
                            // distance plus 0.15 for a Finish node or plus 0.27 otherwise.
                            if (distanceFromParent >= links[i].distance)
                            {
                                if (links[i].node.type == Type.Finish) {
                                    _line.SetLength(links[i].distance + 0.15f);
                                } else {
                                    _line.SetLength(links[i].distance + 0.27f);
                                }
                                // Makes the far node current and gives it its own line, so later
                                // drags extend from there.
                                controller.ActivateNode(links[i].node);
                                
                                var link = links[i];
                                link.used = true;
                                links[i] = link;

                                // Marking the reverse link stops the same edge from being drawn
                                // back from the far node.
                                links[i].node.MarkBackLinkAsUsed(this);
                                controller.OnLinked(this, links[i].node);

                                // The solution is checked only when a link touches a Finish node.
                                if (type == Type.Finish || links[i].node.type == Type.Finish)
                                {
                                    controller.Check();
                                }

                            }
                        }
                    }
                }
            }
            else
            {
                // Within 0.1 of the node the line collapses, and SetLength clamps it to its 0.03
                // minimum.
                _line.SetLength(0f);
            }
        }
    }

    [System.Serializable]
    public struct Link
    {
        public Level114Node node;
        public float angle;
        public float distance;
        public bool used;
    }

    public enum Type
    {
        Normal,
        Initial,
        Finish
    }
}
