// Stand-in of the Orthello 2D framework: the view, sprites, text sprites, animations that advance
// their frames, and drag and drop. It draws nothing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OT : MonoBehaviour
{
	public static OTView view => (OTView)FindObjectOfType(typeof(OTView));
}

/// <summary>The view: its position is the main camera's.</summary>
public class OTView : MonoBehaviour
{
	public Rect worldBounds;
	public Vector2 pixelPerfectResolution = new Vector2(1280, 768);
	public Vector2 position
	{
		get => Camera.main.transform.position;
		set => Camera.main.transform.position = new Vector3(value.x, value.y, Camera.main.transform.position.z);
	}
	public Rect worldRect
	{
		get
		{
			Camera c = Camera.main;
			return new Rect(position.x - c.pixelWidth / 2, position.y - c.pixelHeight / 2, c.pixelWidth, c.pixelHeight);
		}
	}
	public Vector2 mouseWorldPosition => Camera.main.ScreenToWorldPoint(Input.mousePosition);
	public Vector2 fingerWorldPosition => mouseWorldPosition;
}

public class OTContainer : MonoBehaviour { }
public class OTSpriteAtlasCocos2DFnt : OTContainer { }

public class OTAnimationFrameset
{
	public string name;
	public OTContainer container;
	public int startFrame, endFrame;
}

public class OTAnimation : MonoBehaviour
{
	public OTAnimationFrameset[] framesets = new OTAnimationFrameset[0];
	public float fps = 30;
	public OTAnimationFrameset GetFrameset(string name) => framesets.FirstOrDefault(f => f.name == name);
}

[RequireComponent(typeof(MeshRenderer))]
public class OTObject : MonoBehaviour
{
	public enum Pivot { Center, Left }
	public delegate void ObjectDelegate(OTObject owner);
	public ObjectDelegate onDragStart, onDragEnd, onExit;
	public OTObject dropTarget, collisionObject;
	public Pivot pivot;
	Vector2 _size = Vector2.one;
	bool _registerInput, dragging;
	List<OTObject> touching = new List<OTObject>();

	public Vector2 position
	{
		get => transform.position;
		set => transform.position = new Vector3(value.x, value.y, transform.position.z);
	}
	/// <summary>Also the size of its collider.</summary>
	public Vector2 size { get => _size; set { _size = value; Fit(); } }
	public int depth
	{
		get => (int)transform.position.z;
		set => transform.position = new Vector3(transform.position.x, transform.position.y, value);
	}
	/// <summary>Makes it take clicks: it gets a collider.</summary>
	public bool registerInput
	{
		get => _registerInput;
		set { _registerInput = value; if (value && !collider) gameObject.AddComponent<BoxCollider>(); Fit(); }
	}
	public void RotateTowards(OTObject target)
	{
		Vector2 d = target.position - position;
		transform.rotation.eulerAngles = new Vector3(0, 0, (float)(System.Math.Atan2(d.y, d.x) * 180 / System.Math.PI));
	}
	/// <summary>
	/// Empty in this stub. In Orthello it applies the object's pending changes at once.
	/// </summary>
	public void ForceUpdate() { }

	protected virtual Vector2 ColliderSize() => _size;
	protected void Fit()
	{
		if (collider) collider.size = new Vector3(ColliderSize().x, ColliderSize().y, collider.size.z);
	}

	bool Overlaps(OTObject o)
	{
		Vector3 d = o.transform.position - transform.position, s = (o.collider.size + collider.size) * 0.5f;
		return System.Math.Abs(d.x) <= s.x && System.Math.Abs(d.y) <= s.y;
	}

	List<OTObject> Touching() =>
		((OTObject[])FindObjectsOfType(typeof(OTObject))).Where(o => o != this && o.collider && o.collider.enabled && Overlaps(o)).ToList();

	OTObject UnderPointer(OTObject skip) =>
		Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), float.PositiveInfinity).OrderBy(h => h.distance)
			.Select(h => h.collider.GetComponent<OTObject>()).FirstOrDefault(o => o && o != skip);

	/// <summary>Drag and drop: a left press on it starts a drag, the release drops it.</summary>
	protected virtual void Update()
	{
		if (!dragging)
		{
			if ((onDragStart != null || onDragEnd != null) && collider && Input.GetMouseButtonDown(0) && UnderPointer(null) == this)
			{
				dragging = true;
				touching = Touching();
				if (onDragStart != null) onDragStart(this);
			}
			return;
		}
		position = OT.view.mouseWorldPosition;
		List<OTObject> now = Touching();
		foreach (OTObject o in touching.Where(o => !now.Contains(o)))
		{
			collisionObject = o;
			if (onExit != null) onExit(this);
		}
		touching = now;
		if (Input.GetMouseButtonUp(0))
		{
			dragging = false;
			dropTarget = UnderPointer(this);
			if (onDragEnd != null) onDragEnd(this);
		}
	}
}

public class OTSprite : OTObject
{
	public Texture image;
	public OTContainer spriteContainer;
	public Color _tintColor = Color.white;
	/// <summary>
	/// Only stored in this stub. Orthello applies the tint to the sprite's material.
	/// </summary>
	public Color tintColor { get => _tintColor; set => _tintColor = value; }
	public Material GetMat() => renderer.material;
}

/// <summary>Its collider spans its text: 16 by 32 units a character at size 1.</summary>
public class OTTextSprite : OTSprite
{
	string _text = string.Empty;
	public int wordWrap;
	public string text { get => _text; set { _text = value; Fit(); } }
	protected override Vector2 ColliderSize() => new Vector2(16 * System.Math.Max(1, _text.Length) * size.x, 32 * size.y);
}

/// <summary>While playing, frameIndex runs through the frameset in the animation's frame numbers.</summary>
public class OTAnimatingSprite : OTSprite
{
	public OTAnimation animation;
	public string animationFrameset = string.Empty;
	public int frameIndex;
	public bool _looping = true;
	public int numberOfPlays = -1;
	bool playing, backward;
	int plays;
	float timer;

	public bool looping { get => _looping; set => _looping = value; }
	public bool isPlaying => playing;

	OTAnimationFrameset Frameset() => animation == null ? null : animation.GetFrameset(animationFrameset) ?? animation.framesets.FirstOrDefault();

	void Begin(int frame, bool back)
	{
		frameIndex = frame;
		backward = back;
		playing = true;
		plays = 0;
		timer = 0;
	}

	public void Play()
	{
		OTAnimationFrameset f = Frameset();
		if (f != null) Begin(frameIndex < f.startFrame || frameIndex > f.endFrame ? f.startFrame : frameIndex, false);
	}
	public void Play(string frameset)
	{
		animationFrameset = frameset;
		OTAnimationFrameset f = Frameset();
		if (f != null) Begin(f.startFrame, false);
	}
	public void Play(int frame) => Begin(frame, false);
	public void PlayBackward(string frameset)
	{
		animationFrameset = frameset;
		OTAnimationFrameset f = Frameset();
		if (f != null) Begin(f.endFrame, true);
	}
	public void Stop() => playing = false;

	protected override void Update()
	{
		base.Update();
		OTAnimationFrameset f = Frameset();
		if (!playing || f == null) return;
		for (timer += Time.deltaTime; playing && timer >= 1 / animation.fps; timer -= 1 / animation.fps)
		{
			if (backward ? frameIndex > f.startFrame : frameIndex < f.endFrame)
				frameIndex += backward ? -1 : 1;
			else if (looping || ++plays < numberOfPlays)
				frameIndex = backward ? f.endFrame : f.startFrame;
			else
				playing = false;
		}
	}
}
