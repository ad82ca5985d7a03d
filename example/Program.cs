// The start: does the Unity player's part. It loads the scene named on the command line
// (SkiMenuScene when none), then reads input lines until the input ends or the game quits.
// A line is "FRAMES [KEY ...] [@X,Y]": hold those KeyCode names (Mouse0 is the mouse button)
// for FRAMES frames with the pointer at screen point X,Y; "#" starts a comment. After each line
// it prints the scene, the game time, the skier's position and every visible text mesh.
// A line "put CLASS DY" places level content: an object with that game component DY below the
// skier (a marker such as EndOfGameMarker, which needs no Inspector values).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.sceneLoader = Scenes.build;
		Host.LoadScene(args.Length > 0 ? args[0] : "SkiMenuScene");
		Vector3 pointer = Vector3.zero;
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			int comment = line.IndexOf('#');
			string[] words = (comment < 0 ? line : line.Substring(0, comment)).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "put")
			{
				put(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
				continue;
			}
			var keys = new List<KeyCode>();
			for (int i = 1; i < words.Length; i++)
			{
				if (words[i].StartsWith("@"))
				{
					string[] xy = words[i].Substring(1).Split(',');
					pointer = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
				}
				else
					keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[i]));
			}
			Host.SetInput(pointer, keys.ToArray());
			int frames = int.Parse(words[0]);
			for (int i = 0; i < frames && !Host.quit; i++)
				Host.Frame();
			Console.WriteLine(screen());
		}
	}

	static void put(string component, float below)
	{
		var content = new GameObject(component);
		content.transform.position = GameObject.Find("Player").transform.position - new Vector3(0, below, 0);
		content.AddComponent(typeof(Player).Assembly.GetType(component));
	}

	// One screen line: scene, time, skier and the visible texts.
	static string screen()
	{
		var line = new StringBuilder();
		line.Append("[" + Application.loadedLevelName + " t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "s]");
		GameObject player = GameObject.Find("Player");
		if (player)
			line.Append(" player=" + player.transform.position);
		foreach (tk2dTextMesh mesh in UnityEngine.Object.FindObjectsOfType(typeof(tk2dTextMesh)) as tk2dTextMesh[])
			if (mesh.renderer.enabled && mesh.text.Length > 0)
				line.Append(" " + mesh.name + "=\"" + mesh.text.Replace("\n", "\\n") + "\"");
		return line.ToString();
	}
}
