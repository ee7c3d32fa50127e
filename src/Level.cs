/*
 * Holds the state and move rules of one grid puzzle: snakes start at cells coded 1 in the number
 * map and are extended cell by cell until together they cover every non-wall cell. Each snake's
 * MapAct stamps the cells it covers with their step number, and its NbMoves is the head's step, so
 * the cell stamped NbMoves is the head. A move is tested with canGo, or with underBridge for a
 * straight jump across bridge cells, and applied with goTo, which also handles portals and
 * refreshes Won; cancelMove shortens a snake. Grids are indexed [row, column].
 */
using Ionic.Zlib;
using Ionic.Zip;
using System.Collections.Generic;
using System.Xml.Schema;
using UnityEngine;

public class Level {

	/// <summary>
	/// Tile code per cell, compared against the Values constants; nothing here changes it.
	/// </summary>
	private int[,] numberMap;
	private int[,] solutionMap; 
	/// <summary>
	/// Colour code per cell; a snake may only take apples whose colour matches its start cell.
	/// </summary>
	private int[,] colorMap; 

	private int[,] mapAct;
	private List<SnakeMap> allSnakes; 

	private int w, h;
	/// <summary>
	/// Count of non-wall cells, snake starts included; the puzzle is won when the snakes' NbMoves
	/// add up to it.
	/// </summary>
	private int maxMoves;
	/// <summary>
	/// Set by leavePortal once a snake has stamped both portals; cleared by cancelMove when a
	/// portal cell is cut off, or by cancelPortalUsed.
	/// </summary>
	private bool portalUsed;
	/// <summary>
	/// True only if some cell holds PORTALA; it gates isPortal, leavePortal and the PORTALA side of
	/// the portal tests.
	/// </summary>
	private bool gotPortal;

	private bool won; 

	/// <summary>
	/// Which portal goTo entered first, as Values.FIRSTPORTALUSEDA or FIRSTPORTALUSEDB; -1 until a
	/// portal is entered, and cancelMove does not reset it.
	/// </summary>
	private int firstPortalUsed = -1;



