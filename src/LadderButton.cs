/*
 * Every frame, shows the arena icon when an arena event is active and the ladder icon otherwise; a
 * click opens the matching ranking window type.
 */
using UnityEngine;

public class LadderButton : MonoBehaviour
{
    public UISprite ladderSprite;
    public UISprite arenaSprite;

    void Update()
    {
        bool hasEvent = Arena.HasActiveEvent();
        arenaSprite.gameObject.SetActive(hasEvent);
        ladderSprite.gameObject.SetActive(!hasEvent);
    }

    public void handleOnClick()
    {
        UIWindowMount.ChangeWindow(UIWindowId.TopRun, Params.Factory.Create(Arena.HasActiveEvent() ? TopRunWindowType.CollectRank : TopRunWindowType.MountLadder));	
    }
}
