/*
 * Moves a hand sprite around a loop of six straight one-second legs by reprogramming one
 * TweenPosition on the sprite. Start places and scales the hand and plays the first leg, and
 * nextStep advances a counter that wraps after the sixth leg. setTpReceiver makes the tween send
 * "nextStep" to a chosen object when each leg finishes, and that message is what keeps the loop
 * running.
 */
using UnityEngine;

public class HandScript : MonoBehaviour
{
	public UISprite hand;
	/// <summary>
	/// Index of the leg now playing; it starts at -1 so that the first nextStep call plays leg 0.
	/// </summary>
	private int stepAct = -1; 

	// Use this for initialization
	void Start ()
	{
		hand.gameObject.transform.localPosition = new Vector3 (-30f, 0f, -100f); 
		hand.gameObject.transform.localScale = new Vector3 (190f, 190f, 1.0f); 
		nextStep(); 
	}

	public void Show()
	{
		nextStep ();
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void setTpReceiver(GameObject _receiver)
	{
		TweenPosition tp = hand.GetComponent<TweenPosition>(); 
		tp.eventReceiver = _receiver;
		tp.callWhenFinished = "nextStep"; 
	}

	public void nextStep()
	{
		stepAct++;
		if (stepAct > 5) {
			stepAct = 0; 	
		}

		TweenPosition tp = hand.GetComponent<TweenPosition>(); 

		// Leg 0 starts at (0, 0) rather than where leg 5 ends, so the hand jumps back on each
		// wrap.
		if (stepAct == 0) {
			tp.from = new Vector3 (0f, 0f, -100f); 
			tp.to = new Vector3 (-30f, 80f, -100f); 
			tp.duration = 1f; 
			tp.Reset();
			tp.enabled = true; 
		}

		if (stepAct == 1) {
			tp.from = new Vector3 (-30f, 80f, -100f); 
			tp.to = new Vector3 (100f, 80f, -100f); 
			tp.duration = 1f; 
			tp.Reset();
			tp.enabled = true; 
		}

		if (stepAct == 2) {
			tp.from = new Vector3 (100f, 80f, -100f); 
			tp.to = new Vector3 (100f, -40f, -100f); 
			tp.duration = 1f; 
			tp.Reset();
			tp.enabled = true; 
		}

		if (stepAct == 3) {
			tp.from = new Vector3 (100f, -40f, -100f); 
			tp.to = new Vector3 (-150f, -40f, -100f); 
			tp.duration = 1f; 
			tp.Reset();
			tp.enabled = true; 
		}

		if (stepAct == 4) {
			tp.from = new Vector3 (-150f, -40f, -100f); 
			tp.to = new Vector3 (-150f, 200f, -100f); 
			tp.duration = 1f; 
			tp.Reset();
			tp.enabled = true; 
		}

		if (stepAct == 5) {
			tp.from = new Vector3 (-150f, 200f, -100f); 
			tp.to = new Vector3 (100f, 200f, -100f); 
			tp.duration = 1f; 
			tp.Reset();
			tp.enabled = true; 
		}
	}
}
