/*
 * Swaps a button's sprite to an "on" name while pressed and back to its "off" name on release,
 * unless STOPIT is set; a button whose sprite is Btn_Back_Off hides itself at start.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {

	public UISprite background_on;
	public UISprite background_off;

	private string spriteOn;
	private string spriteOff;
	public bool STOPIT = false;

	// Use this for initialization
	void Start () {
		background_on.gameObject.active = true;
		spriteOff = background_on.GetComponent<UISprite> ().spriteName;
		// Example: Btn_Play_Off loses its last two letters, giving Btn_Play_O, then gains n,
		// giving Btn_Play_On.
		spriteOn = spriteOff.Substring (0, spriteOff.Length - 2);
		spriteOn += "n";
		if(spriteOff == "Btn_Back_Off")
		{
			gameObject.SetActiveRecursively (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnPress(bool isDown) 
	{
		if(STOPIT) return ;		
		if (isDown)
			background_on.GetComponent<UISprite>().spriteName = spriteOn;
		else
			background_on.GetComponent<UISprite>().spriteName = spriteOff;
	}
}
