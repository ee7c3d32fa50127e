using UnityEngine;

/// <summary>
/// Plays the game's sounds through the AudioSource on its object.
/// </summary>
public class SoundManager : MonoBehaviour {

	/* Singletone */
	private static SoundManager instance = null;
	public static SoundManager Instance{
		get{
			return instance;
		}
	}

	public AudioClip snakeHiss;

	private void Awake(){
		instance = this;
	}

	public void playSnakeHiss(){
		GetComponent<AudioSource>().PlayOneShot(snakeHiss);
	}
}
