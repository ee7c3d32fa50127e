/*
 * Holds the game's texture and material references in one component that persists across scenes
 * and is reached through the static Instance property. The first TextureManager to wake becomes
 * the instance, and later copies destroy themselves.
 */
using UnityEngine;
using System.Collections.Generic;

public class materialItem{
	public Material mat;
	public string name;
}

public class TextureManager : MonoBehaviour {

	/* Singletone */
	private static TextureManager instance = null;
	public static TextureManager Instance{
		get{
			return instance;
		}
	}
	
	public List<materialItem> texMaterial;
		
	public Texture2D[] apples, blocs;
	public Texture2D wall, applesShadow, flower1, flower2, bridge_H, bridgeV, arroseurOn, arroseurOff, arroseurAnim,
	caseSwitch, hole, portal, portalA, portalB, cornerArrow, simpleArrow;
	
	public Texture2D tongueH01, tongueH02, tongueV01, tongueV02;
	
	public Texture2D level1Tile01, level1Tile02, level1Tile03, level1Tile04; 
	public Texture2D level2Corner, level2Top, level2Left, level2Tile;
	
	public Texture2D background, header;
	public Texture2D background2, header2;
	
	public Texture[] body_H, body_H_Apple, body_H_Bridge, body_V, body_V_Apple, body_V_Bridge, corner_LD, corner_LD_Apple, 
	corner_TR, corner_TR_Apple, head_B, head_B_Apple1, head_B_Apple2, head_H, head_H_Apple1, head_H_Apple2, head_T, head_T_Apple,
	hole_B, hole_H, hole_T, hole_start, tail_B, tail_H, tail_T, eyes_B, eyes_H, eyes_T;
	
	private void Awake(){
		
		// A second copy removes both this component and its game object, then returns before
		// setting instance, so the first copy stays the one in use.
		if( instance != null && instance != this){
			Destroy(this);
			Destroy(gameObject);
			return;
		}
		
		instance = this;
		// Replaced with an empty list on every kept instance, so any list assigned before Awake is
		// discarded.
		texMaterial = new List<materialItem>();
		DontDestroyOnLoad(this);
	}
	
	public void setMaterial(UITexture uiTexture, Texture tex2D){
		uiTexture.mainTexture = tex2D;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
