/*
 * Click handler on a tab object: it moves the scale highlight from EventListMenu.prevCenterObject
 * to this tab, centers it, and rebuilds the list matching this object's name unless
 * prevSelectTabName already holds that name.
 */
using UnityEngine;

public class EventListTabContent : MonoBehaviour 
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
    public void OnClick()
    {
        eventListMenu.prevCenterObject.GetComponent<TweenScale>().PlayReverse();
        // Because prevCenterObject now equals this tab, Update sees no change once it settles, so
        // the list is built here only once.
        eventListMenu.prevCenterObject = this.gameObject;
        eventListMenu.prevCenterObject.GetComponent<TweenScale>().PlayForward();
        eventListMenu.MoveCenter(eventListMenu.prevCenterObject.transform);

        if(gameObject.name == "InSession")
        {
            if(EventListMenu.prevSelectTabName == "InSession")
            {
                return;
            }

            // tabBarrier is enabled before the rebuild; the row tween or the empty-list timer
            // disables it.
            eventListMenu.tabBarrier.SetActive(true);
            eventListMenu.CreateInsessionList();
            EventListMenu.prevSelectTabName = "InSession";
        }
        else if(gameObject.name == "Friend")
        {
            if(EventListMenu.prevSelectTabName == "Friend")
            {
                return;
            }

            eventListMenu.tabBarrier.SetActive(true);
            eventListMenu.CreateFriendList();
            EventListMenu.prevSelectTabName = "Friend";
        }
        else if(gameObject.name == "LimitedEvent")
        {
            if(EventListMenu.prevSelectTabName == "LimitedEvent")
            {
                return;
            }

            eventListMenu.tabBarrier.SetActive(true);
            eventListMenu.CreateLimitedEventList();
            EventListMenu.prevSelectTabName = "LimitedEvent";
        }
    }
    #endregion
}
