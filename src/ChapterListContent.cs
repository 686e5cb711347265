/*
 * A chapter entry in the dungeon menu's chapter list. SetChapterData draws the chapter number and
 * decides whether the entry is selectable. OnClick runs only for an active entry that differs from
 * the last chosen chapter. It then moves the enlarged "center" highlight on the shared DungeonMenu
 * to this entry, asks the menu to build that chapter's section list, and scrolls the entry into
 * view. StartNewEffect, while the static DungeonMenu.isCleared flag is set, fades a locked entry
 * in and makes it clickable only when the dummy background fade finishes.
 */
using UnityEngine;
using System.Collections;

public class ChapterListContent : MonoBehaviour
{
	[SerializeField] private DungeonMenu dungeonMenu;
	[SerializeField] private GameObject chapterObject;
	[SerializeField] private GameObject singleDigitObject;
	[SerializeField] private GameObject doubleDigitObject;

	[SerializeField] private UISprite singleDigitSprite;
	[SerializeField] private UISprite doubleOneSprite;
	[SerializeField] private UISprite doubleTwoSprite;
	[SerializeField] private UISprite backGround;

	[SerializeField] private GameObject dummyBackGround;
	[SerializeField] private TweenAlpha storyLabel;

	[SerializeField] private GameObject newEffect;

	public int chapterNum = 0;
	/// <summary>
	/// OnClick checks this state. SetChapterData sets it, and StateChange later flips it to ACTIVE
	/// once the unlock fade ends.
	/// </summary>
	private ChapterState nowState;

	private enum ChapterState
	{
		ACTIVE,
		IN_ACTIVE
	}

	/// <summary>
	/// Keeps the unlock sound in Test to one play per entry, even if the effect is started again.
	/// </summary>
	private bool isPlaySEOnce = false;

	private void Start()
	{
	
	}

	private void Update()
	{
		
	}

	public void SetChapterData(int _chapterNum, bool _isChapterActive)
	{
		Debug.Log("KeyData ******** " + _chapterNum );
		chapterNum = _chapterNum;

		// The digit count picks the layout. For example, chapter 7 has one digit, so the
		// single-digit sprite becomes "quest_7".
		if(_chapterNum.ToString().Length == 1)
		{
			singleDigitSprite.spriteName = "quest_" + _chapterNum;

			UISpriteData sprite = singleDigitSprite.GetAtlasSprite();
			UIRect rect = singleDigitSprite.GetComponent<UIRect>();
			// Sizes the widget to the atlas sprite's own width and height, so the digit is drawn
			// at native size.
			rect.SetRect(0, 0, sprite.width, sprite.height);
			singleDigitSprite.transform.localPosition = Vector3.zero;
		}
		else
		if(_chapterNum.ToString().Length == 2)
		{
			
		}

		if(_isChapterActive)
		{
			chapterObject.SetActive(true);
			backGround.spriteName = "frame05";
			nowState = ChapterState.ACTIVE;
		}
		else
		{
			// A locked entry plays the chapter object's and story label's alpha tweens in reverse.
			// Test later plays the same tweens forward to reveal them.
			TweenAlpha objAlpha = transform.FindChild("ChapterObject").GetComponent<TweenAlpha>();
			objAlpha.PlayReverse();
			storyLabel.PlayReverse();
			backGround.spriteName = "frame06";
			nowState = ChapterState.IN_ACTIVE;
		}
	}

	public int GetChapterNum()
	{
		return chapterNum;
	}

	//チャプターを押したとき
	public void OnClick()
	{
		if(nowState == ChapterState.IN_ACTIVE)
		{
			return;
		}

		SoundManager.PlaySEWithSeNo(SeNo.Select);

		// Clicking the chapter already chosen still plays the select sound but rebuilds nothing.
		if(DungeonMenu.prevChapterNum == chapterNum) 
		{
			return;
		}

		if(dungeonMenu != null)
		{
			dungeonMenu.chapterTweenBarrier.SetActive(true);		
		}
			
		DungeonMenu.prevChapterNum = chapterNum;
		Debug.Log("PrevScene ******** "  + DungeonMenu.prevChapterNum);

		// The previous center entry shrinks back before this entry takes its place and grows, so
		// only one entry stays enlarged.
		dungeonMenu.prevCenterObject.GetComponent<TweenScale>().PlayReverse();
		dungeonMenu.prevCenterObject = gameObject;
		dungeonMenu.prevCenterObject.GetComponent<TweenScale>().PlayForward();


		//クリックしたSectionを表示する
		dungeonMenu.CreateSectionList(chapterNum);

		#region スクロールおいてけぼり予防
		UnityEngine.Debug.Log("ThisObject *** " + this.gameObject.name);

		// UICenterOnChild is preferred when one exists, but it only acts if enabled. If it exists
		// but is disabled, the panel branch is skipped and nothing scrolls.
		var centerOnChild = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		var panel = NGUITools.FindInParents<UIPanel>(gameObject);

		if (centerOnChild != null)
		{
			if (centerOnChild.enabled)
			{
				centerOnChild.CenterOn(transform);
			}
		}
		else if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
		{
			UIScrollView sv = panel.GetComponent<UIScrollView>();
			// This entry's position in panel space, negated, is the panel offset that brings the
			// entry to the panel's origin. Axes the scroll view cannot move keep the panel's
			// current value, and SpringPanel eases to the target with strength 6.
			Vector3 targetPos = -panel.cachedTransform.InverseTransformPoint(transform.position);
			if (!sv.canMoveHorizontally) 
			{
				targetPos.x = panel.cachedTransform.localPosition.x;
			}
			if (!sv.canMoveVertically) 
			{
				targetPos.y = panel.cachedTransform.localPosition.y;
			}
			SpringPanel.Begin(panel.cachedGameObject, targetPos, 6f);
		}
		#endregion
	}

	public void StartNewEffect()
	{
		// Test resets the static flag at its end, so later calls do nothing until the flag is set
		// again.
		if(DungeonMenu.isCleared)
		{
			StartCoroutine(Test());
		}
	}

	/// <summary>
	/// The unlock sequence shows the dummy background and waits 0.8 s. It then plays the sound
	/// once, switches to the active frame, and fades the object, label and dummy in. When the
	/// object fade ends, the menu's ChapterBarrierRelease runs; when the dummy fade ends,
	/// StateChange makes the entry clickable.
	/// </summary>
	private IEnumerator Test()
	{
		TweenAlpha objAlpha = transform.FindChild("ChapterObject").GetComponent<TweenAlpha>();
		TweenAlpha dummyAlpha = transform.FindChild("DummyBackground").GetComponent<TweenAlpha>();
		dummyBackGround.SetActive(true);

		yield return new WaitForSeconds(0.8f);

		if(!isPlaySEOnce)
		{
			isPlaySEOnce = true;
			SoundManager.PlaySEWithSeNo(SeNo.UseItem);
		}

		backGround.spriteName = "frame05";

		objAlpha.PlayForward();
		storyLabel.PlayForward();
		dummyAlpha.PlayForward();
		objAlpha.AddOnFinished(dungeonMenu.ChapterBarrierRelease);
		dummyAlpha.AddOnFinished(StateChange);
		newEffect.SetActive(true);
		DungeonMenu.isCleared = false;
	}

	private void StateChange()
	{
		nowState = ChapterState.ACTIVE;
	}
}
