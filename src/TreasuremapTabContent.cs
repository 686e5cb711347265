/*
 * Handles a click on one tab of the strip. It plays the select sound, moves the scale-up from the
 * previous tab to this one and centers it. Unless this tab's name matches
 * TreasuremapMenu.prevSelectTabName, it then raises the tab barrier and asks the menu to build the
 * matching list.
 */
using UnityEngine;


public class TreasuremapTabContent:MonoBehaviour
{
	[SerializeField]
	private TreasuremapMenu	treasuremapMenu	= null;	//宝の地図メニュー

	void Start()
	{

	}

	void Update()
	{

	}

	public void OnClick()
	{

		SoundManager.PlaySEWithSeNo(SeNo.Select, 0f, 1f, false );

		treasuremapMenu.prevCenterObject.GetComponent<TweenScale> ().PlayReverse ();
		// Updating prevCenterObject here makes TreasuremapMenu.Update treat this tab as unchanged
		// when it settles, so the list is built only once.
		treasuremapMenu.prevCenterObject = this.gameObject;
		treasuremapMenu.prevCenterObject.GetComponent<TweenScale> ().PlayForward ();
		treasuremapMenu.MoveCenter (treasuremapMenu.prevCenterObject.transform);

		if (gameObject.name == "MyMap")
		{
			if (TreasuremapMenu.prevSelectTabName == "MyMap")		//もし同じタブの情報を要求されたらreturn;
			{
				return;
			}
			TreasuremapMenu.prevSelectTabName = "MyMap";
			treasuremapMenu.tabBarrier.SetActive (true);
			treasuremapMenu.CreateMyMapList();
		}
		else if (gameObject.name == "Open")
		{
			if (TreasuremapMenu.prevSelectTabName == "Open")		//もし同じタブの情報を要求されたらreturn;
			{
				return;
			}
			TreasuremapMenu.prevSelectTabName = "Open";
			treasuremapMenu.tabBarrier.SetActive (true);
			treasuremapMenu.CreateNowOpenMapList();
		}
		else if (gameObject.name == "Friend")
		{
			if (TreasuremapMenu.prevSelectTabName == "Friend")		//もし同じタブの情報を要求されたらreturn;
			{
				return;
			}
			TreasuremapMenu.prevSelectTabName = "Friend";
			treasuremapMenu.tabBarrier.SetActive (true);
			treasuremapMenu.CreateFriendMapList();
		}
	}
}
