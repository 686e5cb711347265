/*
 * Runs one server request as a coroutine: posts the form to API_URL plus path, maps the response
 * text with LitJson into T for onSuccess, or on a transport error logs it and passes {"error":
 * message} to onError if one is given. The connecting mask is shown first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// サーバー通信の基底: MainSystem.API_URL + パスへ投げ、返った JSON を型に詰める
/// 通信中は通信中マスクを出し、IsAutoDeleteConnetingMask なら終わったら消す
/// </summary>
public class APIBase
{
	public static T ToObject<T>(string json)
	{
		return JsonMapper.ToObject<T>(json);
	}

	public static IEnumerator Request<T>(string path, WWWForm form, Action<T> onSuccess, Action<Dictionary<string, object>> onError = null)
	{
		UIManager.ConnectingMask(true);
		using (WWW www = new WWW(MainSystem.API_URL + path, form))
		{
			yield return www;
			// This runs before the error check, so failed requests also drop the mask. When the
			// flag is false, the mask stays up until something else hides it.
			if (MenuDataModel.Instance.IsAutoDeleteConnetingMask)
			{
				UIManager.ConnectingMask(false);
			}
			if (www.error != null)
			{
				Debug.LogWarning("通信エラー " + path + " : " + www.error);
				if (onError != null)
				{
					onError(new Dictionary<string, object> { { "error", www.error } });
				}
				yield break;
			}
			onSuccess(ToObject<T>(www.text));
		}
	}
}
