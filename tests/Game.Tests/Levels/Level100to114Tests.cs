/*
 * Plays levels 100 to 114, one test each, in the same way: build parts inside Play.Level, wire the
 * component fields, play the solution, then check the state pair. Besides Play.Tap and Play.Drag,
 * the helpers here send pointer events straight to one object through ExecuteEvents, with a filled
 * raycast result. That lets a single controller object take presses and drags at exact world
 * points. Stroke steps the engine once per drag event, while TapAt does not step at all. With adds
 * components by type, and Set writes a private field by reflection.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class Level100to114Tests
{
    /// <summary>
    /// Each event carries the target in both pointerCurrentRaycast and pointerPress. The world
    /// point is given both as the raycast's worldPosition and as the screen position found through
    /// Camera.main.
    /// </summary>
    static PointerEventData At(GameObject go, Vector3 p) => new PointerEventData(null)
    {
        position = Camera.main.WorldToScreenPoint(p),
        pointerCurrentRaycast = new RaycastResult { gameObject = go, worldPosition = p },
        pointerPress = go,
    };

    // One press at the first point, a drag through the others (four steps, a frame each, between two points), a release.
    static void Stroke(GameObject go, params Vector3[] points)
    {
        // Pointer down and begin drag both go to the first point before any drag event.
        ExecuteEvents.Execute(go, At(go, points[0]), ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(go, At(go, points[0]), ExecuteEvents.beginDragHandler);
        for (int i = 1; i < points.Length; i++)
            for (int s = 1; s <= 4; s++)
            {
                // Four drag events per segment, at a quarter, a half, three quarters and the end
                // point, each followed by one engine step. For three points that makes eight drag
                // events and eight steps.
                ExecuteEvents.Execute(go, At(go, Vector3.Lerp(points[i - 1], points[i], s / 4f)), ExecuteEvents.dragHandler);
                EngineHost.Step();
            }
        // The release goes to the last point with no step after it, so callers wait with
        // Play.Frames when the result needs time.
        ExecuteEvents.Execute(go, At(go, points[points.Length - 1]), ExecuteEvents.pointerUpHandler);
    }

    static void TapAt(GameObject go, Vector3 p)
    {
        // Down, up and click arrive in one go with no engine step, at an exact point that need not
        // be the target's centre.
        ExecuteEvents.Execute(go, At(go, p), ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(go, At(go, p), ExecuteEvents.pointerUpHandler);
        ExecuteEvents.Execute(go, At(go, p), ExecuteEvents.pointerClickHandler);
    }

    // A private [SerializeField] field, set as the prefab holds it.
    static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(o, value);

    /// <summary>
    /// World position of the part at a path, used as the target of drags and strokes.
    /// </summary>
    static Vector3 Pos(string path) => Play.In(path).transform.position;

    /// <summary>
    /// Adds each listed component type to the object, in the order given, and returns the same
    /// component. A part can thus be made and equipped in one expression.
    /// </summary>
    static T With<T>(T c, params System.Type[] more) where T : Component
    {
        foreach (var t in more) c.gameObject.AddComponent(t);
        return c;
    }

    [Fact]
    public void Level100_TurnTheLeverRoundFourTimes()
    {
        Play.Start();
        Play.Level(99, root =>
        {
            var lever = With(Play.Part<Level100Lever>(root, "Lever"), typeof(BoxCollider2D));
            // The lever's renderer is on the lever itself. The two door renderers are separate
            // parts.
            lever.leverRenderer = lever.gameObject.AddComponent<SpriteRenderer>();
            lever.doorClosedRenderer = Play.Part<SpriteRenderer>(root, "DoorClosed");
            lever.doorOpenedRenderer = Play.Part<SpriteRenderer>(root, "DoorOpened");
            lever.controller = root.GetComponent<LevelController>();
        });
        var c = Pos("Lever");
        // Sixty-five points on a unit circle round the lever, π/8 apart. The 64 segments make four
        // full turns of 16 each, and point 64 coincides with point 0. Stroke sends 4 drag events
        // per segment, 256 in all.
        Stroke(Play.In("Lever"), Enumerable.Range(0, 65).Select(i => c + new Vector3(Mathf.Cos(i * Mathf.PI / 8), Mathf.Sin(i * Mathf.PI / 8))).ToArray());
        Play.Frames(2.5f);
        Assert.Equal(2, Play.State(99));
        Assert.Equal(1, Play.State(100));
    }

    [Fact]
    public void Level101_OneStrokeThroughTheLightsInColourOrder()
    {
        Play.Start();
        Play.Level(100, root =>
        {
            var lights = With(Play.Part<Level101Lights>(root, "Lights"), typeof(BoxCollider2D));
            lights.controller = root.GetComponent<LevelController>();
            lights.lights = Enumerable.Range(0, 8).Select(i =>
            {
                var light = Play.Part<Level101Light>(root, "Light" + i, i - 3.5f, 0);
                // Types repeat every four lights, so lights 0 to 3 and 4 to 7 each take types 0,
                // 1, 2, 3. The lights lie along y 0 from x -3.5 to 3.5, each with a ball part 3
                // above it.
                light.type = (Level101Light.Type)(i % 4);
                light.ballTransform = Play.Part(root, "Ball" + i, i - 3.5f, 3).transform;
                return light;
            }).ToArray();
        });
        // One stroke runs through all eight lights in index order, which is type order 0 to 3
        // twice.
        Stroke(Play.In("Lights"), Enumerable.Range(0, 8).Select(i => Pos("Light" + i)).ToArray());
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(100));
        Assert.Equal(1, Play.State(101));
    }

    [Fact]
    public void Level102_DragBallsOfEachColourOntoTheirSticks()
    {
        Play.Start();
        Play.Level(101, root =>
        {
            var game = Play.Part<Level102Controller>(root, "Game");
            game.levelController = root.GetComponent<LevelController>();
            // The ball prefab is a new scene object with a SpriteRenderer, made outside the level
            // root.
            game.ballPrefab = With(new GameObject("Ball").AddComponent<Level102Ball>(), typeof(SpriteRenderer));
            game.dot00 = Play.Part(root, "Dot00").transform;
            game.dot01 = Play.Part(root, "Dot01").transform;
            game.sticks = new[] { Level102Ball.BallColor.Red, Level102Ball.BallColor.Blue }.Select((color, i) =>
            {
                // The red stick at x -1 needs 2 balls and the blue one at x 1 needs 1. Each
                // colour's box sits 3 below its stick.
                var stick = Play.Part<Level102Stick>(root, color + "Stick", 2 * i - 1, 0);
                // The collider is 0.5 wide and 3 high, reaching 1.5 above and below the stick's
                // centre. The drag target one unit below the centre therefore lies inside it.
                stick.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 3);
                stick.requiredColor = color;
                stick.requiredBallsCount = 2 - i;
                stick.controller = game;
                var box = Play.Part<Level102Box>(root, color + "Box", 2 * i - 1, -3);
                box.ballsColor = color;
                box.controller = game;
                return stick;
            }).ToArray();
        });
        // Two red drags and one blue match the required counts of 2 and 1.
        foreach (var color in new[] { "Red", "Red", "Blue" })
            Play.Drag(Play.In(color + "Box"), Pos(color + "Stick") + Vector3.down);
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(101));
        Assert.Equal(1, Play.State(102));
    }

    [Fact]
    public void Level103_RingTurnsUndoTheScramble()
    {
        Play.Start();
        Play.Level(102, root =>
        {
            var game = Play.Part<Level103Minigame>(root, "Board");
            game.controller = root.GetComponent<LevelController>();
            game.shadow = Play.Part<SpriteRenderer>(root, "Shadow");
            var at = new Dictionary<(int, int), Level103Cell>();
            // Axial coordinates with |q|, |r| and |q + r| at most 2 give a hexagon of 19 cells in
            // rows of 3, 4, 5, 4 and 3. The x value q + r/2 and y value -0.87·r lay these rows out
            // as hexes.
            for (int r = -2; r <= 2; r++)
                for (int q = Mathf.Max(-2, -2 - r); q <= Mathf.Min(2, 2 - r); q++)
                {
                    // The name is taken from the count before this cell is added, giving Cell0 to
                    // Cell18. The required colour is taken from the count after, so Cell k gets
                    // colour (k + 1) mod 3, e.g. colour 1 for Cell0.
                    var cell = at[(q, r)] = Play.Part<Level103Cell>(game.gameObject, "Cell" + at.Count, q + r / 2f, -0.87f * r);
                    cell.minigame = game;
                    cell.requiredColor = (Level103Ball.BallColor)(at.Count % 3);
                    cell.ball = Play.Part<Level103Ball>(cell.gameObject, "Ball");
                    cell.ball.ballColor = cell.requiredColor;
                }
            // These are the six axial neighbour offsets, and only existing neighbours are kept.
            // Corner cells get 3, other rim cells 4 and inner cells 6, in this offset order.
            var around = new[] { (1, 0), (1, -1), (0, -1), (-1, 0), (-1, 1), (0, 1) };
            foreach (var ((q, r), cell) in at)
                cell.aroundCells = around.Select(d => at.GetValueOrDefault((q + d.Item1, r + d.Item2))).Where(c => c != null).ToArray();
            game.cells = at.Values.ToArray();
        });
        // Cell5 is (1, -1), Cell13 is (-1, 1), Cell9 is the centre (0, 0) and Cell8 is (-1, 0).
        // The first three get 5 taps each and Cell8 gets 3, with 0.4 after every tap.
        foreach (var (cell, turns) in new[] { (5, 5), (13, 5), (9, 5), (8, 3) })
            for (int i = 0; i < turns; i++)
            {
                Play.Tap(Play.In("Board/Cell" + cell));
                Play.Frames(0.4f);
            }
        Play.Frames(3f);
        Assert.Equal(2, Play.State(102));
        Assert.Equal(1, Play.State(103));
    }

    [Fact]
    public void Level104_TapEachCircleBackToItsColour()
    {
        Play.Start();
        // Seeds Unity's random generator before the level is built, so any random draws come out
        // the same on every run.
        Random.InitState(104);
        var colors = new[] { new Sprite("Red"), new Sprite("Green"), new Sprite("Blue") };
        Play.Level(103, root =>
        {
            var game = Play.Part<Level104Controller>(root, "Circles");
            game.levelController = root.GetComponent<LevelController>();
            game.circles = Enumerable.Range(0, 4).Select(i =>
            {
                var circle = Play.Part<Level104CircleButton>(game.gameObject, "Circle" + i, i, 0);
                // Circle i starts on colours[i % 3], so circle 3 starts Red. Every circle's
                // colours array is the same three sprite instances.
                circle.gameObject.AddComponent<SpriteRenderer>().sprite = colors[i % 3];
                circle.colors = colors;
                circle.controller = game;
                return circle;
            }).ToArray();
        });
        // Taps each circle until its sprite is again the very instance colours[i % 3].
        for (int i = 0; i < 4; i++)
            while (Play.In("Circles/Circle" + i).GetComponent<SpriteRenderer>().sprite != colors[i % 3])
                Play.Tap(Play.In("Circles/Circle" + i));
        Play.Frames(3.5f);
        Assert.Equal(2, Play.State(103));
        Assert.Equal(1, Play.State(104));
    }

    [Fact]
    public void Level105_TapTheButtonsOfTheCode()
    {
        Play.Start();
        Play.Level(104, root =>
        {
            var game = Play.Part<Level105Controller>(root, "Code");
            game.password = new[] { 3, 1, 4 };
            game.tip = Play.Part(root, "Tip").transform;
            game.levelController = root.GetComponent<LevelController>();
            // Five buttons with values 0 to 4 at x 0 to 4. The controller's buttons array holds
            // their colliders.
            game.buttons = Enumerable.Range(0, 5).Select(i =>
            {
                var button = Play.Part<Level105Button>(root, "Button" + i, i, 0);
                button.passwordValue = i;
                button.controller = game;
                return (Collider2D)button.gameObject.AddComponent<BoxCollider2D>();
            }).ToArray();
        });
        // Taps 3, 1 and 4 in the password's order, with no wait between them.
        foreach (var i in new[] { 3, 1, 4 }) Play.Tap(Play.In("Button" + i));
        Play.Frames(3.5f);
        Assert.Equal(2, Play.State(104));
        Assert.Equal(1, Play.State(105));
    }

    [Fact]
    public void Level106_OpenTheBoxAndLightThePattern()
    {
        Play.Start();
        Play.Level(105, root =>
        {
            var game = Play.Part<Level106Minigame>(root, "Grid");
            game.controller = root.GetComponent<LevelController>();
            game.cells = Enumerable.Range(0, 9).Select(i =>
            {
                // The cells form a 3 by 3 grid at x = i mod 3 and y = -(i / 3) in integer
                // division, so cell 4 sits at (1, -1). The required cells are the even ones: four
                // corners and the centre.
                var cell = With(Play.Part<Level106Cell>(game.gameObject, "Cell" + i, i % 3, -(i / 3)), typeof(SpriteRenderer), typeof(BoxCollider2D));
                cell.required = i % 2 == 0;
                cell.controller = game;
                return cell;
            }).ToArray();
            // The grid starts inactive. The box holds it as its minigame and carries the opened
            // sprite.
            game.gameObject.SetActive(false);
            var box = With(Play.Part<Level106Bo>(root, "Box"), typeof(SpriteRenderer), typeof(BoxCollider2D));
            box.openedSprite = new Sprite("BoxOpened");
            box.minigame = game;
        });
        // The box is tapped twice with no wait between, then 0.6 passes before the grid's cells
        // are tapped.
        Play.Tap(Play.In("Box"));
        Play.Tap(Play.In("Box"));
        Play.Frames(0.6f);
        foreach (var i in new[] { 0, 2, 4, 6, 8 })
        {
            Play.Tap(Play.In("Grid/Cell" + i));
            Play.Frames(0.3f);
        }
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(105));
        Assert.Equal(1, Play.State(106));
    }

    [Fact]
    public void Level107_ReadTheTipAndTypeItsCode()
    {
        Play.Start();
        Play.Level(106, root =>
        {
            var tip = With(Play.Part<Level107Tip>(root, "Tip", 4, 0), typeof(BoxCollider2D));
            // The tip starts at x 4, its hidden position, with 2 as its visible position.
            tip.visiblePosition = 2;
            tip.hiddenPosition = 4;
            Play.KeypadLock(root, "3817");
        });
        Play.Tap(Play.In("Tip"));
        Play.Frames(0.6f);
        Play.EnterCode("3817");
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(106));
        Assert.Equal(1, Play.State(107));
    }

    [Fact]
    public void Level108_DragThePieceAlongTheDots()
    {
        Play.Start();
        Play.Level(107, root =>
        {
            var game = Play.Part<Level108Controller>(root, "Board");
            game.shadow = Play.Part<SpriteRenderer>(root, "Shadow");
            game.levelController = root.GetComponent<LevelController>();
            // Three dots form an L at (0, 0), (1, 0) and (1, -1). Links run both ways, labelled
            // Right and Left between dots 0 and 1, and Bottom and Top between dots 1 and 2.
            var dots = new[] { (0, 0), (1, 0), (1, -1) }.Select((p, i) => Play.Part<Level108Dot>(game.gameObject, "Dot" + i, p.Item1, p.Item2)).ToArray();
            Level108Dot.Link Link(int i, Level108Dot.Direction d) => new Level108Dot.Link { dot = dots[i], direction = d };
            dots[0].links = new[] { Link(1, Level108Dot.Direction.Right) };
            dots[1].links = new[] { Link(0, Level108Dot.Direction.Left), Link(2, Level108Dot.Direction.Bottom) };
            dots[2].links = new[] { Link(1, Level108Dot.Direction.Top) };
            var piece = With(Play.Part<Level108Element>(game.gameObject, "Piece"), typeof(BoxCollider2D));
            piece.controller = game;
            piece.currentDot = dots[0];
            piece.requiredDot = dots[2];
            game.elements = new[] { piece };
        });
        // The piece is dragged one unit right (dot 0 to 1), then one unit down (dot 1 to 2), each
        // time from its current position.
        foreach (var way in new[] { Vector3.right, Vector3.down })
        {
            Play.Drag(Play.In("Board/Piece"), Pos("Board/Piece") + way);
            Play.Frames(0.6f);
        }
        Play.Frames(2.5f);
        Assert.Equal(2, Play.State(107));
        Assert.Equal(1, Play.State(108));
    }

    [Fact]
    public void Level109_TurnTheNotesAndTypeTheirCode()
    {
        Play.Start();
        Play.Level(108, root =>
        {
            var tips = Enumerable.Range(0, 2).Select(i => With(Play.Part<Level109Tip>(root, "Note" + i, 2 + 2 * i, 0), typeof(BoxCollider2D))).ToArray();
            for (int i = 0; i < 2; i++)
            {
                // Each note's linked tip is the other note, and both share visible position 2 and
                // hidden position 4.
                tips[i].linkedTip = tips[1 - i];
                tips[i].visiblePosition = 2;
                tips[i].hiddenPosition = 4;
            }
            Play.KeypadLock(root, "2590");
        });
        Play.Tap(Play.In("Note0"));
        Play.Frames(1.2f);
        Play.EnterCode("2590");
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(108));
        Assert.Equal(1, Play.State(109));
    }

    [Fact]
    public void Level110_SlideTheSafeTilesThenUseItsKeyOnTheDoors()
    {
        Play.Start();
        Play.Level(109, root =>
        {
            var board = Play.Part<Level110Field>(root, "Board", 5, 0);
            // Twenty-four nodes in 3 rows of 8. Node n sits at x = (n mod 8)·0.6 − 2.1 and y = 0.6
            // − (n / 8)·0.6, so node 0 is at (−2.1, 0.6) and node 23 at (2.1, −0.6).
            board.nodesPositions = Enumerable.Range(0, 24).Select(n => Play.Part(board.gameObject, "Node" + n, n % 8 * 0.6f - 2.1f, 0.6f - n / 8 * 0.6f).transform).ToArray();
            board.items = Enumerable.Range(0, 8).Select(i => Play.Part<Level110Item>(board.gameObject, "Tile" + i)).ToArray();
            // Both sequences refer to the same array: tiles 2, 3, 0, 1, then 4 to 7.
            board.requiredItemsSequence = board.requiredItemsSequenceAlternate = new[] { 2, 3, 0, 1, 4, 5, 6, 7 }.Select(i => board.items[i]).ToArray();
            board.groupSelectionView = Play.Part(board.gameObject, "Frame").transform;
            board.safeButtonCollider = Play.Part(root, "Safe").AddComponent<BoxCollider2D>();
            board.safeClosedView = Play.Part(root, "SafeClosed");
            board.safeOpenedView = Play.Part(root, "SafeOpened");
            board.safeOpenedView.SetActive(false);
            // The board starts inactive and is brought up by calling Show directly.
            board.gameObject.SetActive(false);
            var doors = Play.Part<Level110Doors>(root, "Doors");
            doors.controller = root.GetComponent<LevelController>();
            doors.requiredEntity = Play.Item<Entity>(board.safeOpenedView, "Key");
        });
        var board = Play.In("Board");
        board.GetComponent<Level110Field>().Show();
        Play.Frames(1.2f);
        // Selects a tile by tapping 0.1 to the right of its position. Then it makes one stroke of
        // one unit from the board's position for each direction.
        void Move(int tile, params Vector3[] ways)
        {
            TapAt(board, Pos("Board/Tile" + tile) + Vector3.right * 0.1f);
            foreach (var way in ways) Stroke(board, board.transform.position, board.transform.position + way);
        }
        Move(0, Vector3.up);
        Move(2, Vector3.left, Vector3.left);
        Move(0, Vector3.right, Vector3.right, Vector3.down);
        Play.Frames(2f);
        // After the tiles, the key inside the opened safe is tapped, selected from cell 0 and used
        // on the doors.
        Play.Tap(Play.In("SafeOpened/Key"));
        Play.Frames(1f);
        Play.Select(0);
        Play.Tap(Play.In("Doors"));
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(109));
        Assert.Equal(1, Play.State(110));
    }

    [Fact]
    public void Level111_SetTheTorchByTheCoverAndTypeTheCode()
    {
        Play.Start();
        Play.Level(110, root =>
        {
            var cover = Play.Part<Level111Cover>(root, "Cover");
            cover.spriteRendererComponent = cover.gameObject.AddComponent<SpriteRenderer>();
            // Three cover states, each with its own sprite. Only Left and Right get a fire child,
            // and both start inactive.
            cover.states = new[] { Level111Cover.State.Name.Left, Level111Cover.State.Name.Right, Level111Cover.State.Name.Empty }.Select(n =>
            {
                var state = new Level111Cover.State { name = n, sprite = new Sprite("Cover" + n) };
                if (n != Level111Cover.State.Name.Empty) (state.fire = Play.Part(cover.gameObject, n + "Fire")).SetActive(false);
                return state;
            }).ToArray();
            var torch = Play.Item<Entity>(root, "Torch", 3, 0);
            var lit = torch.gameObject.AddComponent<Level111Torch>();
            lit.entity = torch;
            lit.fire = Play.Part(torch.gameObject, "Fire");
            foreach (var side in new[] { Level111Cover.State.Name.Left, Level111Cover.State.Name.Right })
            {
                // The side handlers sit at x -1 for Left and x 1 for Right. Each is bound to its
                // state name and to the torch item.
                var handler = With(Play.Part<Level111TorchHandler>(root, side + "Side", side == Level111Cover.State.Name.Left ? -1 : 1, 0), typeof(BoxCollider2D));
                handler.cover = cover;
                handler.stateName = side;
                handler.torch = torch;
            }
            Play.KeypadLock(root, "6142");
        });
        Play.Tap(Play.In("Torch"));
        Play.Frames(1f);
        Play.Select(0);
        Play.Tap(Play.In("LeftSide"));
        // The left fire is checked straight after the tap, with no wait.
        Assert.True(Play.In("Cover/LeftFire").activeSelf);
        Play.EnterCode("6142");
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(110));
        Assert.Equal(1, Play.State(111));
    }

    [Fact]
    public void Level112_OneDragFlipsEveryCubeAfterAWrongOne()
    {
        Play.Start();
        Play.Level(111, root =>
        {
            var game = With(Play.Part<Level112Controller>(root, "Cubes", -1, 0), typeof(BoxCollider2D));
            game.level = root.GetComponent<LevelController>();
            for (int i = 0; i < 3; i++)
            {
                // Three cubes at x 0, 1 and 2 under the controller at x -1. Each has Dark at index
                // 0 and Light at index 1, and only index 1 is valid.
                var cube = With(Play.Part<Level112Cube>(game.gameObject, "Cube" + i, i, 0), typeof(SpriteRenderer));
                cube.sides = new[] { new Sprite("Dark"), new Sprite("Light") };
                cube.validIndexes = new List<int> { 1 };
            }
        });
        // A wrong stroke ends on the cube where the right one starts.
        Stroke(Play.In("Cubes"), Pos("Cubes/Cube1"), Pos("Cubes/Cube0"));
        Play.Frames(1.5f);
        Stroke(Play.In("Cubes"), Pos("Cubes/Cube0"), Pos("Cubes/Cube1"), Pos("Cubes/Cube2"));
        Play.Frames(3.5f);
        Assert.Equal(2, Play.State(111));
        Assert.Equal(1, Play.State(112));
    }

    [Fact]
    public void Level113_TurnThePipesOfEachPresetInTurn()
    {
        Play.Start();
        Play.Level(112, root =>
        {
            var game = Play.Part<Level113Controller>(root, "Pipes");
            game.level = root.GetComponent<LevelController>();
            game.presets = new List<Level113Preset>();
            game.lamps = new List<GameObject>();
            for (int p = 0; p < 2; p++)
            {
                var preset = Play.Part<Level113Preset>(game.gameObject, "Preset" + p);
                preset.controller = game;
                preset.activationRequired = true;
                preset.activationDelay = 0.3f;
                Level113Cell Cell(string name, bool active, int rotation)
                {
                    var cell = With(Play.Part<Level113Cell>(preset.gameObject, name), typeof(SpriteRenderer));
                    (cell.active, cell.rotation, cell.validRotations, cell.preset, cell.linkedCells) = (active, rotation, new[] { 0 }, preset, new List<Level113Cell>());
                    return cell;
                }
                preset.rootCell = Cell("Source", false, 0);
                preset.targetCells = new List<Level113Cell> { Cell("Pipe", true, 3 - p) };
                for (int i = 0; i < 2; i++) Play.Part(preset.targetCells[0].gameObject, "Icon" + i);
                preset.rootCell.linkedCells.Add(preset.targetCells[0]);
                // Only preset 0 starts active, and both lamps start inactive.
                preset.gameObject.SetActive(p == 0);
                game.presets.Add(preset);
                game.lamps.Add(Play.Part(root, "Lamp" + p));
                game.lamps[p].SetActive(false);
            }
        });
        // Both icons of a pipe stay upright beside it while it turns.
        Assert.Equal(0, Play.In("Pipes/Preset0/Pipe").transform.childCount);
        // Pipe 0 gets 1 tap and pipe 1 gets 2, each being 4 minus its starting rotation (3 and 2).
        // Preset 1 is tapped only after preset 0's turn.
        foreach (var (preset, turns) in new[] { (0, 1), (1, 2) })
            for (int i = 0; i < turns; i++)
            {
                Play.Tap(Play.In("Pipes/Preset" + preset + "/Pipe"));
                Play.Frames(1.2f);
            }
        Play.Frames(3f);
        Assert.Equal(2, Play.State(112));
        Assert.Equal(1, Play.State(113));
    }

    [Fact]
    public void Level114_DrawOneLinkPathThatCountsEveryCubeDown()
    {
        Play.Start();
        Play.Level(113, root =>
        {
            var game = With(Play.Part<Level114Controller>(root, "Links"), typeof(BoxCollider2D));
            game.controller = root.GetComponent<LevelController>();
            game.linePrefab = With(new GameObject("Line").AddComponent<Level114Line>(), typeof(SpriteRenderer));
            game.linesCacheGroup = Play.Part(root, "Lines").transform;
            game.activeCircle = Play.Part(root, "ActiveCircle");
            game.activeCircle.SetActive(false);
            var types = new[] { Level114Node.Type.Initial, Level114Node.Type.Normal, Level114Node.Type.Finish };
            var nodes = new[] { (0, 0), (1, 0), (1, -1) }.Select((p, i) => Play.Part<Level114Node>(game.gameObject, "Node" + i, p.Item1, p.Item2)).ToList();
            // Each link carries an angle and a distance of 0.95. Node 0 links to node 1, node 1
            // links to both others, and node 2 links to node 1.
            Level114Node.Link To(int i, float angle) => new Level114Node.Link { node = nodes[i], angle = angle, distance = 0.95f };
            var links = new[] { new[] { To(1, 180) }, new[] { To(0, 0), To(2, 90) }, new[] { To(1, 270) } };
            for (int i = 0; i < 3; i++) (nodes[i].controller, nodes[i].type, nodes[i].links) = (game, types[i], links[i].ToList());
            game._nodesList = nodes;
            game.cubes = Enumerable.Range(0, 2).Select(i =>
            {
                var cube = With(Play.Part<Level114Cube>(root, "Cube" + i), typeof(TextMesh));
                // The controller is written by reflection, since _controller is a private field.
                Set(cube, "_controller", game);
                // Cube i spans the link between node i and node i + 1 and starts at value 1. The
                // path 0, 1, 2 crosses each link once.
                cube.links = new List<Level114Cube.Link> { new Level114Cube.Link { nodeLeft = nodes[i], nodeRight = nodes[i + 1] } };
                cube.defaultValue = 1;
                return cube;
            }).ToList();
        });
        Stroke(Play.In("Links"), Pos("Links/Node0"), Pos("Links/Node1"), Pos("Links/Node2"));
        // Cube 1's text is read right after the stroke, before any wait.
        Assert.Equal("OK", Play.In("Cube1").GetComponent<TextMesh>().text);
        Play.Frames(3f);
        Assert.Equal(2, Play.State(113));
        Assert.Equal(1, Play.State(114));
    }
}
