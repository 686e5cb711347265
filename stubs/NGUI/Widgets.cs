// Small working replacement for NGUI, written from its callers: widgets, panels, buttons and events.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UISpriteData
{
	public string name;
	public int width, height;
}

public class UIRect : MonoBehaviour
{
	public virtual float alpha { get; set; } = 1f;
	public virtual void SetRect(float x, float y, float width, float height) { }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100, height = 100;
	public override float alpha { get { return color.a; } set { color.a = value; } }
	/// <summary>
	/// The x and y arguments are ignored in this stub, which only truncates and stores the size;
	/// NGUI's UIWidget.SetRect also moves the widget so that its rectangle starts at that position.
	/// </summary>
	public override void SetRect(float x, float y, float width, float height)
	{
		this.width = (int)width;
		this.height = (int)height;
	}
}

public class UISprite : UIWidget
{
	/// <summary>The atlas is a blank placeholder: every sprite in it is this size.</summary>
	public const int PlaceholderSize = 64;
	public string spriteName;
	public float fillAmount = 1f;
	public UISpriteData GetAtlasSprite() { return new UISpriteData { name = spriteName, width = PlaceholderSize, height = PlaceholderSize }; }
}

public class UILabel : UIWidget
{
	public string text = "";
}

/// <summary>A text field: the device keyboard sets its value, and its label shows it.</summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;
	/// <summary>
	/// Setting the value in this stub only writes the label text, unlike NGUI's UIInput, which also
	/// saves the value and runs its onChange list.
	/// </summary>
	public string value { get { return label.text; } set { label.text = value; } }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIDrawCall
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}

public class UIPanel : UIRect
{
	public Vector2 clipOffset;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }
}

public static class NGUITools
{
	public static T FindInParents<T>(GameObject go) where T : class
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}

[Serializable]
public class EventDelegate
{
	public delegate void Callback();
	public MonoBehaviour target;
	public string methodName;
	[NonSerialized] private Callback callback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { callback = call; }

	public void Execute()
	{
		if (callback != null) { callback(); return; }
		if (!target || string.IsNullOrEmpty(methodName)) return;
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			var m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m != null) { m.Invoke(target, null); return; }
		}
		Debug.LogError(target.GetType().Name + " has no method " + methodName);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (var d in list.ToArray()) d.Execute();
	}
	public static void Set(List<EventDelegate> list, Callback call) { list.Clear(); list.Add(new EventDelegate(call)); }
	public static void Add(List<EventDelegate> list, Callback call) { list.Add(new EventDelegate(call)); }
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }
	[SerializeField] private State mState = State.Normal;
	public State state { get { return mState; } set { mState = value; } }
	public bool isEnabled { get { return enabled && state != State.Disabled && (collider == null || collider.enabled); } }
}

/// <summary>A touch on its object (UICamera.Click) runs onClick.</summary>
public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	private void OnClick() { if (isEnabled) EventDelegate.Execute(onClick); }
}

/// <summary>Runs its lists when its object is pressed or released.</summary>
public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	private void OnPress(bool pressed) { EventDelegate.Execute(pressed ? onPress : onRelease); }
}

/// <summary>
/// Stands in for touch hit-testing: a touch on an object sends it OnClick, OnPress and OnDrag as NGUI
/// would. An inactive object, or one whose collider is off, is not hit.
/// </summary>
public static class UICamera
{
	static bool Hit(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		var col = go.GetComponent<Collider>();
		return col == null || col.enabled;
	}
	public static bool Click(GameObject go)
	{
		if (!Hit(go)) return false;
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		return true;
	}
	public static bool Press(GameObject go, bool pressed)
	{
		if (!Hit(go)) return false;
		go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
		return true;
	}
	public static bool Drag(GameObject go, Vector2 delta)
	{
		if (!Hit(go)) return false;
		go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}
