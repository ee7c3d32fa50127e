using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Starts the game: the pack and level menus, the board of the chosen level, the snakes moved by the
/// finger and drawn after each change, the win, the hint and the tutorial hand. A level is the text
/// file Resources/levels/PACK_LEVEL: its width and height, then its number, solution and colour
/// grids, row by row, in the codes of Values.
/// </summary>
public class GameScript : MonoBehaviour {

	public GameObject casePrefab;
	public ButtonSelectorScript[] packButtons;
	public ButtonSelectorScript[] levelButtons;
	public ButtonScript backButton;
	public HandScript hand;

	public Level level;
	public CaseScript[,] cases;

	// 0 the pack menu, 1 the level menu, 2 the board.
	private int screen = 0;
	private int levelSelected;
	private int dragged = -1;
	private int lastX, lastY;
	private bool arroseurOn;
	private List<GameObject> copies = new List<GameObject>();

	// Use this for initialization
	void Start () {
		PluginScript.Instance.eventHandler = new MyEventHandler();
		hand.gameObject.SetActiveRecursively(false);
		showPacks();
	}
	
	// Update is called once per frame
	void Update () {
		// The progress may change while a menu shows, as when the cloud copy loads.
		if(screen == 0){
			refreshPacks();
			for(int p = 0; p < packButtons.Length; p++){
				if(packButtons[p].isClicked() && isPackUnlocked(p)){
					Values.PACK_SELECTED = p;
					showLevels();
				}
			}
		}
		else if(screen == 1){
			refreshLevels();
			for(int l = 0; l < levelButtons.Length; l++){
				// Levels are done in order, so the first one not done is the only one unlocked.
				if(levelButtons[l].isClicked() && l <= ManagerVars.instance.levelsDone[Values.PACK_SELECTED]){
					levelSelected = l;
					buildBoard();
				}
			}
		}
		else{
			updateTouch();
		}
	}

	private bool isPackComplete(int _pack){
		return ManagerVars.instance.levelsDone[_pack] >= levelButtons.Length;
	}

	private bool isPackUnlocked(int _pack){
		return _pack == 0 || isPackComplete(_pack - 1);
	}

	private void showButtons(ButtonSelectorScript[] _buttons, bool _show){
		foreach(ButtonSelectorScript button in _buttons){
			button.gameObject.SetActiveRecursively(_show);
		}
	}

	private void showPacks(){
		screen = 0;
		showButtons(levelButtons, false);
		showButtons(packButtons, true);
		refreshPacks();
	}

	private void refreshPacks(){
		for(int p = 0; p < packButtons.Length; p++){
			packButtons[p].setButtonPack(p, isPackUnlocked(p), isPackComplete(p));
		}
	}

	private void showLevels(){
		screen = 1;
		showButtons(packButtons, false);
		showButtons(levelButtons, true);
		backButton.gameObject.SetActiveRecursively(true);
		refreshLevels();
	}

	private void refreshLevels(){
		int done = ManagerVars.instance.levelsDone[Values.PACK_SELECTED];
		for(int l = 0; l < levelButtons.Length; l++){
			levelButtons[l].setButtonLevel(l, l <= done, l < done);
		}
	}

	/// <summary>
	/// Called by name by the back button: from the board to the level menu, from there to the packs.
	/// </summary>
	public void back(){
		if(screen == 2){
			leaveBoard();
			showLevels();
		}
		else if(screen == 1){
			backButton.gameObject.SetActiveRecursively(false);
			showPacks();
		}
	}

	/// <summary>
	/// Called by name by the hint button: shows the solution's numbers on the board.
	/// </summary>
	public void hint(){
		if(screen != 2){
			return;
		}
		for(int n = 1; level.findSolutionCoord(n).x >= 0; n++){
			Vector2 pos = level.findSolutionCoord(n);
			cases[(int)pos.y, (int)pos.x].ShowHintNumber(n);
		}
	}

	private int[,] readGrid(int[] _numbers, int _index){
		int w = _numbers[0];
		int h = _numbers[1];
		int[,] grid = new int[h, w];
		for(int i = 0; i < h; i++){
			for(int j = 0; j < w; j++){
				grid[i, j] = _numbers[2 + _index * w * h + i * w + j];
			}
		}
		return grid;
	}

