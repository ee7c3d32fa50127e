/*
 * Checks Level's move rules on small hand-built grids: each test builds a fresh level with make,
 * moves snakes through step or calls Level's queries, then asserts on the SnakeMap and the
 * answers. Grids are written [row, column], but every move and query takes x as the column and y
 * as the row.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The rules of Level that a move rests on, each on a small grid of its own ([row, column]).
public class LevelTests {
	const int W = Values.WALL, H = Values.HORIZONTALBRIDGE, V = Values.VERTICALBRIDGE;

	/// <summary>
	/// Without a colour grid, every tile whose number is in Values.POMMES gets colour 1, so snakes
	/// and apples all match unless a test passes its own colours.
	/// </summary>
	static Level make(int[,] numbers, int[,] colours = null) {
		int h = numbers.GetLength(0), w = numbers.GetLength(1);
		if (colours == null) {
			colours = new int[h, w];
			for (int i = 0; i < h; i++) for (int j = 0; j < w; j++) if (Values.POMMES.Contains(numbers[i, j])) colours[i, j] = 1;
		}
		return new Level(w, h, numbers, new int[h, w], colours);
	}

	/// <summary>
	/// A refused step returns false and never reaches goTo, so the level is left as it was.
	/// </summary>
	static bool step(Level level, int x, int y, int snake = 0) {
		if (!level.near(x, y, snake) || !level.canGo(x, y, snake)) return false;
		level.goTo(x, y, snake);
		return true;
	}

	[Fact]
	public void StepOntoAnEmptyTileMovesTheHead() {
		Level level = make(new int[,] { { 1, 0, 0 } });
		Assert.False(step(level, 2, 0));
		// The start tile counts as move 1, so the first step is move 2.
		Assert.True(step(level, 1, 0));
		SnakeMap snake = level.AllSnakes[0];
		Assert.Equal(2, snake.NbMoves);
		Assert.Equal(2, snake.MapAct[0, 1]);
		Assert.Equal(1, snake.CurrentX);
	}

	[Fact]
	public void ApplesOnlyInNumberOrderAndOfTheSnakesColour() {
		// Apple 3 before apple 2 is refused, and so is apple 2 of colour 2 for a snake of colour
		// 1.
		Assert.False(step(make(new int[,] { { 1, 3, 2 } }), 1, 0));
		Assert.False(step(make(new int[,] { { 1, 2 } }, new int[,] { { 1, 2 } }), 1, 0));
		Level level = make(new int[,] { { 1, 2, 3 } });
		Assert.True(step(level, 1, 0));
		Assert.Equal(2, level.AllSnakes[0].currentNum);
		Assert.True(step(level, 2, 0));
	}

	[Fact]
	public void WallOrTakenTileIsRefused() {
		Assert.False(step(make(new int[,] { { 1, W } }), 1, 0));
		Level level = make(new int[,] { { 1, 0, 1 }, { 0, 0, 0 } });
		Assert.True(step(level, 1, 0, 0));
		// The other snake may not enter the tile snake 0 now holds, nor may snake 0 step back onto
		// its own start.
		Assert.False(step(level, 1, 0, 1));
		Assert.False(step(level, 0, 0, 0));
	}

	[Fact]
	public void BridgeIsCrossedOnlyAlongItsWay() {
		int[,] grid = { { 0, 1, 0 }, { 0, H, 0 }, { 1, 0, 0 } };
		Level level = make(grid);
		Assert.False(level.canGo(1, 1, 0));
		Assert.True(step(level, 0, 1, 1));
		Assert.True(step(level, 1, 1, 1));
		// Once on the horizontal bridge, snake 1 may not turn down off it, only go on to the
		// right.
		Assert.False(step(level, 1, 2, 1));
		Assert.True(step(level, 2, 1, 1));
		level = make(new int[,] { { 1, V, 0 }, { 0, 0, 0 } });
		Assert.False(level.canGo(1, 0, 0));
	}

	[Fact]
	public void UnderBridgeGivesTheLengthAcrossARowOfBridges() {
		Level level = make(new int[,] { { 1, V, V, 0 }, { 0, H, 0, 0 } });
		// From (0,0), the tile (3,0) lies past two vertical bridges, giving 3; a target on a
		// bridge, or one past a bridge running along the way, gives -1.
		Assert.Equal(3, level.underBridge(3, 0, 0));
		Assert.Equal(-1, level.underBridge(2, 0, 0));
		Assert.Equal(-1, level.underBridge(1, 1, 0));
		level = make(new int[,] { { 0, 1 }, { 0, H }, { 0, 0 } });
		Assert.Equal(2, level.underBridge(1, 2, 0));
		level = make(new int[,] { { 1 }, { V }, { 0 } });
		Assert.Equal(-1, level.underBridge(0, 2, 0));
	}

	[Fact]
	public void OneWayTileIsEnteredAndLeftOnlyItsWay() {
		int[,] grid = { { 1, Values.LEFTTORIGHT, 0 }, { 0, 0, 0 } };
		Level level = make(grid);
		Assert.True(step(level, 0, 1));
		Assert.True(step(level, 1, 1));
		// Entering the left-to-right tile from below is refused; entered from the left, it may be
		// left only to the right.
		Assert.False(step(level, 1, 0));
		level = make(grid);
		Assert.True(step(level, 1, 0));
		Assert.False(step(level, 1, 1));
		Assert.True(step(level, 2, 0));
		level = make(new int[,] { { 0, 0 }, { 0, Values.TOPTOLEFT }, { 0, 1 } });
		Assert.False(step(level, 1, 1));
	}

	[Fact]
	public void PortalCostsTwoMovesAndGoesOnFromItsTwin() {
		Level level = make(new int[,] { { 1, Values.PORTALA, 0 }, { W, W, 0 }, { 0, Values.PORTALB, 0 } });
		Assert.True(step(level, 1, 0));
		SnakeMap snake = level.AllSnakes[0];
		// Portal A gets move 2 and its twin B gets move 3, and the head sits on B at (1,2).
		Assert.Equal(3, snake.NbMoves);
		Assert.Equal(2, snake.MapAct[0, 1]);
		Assert.Equal(3, snake.MapAct[2, 1]);
		Assert.Equal(1, snake.CurrentX);
		Assert.Equal(2, snake.CurrentY);
		Assert.True(level.isOnSecondPortal(0));
		Assert.False(step(level, 2, 0));
		Assert.True(step(level, 0, 2));
		Assert.Equal(-1, level.canCancel(1, 0));
	}

	[Fact]
	public void SprinklerIsOpenOnlyWhileASnakeCoversTheSwitch() {
		Level level = make(new int[,] { { Values.ARROSEUR, 1, Values.SWITCH, 1 } });
		Assert.False(level.canGo(0, 0, 0));
		Assert.True(step(level, 2, 0, 1));
		// Snake 1 on the switch opens the sprinkler; cutting it back to its start closes it again.
		Assert.True(level.canGo(0, 0, 0));
		level.cancelMove(3, 0);
		Assert.False(level.canGo(0, 0, 0));
	}

	[Fact]
	public void CancelMoveCutsTheSnakeBackAndFreesItsTilesAndBridges() {
		Level level = make(new int[,] { { 1, 2, 0 }, { 0, H, 0 }, { 0, 0, 0 } });
		Assert.True(step(level, 1, 0));
		Assert.Equal(2, level.underBridge(1, 2, 0));
		// The target is two rows from the head, so goTo is called directly after underBridge gave
		// the distance 2.
		level.goTo(1, 2, 0);
		Assert.True(step(level, 0, 2));
		Assert.Equal(0, level.canCancel(0, 0));
		Assert.Equal(-1, level.canCancel(0, 2));
		List<int[]> freed = level.cancelMove(0, 0);
		SnakeMap snake = level.AllSnakes[0];
		Assert.Equal(1, snake.NbMoves);
		Assert.Equal(1, snake.currentNum);
		Assert.Equal(0, snake.MapAct[2, 1]);
		// The cut frees the later tiles and the bridge at (1,1), whose entry alone ends in 2, in
		// this order; apple 2 can then be eaten again.
		Assert.Equal(new[] { "1,0,1", "0,2,1", "1,2,1", "1,1,2" }, freed.ConvertAll(t => string.Join(",", t)).ToArray());
		Assert.True(step(level, 1, 0));
	}

	[Fact]
	public void WonWhenTheBoardIsCovered() {
		Level level = make(new int[,] { { 1, 0, 0 }, { W, W, 1 } });
		Assert.True(step(level, 1, 0));
		Assert.False(level.Won);
		Assert.True(step(level, 2, 0));
		// Won turns true only once no non-wall tile is left free.
		Assert.True(level.Won);
	}
}
