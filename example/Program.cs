// Starts the game in the example's scene and plays it from standard input, one command a line.
using System;

public static class Program {
	public static void Main() {
		Scene scene = new Scene();
		Console.Write(scene.opening);
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim() == "") continue;
			Console.WriteLine("> " + line.Trim());
			Console.Write(scene.Run(line));
		}
	}
}
