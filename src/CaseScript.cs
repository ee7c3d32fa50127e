/*
 * Renders one cell of a grid board by switching textures, transforms and visibility on six stacked
 * layers: a base tile, a layer beneath the snake, the snake piece, an overlay, a number label and
 * a flower. Board code first gives the cell a fixed role (wall, pomme, bridge, portal, switch,
 * arrow or pack button), then calls the head, body, corner, tail and hide methods as a snake
 * passes through. setHead turns on a blink and tongue cycle that Update advances each frame. Flags
 * such as snakeUnderBridge, isApple and isArroseur persist between calls and decide which layers
 * the snake setters and hideSnake keep visible. changeZSelector shifts layer depth by row once,
 * and later setters keep that depth by reading it back through getZ.
 */
using UnityEngine;
using System;

public class CaseScript : MonoBehaviour {
	
	/// <summary>
	/// Grid position of the cell: setPackButton writes its x into j and its y into i, getCoord
	/// returns them as (j, i), and i alone drives the depth offset in changeZSelector.
	/// </summary>
	private int i;
	private int j;
	/// <summary>
	/// Set while a press is held; on release it clears and endTouch latches true until a caller
	/// resets it through EndTouch.
	/// </summary>
	private bool isTouched = false;
	private bool endTouch = false;
	/// <summary>
	/// Set only for a pomme count above one; hideSnake uses it to bring back the label, overlay and
	/// shadow after the snake leaves.
	/// </summary>
	public bool isApple = false;
	/// <summary>
	/// Set by setArroseur and not cleared by setArroseurOff, so setHead keeps eyes and tongue still
	/// on such a cell and hideSnake keeps its lower layer shown.
	/// </summary>
	private bool isArroseur = false;
	/// <summary>
	/// True after either bridge setter; it blocks the tongue in setHead and adds a depth offset in
	/// changeZSelector.
	/// </summary>
	private bool isBridge = false;

	/// <summary>
	/// While true, the snake setters leave SpriteSnakeUnder visible, because it then shows the body
	/// segment passing under the bridge.
	/// </summary>
	public bool snakeUnderBridge = false;
	/// <summary>
	/// Both hold -1 whenever no snake is under the bridge; setSnakeUnder stores real values and
	/// hideSnakeUnder restores -1.
	/// </summary>
	private int snakeUnderBridgeIndex = -1;
	private int nbMovesUnderBridge = -1;
	
	/// <summary>
	/// Turned on only by setHead; every other snake setter, hideSprites and hideSnake switch them
	/// off, so a cell that stops being the head stops animating.
	/// </summary>
	private bool shouldAnimEyes = false;
	private bool shouldAnimTongue = false;
	
	/// <summary>
	/// Index into the per-color texture arrays, saved by setHead or by setPomme for a start hole,
	/// and read later by the blink in Update and by setTail.
	/// </summary>
	private int colorHead;
	/// <summary>
	/// Head direction saved by setHead; compared with the Values direction vectors to choose blink
	/// and tongue placement.
	/// </summary>
	private Vector2 dirAct;
	
	/// <summary>
	/// Ground layer, textured by setTile, setTileLvl2 and the portal setters.
	/// </summary>
	public UITexture SpriteCase;
	
	/// <summary>
	/// Main snake layer: head, straight body, corner, tail or start hole.
	/// </summary>
	public UITexture SpriteSnake;
	
	/// <summary>
	/// Overlay above the snake: wall block, pomme, bridge, arrow, switch or arroseur frame; pomme
	/// variants of snake pieces hide it.
	/// </summary>
	public UITexture SpriteOver;
	
	/// <summary>
	/// Lower layer shared by many roles: tongue, lower half of a head with _pomme, start hole,
	/// pomme shadow, body under a bridge and arroseur base. Because these compete, each setter
	/// checks the flags before hiding it.
	/// </summary>
	public UITexture SpriteSnakeUnder;
	
	/// <summary>
	/// Shows the remaining pomme count, a hint number or a pack index.
	/// </summary>
	public UILabel LabelCase;
	
	public UITexture SpriteFlower;
	
	
	
	/// <summary>
	/// Frame counters for the three Update animations; stepAct wraps at 30, the other two are reset
	/// at the end of their own cycles.
	/// </summary>
	private int stepAct = 0;
	private int stepeyes = 0;
	private int stepTongue = 0;
	
	/// <summary>
	/// Walls use a fixed overlay depth offset of 3 in changeZSelector instead of the bridge offset.
	/// </summary>
	private bool isWall = false;
	
	/// <summary>
	/// Frame thresholds chosen by setAnimSpeed; tongueSpeed becomes 300 after the first tongue
	/// cycle.
	/// </summary>
	private int eyesSpeed = 0;
	private int tongueSpeed = 0;
	
	/// <summary>
	/// Set by either portal setter; setFlowers returns at once on such a cell.
	/// </summary>
	private bool isPortal = false;
	
	/// <summary>
	/// Drives the overlay flip in Update; turned on by setArroseur and off by setArroseurOff.
	/// </summary>
	private bool shouldAnim = false;
	
	/// <summary>
	/// vert adds 2 more to the bridge depth offset in changeZSelector.
	/// </summary>
	private bool vert = false;
	private bool hor = false;

	/// <summary>
	/// Pack index shown on a pack button and read back through NumberPack; -1 marks the entry with
	/// no pack.
	/// </summary>
	private int numberPack;

	public int I{
		get{return i;}
	}
	

	public int J{
		get{return j;}
	}
	
	public int NbMovesUnderBridge{
		get{return nbMovesUnderBridge;}
	}
	
	public int SnakeUnderBridgeIndex{
		get{return snakeUnderBridgeIndex;}
	}
	
	/// <summary>
	/// The latch is set on release by OnPress and cleared only through this setter, so callers
	/// reset it after handling a tap.
	/// </summary>
	public bool EndTouch{
		get{return endTouch;}
		set{endTouch = value;}
	}
	
	public bool IsTouched{
		get{return isTouched;}
		set{isTouched =value;}
	}
	
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		// The overlay flips 180 degrees about Y whenever the counter is a multiple of 6, so with
		// the wrap at 30 it turns on frames 0, 6, 12, 18 and 24 and then repeats; the modulo only
		// keeps the counter bounded.
		if(shouldAnim){
			
			stepAct = (stepAct +  1)%30;
			
			if(stepAct%6 == 0){
				
				SpriteOver.transform.Rotate(new Vector3(0,1,0),180);
				
			}
			
		}	

		
		
