/*
 * Re-evaluates the cell chain from rootCell and reports to the controller once every target cell
 * is activated.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level113Preset : MonoBehaviour
{
    public Level113Cell rootCell;
    public List<Level113Cell> targetCells;
    public Level113Controller controller;

    public bool activationRequired;
    public float activationDelay;

    public AudioClip RotateSound
    {
        get
        {
            return controller.RotateSound;
        }
    }

    /// <summary>
    /// Set by a cell when it starts rotating; Check clears it only on failure, so a solved preset
    /// stays locked.
    /// </summary>
    public bool Locked { get; set; }

    public void Check()
    {
        rootCell.CheckCell();
        foreach (var cell in targetCells)
        {
            if (!cell.Activated())
            {
                Locked = false;
                return;
            }
        }
        if (activationRequired)
        {
            StartCoroutine(rootCell.TurnOnLinkedCells());
        }
        controller.OnPresetActivated(activationDelay);
    }
}
