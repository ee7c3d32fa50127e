using UnityEngine;

using System.Xml.Serialization;


public class SnakeMap{
	public int[,] MapAct;
	public Vector2 dirAct;
	public bool alreadyMoved;
	
	public int snakePart = 1;
	
	private int w, h;
	
	private int currentX, currentY;
	public int startX, startY;
	private int nbMoves;
	
	public int currentNum;

	
	/// <summary>
	/// Constructor of the Snake Map
	/// </summary>
	/// <param name="_w">the width of the map</param>
	/// <param name="_h">the height of the map</param>
	/// <param name="_startX">the 'x' position of the start</param>
	/// <param name="_startY">the 'y' position of the start</param>
	public SnakeMap(int _w, int _h, int _startX, int _startY){
		w = _w;
		h = _h;
		
		// Indexed [row, column], so y comes first everywhere in this class.
		MapAct = new int[h, w];
		
		startX = _startX;
                startY = _startY;
		currentX = startX;
        	currentY = startY;
		
		// Move numbers start at 1; a cell holding 0 has not been visited.
		nbMoves = 1;
		
		// The start cell must lie inside the map, or this throws.
		MapAct[startY, startX] = nbMoves; // the start of the Snake
                currentNum = 1;
	}
	
	/// <summary>
	/// Gets or sets the width of the map
	/// </summary>
	public int W {
		get {
			return w;
		}
		set {
			w = value;
		}
	}

	/// <summary>
	/// Gets or sets the nb moves.
	/// </summary>
	/// <value>The current number of Moves assigned to the current case.</value>
	public int NbMoves {
		get {
			return nbMoves;
		}
		set {
			nbMoves = value;
		}
	}
	
	/// <summary>
	/// Gets or sets the current X position
	/// </summary>
	public int CurrentX {
		get {
			return currentX;
		}
		set {
			currentX = value;
		}
	}
	
	/// <summary>
	/// Gets or sets the current Y position
	/// </summary>
	public int CurrentY {
		get {
			return currentY;
		}
		set {
			currentY = value;
		}
	}

        public void updateSnakePart()
        {
            // Alternates between 1 and 2 on each call; any other value is reset to 2.
            if (snakePart == 1)
                snakePart = 2;
            else
                snakePart = 1;
        }
	
	/// <summary>
	/// Determines if the (x,y) position is near next to current position
	/// </summary>
	/// <returns><c>true</c> if the (x,y) position is near next to current position; otherwise, <c>false</c>.</returns>
	/// <param name="_x">The 'x' position to check</param>
	/// <param name="_y">The 'y' position to check</param>
	public bool isNear(int _x, int _y){
		// True when (_x, _y) plus one of the directions lands on the current cell, that is, the
		// cell is one step away in that direction.
		foreach(Vector2 dir in Values.dirs){
			if ((_x+dir.x == currentX) && (_y+dir.y == currentY)){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Finds the last case in the MapAct array containing the number _nbMove
	/// </summary>
	/// <returns>The 'x' and 'y' of the position</returns>
	/// <param name="_nbMove">f the number to search for</param>
	public Vector2 findLastCase(int _nbMove){
		for(int i = 0; i < h; i++){
			for (int j = 0; j < w; j++){
				// Searches for _nbMove - 1, the cell visited just before; for example, 5 finds the
				// cell marked 4. The first match in row-major order wins.
				if (MapAct[i,j] == _nbMove-1){
					return new Vector2(j,i);
				}
			}
		}
		// (-1, -1) means no cell holds that number, for example when _nbMove is 1 and the board
		// has no 0 cells.
		return new Vector2(-1,-1);	// never happen, avoid exit of scope
	}
	
	public void WhoAmI(){
		string k = string.Empty;
		
		for (int i = 0; i < h; i++){
			for (int j = 0; j < w; j++){
				// Builds a text dump of the grid, one row per line; the string is built and then
				// dropped.
				k += MapAct[i,j] + " ";
			}
			k += "\n";
		}
	}
}