	private void buildBoard(){
		screen = 2;
		showButtons(levelButtons, false);
		TextAsset file = Resources.Load("levels/" + Values.PACK_SELECTED + "_" + levelSelected) as TextAsset;
		string[] words = file.text.Split(new char[]{' ', '\t', '\r', '\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		int[] numbers = new int[words.Length];
		for(int k = 0; k < words.Length; k++){
			numbers[k] = int.Parse(words[k]);
		}
		int w = numbers[0];
		int h = numbers[1];
		level = new Level(w, h, readGrid(numbers, 0), readGrid(numbers, 1), readGrid(numbers, 2));
		cases = new CaseScript[h, w];

		// Fresh copies for each board, since a square's setup runs once per copy.
		Spawner.InitPrefab(casePrefab, w * h);
		System.Random rnd = new System.Random(Values.PACK_SELECTED * 10 + levelSelected);
		for(int i = 0; i < h; i++){
			for(int j = 0; j < w; j++){
				GameObject copy = Spawner.Instantiate(casePrefab);
				copies.Add(copy);
				copy.transform.localPosition = new Vector3(j - w / 2f, h / 2f - i, 0);
				CaseScript square = copy.GetComponent<CaseScript>();
				cases[i, j] = square;
				square.hideSprites();
				square.setId(i, j);
				if(Values.PACK_SELECTED % 2 == 0){
					square.setTile();
				}else{
					square.setTileLvl2();
				}
				int number = level.NumberMap[i, j];
				if(number == Values.WALL){
					square.setWall(rnd);
				}else if(Values.POMMES.Contains(number)){
					square.setPomme(number, level.ColorMap[i, j], rnd);
				}else if(number == Values.VERTICALBRIDGE){
					square.setVerticalBridge();
				}else if(number == Values.HORIZONTALBRIDGE){
					square.setHorizontalBridge();
				}else if(number == Values.PORTALA){
					square.setPortalA();
				}else if(number == Values.PORTALB){
					square.setPortalB();
				}else if(number == Values.SWITCH){
					square.setSwitch();
				}else if(number == Values.ARROSEUR){
					square.setArroseur();
				}else if(Values.DIRECTIONNALS.Contains(number)){
					square.setDirectionnal(number);
				}else if(rnd.Next(3) == 0){
					square.setFlowers(rnd.Next(2), rnd);
				}
				square.changeZ();
			}
		}
		arroseurOn = true;
		dragged = -1;

		// The tutorial hand loops on the first level.
		if(Values.PACK_SELECTED == 0 && levelSelected == 0){
			hand.gameObject.SetActiveRecursively(true);
			hand.setTpReceiver(hand.gameObject);
			hand.Show();
		}
	}

	private void leaveBoard(){
		foreach(GameObject copy in copies){
			Spawner.Destroy(copy);
		}
		copies.Clear();
		Spawner.DestroyPrefab(casePrefab);
		hand.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// While a square is pressed, the square under the finger picks a snake, cuts one back, or moves
	/// the picked snake's head there.
	/// </summary>
	private void updateTouch(){
		bool touched = false;
		foreach(CaseScript square in cases){
			if(square.EndTouch){
				square.EndTouch = false;
				dragged = -1;
			}
			touched = touched || square.IsTouched;
		}
		if(!touched || level.Won || UICamera.hoveredObject == null || UICamera.hoveredObject.GetComponent<CaseScript>() == null){
			return;
		}
		Vector2 pos = UICamera.hoveredObject.GetComponent<CaseScript>().getCoord();
		int x = (int)pos.x;
		int y = (int)pos.y;
		if(dragged == -1){
			dragged = level.GetSnakeAt(x, y);
			if(dragged == -1 && level.canCancel(x, y) != -1){
				dragged = level.canCancel(x, y);
				cancel(x, y);
			}
		}
		else if(x != lastX || y != lastY){
			SnakeMap snake = level.AllSnakes[dragged];
			int distance = level.underBridge(x, y, dragged);
			if(level.near(x, y, dragged) && level.canGo(x, y, dragged)){
				level.goTo(x, y, dragged);
				moved();
			}
			else if(distance > 0){
				Vector2 dir = way(new Vector2(snake.CurrentX, snake.CurrentY), new Vector2(x, y));
				level.goTo(x, y, dragged);
				for(int k = 1; k < distance; k++){
					cases[y - k * (int)dir.y, x - k * (int)dir.x].setSnakeUnder(dir, 0, dragged, snake.NbMoves, color(dragged));
				}
				moved();
			}
			else if(level.canCancel(x, y) == dragged){
				cancel(x, y);
			}
		}
		lastX = x;
		lastY = y;
	}

	private int color(int _index){
		SnakeMap snake = level.AllSnakes[_index];
		return level.ColorMap[snake.startY, snake.startX] - 1;
	}

	private void moved(){
		hand.gameObject.SetActiveRecursively(false);
		draw(dragged);
		if(level.Won){
			ManagerVars.instance.levelsDone[Values.PACK_SELECTED] = Mathf.Max(ManagerVars.instance.levelsDone[Values.PACK_SELECTED], levelSelected + 1);
			foreach(SnakeMap snake in level.AllSnakes){
				cases[snake.startY, snake.startX].setTail();
			}
		}
	}

	private void cancel(int _x, int _y){
		List<int[]> freed = level.cancelMove(_x, _y);
		foreach(int[] tile in freed){
			CaseScript square = cases[tile[1], tile[0]];
			if(tile[2] == 1){
				square.hideSnake();
			}
			// A bridge beside a freed tile: its snake underneath is gone if it was this one, further on.
			else if(square.SnakeUnderBridgeIndex == dragged && square.NbMovesUnderBridge > level.AllSnakes[dragged].NbMoves){
				square.hideSnakeUnder();
			}
		}
		draw(dragged);
	}

	private static Vector2 way(Vector2 _from, Vector2 _to){
		Vector2 dir = new Vector2(_to.x - _from.x, _to.y - _from.y);
		dir.Normalize();
		return dir;
	}

	/// <summary>
	/// Draws the snake from its MapAct, in the order of its moves. Going through a portal, the snake
	/// enters the first one straight and comes out of its twin as out of its hole.
	/// </summary>
	private void draw(int _index){
		SnakeMap snake = level.AllSnakes[_index];
		int n = snake.NbMoves;
		Vector2[] parts = new Vector2[n + 2];
		for(int i = 0; i < level.H; i++){
			for(int j = 0; j < level.W; j++){
				if(snake.MapAct[i, j] > Values.EMPTY){
					parts[snake.MapAct[i, j]] = new Vector2(j, i);
				}
			}
		}
		Vector2 dir = Values.RIGHT;
		for(int k = 1; k <= n; k++){
			int x = (int)parts[k].x;
			int y = (int)parts[k].y;
			CaseScript square = cases[y, x];
			bool jumpIn = k > 1 && level.isPortal(x, y) && level.isPortal((int)parts[k - 1].x, (int)parts[k - 1].y);
			bool jumpOut = k < n && level.isPortal(x, y) && level.isPortal((int)parts[k + 1].x, (int)parts[k + 1].y);
			Vector2 inDir = (k > 1 && !jumpIn) ? way(parts[k - 1], parts[k]) : dir;
			Vector2 outDir = (k < n && !jumpOut) ? way(parts[k], parts[k + 1]) : inDir;
			bool pomme = level.isApple(x, y);
			if(k == 1){
				if(n == 1){
					square.setReset(true, color(_index));
				}else{
					square.setFirstPart(outDir, 0, color(_index));
				}
			}
			else if(k == n){
				square.setHead(inDir, color(_index), 0, pomme);
			}
			else if(jumpIn){
				square.setFirstPart(outDir, 0, color(_index));
			}
			else if(inDir == outDir){
				if(inDir == Values.RIGHT || inDir == Values.LEFT){
					square.setHorizontalBody(0, pomme, level.isBridge(x, y), color(_index));
				}else{
					square.setVerticalBody(0, pomme, level.isBridge(x, y), color(_index));
				}
			}
			else{
				square.setCorner(inDir, outDir, 0, pomme, color(_index));
			}
			dir = outDir;
		}

		// The sprinkler sprays while no snake covers the switch.
		if(level.getSwitch().x >= 0 && level.isSwitchActivated() == arroseurOn){
			arroseurOn = !arroseurOn;
			Vector2 arroseur = level.getArroseur();
			if(arroseurOn){
				cases[(int)arroseur.y, (int)arroseur.x].setArroseur();
			}else{
				cases[(int)arroseur.y, (int)arroseur.x].setArroseurOff();
			}
		}
	}
}
