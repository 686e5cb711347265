/*
 * Runs the friends request on the owner's coroutines and stores the filtered result in
 * GetFriendsResult on success; wait for the returned Coroutine before reading it.
 */
using UnityEngine;

/// <summary>
/// フレンド関連の通信
/// </summary>
public static class FriendUtility
{
	// 最後に取ったフレンド一覧
	public static GetFriendsResponseParam GetFriendsResult;

	public static Coroutine GetFriendsAPI(MonoBehaviour owner, FriendStatus[] statuses)
	{
		return owner.StartCoroutine(ModelManager.MenuDataModel.GetFriends(statuses, res => GetFriendsResult = res));
	}
}
