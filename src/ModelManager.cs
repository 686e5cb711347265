/*
 * Creates a ModelManager GameObject on first use that holds one of each data model and exposes
 * them through statics. SetCoroutine runs any model's request enumerator on that object.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// モデルをまとめて持ち、通信などのコルーチンを回す
/// </summary>
public class ModelManager : MonoBehaviour
{
	private static ModelManager instance;

	public MenuDataModel menuDataModel = new MenuDataModel();
	public GameDataModel gameDataModel = new GameDataModel();
	private UserDataModel userDataModel = new UserDataModel();
	private MasterDataModel masterDataModel = new MasterDataModel();

	public static ModelManager Instance
	{
		get
		{
			if (instance == null)
			{
				// Unity's == null is also true for a destroyed manager, so in that case a new one
				// is made with new, empty models.
				instance = new GameObject("ModelManager").AddComponent<ModelManager>();
			}
			return instance;
		}
	}

	public static MenuDataModel MenuDataModel { get { return Instance.menuDataModel; } }
	public static UserDataModel UserDataModel { get { return Instance.userDataModel; } }
	public static MasterDataModel MasterDataModel { get { return Instance.masterDataModel; } }

	public static Coroutine SetCoroutine(IEnumerator routine)
	{
		return Instance.StartCoroutine(routine);
	}
}
