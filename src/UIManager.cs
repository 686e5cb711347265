/*
 * Owns the UI root, built on first use from the Resources prefab UIManager, and runs screen
 * changes, overlays, the connecting mask and the footer through it. NextScene starts ChangeScene,
 * which waits for the current screen's OnCloseUI, destroys it, creates the next screen under
 * screenLayer, sets footer visibility, waits for the new screen's OnOpenUI and then calls the
 * callback with its UIBase. Overlays are children of a named child layer of the root. Every static
 * member goes through Instance, so the first of them called builds the root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIルート: 画面の切り替え、オーバーレイ、通信中マスク、フッターを受け持つ
/// Resources/UIManager から最初に使われたときに作られる
/// </summary>
public class UIManager : MonoBehaviour
{
	[SerializeField] private Transform screenLayer;
	[SerializeField] private GameObject connectingMask;
	[SerializeField] private FooterBase footer;

	private static UIManager instance;
	private GameObject nowScene;
	private bool polling;

	public static UIManager Instance
	{
		get
		{
			if (instance == null)
			{
				// The prefab needs a UIManager at its root and the child layers that LoadOverlay
				// and DestroyOverlay look up by name.
				GameObject obj = Instantiate(Resources.Load<GameObject>("UIManager"));
				obj.name = "UIManager";
				instance = obj.GetComponent<UIManager>();
			}
			return instance;
		}
	}

	/// <summary>
	/// UIルートが動き出したか
	/// </summary>
	public static bool isPolling
	{
		get { return Instance.polling; }
	}

	public bool FinishLoading { get; private set; }

	private void Start()
	{
		// polling becomes true only when Unity calls Start, which comes after the first Instance
		// access.
		polling = true;
	}

	public void StartLoading()
	{
		StartCoroutine(AssetBundleManager.LoadAssetsStart(new List<string> { "CommonAssetsHolder" }, (name, bundle) => FinishLoading = true));
	}

	/// <summary>
	/// 今の画面を閉じて破棄し、次の画面を開く
	/// 画面のプレハブが無いときはその名前の空オブジェクトになる
	/// </summary>
	public static void NextScene(string sceneName, bool isFooter = true, bool isBack = false, Action<UIBase> callback = null)
	{
		Instance.StartCoroutine(Instance.ChangeScene(sceneName, isFooter, callback));
	}

	public static void PrevScene(string sceneName, bool isFooter, Action<UIBase> callback)
	{
		NextScene(sceneName, isFooter, true, callback);
	}

	private IEnumerator ChangeScene(string sceneName, bool isFooter, Action<UIBase> callback)
	{
		if (nowScene != null)
		{
			UIBase prev = nowScene.GetComponent<UIBase>();
			if (prev != null)
			{
				// The close coroutine runs on the manager, and the old screen is destroyed only
				// after it ends.
				yield return StartCoroutine(prev.OnCloseUI());
			}
			Destroy(nowScene);
		}
		nowScene = Create(sceneName, screenLayer);
		UIBase menu = nowScene.GetComponent<UIBase>();
		footer.gameObject.SetActive(isFooter);
		if (menu != null)
		{
			// The open coroutine runs on the new screen's own UIBase, unlike the close one, which
			// runs on the manager.
			yield return menu.StartCoroutine(menu.OnOpenUI());
		}
		if (callback != null)
		{
			callback(menu);
		}
	}

	private static GameObject Create(string name, Transform parent)
	{
		GameObject prefab = Resources.Load<GameObject>(name);
		// Example: NextScene with name Home and no Resources/Home prefab makes an empty GameObject
		// named Home with no UIBase, so no OnOpenUI runs and the callback gets null.
		GameObject obj = prefab != null ? Instantiate(prefab) : new GameObject();
		obj.name = name;
		// Passing false keeps the prefab's local position, rotation and scale under the new
		// parent.
		obj.transform.SetParent(parent, false);
		return obj;
	}

	/// <summary>
	/// 指定レイヤーにオーバーレイを開く。isAdd が false なら先にレイヤーを空にする
	/// </summary>
	public static Coroutine LoadOverlay(string name, string layer, Action<GameObject> callback, bool isAdd)
	{
		return Instance.StartCoroutine(Instance.OpenOverlay(name, layer, callback, isAdd));
	}

	private IEnumerator OpenOverlay(string name, string layer, Action<GameObject> callback, bool isAdd)
	{
		if (!isAdd)
		{
			// With isAdd false the layer ends up holding only the new overlay; the old children go
			// at the end of the frame, since Unity defers Destroy.
			DestroyOverlay(layer);
		}
		GameObject obj = Create(name, transform.Find(layer));
		if (callback != null)
		{
			callback(obj);
		}
		// The overlay is created at once, so the returned Coroutine ends within the call that
		// starts it.
		yield break;
	}

	public static void DestroyOverlay(string layer)
	{
		foreach (Transform child in Instance.transform.Find(layer))
		{
			Destroy(child.gameObject);
		}
	}

	public static void ConnectingMask(bool isShow)
	{
		Instance.connectingMask.SetActive(isShow);
	}

	public static void FooterController(bool isShow, FooterBase.FooterState state)
	{
		Instance.footer.gameObject.SetActive(isShow);
		Instance.footer.SetState(state);
	}

	public static void SetButtonCallback(FooterBase.FooterButtonEnum button, GameObject target, string method)
	{
		Instance.footer.SetButtonCallback(button, target, method);
	}
}
