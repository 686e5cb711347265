/*
 * Tab button handlers that play the select sound and, unless the static EventListMenu.tabNumBer
 * already holds that tab's index (0 InSession, 1 Friend, 2 LimitedEvent), record the new index and
 * ask EventListMenu to rebuild the list.
 */
using UnityEngine;

public class EventListTab : MonoBehaviour
{
    #region
    [SerializeField]
    private EventListMenu eventListMenu;
    #endregion
    #region
    // Use this for initialization
    void Start () 
    {
    }
	
    // Update is called once per frame
    void Update () 
    {
    }

    public void OnClickInSessionButton()
    {
        SoundManager.PlaySEWithSeNo(SeNo.Select, 0f, 1f);
        // The sound plays even when the tab is already shown and nothing is rebuilt.
        if(EventListMenu.tabNumBer == 0)
        {
            return;
        }

        EventListMenu.tabNumBer = 0;

        eventListMenu.CreateInsessionList();
    }

    public void OnClickFriendListButton()
    {
        SoundManager.PlaySEWithSeNo(SeNo.Select, 0f, 1f);
        if(EventListMenu.tabNumBer == 1)
        {
            return;
        }

        EventListMenu.tabNumBer = 1;

        eventListMenu.CreateFriendList();
    }

    public void OnClickLimitedEventButton()
    {
        SoundManager.PlaySEWithSeNo(SeNo.Select, 0f, 1f);
        if(EventListMenu.tabNumBer == 2)
        {
            return;
        }

        EventListMenu.tabNumBer = 2;

        eventListMenu.CreateLimitedEventList();
    }
    #endregion
}
