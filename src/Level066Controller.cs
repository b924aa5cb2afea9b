/*
 * Programs a bot on a 7x7 grid. Direction buttons queue moves, ACTIVATE plays the queue back as a
 * coroutine, and the level is solved when one run powers all three locks. The grid is stored row
 * by row in cells with row 0 at the bottom. The bot is wherever the BOT entry currently sits,
 * because BotFly swaps entries as it moves. Each queued move is followed by a lamp step that
 * powers a lock standing directly to the right of the bot. A run that ends without powering all
 * three flies the bot home, clears every lock and unlocks input.
 */
using System;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Collections;

public class Level066Controller : MonoBehaviour
{
    public enum Command
    {
        LEFT,
        RIGHT,
        UP,
        DOWN,
        ACTIVATE,
        /// <summary>
        /// Enqueued by EnterCommand after every direction command.
        /// </summary>
        SWITCH_LAMP
    }

    public enum ObjectType
    {
        EMPTY,
        BOT,
        LOCK0,
        LOCK1,
        LOCK2
    }

    [Serializable]
    public struct Cell
    {
        public ObjectType type;
    }
    
    private const int FIELD_COLS = 7;
    private const int FIELD_ROWS = 7;

    private float cellSize = 0.6f;
    private float cellOffsetX;
    private float cellOffsetY;

    private Queue<Command> botCommands;
	public Cell[] cells;
	/// <summary>
	/// Set while ExecuteCommands runs; EnterCommand ignores every button, ACTIVATE included, until
	/// it is cleared.
	/// </summary>
	private bool botLocked;
	public Transform botTransform;

    public Transform lock0Transform;
	public Transform lock1Transform;
	public Transform lock2Transform;
	/// <summary>
	/// The bot's starting cell index, read from the layout in Start; each run that does not solve
	/// the level ends by flying the bot back here.
	/// </summary>
	private int defaultBotCellId;
	public Sprite lockActiveSprite;
	public Sprite lockInactiveSprite;
	public SpriteRenderer lock0SpriteRenderer;
	public SpriteRenderer lock1SpriteRenderer;
	public SpriteRenderer lock2SpriteRenderer;
	public SpriteRenderer botActiveSpriteRenderer;
	public SpriteRenderer botInactiveSpriteRenderer;
    
    private bool lock0Opened;
    private bool lock1Opened;
    private bool lock2Opened;

    public LevelController controller;
    public AudioClip tapSound;
    public AudioClip powerSound;
    public AudioClip successSound;

    void Start()
    {
        botLocked = false;
        botCommands = new Queue<Command>();
        // With seven cells of 0.6 each, both offsets are 2.1, half the field's width and height.
        cellOffsetX = FIELD_COLS * cellSize / 2f;
        cellOffsetY = FIELD_ROWS * cellSize / 2f;
        
        // Each lookup takes the first matching entry; a type missing from cells gives -1.
        defaultBotCellId = FindCellIdByType(ObjectType.BOT);
        BotFly(defaultBotCellId, true);

        int lockId = FindCellIdByType(ObjectType.LOCK0);
        // Example: lockId 17 gives row 17 / 7 = 2 and column 17 - 14 = 3.
        int row = lockId / FIELD_COLS;
        int column = lockId - row * FIELD_COLS;
        lock0Transform.localPosition = CellCenterPosition(row, column);

        lockId = FindCellIdByType(ObjectType.LOCK1);
        row = lockId / FIELD_COLS;
        column = lockId - row * FIELD_COLS;
        lock1Transform.localPosition = CellCenterPosition(row, column);

        lockId = FindCellIdByType(ObjectType.LOCK2);
        row = lockId / FIELD_COLS;
        column = lockId - row * FIELD_COLS;
        lock2Transform.localPosition = CellCenterPosition(row, column);
    }

    public void EnterCommandLeft()
    {
        EnterCommand(Command.LEFT);
    }

    public void EnterCommandRight()
    {
        EnterCommand(Command.RIGHT);
    }

    public void EnterCommandUp()
    {
        EnterCommand(Command.UP);
    }

    public void EnterCommandDown()
    {
        EnterCommand(Command.DOWN);
    }

    public void EnterCommandActivate()
    {
        EnterCommand(Command.ACTIVATE);
    }

    public void EnterCommand(Command command)
    {
        if (!botLocked)
        {
			AudioManager.Instance.PlaySound(tapSound);
            // ACTIVATE is not queued; it starts playback of whatever has been entered so far.
            if (command.Equals(Command.ACTIVATE))
            {
                botLocked = true;
                StartCoroutine(ExecuteCommands());
            }
            else
            {
                botCommands.Enqueue(command);
                // Example: pressing RIGHT, RIGHT, ACTIVATE plays back RIGHT, SWITCH_LAMP, RIGHT,
                // SWITCH_LAMP.
                botCommands.Enqueue(Command.SWITCH_LAMP);
            }
        }
    }

	int FindCellIdByType(ObjectType type)
    {
        for (int i = 0; i < cells.Length; i++)
        {
            if (cells[i].type == type)
            {
                return i;
            }
        }
        return -1;
    }

	void BotFly(int targetCellId, bool instant)
	{
        int currentBotCellId = FindCellIdByType(ObjectType.BOT);

        //Swap cells
        Cell c = cells[targetCellId];
        cells[targetCellId] = cells[currentBotCellId];
        cells[currentBotCellId] = c;

        //fly
        int row = targetCellId / FIELD_COLS;
        int column = targetCellId - row * FIELD_COLS;
        Vector3 position = CellCenterPosition(row, column);
        
        if(instant)
        {
            botTransform.localPosition = position;
        }
        else
        {
            botTransform.DOLocalMove(position, 0.5f);
        }
    }

