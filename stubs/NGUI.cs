// Stand-in for NGUI, the interface library, which is not here: its widgets keep what the scripts set
// (texture, sprite name, text) and draw nothing; TweenPosition moves its object over the frames.
using UnityEngine;

public class UITexture : MonoBehaviour {
	public Texture mainTexture;

	/// <summary>
	/// The widget's material, which shows the widget's own texture.
	/// </summary>
	public Material material {
		get {
			Material shown = new Material();
			shown.mainTexture = mainTexture;
			return shown;
		}
	}
}

public class UISprite : MonoBehaviour {
	public string spriteName;
}

public class UILabel : MonoBehaviour {
	public string text;
}

public class UICamera : MonoBehaviour {
	/// <summary>
	/// The object under the finger or the pointer; the host sets it.
	/// </summary>
	public static GameObject hoveredObject;
}

/// <summary>
/// Moves its object's local position from from to to over duration seconds of frames, then disables
/// itself and sends callWhenFinished to eventReceiver by name.
/// </summary>
public class TweenPosition : MonoBehaviour {
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	private float elapsed = 0f;

	public void Reset() {
		elapsed = 0f;
		transform.localPosition = from;
	}

	void Update() {
		elapsed += EngineLoop.frameSeconds;
		float done = duration > 0f && elapsed < duration ? elapsed / duration : 1f;
		transform.localPosition = Vector3.Lerp(from, to, done);
		if (done >= 1f) {
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) {
				eventReceiver.SendMessage(callWhenFinished, this);
			}
		}
	}
}
