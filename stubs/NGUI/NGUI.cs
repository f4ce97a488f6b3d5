// Stand-in for NGUI (Tasharen's UI library, 2.x names): widgets keep what the game sets on them and draw nothing;
// a click reaches an object through UICamera.Click, as a touch would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour { }

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	Color m_Color = Color.white;
	public Pivot pivot { get; set; } = Pivot.Center;
	public Color color { get { return m_Color; } set { m_Color = value; } }
	public float alpha { get { return m_Color.a; } set { m_Color.a = value; } }
	public int depth;
	public virtual Texture mainTexture { get; set; }
	public Transform cachedTransform { get { return transform; } }
	public virtual void MakePixelPerfect() { }
	public virtual void MarkAsChanged() { }
}

public class UIFont : MonoBehaviour { }
public class UIAtlas : MonoBehaviour { }

public class UILabel : UIWidget
{
	public UIFont font { get; set; }
	public string text { get; set; } = string.Empty;
	public int lineWidth;
	public bool multiLine = true;
}

public class UISprite : UIWidget
{
	public UIAtlas atlas { get; set; }
	public string spriteName { get; set; } = string.Empty;
	public float fillAmount { get; set; } = 1f;
}
public class UISlicedSprite : UISprite { }
public class UIFilledSprite : UISprite { }

public class UITexture : UIWidget { }

public class UIPanel : MonoBehaviour { }

public class UIButtonColor : MonoBehaviour { public GameObject tweenTarget; public Color hover, pressed; }
public class UIButton : UIButtonColor
{
	/// <summary>
	/// Here this only switches the component itself; NGUI's UIButton reads and sets the enabled
	/// state of the button's collider instead, and recolours the button when it is set.
	/// </summary>
	public bool isEnabled { get { return enabled; } set { enabled = value; } }
	public Color disabledColor;
}

public class UICheckbox : MonoBehaviour
{
	public bool startsChecked;
	public UISprite checkSprite;
	/// <summary>
	/// Here this starts false whatever startsChecked says, and setting it neither shows nor hides
	/// checkSprite nor tells any listener; NGUI's checkbox applies startsChecked at Start and does
	/// both on each change.
	/// </summary>
	public bool isChecked { get; set; }
}

public class UISlider : IgnoreTimeScale
{
	public float sliderValue { get; set; } = 1f;
}

/// <summary>Lays its children out in a grid, by name order, when Reposition is called.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f, cellHeight = 200f;
	public bool sorted = true, hideInactive = true;

	public void Reposition()
	{
		IEnumerable<Transform> children = transform.Cast<Transform>().Where(t => !hideInactive || t.gameObject.activeSelf);
		// Names compare ordinally here, so "B" comes before "a"; NGUI sorts them with
		// string.Compare, which is culture-aware and puts "a" first.
		if (sorted) children = children.OrderBy(t => t.name, StringComparer.Ordinal);
		int x = 0, y = 0;
		foreach (Transform t in children)
		{
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, depth) : new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UIDraggablePanel : IgnoreTimeScale
{
	public Vector2 dragAmount { get; private set; }
	public void ResetPosition() { dragAmount = Vector2.zero; }
	public void SetDragAmount(float x, float y, bool updateScrollbars) { dragAmount = new Vector2(x, y); }
}

/// <summary>Turns a list item's colliders off while it lies outside its container's clip area; nothing is clipped here.</summary>
public class UIColliderClipper : MonoBehaviour
{
	public Transform Container;
	public bool isBound;
	public void Init() { }
}

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }
	public Side side = Side.Center;
	public Vector2 relativeOffset = Vector2.zero;
}

public class UIStretch : MonoBehaviour { }
public class UIRoot : MonoBehaviour { public int manualHeight = 720; }

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);
	public object parameter;
	public VoidDelegate onClick, onDoubleClick, onSubmit;
	public BoolDelegate onPress, onHover, onSelect;
	public VectorDelegate onDrag;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}

	/// <summary>
	/// Only clicks and presses reach the delegates here: onDoubleClick, onSubmit, onHover, onSelect
	/// and onDrag are kept but never called, unlike in NGUI, which calls each of them on its event.
	/// </summary>
	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
}

/// <summary>NGUI's stock button that shows (or hides) its target when clicked.</summary>
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;
	void OnClick() { if (target != null) NGUITools.SetActive(target, state); }
}

/// <summary>Delivers touches to UI objects.</summary>
public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject, selectedObject;
	public static Camera currentCamera { get { return Camera.main; } }
	public bool useTouch = true, useMouse = true;

	/// <summary>A touch on the object: pressed, released, then clicked, as NGUI sends them.</summary>
	public static void Click(GameObject go)
	{
		hoveredObject = selectedObject = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUITools
{
	public static float soundVolume = 1f;

	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null) { go.transform.parent = parent.transform; Reset(go, parent); }
		return go;
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		if (go != null && parent != null) { go.transform.parent = parent.transform; Reset(go, parent); }
		return go;
	}

	static void Reset(GameObject go, GameObject parent)
	{
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	public static void Destroy(UnityEngine.Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		UnityEngine.Object.Destroy(obj);
	}
	public static void DestroyImmediate(UnityEngine.Object obj) { if (obj != null) UnityEngine.Object.DestroyImmediate(obj); }
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
	/// <summary>
	/// This gives Camera.main for every layer; NGUI looks for the camera whose culling mask
	/// includes the layer.
	/// </summary>
	public static Camera FindCameraForLayer(int layer) { return Camera.main; }
	/// <summary>
	/// Nothing plays and the result is always null; NGUI plays the clip through an AudioSource on
	/// the listener's object and returns that source.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip) { return null; }
	public static AudioSource PlaySound(AudioClip clip, float volume) { return null; }
	/// <summary>
	/// The new widget keeps depth 0 here, while NGUI gives it the next depth above the widgets
	/// already under go.
	/// </summary>
	public static T AddWidget<T>(GameObject go) where T : UIWidget { return AddChild(go).AddComponent<T>(); }
}
