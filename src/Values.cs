using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's constants: the four directions, the tile codes of the level files, and the pack chosen
/// in the menu. y grows downward, so TOP lowers it.
/// </summary>
public class Values {

	public static readonly Vector2 RIGHT = new Vector2(1, 0);
	public static readonly Vector2 LEFT = new Vector2(-1, 0);
	public static readonly Vector2 TOP = new Vector2(0, -1);
	public static readonly Vector2 BOTTOM = new Vector2(0, 1);
	public static readonly Vector2[] dirs = { RIGHT, LEFT, TOP, BOTTOM };

	// An empty tile, and in a MapAct a tile the snake has not visited.
	public const int EMPTY = 0;
	public const int WALL = 50;
	public const int VERTICALBRIDGE = 51;
	public const int HORIZONTALBRIDGE = 52;
	public const int PORTALA = 53;
	public const int PORTALB = 54;
	public const int SWITCH = 55;
	public const int ARROSEUR = 56;

	// One-way tiles, named by the side they are entered from and the side they are left by.
	public const int LEFTTORIGHT = 60;
	public const int RIGHTTOLEFT = 61;
	public const int TOPTOBOTTOM = 62;
	public const int BOTTOMTOTOP = 63;
	public const int LEFTTOBOTTOM = 64;
	public const int LEFTTOTOP = 65;
	public const int RIGHTTOBOTTOM = 66;
	public const int RIGHTTOTOP = 67;
	public const int TOPTOLEFT = 68;
	public const int TOPTORIGHT = 69;
	public const int BOTTOMTOLEFT = 70;
	public const int BOTTOMTORIGHT = 71;
	public static readonly List<int> DIRECTIONNALS = new List<int> { LEFTTORIGHT, RIGHTTOLEFT, TOPTOBOTTOM, BOTTOMTOTOP, LEFTTOBOTTOM, LEFTTOTOP,
		RIGHTTOBOTTOM, RIGHTTOTOP, TOPTOLEFT, TOPTORIGHT, BOTTOMTOLEFT, BOTTOMTORIGHT };

	// 1 is a snake's start; 2 and up are its apples, eaten in that order.
	public static readonly List<int> POMMES = new List<int>(System.Linq.Enumerable.Range(1, WALL - 1));

	public const int FIRSTPORTALUSEDA = 1;
	public const int FIRSTPORTALUSEDB = 2;

	public const int NB_PACKS = 2;
	public const int NB_LEVELS = 2;

	public static int PACK_SELECTED = 0;
}
