/*
 * Pools inactive copies of prefabs so that objects can be reused instead of created and destroyed.
 * Each static method forwards to one lazily created Spawner. A prefab name must first be
 * registered with InitPrefab; Instantiate and Destroy look up its pool by that name, and they log
 * an error for unknown names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Spawner : MonoBehaviour {
	static 	Spawner	instance;

	/// <summary>
	/// Copy count used by the one-argument InitPrefab and for each refill of an empty pool.
	/// </summary>
	int								preloadMin = 15;
	/// <summary>
	/// Kept parallel to listPrefab: queue[i] holds the idle copies of listPrefab[i].
	/// </summary>
	List<Queue<GameObject>>			queue = new List<Queue<GameObject>>();
	List<GameObject>				listPrefab = new List<GameObject>();
	
	/// <summary>
	/// The first access builds a Spawner on a new GameObject; DontDestroyOnLoad keeps the pool
	/// alive across scene loads.
	/// </summary>
	static 	Spawner	Instance {
		get {
			if (instance == null) {
				GameObject	spwNew = new GameObject("Default Spawner");
				instance = (Spawner)spwNew.AddComponent(typeof(Spawner));
				DontDestroyOnLoad(instance);
			}
			return (instance);
		}
	}


	public static	bool	isInitPrefab(GameObject prefab) {
		return (Instance.isInitPrefab2(prefab));
	}
	public static	void	InitPrefab(GameObject prefab) {
		Instance.initPrefab2(prefab);
	}
	public static	void	InitPrefab(GameObject prefab, int nb){
		Instance.initPrefab2(prefab, nb);
	}
	

	public 	void	initPrefab2(GameObject prefab) {
		initPrefab2(prefab, preloadMin);
	}

	public	bool	isInitPrefab2(GameObject prefab) {
		// Matches by name, not by reference, so two prefabs with the same name count as one.
		return (listPrefab.Find(delegate(GameObject a) { return a.name == prefab.name;}) != null);
	}

	public 	void	initPrefab2(GameObject prefab, int nb) {
		int		i = 0;

		// A duplicate name only logs a warning and keeps the existing pool.
		for (i = 0; i < listPrefab.Count; i++) {
			if (listPrefab[i].name == prefab.name) {
				Debug.LogWarning("Prefab deja initialisé");
				return ;
			}
		}
		// Appended at the end so that its index matches the listPrefab.Add below.
		queue.Add(new Queue<GameObject>());
		for (int j = 0; j < nb; j++) {
			GameObject newob = UnityEngine.Object.Instantiate(prefab) as GameObject;
			newob.name = prefab.name;
			newob.SetActiveRecursively(false);
			newob.transform.parent = transform;
			queue[queue.Count - 1].Enqueue(newob);
		}
		listPrefab.Add(prefab);
	}
	

	public static void	DestroyPrefab(GameObject prefab) {
		Instance.destroyPrefab2(prefab);
	}

	public void	destroyPrefab2(GameObject prefab) {
		int		i = 0;
		
		for (i = 0; i < listPrefab.Count; i++) {
			if (listPrefab[i].name == prefab.name) {
				break ;
			}
		}
		if (i >= listPrefab.Count) {
			Debug.LogError("Prefab inexistant");
			return ;
		}
		// Destroys only the idle copies; copies handed out by Instantiate are left alone.
		foreach (UnityEngine.Object a in queue[i]) {
			UnityEngine.Object.Destroy(a);
		}
		// Both lists lose the same index, so they stay aligned.
		listPrefab.RemoveAt(i);
		queue.RemoveAt(i);
	}
	


	public static void	DestroyAllPrefab() {
		Instance.destroyAllPrefab2();
	}
	public void	destroyAllPrefab2() {

		foreach (Queue<GameObject> q in queue) {
			foreach (UnityEngine.Object a in q) {
				UnityEngine.Object.Destroy(a);
			}
		}
		queue.Clear();
		listPrefab.Clear();
	}


	public static GameObject Instantiate(GameObject prefab, Vector3 pos, Quaternion rot) {
		return	Instance.instantiate2(prefab, pos, rot);
	}
	public static GameObject Instantiate(GameObject prefab, Vector3 pos) {
		return	Instance.instantiate2(prefab, pos, Quaternion.identity);
	}
	public static GameObject Instantiate(GameObject prefab) {
		return	Instance.instantiate2(prefab, Vector3.zero, Quaternion.identity);
	}

	public GameObject instantiate2(GameObject prefab, Vector3 pos, Quaternion rot) {
		int		i = 0;
		
		for (i = 0; i < listPrefab.Count; i++) {
			if (listPrefab[i].name == prefab.name) {
				break ;
			}
		}
		if (i >= listPrefab.Count) {
			Debug.LogError("Prefab inexistant");
			return null;
		}

		// When the pool is empty it grows by preloadMin copies, 15 by default, before one is
		// taken.
		if (queue[i].Count == 0) {
			for (int j = 0; j < preloadMin; j++) {
				GameObject newob = UnityEngine.Object.Instantiate(prefab) as GameObject;
				newob.name = prefab.name;
				newob.SetActiveRecursively(false);
				newob.transform.parent = transform;
				queue[i].Enqueue(newob);
			}
		}
		GameObject ret = queue[i].Dequeue();
		// Detaches the copy from the spawner before it is shown and placed.
		ret.transform.parent = null;
		ret.SetActiveRecursively(true);
		ret.transform.position = pos;
		ret.transform.rotation = rot;
		return ret;
	}
	

	public static void	Destroy(GameObject obj) {
		Instance.destroy2(obj);
	}
	
	public void destroy2(GameObject obj) {
		int		i = 0;
		
		// Finds the pool by the object's name, which works because pooled copies were renamed to
		// their prefab's name; an object renamed since then logs an error.
		for (i = 0; i < listPrefab.Count; i++) {
			if (listPrefab[i].name == obj.name) {
				break ;
			}
		}
		if (i >= listPrefab.Count) {
			Debug.LogError("Prefab inexistant");
			return ;
		}
		obj.SetActiveRecursively(false);
		queue[i].Enqueue(obj);
		obj.transform.parent = transform;
	}




}