		// Blink: when the counter reaches eyesSpeed the eyes texture goes on, and from eyesSpeed +
		// 5 the head texture returns and the counter restarts. With eyesSpeed 120 the eyes show on
		// frames 120 to 124 and the cycle repeats every 125 frames. A direction matching none of
		// the four leaves the texture alone.
		if(shouldAnimEyes){
			
			stepeyes = stepeyes + 1;
			
			if(stepeyes == eyesSpeed){
				
				if(dirAct == Values.RIGHT || dirAct == Values.LEFT){
					
					TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.eyes_H[colorHead]);
					
				}
				else if(dirAct == Values.TOP){
					
					TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.eyes_T[colorHead]);
					
				}
				else if(dirAct == Values.BOTTOM){
					
					TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.eyes_B[colorHead]);
					
				}
				
			}
			else if(stepeyes >= (eyesSpeed + 5))
				
			{
				
				// Because the test is >= rather than ==, a counter already past the window after
				// setAnimSpeed picked a smaller eyesSpeed is still reset here.
				stepeyes = 0;
				
				if(dirAct == Values.RIGHT || dirAct == Values.LEFT){
					
					TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.head_H[colorHead]);
					
				}
				else if(dirAct == Values.TOP){
					
					TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.head_T[colorHead]);
					
				}
				else if(dirAct == Values.BOTTOM){
					
					TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.head_B[colorHead]);
					
				}
				
			}
			
		}
		
		// Tongue: from tongueSpeed the tongue alternates between two frames every 6 frames, with a
		// hiss on the first, and is hidden at tongueSpeed + 25. With tongueSpeed 70 the frame
		// changes at 70, 76, 82, 88 and 94 and it hides at 95. After that tongueSpeed is fixed at
		// 300, so later flicks come every 325 frames until setHead calls setAnimSpeed again.
		if(shouldAnimTongue){
			
			stepTongue = stepTongue + 1;
			
			if(stepTongue == tongueSpeed){
				
				SoundManager.Instance.playSnakeHiss();
				setTongue1();
				
			}
			
			if(stepTongue == (tongueSpeed + 6)){
				
				setTongue2();
				
			}
			
			if(stepTongue == (tongueSpeed + 12)){
				
				setTongue1();
				
			}
			
			if(stepTongue == (tongueSpeed + 18)){
				
				setTongue2();
				
			}
			
			if(stepTongue == (tongueSpeed + 24)){
				
				setTongue1();
				
			}
			
			// The >= test also ends a cycle whose counter has run past the end because
			// setAnimSpeed lowered tongueSpeed partway through.
			if(stepTongue >= (tongueSpeed + 25)){
				
				hideTongue();
				
				stepTongue = 0;
				// Later flicks come at this longer fixed delay instead of the random one.
				tongueSpeed = 300;
				
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Places the first tongue frame beside the head: each direction sets its own rotation, scale
	/// and offset, and RIGHT and TOP add a 180 degree turn about Y or X so one horizontal and one
	/// vertical texture serve both sides. The z of the current position is kept.
	/// </summary>
	private void setTongue1(){
		
		SpriteSnakeUnder.gameObject.active = true;
		
		SpriteSnakeUnder.transform.localRotation = new Quaternion(0,0,0,0);
		
		if(dirAct == Values.RIGHT){
			
			SpriteSnakeUnder.transform.Rotate(new Vector3(0,1,0),180);
			
			SpriteSnakeUnder.transform.localScale = new Vector3(1,0.475f, 1);
			
			SpriteSnakeUnder.transform.localPosition = new Vector3(0.9f,-1,SpriteSnakeUnder.transform.localPosition.z);
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.tongueH01);
		}
		else if(dirAct == Values.LEFT){
			
			SpriteSnakeUnder.transform.localScale = new Vector3(1,0.475f, 1);
			
			SpriteSnakeUnder.transform.localPosition = new Vector3(0.1f,-1,SpriteSnakeUnder.transform.localPosition.z);
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.tongueH01);
		}
		else if(dirAct == Values.TOP){
			
			SpriteSnakeUnder.transform.Rotate(new Vector3(1,0,0),180);
			
			SpriteSnakeUnder.transform.localScale = new Vector3(0.3f,1, 1);
			
			SpriteSnakeUnder.transform.localPosition = new Vector3(0.5f,0.5f,SpriteSnakeUnder.transform.localPosition.z);
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.tongueV01);
		}
		else if(dirAct == Values.BOTTOM){
			
			
			SpriteSnakeUnder.transform.localScale = new Vector3(0.3f,1, 1);
			
			SpriteSnakeUnder.transform.localPosition = new Vector3(0.5f,-1.4f,SpriteSnakeUnder.transform.localPosition.z);
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.tongueV01);
		}
	}
	
	
	/// <summary>
	/// Same placement as setTongue1 with the second frame's textures; the two alternate during a
	/// flick.
	/// </summary>
	private void setTongue2(){
		
		SpriteSnakeUnder.gameObject.active = true;
		
		SpriteSnakeUnder.transform.localRotation = new Quaternion(0,0,0,0);
		
		if(dirAct == Values.RIGHT){
			
			SpriteSnakeUnder.transform.Rotate(new Vector3(0,1,0),180);
			SpriteSnakeUnder.transform.localScale = new Vector3(1,0.475f, 1);
			SpriteSnakeUnder.transform.localPosition = new Vector3(0.9f,-1,SpriteSnakeUnder.transform.localPosition.z);
			
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.tongueH02);
		}
		else if(dirAct == Values.LEFT){
			SpriteSnakeUnder.transform.localScale = new Vector3(1,0.475f, 1);
			SpriteSnakeUnder.transform.localPosition = new Vector3(0.1f,-1,SpriteSnakeUnder.transform.localPosition.z);
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.tongueH02);
		}
		else if(dirAct == Values.TOP){
			
			SpriteSnakeUnder.transform.Rotate(new Vector3(1,0,0),180);
			SpriteSnakeUnder.transform.localScale = new Vector3(0.3f,1, 1);
			SpriteSnakeUnder.transform.localPosition = new Vector3(0.5f,0.5f,SpriteSnakeUnder.transform.localPosition.z);
			
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.tongueV02);
		}
		else if(dirAct == Values.BOTTOM){
			SpriteSnakeUnder.transform.localScale = new Vector3(0.3f,1, 1);
			SpriteSnakeUnder.transform.localPosition = new Vector3(0.5f,-1.4f,SpriteSnakeUnder.transform.localPosition.z);
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.tongueV02);
		}
		
	}
	
	/// <summary>
	/// Besides hiding the tongue layer, puts the snake layer back to unit scale and the standard
	/// position, keeping its z from getZ.
	/// </summary>
	private void hideTongue(){
		
		SpriteSnakeUnder.gameObject.active = false;
		SpriteSnakeUnder.transform.localRotation = new Quaternion(0,0,0,0);
		
		SpriteSnake.transform.localScale = new Vector3(1,1, 1);
		
		SpriteSnake.transform.localPosition = new Vector3(0.5f,-1,getZ());
		
	}
	
	
	/// <summary>
	/// Clears every layer except the ground tile and stops both head animations.
	/// </summary>
	public void hideSprites(){
		
		shouldAnimEyes = false;
		shouldAnimTongue = false;
		
		SpriteOver.gameObject.active = false;
		SpriteSnake.gameObject.active = false;
		SpriteSnakeUnder.gameObject.active = false;
		LabelCase.gameObject.active = false;
		SpriteFlower.gameObject.active = false;
		
	}
	
	
	/// <summary>
	/// Stores the position read by setTile, getCoord and changeZSelector.
	/// </summary>
	public void setId(int _i, int _j){
		i = _i;
		j =_j;
	}
	
	/// <summary>
	/// rnd.Next(4) gives 0 to 3: values 0 to 2 use blocs 0 to 2, and 3 uses blocs 3 when
	/// Values.PACK_SELECTED is even or blocs 4 when it is odd, so blocs needs at least five
	/// entries.
	/// </summary>
	public void setWall(System.Random rnd){
		
		isWall = true;
		shouldAnimEyes = false;
		shouldAnimTongue = false;
		
		int randomWall = rnd.Next(4);

		if(randomWall < 3){
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.blocs[randomWall]);
			
		}
		else
		{

			if((Values.PACK_SELECTED%2 == 0) ){
				
				TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.blocs[3]);
				
			}
			else
			{
				
				TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.blocs[4]);
				
			}
			
		}
		
		
		
		// Same 1.125 y stretch as the pomme, arroseur and horizontal bridge overlays.
		SpriteOver.transform.localScale = new Vector3(1,1.125f, 1);
		
		SpriteOver.gameObject.active = true;
		
	}
	
	/// <summary>
	/// Shows the start hole in _color on the snake layer; with _start the plain hole also goes on
	/// the lower layer, otherwise that layer keeps what it had.
	/// </summary>
	public void setReset(bool _start, int _color){
		
		shouldAnimEyes = false;
		shouldAnimTongue = false;
		
		TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.hole_start[_color]);
		
		if(_start){
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.hole);

			SpriteSnakeUnder.gameObject.active = true;
		}
		
		SpriteSnake.gameObject.active = true;
		
	}
	
	
	/// <summary>
	/// Draws the snake leaving the start hole toward _dir. LEFT reuses the horizontal texture
	/// turned 180 degrees about Y, after the rotation is assigned, so turns from earlier calls do
	/// not stack. An unmatched direction changes no texture but still shows the layer.
	/// </summary>
	public void setFirstPart(Vector2 _dir,int _type, int _color){
		
		shouldAnimEyes = false;
		shouldAnimTongue = false;
		
		SpriteSnake.transform.localRotation = new Quaternion(0,0,0,0);
		
		if(_dir == Values.TOP){
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.hole_T[_color]);
		}
		
		if(_dir == Values.BOTTOM){
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.hole_B[_color]);
		}
		
		if(_dir == Values.RIGHT){
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.hole_H[_color]);
		}
		
		if(_dir == Values.LEFT){
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.hole_H[_color]);
			SpriteSnake.transform.Rotate(new Vector3(0,1,0),180);
		}
		
		SpriteSnake.gameObject.active = true;
		
	}
	
	/// <summary>
	/// Chooses the tail texture from the last character of the current snake texture name, H, B or
	/// T, so it must run while the cell still shows a piece whose name ends in one of those
	/// letters; any other ending changes nothing. The color comes from colorHead, last stored on
	/// this same cell by setHead or setPomme.
	/// </summary>
	public void setTail(){
		
		string s = SpriteSnake.material.mainTexture.name;
		s = s.Substring(s.Length -1);
		if(s == "H"){
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.tail_H[colorHead]);
			
		}
		else if(s == "B"){
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.tail_B[colorHead]);
			
		}
		else if(s == "T"){
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.tail_T[colorHead]);
			
		}
		
	}
	
	/// <summary>
	/// Takes the same arguments in another order and forwards them unchanged.
	/// </summary>
	public void setHead(Vector2 _dir, int _color, int _type, bool _pomme){
		
		setHead(_type, _pomme, _color, _dir);
		
	}
	
	/// <summary>
	/// Both animation flags are set before setAnimSpeed runs, because it reads shouldAnimTongue to
	/// decide whether to draw a new tongue delay. Eyes blink unless _pomme is set or the cell is an
	/// arroseur; the tongue also stays still under or on a bridge. Example: a plain head on a
	/// bridge cell blinks but never flicks.
	/// </summary>
	public void setHead(int _type, bool _pomme,int _color, Vector2 _dir){
		
		
		dirAct = _dir;
		colorHead = _color;
		
		if(!_pomme && !isArroseur){
			
			shouldAnimEyes = true;
			
		}
		else
		{
			
			shouldAnimEyes = false;
			
		}
		
		if(!snakeUnderBridge && !_pomme && !isBridge && !isArroseur){
			
			shouldAnimTongue = true;
			
		}
		else
		{
			
			shouldAnimTongue = false;
			
		}
		
		setAnimSpeed();
		
		if(_dir == Values.RIGHT){
			
			setHeadRight(_type, _pomme, _color);
			
		}
		else if(_dir == Values.LEFT){
			
			setHeadLeft(_type, _pomme, _color);
			
		}
		else if(_dir == Values.TOP){
			
			setHeadTop(_type, _pomme, _color);
			
		}
		else if(_dir == Values.BOTTOM){
			
			setHeadBottom(_type, _pomme, _color);
			
		}
		
	}
	
	/// <summary>
	/// Draws eyesSpeed from 120, 160, 190 or 240 frames and, only when the tongue will animate,
	/// tongueSpeed from 70, 100, 130, 160 or 190; otherwise tongueSpeed keeps its previous value.
	/// </summary>
	public void setAnimSpeed(){
		
		System.Random rnd = new System.Random();
		
		int speed = rnd.Next(4);
		
		
		
		if(speed == 0){
			eyesSpeed = 120;
		}
		else if(speed == 1){
			eyesSpeed = 160;
		}else if(speed == 2){
			eyesSpeed = 190;
		}
		else if(speed == 3){
			eyesSpeed = 240;
		}
		
		
		if(shouldAnimTongue){
			
			int speedVague = rnd.Next(5);
			
			if(speedVague == 0)
				
			{
				
				tongueSpeed = 70;
				
			}
			else if(speedVague == 1)
				
			{
				
				tongueSpeed = 100;
				
			}else if(speedVague == 2)
				
			{
				
				tongueSpeed = 130;
				
			}else if(speedVague == 3)
				
			{
				
				tongueSpeed = 160;
				
			}else if(speedVague == 4)
				
			{
				
				tongueSpeed = 190;
				
			}
			
		}
		
		
	}
	
	
	/// <summary>
	/// Right-facing head. Each head setter rebuilds the position from x 0.5, y -1 and the current z
	/// from getZ, so the depth set by changeZSelector survives. Without _pomme the lower layer is
	/// hidden unless it shows a body under a bridge; with _pomme the head is split into two
	/// textures, the lower one squashed to 0.475 high, and the count label is hidden.
	/// </summary>
	public void setHeadRight(int _type, bool _pomme, int _color){
		
		SpriteSnake.transform.localRotation = new Quaternion(0,0,0,0);
		
		SpriteSnake.transform.localScale = new Vector3(1,1, 1);
		
		
		SpriteSnake.transform.localPosition = new Vector3(0.5f,-1,getZ());
		
		if(!_pomme){
			
			
			
			if(!snakeUnderBridge)
				
			{
				
				
				SpriteSnakeUnder.gameObject.active = false;
			}
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.head_H[_color]);
			
		}
		else
		{	
			
			LabelCase.gameObject.active = false;
			SpriteSnakeUnder.transform.localRotation = new Quaternion(0,0,0,0);
			SpriteSnakeUnder.transform.localScale = new Vector3(1,1, 1);
			
			SpriteSnakeUnder.gameObject.active = true;
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.head_H_Apple2[_color]);
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.head_H_Apple1[_color]);
			
			SpriteSnake.transform.localScale = new Vector3(1,1.125f, 1);
			
			SpriteSnakeUnder.transform.localScale = new Vector3(1,0.475f, 1);
			
		}
		
		// These rotations run after the rotation resets above, so they never accumulate across
		// calls. SpriteSnakeUnder is only reset, and so only flipped, with an apple: without one
		// it keeps the body under a bridge or the sprinkler base as they are.
		if(_pomme){
			SpriteSnakeUnder.transform.Rotate(new Vector3(0,1,0),180);
		}
		SpriteSnake.transform.Rotate(new Vector3(0,1,0),180);
		
		SpriteSnake.gameObject.active = true;
		
	}
	
	/// <summary>
	/// Same as setHeadRight but with no Y turn, so the horizontal head textures are drawn unturned
	/// for LEFT.
	/// </summary>
	public void setHeadLeft(int _type, bool _pomme, int _color){
		
		SpriteSnake.transform.localRotation = new Quaternion(0,0,0,0);
		
		SpriteSnake.transform.localScale = new Vector3(1,1, 1);
		
		SpriteSnake.transform.localPosition = new Vector3(0.5f,-1,getZ());
		
		if(!_pomme){
			
			if(!snakeUnderBridge)
				
			{
				
				SpriteSnakeUnder.gameObject.active = false;	
				
			}
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.head_H[_color]);
		}
		else
		{	
			
			LabelCase.gameObject.active = false;
			SpriteSnakeUnder.transform.localRotation = new Quaternion(0,0,0,0);
			SpriteSnakeUnder.transform.localScale = new Vector3(1,1, 1);
			
			
			SpriteSnakeUnder.gameObject.active = true;
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.head_H_Apple2[_color]);
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.head_H_Apple1[_color]);
			
			SpriteSnake.transform.localScale = new Vector3(1,1.125f, 1);
			
			SpriteSnakeUnder.transform.localScale = new Vector3(1,0.475f, 1);
		}
		
		SpriteSnake.gameObject.active = true;
		
	}
	
	/// <summary>
	/// Upward head; with _pomme a single texture covers it and the lower layer is left as it was
	/// rather than reset or shown.
	/// </summary>
	public void setHeadTop(int _type, bool _pomme, int _color){
		
		SpriteSnake.transform.localRotation = new Quaternion(0,0,0,0);
		
		SpriteSnake.transform.localScale = new Vector3(1,1, 1);
		
		SpriteSnake.transform.localPosition = new Vector3(0.5f,-1,getZ());
		
		if(!_pomme){
			
			if(!snakeUnderBridge)
				
			{
				
				SpriteSnakeUnder.gameObject.active = false;	
				
			}
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.head_T[_color]);
		}
		else
		{
			
			LabelCase.gameObject.active = false;
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.head_T_Apple[_color]);
			
			SpriteSnake.transform.localScale = new Vector3(1,1.125f, 1);
			
		}
		
		SpriteSnake.gameObject.active = true;
		
	}
	
	/// <summary>
	/// Downward head; with _pomme it uses two textures like the horizontal heads, but the lower one
	/// is squashed to 0.6 instead of 0.475.
	/// </summary>
	public void setHeadBottom(int _type, bool _pomme, int _color){
		
		SpriteSnake.transform.localRotation = new Quaternion(0,0,0,0);
		
		SpriteSnake.transform.localScale = new Vector3(1,1, 1);
		
		SpriteSnake.transform.localPosition = new Vector3(0.5f,-1,getZ());
		
		if(!_pomme){
			
			if(!snakeUnderBridge)
				
			{
				
				SpriteSnakeUnder.gameObject.active = false;	
				
			}
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.head_B[_color]);
		}
		else
		{
			
			LabelCase.gameObject.active = false;
			
			
			
			SpriteSnakeUnder.transform.localRotation = new Quaternion(0,0,0,0);
			SpriteSnakeUnder.transform.localScale = new Vector3(1,1, 1);
			
			
			SpriteSnakeUnder.gameObject.active = true;
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.head_B_Apple2[_color]);
			
			SpriteSnake.transform.localScale = new Vector3(1,1.125f, 1);
			SpriteSnakeUnder.transform.localScale = new Vector3(1,0.6f, 1);
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.head_B_Apple1[_color]);
			
		}
		
		SpriteSnake.gameObject.active = true;
		
	}
	
	
	
	/// <summary>
	/// Straight vertical segment. _onBridge picks the bridge variant, then _pomme overrides either
	/// choice with the pomme texture and hides the overlay, so the pomme texture wins over the
	/// bridge one. Both head animations stop since this cell is no longer the head.
	/// </summary>
	public void setVerticalBody(int _type, bool _pomme, bool _onBridge, int _color){
		
		shouldAnimEyes = false;
		shouldAnimTongue = false;
		
		if(!_onBridge){
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.body_V[_color]);
			
		}
		else
		{
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.body_V_Bridge[_color]);
			
		}
		
		
		if(!snakeUnderBridge){
			
			SpriteSnakeUnder.gameObject.active = false;
		}
		
		SpriteSnake.transform.localPosition = new Vector3(0.5f,-1,getZ());
		
		if(_pomme){
			
			SpriteSnake.transform.localScale = new Vector3(1,1.125f, 1);
			
			SpriteOver.gameObject.active = false;
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.body_V_Apple[_color]);
		}
		
		
		SpriteSnake.transform.localRotation = new Quaternion(0,0,0,0);
		
		SpriteSnake.gameObject.active = true;
		
	}
	
	
	
	/// <summary>
	/// Horizontal counterpart of setVerticalBody with the same override order.
	/// </summary>
	public void setHorizontalBody(int _type, bool _pomme, bool _onBridge, int _color){
		
		shouldAnimEyes = false;
		shouldAnimTongue = false;
		
		if(!_onBridge){
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.body_H[_color]);
			
		}
		else
		{
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.body_H_Bridge[_color]);
			
		}
		
		
		if(!snakeUnderBridge){
			
			SpriteSnakeUnder.gameObject.active = false;
		}
		
		SpriteSnake.transform.localPosition = new Vector3(0.5f,-1,getZ());
		
		if(_pomme){
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.body_H_Apple[_color]);
			
			SpriteSnake.transform.localScale = new Vector3(1,1.125f, 1);
			
			SpriteOver.gameObject.active = false;
		}
		
		SpriteSnake.transform.localRotation = new Quaternion(0,0,0,0);
		
		SpriteSnake.gameObject.active = true;
		
	}
	
	
	/// <summary>
	/// Routes a turn to one of eight corner setters. Pairs on one axis, such as RIGHT then LEFT,
	/// match nothing and only stop the animations.
	/// </summary>
	public void setCorner(Vector2 _prevDir, Vector2 _nextDir, int _type, bool _pomme, int _color){
		
		shouldAnimEyes = false;
		shouldAnimTongue = false;
		
		if(_prevDir == Values.RIGHT){
			
			if(_nextDir == Values.TOP){
				
				setRightToTop(_type, _pomme, _color);
				
			}
			else if(_nextDir == Values.BOTTOM){
				
				setRightToBottom(_type, _pomme, _color);
				
			}
			
		}
		else if(_prevDir == Values.LEFT){
			
			if(_nextDir == Values.TOP){
				
				setLeftToTop(_type, _pomme, _color);
				
			}
			else if(_nextDir == Values.BOTTOM){
				
				setLeftToBottom(_type, _pomme, _color);
				
			}
			
		}
		else if(_prevDir == Values.TOP){
			
			if(_nextDir == Values.RIGHT){
				
				setTopToRight(_type, _pomme, _color);
				
			}
			else if(_nextDir == Values.LEFT){
				
				setTopToLeft(_type, _pomme, _color);
				
			}
			
		}
		else if(_prevDir == Values.BOTTOM){
			
			if(_nextDir == Values.RIGHT){
				
				setBottomToRight(_type, _pomme, _color);
				
			}
			else if(_nextDir == Values.LEFT){
				
				setBottomToLeft(_type, _pomme, _color);
				
			}
			
		}
		
	}
	
	
	
	
	/// <summary>
	/// The eight corner setters share two textures and get the other shapes by a 180 degree Y turn:
	/// corner_TR serves right-to-top and bottom-to-left turned, left-to-top and bottom-to-right
	/// unturned; corner_LD serves left-to-bottom and top-to-right turned, right-to-bottom and
	/// top-to-left unturned. With _pomme the pomme variant is used, stretched to 1.125 high, and
	/// the overlay is hidden.
	/// </summary>
	public void setRightToTop(int _type, bool _pomme, int _color){
	
		if(!snakeUnderBridge){
			
			SpriteSnakeUnder.gameObject.active = false;
			
		}
		
		
		SpriteSnake.transform.localPosition = new Vector3(0.5f,-1,getZ());
		SpriteSnake.transform.localRotation = new Quaternion(0,0,0,0);
		// The rotation is assigned before this turn, so the turn starts from a fixed value and
		// does not build up over calls.
		SpriteSnake.transform.Rotate(new Vector3(0,1,0),180);
		
		if(_pomme){
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.corner_TR_Apple[_color]);
			
			SpriteSnake.transform.localScale = new Vector3(1,1.125f, 1);
			
			SpriteOver.gameObject.active = false;
		}
		else{
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.corner_TR[_color]);
			
		}
		
		SpriteSnake.gameObject.active = true;
		
	}
	
	/// <summary>
	/// Unturned corner_LD; mapping as described on setRightToTop.
	/// </summary>
	public void setRightToBottom(int _type, bool _pomme, int _color){
		
		if(!snakeUnderBridge){
			
			SpriteSnakeUnder.gameObject.active = false;
			
		}
		
		
		SpriteSnake.transform.localPosition = new Vector3(0.5f,-1,getZ());
		SpriteSnake.transform.localRotation = new Quaternion(0,0,0,0);
		
		if(_pomme){
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.corner_LD_Apple[_color]);
			
			SpriteSnake.transform.localScale = new Vector3(1,1.125f, 1);
			
			SpriteOver.gameObject.active = false;
		}
		else{
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.corner_LD[_color]);
			
		}
		
		SpriteSnake.gameObject.active = true;
		
	}
	
	/// <summary>
	/// Unturned corner_TR.
	/// </summary>
	public void setLeftToTop(int _type, bool _pomme, int _color){
		
		if(!snakeUnderBridge){
			
			SpriteSnakeUnder.gameObject.active = false; 
			
		}
		SpriteSnake.transform.localPosition = new Vector3(0.5f,-1,getZ());
		SpriteSnake.transform.localRotation = new Quaternion(0,0,0,0);
		
		if(_pomme){
			
			SpriteSnake.transform.localScale = new Vector3(1,1.125f, 1);
			
			SpriteOver.gameObject.active = false;	
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.corner_TR_Apple[_color]);
		}
		else{
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.corner_TR[_color]);
			
		}
		
		SpriteSnake.gameObject.active = true;
		
	}
	
	/// <summary>
	/// Turned corner_LD.
	/// </summary>
	public void setLeftToBottom(int _type, bool _pomme, int _color){
		
		if(!snakeUnderBridge){
			
			SpriteSnakeUnder.gameObject.active = false; 
			
		}
		SpriteSnake.transform.localPosition = new Vector3(0.5f,-1,getZ());
		SpriteSnake.transform.localRotation = new Quaternion(0,0,0,0);
		SpriteSnake.transform.Rotate(new Vector3(0,1,0),180);
		
		if(_pomme){
			
			SpriteSnake.transform.localScale = new Vector3(1,1.125f, 1);
			
			SpriteOver.gameObject.active = false;	
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.corner_LD_Apple[_color]);
		}
		else{
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.corner_LD[_color]);
			
		}
		
		SpriteSnake.gameObject.active = true;
		
	}
	
	
	/// <summary>
	/// Turned corner_LD.
	/// </summary>
	public void setTopToRight(int _type, bool _pomme, int _color){
		
		
		if(!snakeUnderBridge){
			
			SpriteSnakeUnder.gameObject.active = false;
			
		}
		SpriteSnake.transform.localPosition = new Vector3(0.5f,-1,getZ());
		SpriteSnake.transform.localRotation = new Quaternion(0,0,0,0);
		SpriteSnake.transform.Rotate(new Vector3(0,1,0),180);
		
		if(_pomme){
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.corner_LD_Apple[_color]);
			
			SpriteSnake.transform.localScale = new Vector3(1,1.125f, 1);
			
			SpriteOver.gameObject.active = false;
		}
		else{
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.corner_LD[_color]);
			
		}
		
		SpriteSnake.gameObject.active = true;
		
	}
	
	/// <summary>
	/// Unturned corner_LD.
	/// </summary>
	public void setTopToLeft(int _type, bool _pomme, int _color){
		
		if(!snakeUnderBridge){
			
			SpriteSnakeUnder.gameObject.active = false;
			
		}
		SpriteSnake.transform.localPosition = new Vector3(0.5f,-1,getZ());
		SpriteSnake.transform.localRotation = new Quaternion(0,0,0,0);
		
		if(_pomme){
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.corner_LD_Apple[_color]);
			
			SpriteSnake.transform.localScale = new Vector3(1,1.125f, 1);
			
			SpriteOver.gameObject.active = false;
		}
		else{
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.corner_LD[_color]);
			
		}
		
		SpriteSnake.gameObject.active = true;
		
	}
	
	
	/// <summary>
	/// Unturned corner_TR.
	/// </summary>
	public void setBottomToRight(int _type, bool _pomme, int _color){
		
		if(!snakeUnderBridge){
			
			SpriteSnakeUnder.gameObject.active = false; 
			
		}
		SpriteSnake.transform.localPosition = new Vector3(0.5f,-1,getZ());
		SpriteSnake.transform.localRotation = new Quaternion(0,0,0,0);
		
		if(_pomme){
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.corner_TR_Apple[_color]);
			
			SpriteSnake.transform.localScale = new Vector3(1,1.125f, 1);
			
			SpriteOver.gameObject.active = false;
		}
		else{
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.corner_TR[_color]);
			
		}
		
		SpriteSnake.gameObject.active = true;
		
	}
	
	/// <summary>
	/// Turned corner_TR.
	/// </summary>
	public void setBottomToLeft(int _type, bool _pomme, int _color){
		
		if(!snakeUnderBridge){
			
			SpriteSnakeUnder.gameObject.active = false; 
			
		}
		SpriteSnake.transform.localPosition = new Vector3(0.5f,-1,getZ());
		SpriteSnake.transform.localRotation = new Quaternion(0,0,0,0);
		SpriteSnake.transform.Rotate(new Vector3(0,1,0),180);
		
		if(_pomme){
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.corner_TR_Apple[_color]);
			
			SpriteSnake.transform.localScale = new Vector3(1,1.125f, 1);
			
			SpriteOver.gameObject.active = false;
		}
		else{
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.corner_TR[_color]);
			
		}
		
		SpriteSnake.gameObject.active = true;
		
	}
	
	
	
	
	/// <summary>
	/// Puts a straight body segment on the lower layer for a snake passing under the bridge, and
	/// sets snakeUnderBridge so the other setters keep that layer. TOP and BOTTOM get the vertical
	/// texture; every other direction gets the horizontal one. Only the tongue is stopped; the eyes
	/// flag keeps its value.
	/// </summary>
	public void setSnakeUnder(Vector2 _dir, int _type, int _indexSnake, int _nbMove, int _color){
		
		snakeUnderBridge = true;
		shouldAnimTongue = false;
		
		SpriteSnakeUnder.transform.localRotation = new Quaternion(0,0,0,0);
		
		SpriteSnakeUnder.gameObject.active = true;
		
		if(_dir == Values.TOP || _dir == Values.BOTTOM){
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.body_V[_color]);
			
		}else{
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.body_H[_color]);
			
		}
		
		
		
		// Kept for callers through the two properties until hideSnakeUnder resets both to -1.
		snakeUnderBridgeIndex = _indexSnake;
		nbMovesUnderBridge = _nbMove;
		
	}
	
	/// <summary>
	/// Draws a direction arrow on the overlay from simpleArrow or cornerArrow, fitted to each case
	/// by a y scale of -1 to mirror, a turn about Z, and a position shift. Turns and shifts add to
	/// the current transform, so the method runs once on an overlay still at its starting
	/// transform; a second call would move it again. Example: RIGHTTOLEFT turns simpleArrow 180
	/// degrees and raises it by 1.
	/// </summary>
	public void setDirectionnal(int _directionType){
		
		SpriteOver.gameObject.active = true;
		
		if(_directionType == Values.LEFTTORIGHT){
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.simpleArrow);
			
			
		}
		else if(_directionType ==Values.LEFTTOBOTTOM){
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.cornerArrow);
			
			
		}
		else if(_directionType ==Values.LEFTTOTOP){
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.cornerArrow);
			
			SpriteOver.transform.localScale = new Vector3(SpriteOver.transform.localScale.x,-1,SpriteOver.transform.localScale.z);
			SpriteOver.transform.localPosition = new Vector3(SpriteOver.transform.localPosition.x,SpriteOver.transform.localPosition.y+1f,SpriteOver.transform.localPosition.z);
			
		}
		else if(_directionType ==Values.RIGHTTOLEFT){
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.simpleArrow);
			
			SpriteOver.transform.Rotate(new Vector3(0,0,1),180);
			
			SpriteOver.transform.localPosition = new Vector3(SpriteOver.transform.localPosition.x,SpriteOver.transform.localPosition.y+1f,SpriteOver.transform.localPosition.z);
			
		}
		else if(_directionType ==Values.RIGHTTOBOTTOM){
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.cornerArrow);
			
			SpriteOver.transform.localScale = new Vector3(SpriteOver.transform.localScale.x,-1,SpriteOver.transform.localScale.z);
			
			SpriteOver.transform.Rotate(new Vector3(0,0,1),180);
			
			
		}
		else if(_directionType ==Values.RIGHTTOTOP){
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.cornerArrow);
			
			SpriteOver.transform.Rotate(new Vector3(0,0,1),180);
			
			SpriteOver.transform.localPosition = new Vector3(SpriteOver.transform.localPosition.x,SpriteOver.transform.localPosition.y+1f,SpriteOver.transform.localPosition.z);
			
		}
		else if(_directionType ==Values.BOTTOMTOTOP){
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.simpleArrow);
			
			// Vertical arrows pair a 90 or -90 degree turn with a 0.5 shift in x and y: x goes
			// +0.5 for 90 and -0.5 for -90, reversed when the arrow is also mirrored, and y always
			// goes +0.5.
			SpriteOver.transform.Rotate(new Vector3(0,0,1),90);
			
			SpriteOver.transform.localPosition = new Vector3(SpriteOver.transform.localPosition.x+0.5f,SpriteOver.transform.localPosition.y+0.5f,SpriteOver.transform.localPosition.z);
			
			
		}
		else if(_directionType ==Values.BOTTOMTOLEFT){
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.cornerArrow);
			
			SpriteOver.transform.localScale = new Vector3(SpriteOver.transform.localScale.x,-1,SpriteOver.transform.localScale.z);
			
			SpriteOver.transform.Rotate(new Vector3(0,0,1),90);
			
			SpriteOver.transform.localPosition = new Vector3(SpriteOver.transform.localPosition.x-0.5f,SpriteOver.transform.localPosition.y+0.5f,SpriteOver.transform.localPosition.z);
			
		}
		else if(_directionType ==Values.BOTTOMTORIGHT){
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.cornerArrow);
			
			SpriteOver.transform.Rotate(new Vector3(0,0,1),90);
			
			SpriteOver.transform.localPosition = new Vector3(SpriteOver.transform.localPosition.x+0.5f,SpriteOver.transform.localPosition.y+0.5f,SpriteOver.transform.localPosition.z);
			
		}
		
		else if(_directionType ==Values.TOPTOBOTTOM){
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.simpleArrow);
			
			SpriteOver.transform.Rotate(new Vector3(0,0,1),-90);
			
			SpriteOver.transform.localPosition = new Vector3(SpriteOver.transform.localPosition.x-0.5f,SpriteOver.transform.localPosition.y+0.5f,SpriteOver.transform.localPosition.z);
			
			
		}
		
		else if(_directionType ==Values.TOPTOLEFT){
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.cornerArrow);
			
			SpriteOver.transform.Rotate(new Vector3(0,0,1),-90);
			
			SpriteOver.transform.localPosition = new Vector3(SpriteOver.transform.localPosition.x-0.5f,SpriteOver.transform.localPosition.y+0.5f,SpriteOver.transform.localPosition.z);
			
		}
		
		else if(_directionType ==Values.TOPTORIGHT){
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.cornerArrow);
			
			SpriteOver.transform.localScale = new Vector3(SpriteOver.transform.localScale.x,-1,SpriteOver.transform.localScale.z);
			
			SpriteOver.transform.Rotate(new Vector3(0,0,1),-90);
			
			SpriteOver.transform.localPosition = new Vector3(SpriteOver.transform.localPosition.x+0.5f,SpriteOver.transform.localPosition.y+0.5f,SpriteOver.transform.localPosition.z);
			
		}
		
	}
	
	
	
	/// <summary>
	/// Either portal setter gives the ground the portal texture and sets isPortal, which keeps
	/// flowers off the cell.
	/// </summary>
	public void setPortalA(){
		
		
		TextureManager.Instance.setMaterial(SpriteCase, TextureManager.Instance.portal);
		
		isPortal = true;
		
		
	}
	
	public void setPortalB(){
		
		
		TextureManager.Instance.setMaterial(SpriteCase, TextureManager.Instance.portal);
		
		isPortal = true;
		
	}
	
	/// <summary>
	/// Shows the arroseur base on the lower layer with the animated overlay and starts the overlay
	/// flip in Update. isArroseur then stops the head animations in setHead and makes hideSnake
	/// bring the base back.
	/// </summary>
	public void setArroseur(){
		
		TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.arroseurOn);
		
		SpriteSnakeUnder.gameObject.active =true;
		
		TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.arroseurAnim);
		
		SpriteOver.gameObject.active = true;
		
		SpriteOver.transform.localScale = new Vector3(1,1.125f,1);
		
		
		shouldAnim = true;
		
		isArroseur = true;
		
	}
	
	/// <summary>
	/// Swaps the base texture and hides and stops the overlay; isArroseur stays true, so setHead
	/// and hideSnake still treat the cell as an arroseur.
	/// </summary>
	public void setArroseurOff(){
		
		TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.arroseurOff);
		
		SpriteSnakeUnder.gameObject.active =true;
		
		SpriteOver.gameObject.active = false;
		
		shouldAnim = false;
		
	}
	
	
	
	public void setSwitch(){
		
		TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.caseSwitch);
		
		SpriteOver.gameObject.active = true;
		
	}
	
	/// <summary>
	/// Hides the snake when it leaves the cell, then re-shows what belongs to the cell: a body
	/// under a bridge stays, a pomme cell gets back its label, overlay and shadow, and an arroseur
	/// cell its base. These re-show steps come after the hide so they win.
	/// </summary>
	public void hideSnake(){
		
		shouldAnimEyes = false;
		shouldAnimTongue = false;
		
		SpriteSnake.gameObject.active = false;
		
		
		if(!snakeUnderBridge){
			
			SpriteSnakeUnder.gameObject.active = false;
		}
		
		if(isApple){
			LabelCase.gameObject.active = true;
			
			SpriteOver.gameObject.active = true;
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.applesShadow);
			
			SpriteSnakeUnder.gameObject.active = true;
			
		}
		if(isArroseur){
			
			SpriteSnakeUnder.gameObject.active = true;
			
		}
		
	}
	
	
	/// <summary>
	/// Ends the under-bridge state, which lets the snake setters hide the lower layer again.
	/// </summary>
	public void hideSnakeUnder(){
		
		SpriteSnakeUnder.gameObject.active = false;
		
		snakeUnderBridge = false;
		
		snakeUnderBridgeIndex = -1;
		nbMovesUnderBridge = -1;
		
	}

	
	
	/// <summary>
	/// Sets up a pomme cell from a count; _color is 1-based here, so _color 1 reads index 0 of
	/// apples and hole_start. A count of 1 makes the cell a start hole: hole below, hole_start
	/// above, overlay hidden, and colorHead stored for later pieces. A larger count shows the pomme
	/// with a shadow and a label of _number - 1; for example _number 3 shows 2 and sets isApple.
	/// </summary>
	public void setPomme(int _number,int _color, System.Random rnd){
		
		if(_number > 1){
			
			isApple = true;
			
		}
		// For a count of 1 this writes 0, but the label is shown only for counts above 1.
		LabelCase.text = ""+(_number - 1);
		
		TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.apples[_color - 1]);
		
		if(_number > 1){
			
			LabelCase.gameObject.active = true;
			
		}
		
		
		
		SpriteOver.gameObject.active = true;
		
		SpriteOver.transform.localScale = new Vector3(1,1.125f, 1);
		
		if(_number == 1){
			
			SpriteSnake.gameObject.active = true;
			
			SpriteOver.gameObject.active = false;
			
			SpriteSnakeUnder.gameObject.active = true;
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.hole);
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.hole_start[_color-1]);
			
			
			colorHead = _color - 1;
			
		}
		else{
			
			SpriteSnakeUnder.gameObject.active = true;
			
			TextureManager.Instance.setMaterial(SpriteSnakeUnder, TextureManager.Instance.applesShadow);
			
			// The shadow is squashed to 0.6 high, the same as the lower half of a downward head
			// with _pomme.
			SpriteSnakeUnder.transform.localScale = new Vector3(1,0.6f,1);
		}
		
	}
	
	/// <summary>
	/// Re-shows the overlay and, for a count of 1, the snake layer, without changing any texture.
	/// </summary>
	public void setPomme(int _number){
		
		SpriteOver.gameObject.active = true;
		
		if(_number == 1){
			
			SpriteSnake.gameObject.active = true;
			
		}
		
	}
	
	
	/// <summary>
	/// Picks one of four ground textures from the parity of i and j: even j and even i give Tile01,
	/// even j and odd i Tile03, odd j and even i Tile02, odd j and odd i Tile04. C# % keeps the
	/// sign, so a negative odd index gives -1, which still counts as odd.
	/// </summary>
	public void setTile(){
		
		
		int pairi = i%2;
		int pairj = j%2;
		
		if(pairj == 0)
		{
			if(pairi == 0)
			{
				
				TextureManager.Instance.setMaterial(SpriteCase, TextureManager.Instance.level1Tile01);
			}
			else
			{
				TextureManager.Instance.setMaterial(SpriteCase, TextureManager.Instance.level1Tile03);
			}
		}
		else
		{
			if(pairi == 0)
			{
				
				TextureManager.Instance.setMaterial(SpriteCase, TextureManager.Instance.level1Tile02);
			}
			else
			{
				TextureManager.Instance.setMaterial(SpriteCase, TextureManager.Instance.level1Tile04);
			}
			
		}

		
	}
	
	public void setTileLvl2(){
		
		TextureManager.Instance.setMaterial(SpriteCase, TextureManager.Instance.level2Tile);
		
	}
	
	/// <summary>
	/// Returns x then y as (j, i), matching setPackButton, which stores _x in j and _y in i.
	/// </summary>
	public Vector2 getCoord(){
		
		return new Vector2(j,i);
		
		
	}
	
	
	
	/// <summary>
	/// Both bridge setters set isBridge, which blocks the tongue and adds 8 to the depth offset in
	/// changeZSelector; vert raises it to 10. The vertical one stretches the overlay in x, the
	/// horizontal one in y.
	/// </summary>
	public void setVerticalBridge(){
		
		isBridge = true;
		vert = true;
		
		SpriteOver.gameObject.active = true;
		
		TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.bridge_H);
		
		SpriteOver.transform.localScale = new Vector3(1.125f,1, 1);
		
	}
	
	public void setHorizontalBridge(){
		
		isBridge = true;
		hor = true;
		
		SpriteOver.gameObject.active = true;
		
		TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.bridgeV);
		
		
		SpriteOver.transform.localScale = new Vector3(1,1.125f, 1);
		
	}
	
	
	/// <summary>
	/// Press callback with the button state: true on press, false on release, and release also sets
	/// the endTouch latch.
	/// </summary>
	void OnPress(bool isDown){
		
		if(isDown){
			
			isTouched = true;
			
		}
		else
		{
			
			isTouched = false;
			endTouch = true;
			
		}
		
	}
	
	/// <summary>
	/// Hides the snake-related layers, leaving the ground, label and flower as they are.
	/// </summary>
	public void hidePackSnake(){
		
		
		SpriteOver.gameObject.active = false;
		SpriteSnakeUnder.gameObject.active = false;
		SpriteSnake.gameObject.active = false;
		
	}
	
	/// <summary>
	/// Reuses the cell as a pack button at (_x, _y) with the ground tile hidden. Index -1 shows a
	/// hole with the first start hole; otherwise the overlay shows apples 5 when complete, 4 when
	/// only unlocked and 3 when locked, with complete checked first so it wins. setNumberPack then
	/// shows the index, or hides the label for -1.
	/// </summary>
	public void setPackButton(int _index, int _x, int _y, bool _unlocked, bool _complete){
		
		j = _x;
		i = _y;
		
		SpriteOver.gameObject.active = true;
		
		SpriteSnakeUnder.gameObject.active = false;
		SpriteSnake.gameObject.active = false;
		SpriteCase.gameObject.active = false;
		
		if(_index == -1){
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.hole);
			
			SpriteSnake.gameObject.active = true;
			
			TextureManager.Instance.setMaterial(SpriteSnake, TextureManager.Instance.hole_start[0]);
			
		}
		else if(_complete){
			
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.apples[5]);
			
		}
		else if(_unlocked){
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.apples[4]);
			
		}
		else
		{
			
			
			
			TextureManager.Instance.setMaterial(SpriteOver, TextureManager.Instance.apples[3]);
			
		}
		
		setNumberPack(_index);
		
		
	}
	
	
	/// <summary>
	/// Shows _number as given, unlike setPomme, which shows one less than its count.
	/// </summary>
	public void ShowHintNumber(int _number){
		
		LabelCase.text = ""+_number;
		
		LabelCase.gameObject.active = true;
		
	}


	public int NumberPack{
		get{ return numberPack;}
	}

	/// <summary>
	/// The text is written even for -1, where the label stays hidden.
	/// </summary>
	public void setNumberPack(int _nbPack)
	{
		
		if(_nbPack == -1){
			
			LabelCase.gameObject.active = false;
			
		}
		else
		{
			
			LabelCase.gameObject.active = true;
			
		}
		
		LabelCase.text = ""+(_nbPack);
		
		numberPack = _nbPack;
	}

	
	
	/// <summary>
	/// Forwards to changeZSelector with no other work.
	/// </summary>
	public void changeZ()
	{
		
		changeZSelector();
		
	}
	
	
	
	/// <summary>
	/// Places a flower at a random size and offset unless the cell is a portal; _type 0 picks
	/// flower1 and any other value flower2. Scale is r.Next(4)/10 + 0.3, so 0.3 to 0.6, and x and y
	/// are r.Next(5)/10, so 0 to 0.4 each. Example: draws of 2, 4 and 1 give scale 0.5 at (0.4,
	/// 0.1).
	/// </summary>
	public void setFlowers(int _type, System.Random r){
		
		if(isPortal){
			
			return;
			
		}
		if(_type == 0)
			
		{
			
			TextureManager.Instance.setMaterial(SpriteFlower, TextureManager.Instance.flower1);
			
		}
		else
		{
			
			TextureManager.Instance.setMaterial(SpriteFlower, TextureManager.Instance.flower2);
			
		}
		
		
		SpriteFlower.gameObject.active = true;
		
		float random = r.Next(4);
		
		float scale = random/10f + 0.3f;
		
		float posx = r.Next(5);
		
		posx = posx/10f;
		
		float posy = r.Next(5);
		
		posy = posy/10f;
		
		
		
		SpriteFlower.transform.localScale = new Vector3(scale,scale, SpriteFlower.transform.localScale.z);
		
		SpriteFlower.transform.localPosition = new Vector3(posx, posy, SpriteFlower.transform.localPosition.z);
		
	}
	
	
	
	
	/// <summary>
	/// Sets depth by row: each step in i lowers z by 10 on the lower, overlay, snake and label
	/// layers, so cells with larger i sit at lower z. Offsets add to the current z, so this runs
	/// once per cell. Bridges subtract 8 more, vertical ones 10, from the overlay and snake; walls
	/// subtract a fixed 3 from the overlay. Example: a vertical bridge at i 3 moves the lower layer
	/// and label by -30 and the overlay and snake by -40.
	/// </summary>
	public void changeZSelector(){
		
		int decal = 0;
		
		if(isBridge)
			
		{
			decal = 8;
			if(vert)
				
			{
				
				decal = decal + 2;
				
			}
			
		}
		
		SpriteCase.transform.localPosition = new Vector3(SpriteCase.transform.localPosition.x,SpriteCase.transform.localPosition.y,SpriteCase.transform.localPosition.z );
		SpriteSnakeUnder.transform.localPosition = new Vector3(SpriteSnakeUnder.transform.localPosition.x,SpriteSnakeUnder.transform.localPosition.y,SpriteSnakeUnder.transform.localPosition.z + (-i * 10) );
		if(!isWall){
			SpriteOver.transform.localPosition = new Vector3(SpriteOver.transform.localPosition.x,SpriteOver.transform.localPosition.y,SpriteOver.transform.localPosition.z + (-i * 10) - decal);
			
		}
		else
		{
			
			SpriteOver.transform.localPosition = new Vector3(SpriteOver.transform.localPosition.x,SpriteOver.transform.localPosition.y,SpriteOver.transform.localPosition.z + (-i * 10) - 3);
			
		}
		
		SpriteSnake.transform.localPosition = new Vector3(SpriteSnake.transform.localPosition.x,SpriteSnake.transform.localPosition.y,SpriteSnake.transform.localPosition.z + (-i * 10) - decal );
		LabelCase.transform.localPosition = new Vector3(LabelCase.transform.localPosition.x,LabelCase.transform.localPosition.y,LabelCase.transform.localPosition.z + (-i * 10) );
		
	}
	
	/// <summary>
	/// Current snake-layer z; head, body, corner and tongue code feed it back into the positions
	/// they rebuild, so the depth from changeZSelector is kept.
	/// </summary>
	public float getZ(){
		
		return SpriteSnake.transform.localPosition.z;
		
	}
}
