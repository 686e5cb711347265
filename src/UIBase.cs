/*
 * Base class for screens: the life-cycle methods are empty virtuals for subclasses to override,
 * and OnOpenUI and OnCloseUI are coroutines that end at once unless overridden. TryGetChild
 * searches descendants depth first in child order and returns the first Transform with the name;
 * TryGetChildComponent then calls GetComponent on that match.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 全メニューの基底クラス
/// UIManager が開くとき OnOpenUI を、閉じるとき OnCloseUI を最後まで回す。
/// </summary>
public class UIBase : MonoBehaviour
{
	/// <summary>
	/// 初期化済みか
	/// </summary>
	public bool Initialized { get; set; }

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	public virtual IEnumerator OnOpenUI()
	{
		yield break;
	}

	public virtual IEnumerator OnCloseUI()
	{
		yield break;
	}

	/// <summary>
	/// 子孫から名前でオブジェクトを探す
	/// </summary>
	protected bool TryGetChild(Transform parent, string name, out Transform child)
	{
		child = null;
		foreach (Transform t in parent)
		{
			if (t.name == name || TryGetChild(t, name, out child))
			{
				// child is already set when a deeper level matched; otherwise t matched itself.
				// Example: under A, B, C nested, searching C from A returns C through the
				// recursion in B.
				child = child ?? t;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 子孫から名前でオブジェクトを探し、そのコンポーネントを取る
	/// </summary>
	protected bool TryGetChildComponent<T>(Transform parent, string name, out T component) where T : Component
	{
		Transform child;
		// Only the first name match is checked, so a later object of that name that has T is not
		// found and false is returned.
		component = TryGetChild(parent, name, out child) ? child.GetComponent<T>() : null;
		return component != null;
	}
}
