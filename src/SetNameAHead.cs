/*
 * Shows the avatar head sprite and name from UserInfo, set on enable and then polled about every
 * 0.2 seconds so that later changes appear.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetNameAHead : MonoBehaviour {
	
	[SerializeField]
	UISprite head;
	
	[SerializeField]
	UILabel name;

	float curTime=0.2f;
	// Use this for initialization
	void Start () {
		
	}

	void OnEnable()
	{
		// Either widget may be left unassigned and is then skipped.
		if(head)
		{

			head.spriteName=UserInfo.AvatarHead;
		}

		if(name)
		{
			name.text=UserInfo.AvatarName;
		}
		curTime=0.2f;
	}
	
	// Update is called once per frame
	void Update () {
		curTime-=Time.deltaTime;
		if(curTime<=0)
		{
			if(head&&head.spriteName!=UserInfo.AvatarHead)
			{
				head.spriteName=UserInfo.AvatarHead;
			}

			if(name&&name.text!=UserInfo.AvatarName)
			{
				name.text=UserInfo.AvatarName;
			}
			curTime=0.2f;
		}
	}
}
