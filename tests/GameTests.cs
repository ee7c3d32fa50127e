/*
 * Plays levels through Scene's text commands and checks the printed screen and the game's state.
 * Each test builds a fresh Scene, often through open, which sets ManagerVars' levelsDone so the
 * wanted level is unlocked, then picks its pack and level. The run helper feeds a script and keeps
 * only the last screen, so tests compare screens before and after a step to show a move was
 * refused. Commands give x then y, while cases is indexed row first.
 */
using UnityEngine;
using Xunit;

// The game played through GameScript in the example's scene.
public class GameTests {

	// Runs the commands, one a line, and returns what the screen showed after the last one.
	static string run(Scene scene, string commands) {
		string shown = "";
		// Commands are split on semicolons, and every screen but the last is dropped.
		foreach (string line in commands.Split(';')) shown = scene.Run(line);
		return shown;
	}

	// Opens a level, with the levels before it done, as a loaded cloud copy would have them.
	static Scene open(int pack, int level) {
		Scene scene = new Scene();
		// Pack 2 gets pack 1 counted as two levels done: open(2, 2) sets levelsDone to 2 and 1,
		// open(1, 2) to 1 and 0.
		ManagerVars.instance.levelsDone[0] = pack == 2 ? 2 : level - 1;
		ManagerVars.instance.levelsDone[1] = pack == 2 ? level - 1 : 0;
		run(scene, "pack " + pack + ";level " + level);
		return scene;
	}

	/// <summary>
	/// Drags through eight tiles from x 0, y 0 to x 1, y 2, then lifts.
	/// </summary>
	const string tutorialWin = "down 0 0;move 1 0;move 2 0;move 2 1;move 1 1;move 0 1;move 0 2;move 1 2;up";

	[Fact]
	public void MenusShowProgressAndLockedButtonsDoNothing() {
		Scene scene = new Scene();
		string packs = "packs:  1 Hole+Snake01_Hole_Start  2 Hole2 (locked)\n";
		Assert.StartsWith("camera aspect 0.6\n", scene.opening);
		Assert.EndsWith(packs, scene.opening);
		// A locked pack button does nothing, so only the packs line comes back.
		Assert.Equal(packs, scene.Run("pack 2"));
		Assert.Equal("levels of pack 1:  1 Apple_04  2 Apple_03 (locked)\nback button: Btn_Back_Off\n", scene.Run("pack 1"));
		Assert.Equal(0, Values.PACK_SELECTED);
		// Level 2 of pack 1 is locked here, so no board tile appears.
		Assert.DoesNotContain("level1Tile", scene.Run("level 2"));
		Assert.StartsWith("back button pressed: Btn_Back_On\npacks:", scene.Run("back"));
		Assert.Equal("the back button is not shown\n", scene.Run("back"));
		// Back left the level buttons hidden, so level 1 is refused.
		Assert.Equal("no level button 1 shown\n" + packs, scene.Run("level 1"));
	}

	[Fact]
	public void BoardIsBuiltFromTheLevelFile() {
		Scene scene = open(2, 2);
		// Drops the screen's first line so only the board rows are compared.
		Assert.Equal(
			"0hole_start      level2Tile       portal           level2Tile       \n" +
			"4blocs           caseSwitch       level2Tile       0apples:1        \n" +
			"portal           level2Tile       level2Tile       arroseurAnim     \n", scene.screen().Substring(scene.screen().IndexOf('\n') + 1));
		Assert.Contains("level1Tile01     simpleArrow      level1Tile01     1hole_start      ", open(1, 2).screen());
		Scene bridges = open(2, 1);
		Assert.Contains("level2Tile       bridgeV          bridge_H         level2Tile", bridges.screen());
		// The bridges at row 1, columns 1 and 2 are checked for the depth each overlay sits at.
		Assert.Equal(-18f, bridges.game.cases[1, 1].SpriteOver.transform.localPosition.z);
		Assert.Equal(-20f, bridges.game.cases[1, 2].SpriteOver.transform.localPosition.z);
		Assert.Equal(-10f, bridges.game.cases[1, 2].SpriteSnakeUnder.transform.localPosition.z);
		// Column 4 lies past the four-column board.
		Assert.Equal("no tile at 4 0\n", scene.Run("down 4 0"));
	}

	[Fact]
	public void DraggingMovesTheHeadAndRefusesAWallOrAnAppleOutOfOrder() {
		Scene scene = open(1, 1);
		string before = run(scene, "down 0 0;move 1 0;move 2 0;move 2 1");
		// A refused drag leaves the screen unchanged, which this equality shows.
		Assert.Equal(before, run(scene, "move 2 2"));
		Assert.Contains("0hole_H          0body_H          0corner_LD       \nlevel1Tile03     0apples:1        0head_B", before);
		scene = open(1, 2);
		before = run(scene, "down 0 0;move 0 1;move 1 1");
		Assert.Equal(before, run(scene, "move 2 1"));
		Assert.Contains("0corner_TR       0head_H          0apples:2", before);
	}

