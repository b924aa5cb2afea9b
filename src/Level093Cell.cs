/*
 * Holds one square of the 6×6 grid: its indices, its local position, whether it is blocked, and
 * the element on it.
 */
using UnityEngine;

public class Level093Cell {

    public int id;
    public int x;
    public int y;
    public float posX;
    public float posY;
    public bool locked;
    public Level093Element element;
}
