using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's texts by key, read once from Resources/strings.txt, one "key=value" line each.
/// </summary>
public class TextManager {

	public static Dictionary<string, string> translate = load();

	private static Dictionary<string, string> load(){
		Dictionary<string, string> texts = new Dictionary<string, string>();
		TextAsset file = Resources.Load("strings") as TextAsset;
		foreach(string line in file.text.Split('\n')){
			int separator = line.IndexOf('=');
			if(separator > 0){
				texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
			}
		}
		return texts;
	}
}