	[Fact]
	public void BridgeIsPassedUnderThenCrossedOver() {
		Scene scene = open(2, 1);
		string shown = run(scene, "down 0 0;move 1 0;move 1 1");
		// While the head is on the bridge tile no head_B shows; once past it, the body under the
		// bridge stays in SpriteSnakeUnder.
		Assert.DoesNotContain("head_B", shown);
		shown = run(scene, "move 1 2");
		CaseScript bridge = scene.game.cases[1, 1];
		Assert.Contains("0head_B", shown);
		Assert.True(bridge.SpriteSnakeUnder.gameObject.active);
		Assert.Equal("0body_V", bridge.SpriteSnakeUnder.mainTexture.name);
		// The loop back crosses the same bridge on top, horizontally, while the body beneath
		// stays.
		shown = run(scene, "move 0 2;move 0 1;move 1 1;move 2 1;move 3 1");
		Assert.Contains("0corner_LD       0body_H_Bridge   bridge_H         0head_H", shown);
		Assert.True(bridge.SpriteSnakeUnder.gameObject.active);
	}

	[Fact]
	public void SwitchOpensTheSprinklerAndPortalsLeadToTheirTwin() {
		Scene scene = open(2, 2);
		// Entering the portal at x 2, y 0 puts the head at the start of a row, at its twin.
		string shown = run(scene, "down 0 0;move 1 0;move 2 0");
		Assert.Contains("\n0head_H          level2Tile", shown);
		shown = run(scene, "move 1 2;move 2 2");
		// The move onto the sprinkler at x 3, y 2 is refused.
		Assert.Equal(shown, run(scene, "move 3 2"));
		// Pressing the body at x 1, y 0 cuts the snake back there; the switch at x 1, y 1 then
		// clears the sprinkler from the bottom row.
		shown = run(scene, "up;down 1 0;move 1 1");
		Assert.Contains("0head_B          level2Tile       0apples:1        \nportal           level2Tile       level2Tile       level2Tile", shown);
		shown = run(scene, "move 2 1;move 2 0;move 1 2;move 2 2;move 3 2");
		Assert.EndsWith("0hole_H          0body_H          0body_H          0head_H          \n", shown);
	}

	[Fact]
	public void TouchingTheBodyCutsTheSnakeBackAndFreesTheBridgeBelow() {
		Scene scene = open(2, 1);
		run(scene, "down 0 0;move 1 0;move 1 2;move 0 2;up");
		CaseScript bridge = scene.game.cases[1, 1];
		Assert.Equal(0, bridge.SnakeUnderBridgeIndex);
		// Pressing a body tile before the bridge cuts the snake there and resets the bridge's
		// under-index to -1.
		string shown = run(scene, "down 1 0");
		Assert.Equal(-1, bridge.SnakeUnderBridgeIndex);
		Assert.False(bridge.SpriteSnakeUnder.gameObject.active);
		Assert.Contains("0hole_H          0head_H          level2Tile", shown);
		Assert.Contains("0apples:1        level2Tile", shown);
		shown = run(scene, "move 2 0;move 1 0");
		Assert.Contains("0hole_H          0head_H          level2Tile", shown);
	}

	[Fact]
	public void WinRecordsTheProgressThatTheMenusShow() {
		Scene scene = open(1, 1);
		string shown = run(scene, tutorialWin);
		Assert.Contains("0tail_H", shown);
		Assert.EndsWith("won\n", shown);
		// After a win, further drags change nothing.
		Assert.Equal(shown, run(scene, "down 1 2;move 1 1;up"));
		Assert.Equal(1, ManagerVars.instance.levelsDone[0]);
		// Level 2 of pack 1 loses its locked mark once level 1 is won.
		Assert.Contains("levels of pack 1:  1 Apple_05  2 Apple_04\n", run(scene, "back"));
	}

	[Fact]
	public void HintShowsTheSolutionsNumbers() {
		string shown = run(open(1, 2), "hint");
		// The hint labels tiles with their step numbers along the solution.
		Assert.Contains("0hole_start:1    0apples:2        simpleArrow:3    level1Tile02:4", shown);
		Assert.Contains("level1Tile03:13  1apples:14       level1Tile03:15  level1Tile04:16", shown);
	}

	[Fact]
	public void HandLoopsOnTheFirstLevelUntilTheFirstMove() {
		Scene scene = open(1, 1);
		Vector3 start = scene.handSprite.transform.localPosition;
		// Thirty frames are enough for the hand to have moved; after 400 more it still shows, with
		// its tween enabled.
		run(scene, "frames 30");
		Assert.NotEqual(start, scene.handSprite.transform.localPosition);
		string shown = run(scene, "frames 400");
		Assert.Contains("hand at", shown);
		Assert.True(scene.handSprite.GetComponent<TweenPosition>().enabled);
		// The first move hides the hand, and level 2 never shows it.
		Assert.DoesNotContain("hand at", run(scene, "down 0 0;move 1 0"));
		Assert.DoesNotContain("hand at", run(open(1, 2), "frames 1"));
	}

	[Fact]
	public void HeadBlinksAndHissesAndTheSprinklerSprays() {
		Scene scene = open(2, 2);
		// The sprinkler at row 2, column 3 turns within six frames.
		Quaternion spray = scene.game.cases[2, 3].SpriteOver.transform.localRotation;
		run(scene, "frames 6");
		Assert.NotEqual(spray, scene.game.cases[2, 3].SpriteOver.transform.localRotation);
		run(scene, "down 0 0;move 1 0");
		CaseScript head = scene.game.cases[0, 1];
		bool blinked = false, tongue = false;
		// Over 250 single frames the head at x 1, y 0 must blink and hiss at least once each; the
		// hiss appears because screen lists newly played clips.
		for (int i = 0; i < 250; i++) {
			string shown = scene.Run("frames 1");
			blinked = blinked || head.SpriteSnake.mainTexture.name == "0eyes_H";
			tongue = tongue || shown.Contains("sound: snakeHiss");
		}
		Assert.True(blinked);
		Assert.True(tongue);
	}
}
