using UnityEngine;

/// <summary>
/// The player's progress: how many levels of each pack are done. The cloud copy holds one byte a
/// pack, the levels done in it.
/// </summary>
public class ManagerVars : MonoBehaviour {

	public static ManagerVars instance;

	public int[] levelsDone = new int[Values.NB_PACKS];

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// Null data is a failed load, and leaves the progress as it is.
	/// </summary>
	public void snapshotLoaded(byte[] data){
		if(data == null){
			return;
		}
		for(int i = 0; i < data.Length && i < levelsDone.Length; i++){
			levelsDone[i] = data[i];
		}
	}
}
