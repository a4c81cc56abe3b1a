// Stand-in of 2D Toolkit's sprites and sprite collections (tk2dSpriteDefinition, tk2dSpriteCollectionData,
// tk2dSpriteCollection, tk2dSpriteCollectionSize, tk2dBaseSprite, tk2dSprite, tk2dClippedSprite, tk2dSlicedSprite,
// tk2dSpriteFromTexture, tk2dSpriteAnimator): the members src/ calls, written from those callers.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>One sprite of a collection. Callers read its name and compare it with the names they set.</summary>
[Serializable]
public class tk2dSpriteDefinition
{
	public string name = "";
}

/// <summary>
/// A sprite collection: its definitions and textures. No atlas is packed here; a name that a sprite asks for and
/// the collection lacks is added to it, since the collection's real contents are the asset's and not present.
/// </summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
	public Texture[] textures = new Texture[0];

	/// <summary>The id of the definition with that name, or -1.</summary>
	public int GetSpriteIdByName(string name)
	{
		if (spriteDefinitions == null) return -1;
		for (int i = 0; i < spriteDefinitions.Length; i++)
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) return i;
		return -1;
	}

	/// <summary>The id for that name, adding a definition when the collection has none.</summary>
	internal int GetOrAddSpriteId(string name)
	{
		int id = GetSpriteIdByName(name);
		if (id >= 0) return id;
		List<tk2dSpriteDefinition> list = new List<tk2dSpriteDefinition>(spriteDefinitions ?? new tk2dSpriteDefinition[0]);
		list.Add(new tk2dSpriteDefinition { name = name ?? "" });
		spriteDefinitions = list.ToArray();
		return spriteDefinitions.Length - 1;
	}

	internal bool IsValidSpriteId(int id)
	{
		return spriteDefinitions != null && id >= 0 && id < spriteDefinitions.Length && spriteDefinitions[id] != null;
	}

	/// <summary>
	/// Makes a collection at run time from one texture: one definition per name (regions and anchors are kept
	/// by the caller's arrays; nothing is cut here), the texture as its only texture.
	/// </summary>
	public static tk2dSpriteCollectionData CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, string[] names, Rect[] regions, Vector2[] anchors)
	{
		GameObject go = new GameObject("SpriteCollection");
		tk2dSpriteCollectionData data = go.AddComponent<tk2dSpriteCollectionData>();
		int n = names != null ? names.Length : 0;
		data.spriteDefinitions = new tk2dSpriteDefinition[n];
		for (int i = 0; i < n; i++) data.spriteDefinitions[i] = new tk2dSpriteDefinition { name = names[i] ?? "" };
		data.textures = new Texture[] { texture };
		return data;
	}

	// Sprites with no collection share this one table of names, so one name always gives one definition.
	static readonly List<tk2dSpriteDefinition> s_Loose = new List<tk2dSpriteDefinition>();

	internal static int LooseId(string name)
	{
		name = name ?? "";
		for (int i = 0; i < s_Loose.Count; i++) if (s_Loose[i].name == name) return i;
		s_Loose.Add(new tk2dSpriteDefinition { name = name });
		return s_Loose.Count - 1;
	}

	internal static tk2dSpriteDefinition LooseDefinition(int id)
	{
		return id >= 0 && id < s_Loose.Count ? s_Loose[id] : null;
	}
}

/// <summary>The editor-side sprite collection; src/ only keeps one in a field.</summary>
public class tk2dSpriteCollection : MonoBehaviour
{
}

/// <summary>How large a runtime collection's sprites come out: pixels per world unit.</summary>
[Serializable]
public class tk2dSpriteCollectionSize
{
	public float pixelsPerMeter = 100.0f;

	/// <summary>The size for sprites shown through a tk2dCamera.</summary>
	public static tk2dSpriteCollectionSize ForTk2dCamera(tk2dCamera camera)
	{
		return new tk2dSpriteCollectionSize();
	}
}

