// Stand-in for 2D Toolkit's text mesh: keeps its text and colour as plain state, brings a Renderer
// with it and estimates the size of a string from a fixed glyph size and a word wrap width.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public const float GlyphWidth = 8f;
	public const float GlyphHeight = 10f;

	// Lines wrap at word boundaries at this width (no wrap when 0 or less).
	public float wordWrapWidth = 200f;

	[SerializeField] string _text = "";
	[SerializeField] Color _color = new Color(1, 1, 1, 1);

	public string text
	{
		get { return _text; }
		set { _text = value ?? ""; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	// Nothing to build: text and colour take effect at once.
	public void Commit()
	{
	}

	// Local bounds of the string as this mesh would lay it out, anchored at its upper-left corner.
	public Bounds GetEstimatedMeshBoundsForString(string str)
	{
		List<string> lines = Layout(str);
		int widest = 0;
		foreach (string line in lines)
			if (line.Length > widest)
				widest = line.Length;
		float width = widest * GlyphWidth;
		float height = lines.Count * GlyphHeight;
		return new Bounds(new Vector3(width / 2, -height / 2, 0), new Vector3(width, height, 0));
	}

	// The lines of the string: split at '\n', then wrapped at spaces so no line is wider than the
	// wrap width (a word too long for a line gets a line of its own). Even "" is one (empty) line.
	List<string> Layout(string str)
	{
		List<string> lines = new List<string>();
		if (str == null)
			str = "";
		int maxChars = wordWrapWidth > 0 ? (int)(wordWrapWidth / GlyphWidth) : int.MaxValue;
		foreach (string part in str.Split('\n')) {
			string line = null;
			foreach (string word in part.Split(' ')) {
				if (line == null)
					line = word;
				else if (line.Length + 1 + word.Length <= maxChars)
					line += " " + word;
				else {
					lines.Add(line);
					line = word;
				}
			}
			lines.Add(line);
		}
		return lines;
	}
}
