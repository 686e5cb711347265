/*
 * A toggle button for one boost item on the challenge screen. SetButtonData picks the item type
 * from an index and shows how many the user owns. A click with stock flips the check mark and
 * reports the item id to DungeonChallengeMenu.OnClickBuffItem. A click with zero stock opens the
 * shop popup instead, and its purchase callback refreshes the count and switches the item on.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonChallangeItemButton : MonoBehaviour
{
	[SerializeField] private DungeonChallengeMenu dungeonChallangeMenu;
	[SerializeField] private UILabel haveItemNumLabel;
	[SerializeField] private GameObject checkMark;

	private enum NowMode
	{
		RARE,
		GENIE,
		COIN,
		EXP
	}

	private NowMode nowMode;
	/// <summary>
	/// SetItemNum replaces this with the shared item dictionary and reads entries by type, so a
	/// type missing from it throws KeyNotFoundException.
	/// </summary>
	private Dictionary<UserItemType, UserItemParam> itemDictionaly = new Dictionary<UserItemType, UserItemParam>();
	private UserItemParam userItemParam;
	private bool useItemFlag;

	public bool UseItemFlag
	{
		get
		{
			return useItemFlag;
		}
		set
		{
			useItemFlag = value;
		}
	}

	private void Start()
	{
		UseItemFlag = false;
		checkMark.SetActive(false);
		itemDictionaly.Clear();
	}

	private void Update()
	{
		
	}
		
	public void SetButtonData(int _id)
	{
		SetItemNum(_id);
		Debug.Log("NowMode **** " + nowMode);
	}

	private void SetItemNum(int _id)
	{
		itemDictionaly = ModelManager.UserDataModel.itemDic;

		// Index 0 is rare drop, 1 is genie point, 2 is coin and 3 is exp. Any other index leaves
		// userItemParam and the label unset.
		switch(_id)
		{
		case 0:
			haveItemNumLabel.text = itemDictionaly[UserItemType.RARE_DROP_TURBO].number.ToString();
			userItemParam = itemDictionaly[UserItemType.RARE_DROP_TURBO];
			nowMode = NowMode.RARE;
			break;
		case 1:
			haveItemNumLabel.text = itemDictionaly[UserItemType.GENIE_POINT_TURBO].number.ToString();
			userItemParam = itemDictionaly[UserItemType.GENIE_POINT_TURBO];
			nowMode = NowMode.GENIE;
			break;
		case 2:
			haveItemNumLabel.text = itemDictionaly[UserItemType.COIN_TURBO].number.ToString();
			userItemParam = itemDictionaly[UserItemType.COIN_TURBO];
			nowMode = NowMode.COIN;
			break;
		case 3:
			haveItemNumLabel.text = itemDictionaly[UserItemType.EXP_TURBO].number.ToString();
			userItemParam = itemDictionaly[UserItemType.EXP_TURBO];
			nowMode = NowMode.EXP;
			break;
		}
	}


	public void OnClickItemButton()
	{			
		Debug.Log("OnClick *** " + this.gameObject.name);
		SoundManager.PlaySEWithSeNo(SeNo.Decide);

		if(userItemParam.number == 0)
		{
			UseItemFlag = false;
			UIManager.LoadOverlay("PopUpSelectMenu", "Overlay", OpenPopUpCallback, false);
		}
		else
		{
			if(UseItemFlag)
			{
				UseItemFlag = false;
				checkMark.SetActive(false);
				// Both branches report only the item id, not whether the item is now on or off.
				dungeonChallangeMenu.OnClickBuffItem(userItemParam.id);
			}			
			else
			{
				UseItemFlag = true;
				checkMark.SetActive(true);
				dungeonChallangeMenu.OnClickBuffItem(userItemParam.id);
			}
		}
	}

	private void OpenPopUpCallback(GameObject obj)
	{
		obj.GetComponent<PopUpSelectMenu>().setPopMenu_ItemShop(FinishBuyCallback, userItemParam);
	}

	private void FinishBuyCallback(UserItemParam param)
	{		
		userItemParam = param;
		haveItemNumLabel.text = param.number.ToString();
		// After a purchase the item is turned on and reported, the same as a click that switches
		// it on.
		UseItemFlag = true;
		checkMark.SetActive(true);
		dungeonChallangeMenu.OnClickBuffItem(userItemParam.id);
	}
}