/// <summary>
/// What tk2d's sprites share: the shown sprite (by name or id in a collection), its colour and its scale. The last
/// name set is what CurrentSprite.name reports.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public abstract class tk2dBaseSprite : MonoBehaviour
{
	// The collection is not serialized: the asset data it would carry is not here, and the sprite's name is kept.
	tk2dSpriteCollectionData collection;
	[SerializeField] string _spriteName = "";
	[SerializeField] int _spriteId = 0;
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;
	[SerializeField] int _sortingOrder = 0;

	public tk2dSpriteCollectionData Collection
	{
		get { return collection; }
		set
		{
			collection = value;
			_spriteId = collection != null ? collection.GetOrAddSpriteId(_spriteName) : tk2dSpriteCollectionData.LooseId(_spriteName);
		}
	}

	/// <summary>The definition of the sprite shown; its name is the last name set.</summary>
	public tk2dSpriteDefinition CurrentSprite
	{
		get
		{
			if (collection != null)
			{
				int id = collection.GetOrAddSpriteId(_spriteName);
				return collection.spriteDefinitions[id];
			}
			return tk2dSpriteCollectionData.LooseDefinition(tk2dSpriteCollectionData.LooseId(_spriteName));
		}
	}

	public int spriteId
	{
		get { return _spriteId; }
		set { SetSprite(value); }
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

	/// <summary>Shows the sprite with that name. Returns whether it is found (always, see the collection).</summary>
	public bool SetSprite(string spriteName)
	{
		_spriteName = spriteName ?? "";
		_spriteId = collection != null ? collection.GetOrAddSpriteId(_spriteName) : tk2dSpriteCollectionData.LooseId(_spriteName);
		return true;
	}

	/// <summary>Shows the sprite with that id in the current collection; an unknown id leaves the sprite as it is.</summary>
	public void SetSprite(int newSpriteId)
	{
		tk2dSpriteDefinition def = collection != null
			? (collection.IsValidSpriteId(newSpriteId) ? collection.spriteDefinitions[newSpriteId] : null)
			: tk2dSpriteCollectionData.LooseDefinition(newSpriteId);
		if (def == null) return;
		_spriteId = newSpriteId;
		_spriteName = def.name ?? "";
	}

	/// <summary>Switches to another collection and shows the sprite with that id in it.</summary>
	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		collection = newCollection;
		SetSprite(newSpriteId);
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

/// <summary>A sprite cut to a rectangle of itself.</summary>
public class tk2dClippedSprite : tk2dBaseSprite
{
}

/// <summary>A nine-sliced sprite: its size in pixels and its borders.</summary>
public class tk2dSlicedSprite : tk2dBaseSprite
{
	[SerializeField] Vector2 _dimensions = new Vector2(50.0f, 50.0f);
	public float borderLeft = 0.2f, borderRight = 0.2f, borderTop = 0.2f, borderBottom = 0.2f;

	public Vector2 dimensions
	{
		get { return _dimensions; }
		set { _dimensions = value; }
	}

	public void SetBorder(float left, float bottom, float right, float top)
	{
		borderLeft = left;
		borderBottom = bottom;
		borderRight = right;
		borderTop = top;
	}
}

/// <summary>
/// Makes the sprite on its object show one texture. ForceBuild shows the current texture: the sprite takes the
/// texture's name and the object's renderer material takes the texture.
/// </summary>
public class tk2dSpriteFromTexture : MonoBehaviour
{
	public Texture texture = null;
	public tk2dSpriteCollectionSize spriteCollectionSize = new tk2dSpriteCollectionSize();

	protected virtual void Awake()
	{
		// The sprite that shows the texture; tk2d requires one beside this component.
		if (GetComponent<tk2dBaseSprite>() == null) gameObject.AddComponent<tk2dSprite>();
	}

	public void ForceBuild()
	{
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (sprite == null) sprite = gameObject.AddComponent<tk2dSprite>();
		if (texture == null) return;
		sprite.SetSprite(texture.name);
		Renderer r = GetComponent<Renderer>();
		if (r != null)
		{
			Material m = r.material;
			if (m != null) m.mainTexture = texture;
		}
	}

	/// <summary>The project's addition: takes a new texture and builds with it.</summary>
	public void ForceBuildWithTexture(Texture newTexture)
	{
		texture = newTexture;
		ForceBuild();
	}
}

/// <summary>Plays the sprite animation clips on its object. No frames exist here; it keeps what plays.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	public string defaultClipName = "";
	public bool playAutomatically = false;

	string currentClip;

	protected virtual void Start()
	{
		if (playAutomatically) Play();
	}

	/// <summary>Plays the current clip, or the default clip when none has played.</summary>
	public void Play()
	{
		Play(currentClip ?? defaultClipName);
	}

	public void Play(string clipName)
	{
		currentClip = clipName;
	}

	public void Stop()
	{
	}
}
