/*
 * Sets up a menu button for a level or pack, choosing its sprite by completed, then unlocked, then
 * locked state, labelling it with its zero-based number plus one, and latching a click for the
 * caller to poll.
 */
using UnityEngine;

public class ButtonSelectorScript : MonoBehaviour {
	public UISprite sprite;
	public UISprite snake;
	public UILabel label;
	
	public int number;
	
	private bool clicked=false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void setButtonLevel(int _number,bool _unlocked, bool _complete){
		number=_number;
		snake.gameObject.active=false;
		if(_complete){
			sprite.spriteName="Apple_05";
		}else {
			if(_unlocked){
				sprite.spriteName="Apple_04";
			}else{
				sprite.spriteName="Apple_03";
			}
		}
		label.text=""+(number+1);
	}
	
	public void setButtonPack(int _number,bool _unlocked, bool _complete){
		number=_number;
		// Reset first so an overlay shown by an earlier call stays hidden when the pack is locked.
		snake.gameObject.active=false;
		if(_complete){
			sprite.spriteName="Hole";
			snake.spriteName="Check_On";
			snake.gameObject.active=true;
		}else {
			if(_unlocked){
				sprite.spriteName="Hole";
				snake.spriteName="Snake01_Hole_Start";
				snake.gameObject.active=true;
			}else{
				sprite.spriteName="Hole2";
			}
		}
		label.text=""+(number+1);
	}
	
	public bool isClicked(){
		// Clears the flag on read, so each click is reported to only one poll.
		if(clicked){
			clicked=false;
			return true;
		}
		return false;
	}
	
	void OnClick() {
		clicked=true;
	}
}
