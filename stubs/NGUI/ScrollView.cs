// Small working replacement for NGUI, written from its callers: scroll views, centring and springs.
using UnityEngine;

/// <summary>
/// A drag moves the panel and shifts its clip offset the other way, so the clipped region slides over
/// the content. On release, a UICenterOnChild below it centres the nearest child.
/// </summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }
	public Movement movement = Movement.Horizontal;
	public Vector3 currentMomentum = Vector3.zero;
	private bool pressed;

	public bool isDragging { get; private set; }
	public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
	public bool canMoveVertically { get { return movement != Movement.Horizontal; } }
	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public void Press(bool down)
	{
		pressed = down;
		if (down) return;
		isDragging = false;
		var center = GetComponentInChildren<UICenterOnChild>();
		if (center != null && center.enabled) center.Recenter();
	}

	public void Drag(Vector2 delta)
	{
		if (!pressed) return;
		if (!canMoveHorizontally) delta.x = 0;
		if (!canMoveVertically) delta.y = 0;
		isDragging = true;
		var spring = GetComponent<SpringPanel>();
		if (spring != null) spring.enabled = false;
		transform.localPosition += (Vector3)delta;
		panel.clipOffset -= delta;
	}
}

/// <summary>Passes the drags on its object to a scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
	private void OnPress(bool pressed) { if (scrollView != null) scrollView.Press(pressed); }
	private void OnDrag(Vector2 delta) { if (scrollView != null) scrollView.Drag(delta); }
}

/// <summary>Sits under a scroll view and keeps one of its own children at the centre of the panel.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject { get; private set; }

	UIPanel Panel { get { return NGUITools.FindInParents<UIPanel>(gameObject); } }

	/// <summary>Centres the child nearest to the centre of the clipped region.</summary>
	public void Recenter()
	{
		UIPanel panel = Panel;
		Transform nearest = null;
		float best = float.MaxValue;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			float d = Vector3.Distance(panel.transform.InverseTransformPoint(child.position), (Vector3)panel.clipOffset);
			if (d < best) { best = d; nearest = child; }
		}
		if (nearest != null) CenterOn(nearest);
	}

	public void CenterOn(Transform target)
	{
		UIPanel panel = Panel;
		Vector2 offset = (Vector2)panel.transform.InverseTransformPoint(target.position) - panel.clipOffset;
		var spring = panel.GetComponent<SpringPanel>();
		if (spring != null) spring.enabled = false;
		panel.transform.localPosition -= (Vector3)offset;
		panel.clipOffset += offset;
		centeredObject = target.gameObject;
	}
}

/// <summary>Moves a panel to a target position over a few frames, keeping its clipped region in place.</summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		var sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	private void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, Time.deltaTime * strength);
		if ((after - target).magnitude < 0.5f) { after = target; enabled = false; }
		transform.localPosition = after;
		var panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset -= (Vector2)(after - before);
	}
}
