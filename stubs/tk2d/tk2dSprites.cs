// Stand-in for 2D Toolkit's sprite classes: a sprite keeps its sprite name, colour, scale and
// sorting order as plain state and brings a Renderer with it; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

// The sprite a sprite shows; only its name is kept.
public class tk2dSpriteDefinition
{
	public string name;

	public tk2dSpriteDefinition(string name)
	{
		this.name = name;
	}
}

[RequireComponent(typeof(Renderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	// Size in pixels of every sprite at scale one.
	public const float SpriteSize = 32f;

	// Sprite names by id, so that copying an id copies the sprite.
	static readonly List<tk2dSpriteDefinition> definitions = new List<tk2dSpriteDefinition>();
	static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

	[SerializeField] string _spriteName = "";
	[SerializeField] Color _color = new Color(1, 1, 1, 1);
	[SerializeField] Vector3 _scale = new Vector3(1, 1, 1);
	[SerializeField] int _sortingOrder;

	internal static void Reset()
	{
		definitions.Clear();
		ids.Clear();
	}

	static int IdOf(string name)
	{
		if (name == null)
			name = "";
		int id;
		if (!ids.TryGetValue(name, out id)) {
			id = definitions.Count;
			definitions.Add(new tk2dSpriteDefinition(name));
			ids[name] = id;
		}
		return id;
	}

	public void SetSprite(string name)
	{
		_spriteName = name ?? "";
	}

	public int spriteId
	{
		get { return IdOf(_spriteName); }
		set { _spriteName = value >= 0 && value < definitions.Count ? definitions[value].name : ""; }
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return definitions[IdOf(_spriteName)]; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	public int SortingOrder
	{
		get { return _sortingOrder; }
		set { _sortingOrder = value; }
	}

	// Width and height at scale one.
	protected virtual Vector2 UnscaledSize()
	{
		return new Vector2(SpriteSize, SpriteSize);
	}

	// Local bounds: the sprite's size times its scale (negative when flipped), centred on the object.
	public Bounds GetBounds()
	{
		Vector2 size = UnscaledSize();
		return new Bounds(new Vector3(0, 0, 0), new Vector3(size.x * _scale.x, size.y * _scale.y, 0));
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	[SerializeField] Vector2 _dimensions = new Vector2(SpriteSize, SpriteSize);

	public Vector2 dimensions
	{
		get { return _dimensions; }
		set { _dimensions = value; }
	}

	protected override Vector2 UnscaledSize()
	{
		return _dimensions;
	}
}

// An old-style sprite that plays clips by name itself; it animates nothing, it only remembers the clip.
public class tk2dAnimatedSprite : tk2dSprite
{
	[SerializeField] string _clipName;

	public string ClipName
	{
		get { return _clipName; }
	}

	public void Play(string clipName)
	{
		_clipName = clipName;
	}
}
