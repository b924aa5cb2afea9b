/*
 * A board node that lists its neighbours by direction. GetLinkedDot returns the first link with
 * the given direction, or null if there is none, which the element treats as a blocked move.
 */
using System;
using UnityEngine;

public class Level108Dot : MonoBehaviour
{
    public Link[] links;

    public Level108Dot GetLinkedDot(Level108Dot.Direction direction)
    {
        for (int i = 0; i < links.Length; i++)
        {
            if (links[i].direction == direction)
            {
                return links[i].dot;
            }
        }
        return null;
    }

    [Serializable]
    public class Link
    {
        public Level108Dot dot;
        public Direction direction;
    }

	public enum Direction
	{
        Left,
        Top,
        Right,
        Bottom,
	}
}