	/// <summary>
	/// Scans the grid once in row-major order. Each cell coded 1 becomes a snake, so snake indices
	/// follow that order; each non-wall cell adds to maxMoves, and a PORTALA cell sets gotPortal.
	/// The arrays are kept by reference.
	/// </summary>
	public Level(int _w, int _h, int[,] _numberMap,int[,] _solutionMap,int[,] _colorMap)
	{
		w = _w;
		h = _h;

		numberMap = _numberMap;
		solutionMap = _solutionMap; 
		colorMap = _colorMap; 
		maxMoves = 0;
	
		won = false; 

		allSnakes = new List<SnakeMap>();

		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				if (numberMap[i, j] == 1)
				{
					// SnakeMap receives the column before the row.
					allSnakes.Add(new SnakeMap(w,h,j,i));
				}

				if (numberMap[i,j] != Values.WALL)
				{
					maxMoves++; 
				}

				if (numberMap[i,j] == Values.PORTALA)
				{
					gotPortal = true; 
				}
			}
		}
	}

	public List<SnakeMap> AllSnakes
	{
		get{ return allSnakes;}
	}

	public int[,] NumberMap
	{
		get{return numberMap; }
	}
	public int[,] ColorMap
	{
		get{return colorMap; }
	}
	public int[,] SolutionMap
	{
		get{return solutionMap; }
	}


	public int H
	{
		get { return h; }
	}

	public int W
	{
		get { return w; }
	}
	public int MaxMoves
	{
		get { return maxMoves; }
	}

	public bool Won
	{
		get{return won; }
	}


	/// <summary>
	/// Delegates to the dragged snake's own adjacency test.
	/// </summary>
	public bool near(int _x, int _y, int _indexDragged)
	{
		if (allSnakes[_indexDragged].isNear(_x,_y))
		{
			return true; 
		}

		return false; 

	}

	/// <summary>
	/// Returns how many cells the head jumps when the target is two or more cells away in a
	/// straight line and every cell in between is a bridge crossed sideways: vertical bridges for a
	/// move along a row, horizontal bridges for a move along a column. Returns -1 if canGo rejects
	/// the target, or if the move is adjacent, diagonal or blocked by any cell in between.
	/// </summary>
	public int underBridge(int _x, int _y, int _indexSnake)
	{
		if (!canGo(_x, _y, _indexSnake))
		{
			return -1; 
		}
		
		Vector2 direction = new Vector2( _x - allSnakes[_indexSnake].CurrentX, _y - allSnakes[_indexSnake].CurrentY ); 

		// Distance is taken from x whenever x changes, otherwise from y; a diagonal offset still
		// gets a distance, but its normalized direction matches none of the four constants, so the
		// loop marks it incorrect.
		int distance; 
		if (direction.x != 0 )
		{
			distance = (int)Mathf.Abs(direction.x);
		}
		else
		{
			distance = (int)Mathf.Abs(direction.y);
		}


		direction.Normalize(); 

		bool correct = true; 
		// The loop walks back from the target toward the head. In the RIGHT case it reads _x - i,
		// so with the target at column 5 and distance 3 it checks columns 4 and 3, the two cells
		// between target and head.
		for (int i = 1 ; i < distance ; i++)
		{
			if (direction == Values.RIGHT)
			{
				if (numberMap[_y, _x -i] != Values.VERTICALBRIDGE)
				{
					correct = false; 
				}
			}
			else if (direction == Values.LEFT)
			{
				if (numberMap[_y, _x + i] != Values.VERTICALBRIDGE)
				{
					correct = false; 
				}
			}
			else if (direction == Values.TOP)
			{
				if (numberMap[_y + i , _x] != Values.HORIZONTALBRIDGE)
				{
					correct = false; 
				}
			}
			else if (direction == Values.BOTTOM)
			{
				if (numberMap[_y - i , _x] != Values.HORIZONTALBRIDGE)
				{
					correct = false; 
				}
			}
			else
			{
				correct = false; 
			}


		}


		// An adjacent target is an ordinary move and gets no jump distance.
		if (distance == 1 || !correct)
		{
			return -1;
		}


		return distance;
	}


	public bool isBridge(int _x, int _y)
	{
		return numberMap[_y, _x] == Values.VERTICALBRIDGE || numberMap[_y, _x] == Values.HORIZONTALBRIDGE;
	}

	/// <summary>
	/// True when the cell is the portal that goTo entered first, according to firstPortalUsed.
	/// </summary>
	public bool isFirstPortal(int _x, int _y)
	{
		if ( (gotPortal &&  numberMap[_y,_x] == Values.PORTALA && firstPortalUsed == Values.FIRSTPORTALUSEDA)
		    || (numberMap[_y,_x] == Values.PORTALB && firstPortalUsed == Values.FIRSTPORTALUSEDB) )
		{
			return true; 
		}

		return false; 
	}


	/// <summary>
	/// True when the snake's head is on one portal and the same snake has already stamped the
	/// other; right after goTo's teleport this holds on the exit portal.
	/// </summary>
	public bool isOnSecondPortal(int _indexSnake)
	{
		if ((gotPortal && numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.PORTALA && allSnakes[_indexSnake].MapAct[(int)getPortalB().y,(int)getPortalB().x] > Values.EMPTY) ||
		    numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.PORTALB && allSnakes[_indexSnake].MapAct[(int)getPortalA().y,(int)getPortalA().x] > Values.EMPTY)
		{
			return true; 
		}
		return false; 
	}


	/// <summary>
	/// Returns the index of a snake whose body covers the cell, meaning a stamp above EMPTY but
	/// below NbMoves, and picks the highest index if several match. Returns -1 if no snake matches,
	/// if the cell is only a head, or if it is the first-entered portal.
	/// </summary>
	public int canCancel(int _x, int _y)
	{
		int returnIndex = -1; 
		for (int i = 0; i < allSnakes.Count; i++)
		{
			if (allSnakes[i].MapAct[_y, _x] > Values.EMPTY && allSnakes[i].MapAct[_y, _x] < allSnakes[i].NbMoves )
			{
				returnIndex = i; 
			}
		}
		if (isFirstPortal(_x,_y))
		{
			returnIndex = -1; 
		}

		return returnIndex;
	}


	/// <summary>
	/// Cuts the snake that covers the cell back so that this cell becomes its head, and returns the
	/// cells that changed. Each cleared cell comes as {x, y, 1}, then each bridge next to a cleared
	/// cell along the axis it is crossed on comes as {x, y, 2}, each listed once. If no snake
	/// covers the cell, index stays 0 and snake 0 is cut.
	/// </summary>
	public List< int[] > cancelMove(int _x, int _y)
	{
		int index = 0; 
		int count = 0; 
		for (int i = 0; i < allSnakes.Count; i++)
		{
			if (allSnakes[i].MapAct[_y, _x] > Values.EMPTY)
			{
				index = i; 
				count ++;
			}
		}
		// The cell's stamp becomes the new step count: with steps 1 to 6 and a cut at step 4, the
		// cells stamped 5 and 6 are cleared below. currentNum is reset so the scan can rebuild it.
		allSnakes[index].NbMoves = allSnakes[index].MapAct[_y,_x]; 
		allSnakes[index].CurrentX = _x; 
		allSnakes[index].CurrentY = _y;
		allSnakes[index].currentNum = 0; 

		List< int[] > tilesNear = new List<int[]>(); 

		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				if (allSnakes[index].MapAct[i,j] > allSnakes[index].NbMoves)
				{
					allSnakes[index].MapAct[i,j] = Values.EMPTY;
					// Dropping a portal cell also clears portalUsed, so leavePortal can fire
					// again.
					if (isPortal(j,i))
					{
						portalUsed = false; 
					}

					tilesNear.Add(new int[] {j, i , 1});
				}
				else if (allSnakes[index].MapAct[i,j] > Values.EMPTY)
				{
					// Rebuilds currentNum as the highest apple code still on the kept path.
					if (numberMap[i,j] > allSnakes[index].currentNum)
					{
						if (Values.POMMES.Contains(numberMap[i,j]))
						{
							allSnakes[index].currentNum = numberMap[i,j]; 
						}
					}
				}
			}
		}

		List<int[]> bonus = new List<int[]>();
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				// A horizontal bridge is reported when a cleared cell lies directly above or below
				// it, a vertical one when a cleared cell lies to its left or right. The offset
				// from bridge to cleared cell is compared without normalizing.
				if (numberMap[i,j] == Values.HORIZONTALBRIDGE)
				{
					foreach(int[] current in tilesNear)
					{
						Vector2 direction = new Vector2(current[0] - j, current[1] - i); 
						if (direction == Values.TOP || direction == Values.BOTTOM)
						{
							int[] temp = {j, i , 2};
							bool add = true; 
						// A linear scan keeps each bridge once, even when several cleared cells
						// touch it.
						foreach(int[] existing in bonus)
							{
								if (temp[0] == existing[0] && temp[1] == existing[1]&& temp[2] == existing[2])
								{
									add = false; 
								}
							}
						if (add) {
							bonus.Add (temp);
						}
						}
					}
				}
				if ( numberMap[i,j] == Values.VERTICALBRIDGE)
				{
					foreach(int[] current in tilesNear)
					{
						Vector2 direction = new Vector2(current[0] - j, current[1] - i); 
						if (direction == Values.LEFT || direction == Values.RIGHT)
						{
							int[] temp = {j, i , 2};
							bool add = true; 
							foreach(int[] existing in bonus)
							{
								if (temp[0] == existing[0] && temp[1] == existing[1]&& temp[2] == existing[2])
								{
									add = false; 
								}
							}
							if (add) {
								bonus.Add (temp);
							}

						}
					}
				}
			}
		}

		foreach (int[] temp in bonus)
		{
			tilesNear.Add(temp); 
		}


		return tilesNear;
	}


	public bool isApple(int _x, int _y)
	{
		if (Values.POMMES.Contains(numberMap[_y, _x]))
		{
			return true; 
		}
		return false; 
	}


	/// <summary>
	/// A head on a vertical bridge may only leave along the column, and a head on a horizontal
	/// bridge only along the row. Any other head returns false, and canGo calls this only for heads
	/// on bridges.
	/// </summary>
	public bool canLeaveBridge(int _x, int _y, int _indexSnake)
	{
		Vector2 direction = new Vector2(_x - allSnakes[_indexSnake].CurrentX,_y - allSnakes[_indexSnake].CurrentY); 
		direction.Normalize(); 
		if (numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.VERTICALBRIDGE)
		{
			if (direction == Values.TOP || direction == Values.BOTTOM)
			{
				return true; 
			}
		}
		else if (numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.HORIZONTALBRIDGE)
		{
			if (direction == Values.LEFT || direction == Values.RIGHT)
			{
				return true; 
			}
		}

		return false; 
	}

	/// <summary>
	/// Each directional tile allows exactly one exit, the direction that ends its name:
	/// LEFTTOBOTTOM exits only BOTTOM, and TOPTORIGHT only RIGHT. A head on any other tile returns
	/// false, so canGo consults this only for directional heads.
	/// </summary>
	public bool canLeaveDirectionnal(int _x, int _y, int _indexSnake)
	{
		Vector2 direction = new Vector2(_x - allSnakes[_indexSnake].CurrentX,_y - allSnakes[_indexSnake].CurrentY); 
		direction.Normalize(); 
		
		if (numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.LEFTTORIGHT)
		{
			if (direction == Values.RIGHT)
			{
				return true; 
			}
		}
		else if (numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.RIGHTTOLEFT)
		{
			if (direction == Values.LEFT)
			{
				return true; 
			}
		}
		else if (numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.TOPTOBOTTOM)
		{
			if (direction == Values.BOTTOM)
			{
				return true; 
			}
		}
		else if (numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.BOTTOMTOTOP)
		{
			if (direction == Values.TOP)
			{
				return true; 
			}
		}
		else if ( numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.BOTTOMTORIGHT)
		{
			if (direction == Values.RIGHT)
			{
				return true; 
			}
		}
		else if ( numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.LEFTTOBOTTOM)
		{
			if (direction == Values.BOTTOM)
			{
				return true; 
			}
		}
		else if ( numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.TOPTOLEFT)
		{
			if (direction == Values.LEFT)
			{
				return true; 
			}
		}
		else if ( numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.RIGHTTOTOP)
		{
			if (direction == Values.TOP)
			{
				return true; 
			}
		}
		else if ( numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.RIGHTTOBOTTOM)
		{
			if (direction == Values.BOTTOM)
			{
				return true; 
			}
		}
		else if ( numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.TOPTORIGHT)
		{
			if (direction == Values.RIGHT)
			{
				return true; 
			}
		}
		else if ( numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.LEFTTOTOP)
		{
			if (direction == Values.TOP)
			{
				return true; 
			}
		}
		else if ( numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.BOTTOMTOLEFT)
		{
			if (direction == Values.LEFT)
			{
				return true; 
			}
		}

		return false; 
	}

	/// <summary>
	/// A directional tile can be entered only from the neighbour its name starts from, and only
	/// when that neighbour is the snake's head. LEFTTORIGHT needs the head at x - 1, TOPTOBOTTOM at
	/// y - 1, and BOTTOMTORIGHT at y + 1.
	/// </summary>
	public bool canGoDirectionnal(int _x, int _y, int _indexSnake)
	{
		if (numberMap[_y, _x] == Values.LEFTTORIGHT)
		{
			if (allSnakes[_indexSnake].MapAct[_y,_x - 1] == allSnakes[_indexSnake].NbMoves)
			{
				return true; 
			}
		}
		else if (numberMap[_y, _x] == Values.RIGHTTOLEFT)
		{
			if (allSnakes[_indexSnake].MapAct[_y, _x + 1] == allSnakes[_indexSnake].NbMoves)
			{
				return true; 
			}		
		}
		else if (numberMap[_y, _x] == Values.TOPTOBOTTOM)
		{
			if (allSnakes[_indexSnake].MapAct[_y-1, _x] == allSnakes[_indexSnake].NbMoves)
			{
				return true; 
			}
		}
		else if (numberMap[_y, _x] == Values.BOTTOMTOTOP)
		{
			if (allSnakes[_indexSnake].MapAct[_y + 1 , _x] == allSnakes[_indexSnake].NbMoves)
			{
				return true; 
			}
		}
		else if (numberMap[_y, _x] == Values.BOTTOMTORIGHT)
		{
			if (allSnakes[_indexSnake].MapAct[_y + 1 , _x] == allSnakes[_indexSnake].NbMoves)
			{
				return true; 
			}
		}
		else if (numberMap[_y, _x] == Values.LEFTTOBOTTOM)
		{
			if (allSnakes[_indexSnake].MapAct[_y, _x - 1] == allSnakes[_indexSnake].NbMoves)
			{
				return true; 
			}
		}
		else if (numberMap[_y, _x] == Values.TOPTOLEFT)

		{
			if (allSnakes[_indexSnake].MapAct[_y - 1, _x] == allSnakes[_indexSnake].NbMoves)
			{
				return true; 
			}
		}
		else if (numberMap[_y, _x] == Values.RIGHTTOTOP)
		{
			if (allSnakes[_indexSnake].MapAct[_y , _x + 1] == allSnakes[_indexSnake].NbMoves)
			{
				return true; 
			}
		}
		else if (numberMap[_y, _x] == Values.RIGHTTOBOTTOM)
		{
			if (allSnakes[_indexSnake].MapAct[_y , _x + 1] == allSnakes[_indexSnake].NbMoves)
			{
				return true; 
			}
		}
		else if (numberMap[_y, _x] == Values.TOPTORIGHT)
		{
			if (allSnakes[_indexSnake].MapAct[_y - 1 , _x] == allSnakes[_indexSnake].NbMoves)
			{
				return true; 
			}
		}
		else if (numberMap[_y, _x] == Values.LEFTTOTOP)
		{
			if (allSnakes[_indexSnake].MapAct[_y , _x - 1] == allSnakes[_indexSnake].NbMoves)
			{
				return true; 
			}
		}
		else if (numberMap[_y, _x] == Values.BOTTOMTOLEFT)
		{
			if (allSnakes[_indexSnake].MapAct[_y + 1 , _x] == allSnakes[_indexSnake].NbMoves)
			{
				return true; 
			}
		}
		return false; 
	}


	/// <summary>
	/// The rules run in order: no snake may have stamped the target, the head must be allowed to
	/// leave its bridge or directional tile in this direction, and then the target's own code
	/// decides. canGo itself does not check that the target is next to the head.
	/// </summary>
	public bool canGo(int _x, int _y, int _indexSnake)
	{
		for (int i = 0; i < allSnakes.Count; i++)
		{
			if (allSnakes[i].MapAct[_y, _x] != Values.EMPTY)
			{
				return false; 
			}
		}
		bool isDirection = false; 

		if (numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.HORIZONTALBRIDGE || numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] == Values.VERTICALBRIDGE && allSnakes[_indexSnake].MapAct[_y, _x] == Values.EMPTY)
		{
			if (!canLeaveBridge(_x,_y,_indexSnake))
			{
				return false; 
			}
		}

		if (Values.DIRECTIONNALS.Contains(numberMap[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX]))
		{
			isDirection = canLeaveDirectionnal(_x,_y,_indexSnake); 
		}
		else
		{
			isDirection = true; 
		}
		if (!isDirection)
		{
			return false;
		}




		if (numberMap[_y, _x] != Values.WALL && allSnakes[_indexSnake].MapAct[_y,_x] == Values.EMPTY)
		{
			// The colour test binds only to the apple test. A snake whose currentNum is 2 may take
			// apple code 3 only where the colour map matches its start cell, while EMPTY, switch
			// and portal cells are open to any snake.
			if (numberMap[_y,_x] == Values.EMPTY || (numberMap[_y,_x] == (allSnakes[_indexSnake].currentNum + 1) &&  ColorMap[allSnakes[_indexSnake].startY,allSnakes[_indexSnake].startX] == colorMap[_y,_x] || numberMap[_y,_x] == Values.SWITCH || numberMap[_y,_x] == Values.PORTALA || numberMap[_y,_x] == Values.PORTALB))
			{ 	 
				return true;
			}
		}
		if (Values.DIRECTIONNALS.Contains(numberMap[_y,_x]) && allSnakes[_indexSnake].MapAct[_y,_x] == Values.EMPTY)
		{
			return canGoDirectionnal(_x, _y, _indexSnake); 
		}


		// The arroseur cell opens once any snake has covered the switch.
		if (numberMap[_y,_x] == Values.ARROSEUR && isSwitchActivated() && allSnakes[_indexSnake].MapAct[_y,_x] == Values.EMPTY)
		{
			return true; 
		}

		// Entering a bridge depends only on the move's axis: horizontal bridges along rows,
		// vertical bridges along columns.
		if (numberMap[_y, _x] == Values.HORIZONTALBRIDGE)
	    {
			return canGoHorizontalBridge( _x, _y, _indexSnake); 
		}
		if (numberMap[_y, _x] == Values.VERTICALBRIDGE)
		{
			return canGoVerticalBridge( _x, _y, _indexSnake); 
		}

		return false; 
	}

	/// <summary>
	/// True if any snake has stamped the cell that getSwitch finds.
	/// </summary>
	public bool isSwitchActivated()
	{
		Vector2 switchPlace = getSwitch(); 
		for (int i = 0; i < allSnakes.Count; i++)
		{
			if (allSnakes[i].MapAct[(int)switchPlace.y,(int)switchPlace.x] != Values.EMPTY)
			{
				return true; 
			}
		}
		return false; 
	}

	/// <summary>
	/// Returns the index of the first snake that covered the arroseur cell, or -1.
	/// </summary>
	public int isArroseurOccuped()
	{
		Vector2 arroseurPlace = getArroseur(); 
		for (int i = 0; i < allSnakes.Count; i++)
		{
			if (allSnakes[i].MapAct[(int)arroseurPlace.y,(int)arroseurPlace.x] != Values.EMPTY)
			{
				return i; 
			}
		}
		return -1; 
	}

	public bool canGoVerticalBridge(int _x, int _y, int _indexSnake)
	{	
		Vector2 direction = new Vector2( _x - allSnakes[_indexSnake].CurrentX, _y - allSnakes[_indexSnake].CurrentY ); 
		direction.Normalize(); 
		if (direction == Values.TOP || direction == Values.BOTTOM)
		{
				return true;
		}	

		return false;
	}
	public bool canGoHorizontalBridge(int _x, int _y, int _indexSnake)
	{
		Vector2 direction = new Vector2( _x - allSnakes[_indexSnake].CurrentX, _y - allSnakes[_indexSnake].CurrentY ); 
		direction.Normalize(); 
		if (direction == Values.RIGHT || direction == Values.LEFT)
		{
			return true;
		}		
		return false;
	}

	public bool isSwitch(int _x, int _y)
	{
		return numberMap[_y, _x] == Values.SWITCH;
	}

	/// <summary>
	/// Row-major scan for the first ARROSEUR cell, returned as (x, y), or (-1, -1) if there is
	/// none; getSwitch and both portal finders work the same way.
	/// </summary>
	public Vector2 getArroseur()
	{
		Vector2 pos = new Vector2(-1, -1); 
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				if (numberMap[i,j] == Values.ARROSEUR)
				{
					pos.x = j; 
					pos.y = i; 
					return pos; 
				}
			}
		}
		return pos; 
	}

	public Vector2 getSwitch()
	{
		Vector2 pos = new Vector2(-1, -1); 
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				if (numberMap[i,j] == Values.SWITCH)
				{
					pos.x = j; 
					pos.y = i; 
					return pos; 
				}
			}
		}

		return pos; 
	}

	public Vector2 getPortalA()
	{
		Vector2 pos = new Vector2(-1, -1); 
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				if (numberMap[i,j] == Values.PORTALA)
				{
					pos.x = j; 
					pos.y = i; 
					return pos; 
				}
			}
		}
		
		return pos; 
	}


	public Vector2 getPortalB()
	{
		Vector2 pos = new Vector2(-1, -1); 
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				if (numberMap[i,j] == Values.PORTALB)
				{
					pos.x = j; 
					pos.y = i; 
					return pos; 
				}
			}
		}
		
		return pos; 
	}



	/// <summary>
	/// True as soon as any cell holds a directional code; hasBridge does the same for bridge codes.
	/// </summary>
	public bool hasDirection()
	{
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{

				if (Values.DIRECTIONNALS.Contains(numberMap[i,j]))
				{
					return true; 

				}
			}
		}

		return false; 
	}


	public bool hasBridge()
	{
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				
				if (Values.HORIZONTALBRIDGE == numberMap[i,j] || Values.VERTICALBRIDGE == numberMap[i,j] )
				{
					return true; 	
				}
			}
		}
		
		return false; 
	}




	/// <summary>
	/// Fires once per use. It returns true when the level has portals, the flag is clear, the
	/// target is not a portal, and this snake has stamped both portal cells, and then it sets
	/// portalUsed. Later calls return false until cancelMove drops a portal cell or
	/// cancelPortalUsed runs.
	/// </summary>
	public bool leavePortal(int _x, int _y, int _indexSnake)
	{
		if (gotPortal && !portalUsed && numberMap[_y, _x] != Values.PORTALA && numberMap[_y, _x] != Values.PORTALB)
		{
			if (allSnakes[_indexSnake].MapAct[(int)getPortalB().y,(int)getPortalB().x] > Values.EMPTY)
			{
				if (allSnakes[_indexSnake].MapAct[(int)getPortalA().y,(int)getPortalA().x] > Values.EMPTY)
				{	
					portalUsed = true;
					return true; 
				}
			}
		}
		return false; 
	}

	public bool isPortal(int _x, int _y)
	{
		if (!gotPortal)
		{
			return false;		
		}
		
		return numberMap[_y, _x] == Values.PORTALA || numberMap[_y, _x] == Values.PORTALB; 

	}


	/// <summary>
	/// Finds the cell stamped one step before the head. Unlike the other finders it returns (row,
	/// column), and (0, 0) when nothing matches.
	/// </summary>
	public Vector2 getPreviousCase(int _indexSnake)
	{
		for (int i = 0; i < H; i ++)
		{
			for (int j = 0; j < W; j ++)
			{
				if (AllSnakes[_indexSnake].MapAct[i,j] == AllSnakes[_indexSnake].NbMoves-1)
				{
					return new Vector2(i,j); 
				}
			}
		}

		return new Vector2(0f,0f); 
	}

	// you can go to _x and _y :O
	public Vector2 goTo(int _x, int _y, int _indexSnake)
	{
		// The returned offset from the old head to the target is not normalized.
		Vector2 direction = new Vector2(_x - allSnakes[_indexSnake].CurrentX, _y - allSnakes[_indexSnake].CurrentY); 

		if (Values.POMMES.Contains(numberMap[_y, _x]))
		{
			// Max keeps currentNum from dropping when a lower apple is taken.
			allSnakes[_indexSnake].currentNum = Mathf.Max(numberMap[_y, _x], allSnakes[_indexSnake].currentNum);
		}

		allSnakes[_indexSnake].CurrentX = _x; 
		allSnakes[_indexSnake].CurrentY = _y;
		// The step count advances before stamping, so the target gets the new NbMoves.
		allSnakes[_indexSnake].NbMoves++; 

		allSnakes[_indexSnake].MapAct[_y, _x] = allSnakes[_indexSnake].NbMoves; 

		// Entering a portal stamps it, then stamps the other portal and moves the head there.
		// Starting from step 4, PORTALA gets 5, PORTALB gets 6, and NbMoves ends at 6.
		if (numberMap[_y,_x] == Values.PORTALA)
		{
			firstPortalUsed = Values.FIRSTPORTALUSEDA; 
			Vector2 pos = getPortalB(); 
	
			allSnakes[_indexSnake].CurrentX = (int)pos.x; 
			allSnakes[_indexSnake].CurrentY = (int)pos.y;
			allSnakes[_indexSnake].NbMoves +=1; 
			allSnakes[_indexSnake].MapAct[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] = allSnakes[_indexSnake].NbMoves;
		}
		else if (numberMap[_y,_x] == Values.PORTALB)
		{
			firstPortalUsed = Values.FIRSTPORTALUSEDB; 
			Vector2 pos = getPortalA(); 
	
			allSnakes[_indexSnake].CurrentX = (int)pos.x; 
			allSnakes[_indexSnake].CurrentY = (int)pos.y;
			allSnakes[_indexSnake].NbMoves +=1; 
			allSnakes[_indexSnake].MapAct[allSnakes[_indexSnake].CurrentY, allSnakes[_indexSnake].CurrentX] = allSnakes[_indexSnake].NbMoves;
		}

		updateWon();
		return direction; 
	}

	/// <summary>
	/// Won holds only while the snakes' step counts add up exactly to maxMoves; for example, two
	/// snakes at 5 and 7 steps win a level with 12 non-wall cells. It is recomputed after each
	/// move, so it can fall back to false.
	/// </summary>
	public void updateWon()
	{
		int total = 0; 
		for (int i = 0; i < AllSnakes.Count; i++)
		{
			total += allSnakes[i].NbMoves;
		}
		if (total == maxMoves)
		{
			won = true; 
		}
		else
		{
			won = false; 
		}
	}

	public void cancelPortalUsed()
	{
		this.portalUsed = false; 
	}


	/// <summary>
	/// Returns the index of the first snake whose head is on the cell, or -1.
	/// </summary>
	public int GetSnakeAt(int _x ,int _y)
	{
		for (int i = 0; i < this.allSnakes.Count; i++)
		{
			if (allSnakes[i].MapAct[_y,_x] == allSnakes[i].NbMoves)
			{
				return i; 
			}
		}
		return -1; 
	}

	public void whereAmI()
	{
	}

	public void sayState()
	{
		string text = string.Empty; 
		for (int i = 0; i < this.h; i++)
		{
			for (int j = 0; j < this.w; j++)
			{
				text += solutionMap[i,j] +"  ";
			}
			text += "\n";
		}

	}

	/// <summary>
	/// Row-major scan for the first cell with this solution number, returned as (x, y), or (-1, -1)
	/// if there is none.
	/// </summary>
	public Vector2 findSolutionCoord(int nbSol)
	{
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				if (solutionMap[i,j] == nbSol)
				{
					return new Vector2(j, i); 
				}
			}
		}
		return new Vector2(-1,-1); 
	}

	/// <summary>
	/// Returns the index of the snake that starts on this cell, or -1.
	/// </summary>
	public int IsSnakeStart(int _x, int _y)
	{
		for (int i = 0; i < allSnakes.Count; i++)
		{
			if (allSnakes[i].startX == _x && allSnakes[i].startY == _y)
			{
				return i; 
			}
		}
		return -1; 

	}

	/// <summary>
	/// True when any colour code exceeds 1.
	/// </summary>
	public bool hasMultipleSnakes()
	{
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				if (colorMap[i,j] > 1)
				{
					return true; 
				}
			}
		}
		return false; 
	}

	/// <summary>
	/// Apple code 1 is skipped, since the constructor treats that code as a snake start;
	/// getNbApples counts with the same test.
	/// </summary>
	public bool hasApple()
	{
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				if (Values.POMMES.Contains(numberMap[i,j]) && numberMap[i,j] > 1) 
				{
					return true; 
				}
			}
		}

		return false; 
	}

	public int getNbBridges()
	{
		int nb = 0; 
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				if (numberMap[i,j] == Values.VERTICALBRIDGE || numberMap[i,j] == Values.HORIZONTALBRIDGE)
				{
					nb++; 
				}
			}
		}
		return nb; 
	}

	/// <summary>
	/// hasGentle and hasPink test for colour codes 3 and 2 respectively.
	/// </summary>
	public bool hasGentle()
	{
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				if (ColorMap[i,j] == 3)
				{
					return true;
				}
			}
		}
		return false; 
	}

	public bool hasPink()
	{
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				if (ColorMap[i,j] == 2)
				{
					return true;
				}
			}
		}
		return false; 
	}


	public int getNbApples()
	{
		int k = 0; 
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				if ( Values.POMMES.Contains(numberMap[i,j]) && numberMap[i,j] > 1)
				{
					k ++; 
				}
			}
		}
		return k; 
	}

	/// <summary>
	/// True when the snakes cover every non-wall cell except at least one bridge that no snake has
	/// stamped. With maxMoves 20, 18 steps taken and two untouched bridges, 18 + 2 = 20, so the
	/// result is true.
	/// </summary>
	public bool isWonWithoutBridges()
	{
		int total = 0; 
		for (int i = 0; i < AllSnakes.Count; i++)
		{
			total += allSnakes[i].NbMoves;
		}

		int notUsedTotal = 0; 

		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				if (numberMap[i,j] == Values.VERTICALBRIDGE || numberMap[i,j] == Values.HORIZONTALBRIDGE)
				{
					bool used = false; 
					foreach(SnakeMap snake in allSnakes)
					{
						if (snake.MapAct[i,j] > Values.EMPTY)
						{
							used = true; 
						}
					}
					if (!used)
					{
						notUsedTotal ++; 
					}
				}
			}
		}

		if ( total + notUsedTotal == this.maxMoves && notUsedTotal > 0)
		{
			return true; 
		}


		return false; 
	}

}
