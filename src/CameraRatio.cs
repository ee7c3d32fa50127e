using UnityEngine;

public class CameraRatio : MonoBehaviour {

	public UITexture backgroundTexture;
	// Use this for initialization
	void Start () {
		// Width over height, so 0.6 keeps a 3:5 portrait view on any screen.
		GetComponent<Camera>().aspect = 0.6f;
	}
	
	// Update is called once per frame
	void Update () {
	}

}