    IEnumerator ExecuteCommands()
    {
        while(botCommands.Count > 0)
        {
            Command command = botCommands.Dequeue();
            int botCellId = FindCellIdByType(ObjectType.BOT);
            int botY = botCellId / FIELD_COLS;
            int botX = botCellId - botY * FIELD_COLS;

            // A direction at the field edge leaves the coordinates unchanged, so the target
            // becomes the bot's own BOT cell, which fails the EMPTY test below and ends the run.
            switch (command)
            {
                case Command.LEFT:
                    if (botX > 0)
                    {
                        botX--;
                    }
                    break;
                case Command.RIGHT:
                    if (botX < 6)
                    {
                        botX++;
                    }
                    break;
                // UP raises the row, which CellCenterPosition places higher on screen.
                case Command.UP:
                    if (botY < 6)
                    {
                        botY++;
                    }
                    break;
                case Command.DOWN:
                    if (botY > 0)
                    {
                        botY--;
                    }
                    break;
            }

            if (command.Equals(Command.SWITCH_LAMP))
            {
                // Only the local botX is advanced, so the bot does not move; the cell examined is
                // the one to its right, and in the last column nothing is checked.
                if (botX < 6)
                {
                    botX++;
                    int targetCellId = botY * FIELD_COLS + botX;
                    bool lampSwitched = false;
                    switch (cells[targetCellId].type)
                    {
                        case ObjectType.LOCK0:
						    AudioManager.Instance.PlaySound(powerSound);
						    botActiveSpriteRenderer.DOFade(1f, 0.5f)
						        .OnComplete(() =>{
						            lock0SpriteRenderer.sprite = lockActiveSprite;
			                        CheckPuzzle();
						        });
			                // The glow fades in over 0.5 s and its fade-out starts at 0.6 s; the
			                // lock sprite changes and CheckPuzzle runs when the fade-in ends.
			                botActiveSpriteRenderer.DOFade(0f, 0.5f).SetDelay(0.6f);
                            // The flag is set at once, so the all-three test below already counts
                            // this lock before CheckPuzzle runs.
                            lock0Opened = true;
                            lampSwitched = true;
                            break;
                        case ObjectType.LOCK1:
						    AudioManager.Instance.PlaySound(powerSound);
						    botActiveSpriteRenderer.DOFade(1f, 0.5f)
						        .OnComplete(() =>{
						            lock1SpriteRenderer.sprite = lockActiveSprite;
			                        CheckPuzzle();
						        });
			                botActiveSpriteRenderer.DOFade(0f, 0.5f).SetDelay(0.6f);
                            lock1Opened = true;
                            lampSwitched = true;
                            break;
                        case ObjectType.LOCK2:
						    AudioManager.Instance.PlaySound(powerSound);
						    botActiveSpriteRenderer.DOFade(1f, 0.5f)
						        .OnComplete(() =>{
						            lock2SpriteRenderer.sprite = lockActiveSprite;
			                        CheckPuzzle();
						        });
			                botActiveSpriteRenderer.DOFade(0f, 0.5f).SetDelay(0.6f);
                            lock2Opened = true;
                            lampSwitched = true;
                            break;
                    }

                    // A lamp step that found no lock gets no pause, so the next move starts
                    // immediately.
                    if (lampSwitched)
                    {
                        if (lock0Opened && lock1Opened && lock2Opened)
                        {
                            // Once all three locks are powered the coroutine ends here, leaving
                            // botLocked set and the locks lit, so input stays blocked while
                            // CheckPuzzle opens the room.
                            yield break;
                        }

                        yield return new WaitForSeconds(1f);
                    }
                }
            }
            else
            {
                int targetCellId = botY * FIELD_COLS + botX;
                // Any target that is not EMPTY, such as a lock or the bot's own cell, clears the
                // rest of the queue; the loop then ends and the bot goes home.
                if (targetCellId >= 0 && targetCellId < cells.Length && cells[targetCellId].type == ObjectType.EMPTY)
                {
                    BotFly(targetCellId, false);
                    yield return new WaitForSeconds(0.5f);
                }
                else
                {
                    botCommands.Clear();
                }
            }
        }

        // Reached when the queue is empty or was cleared; the locks are reset at once, so a single
        // run has to power all three.
        BotFly(defaultBotCellId, false);

        botLocked = false;
        lock0SpriteRenderer.sprite = lockInactiveSprite;
        lock0Opened = false;
        lock1SpriteRenderer.sprite = lockInactiveSprite;
        lock1Opened = false;
        lock2SpriteRenderer.sprite = lockInactiveSprite;
        lock2Opened = false;
        yield return new WaitForSeconds(0.5f);
    }

    void CheckPuzzle()
    {
        if (lock0Opened && lock1Opened && lock2Opened)
        {
            AudioManager.Instance.PlaySound(successSound);
            controller.OpenRoom();
        }
    }

    private Vector3 CellCenterPosition(int row, int column)
    {
        // Recomputes the offsets while they are still zero, so a call before Start assigns them
        // still gets a centred layout.
        if (cellOffsetX == 0)
        {
            cellOffsetX = FIELD_COLS * cellSize / 2f;
            cellOffsetY = FIELD_ROWS * cellSize / 2f;
        }

        // Example: column 0 gives x = 0 - 2.1 + 0.3 = -1.8 and column 6 gives 1.8; row 0 gives y =
        // 0 - 2.1 + 0.6 = -1.5; z stays 0.
        return new Vector3
        {
            x = column * cellSize - cellOffsetX + cellSize / 2f,
            y = row * cellSize - cellOffsetY + cellSize
        };
    }
}
