/*
 * Collects contact details for a real award. ShowPlayerInfo picks the Festival or Arena award info
 * by type and prefills name, QQ and phone from it. handleOnSubmit uploads the form through the
 * matching service, and OnUploadResponded shows a tip on success and closes the form either way.
 */
using UnityEngine;
using DotaProto;
using NSCollectRank;

//活动领取奖励玩家信息

public class UIFestrivlPlayerInfo : MonoBehaviour
{
	public enum Type
	{
		None,
		Festival,
		Arena,
	}

	[SerializeField]
	UIPanel panel;

	[SerializeField]
	UIInput phone;

	[SerializeField]
	UIInput QQ;

	[SerializeField]
	UIInput name;

	[SerializeField]
	UIInput address;

	[SerializeField]
	UIInput mail;

	[SerializeField]
	UIButton btn;

	Type mType;
	int mID;


	void Start()
	{
		panel.depth = UIPanel.nextUnusedDepth;
	}

	public void ShowPlayerInfo(Type type, int id = 0)
	{
		mType = type;
		mID = id;
		CollectAwardInfo info = null;

		if (mType == Type.Festival)
		{
			// For Festival the id selects the activity ladder; the Arena branch doesn't use it.
			info = CollectRank.instance.GetLadderInfo(mID).AwardInfo;
		}
		else if (mType == Type.Arena)
		{
			info = Arena.LadderInfo.AwardInfo;
		}
		if (info == null)
			return;

		name.value = info.RealName;
		QQ.value = info.QQ;
		phone.value = info.PhoneNumber;
	}

	void OnUploadResponded(Respond_S2C res)
	{
		if (res == Respond_S2C.Succeeded)
		{
			UITipMount.ShowTextTip(Localization.Get("CollectRank_UploadSuccess"));
		}
		Hide();
	}

	public void handleOnSubmit()
	{
		// Name and phone are required; Update keeps the button enabled only while both are filled.
		if (string.IsNullOrEmpty(name.value) || string.IsNullOrEmpty(phone.value))
			return;

		btn.enabled = false;

		if (mType == Type.Festival)
		{
			StartCoroutine(CollectRank.instance.UploadContactInfo_Coroutine(mID,
				name.value,
				phone.value,
				QQ.value,
				address.value,
				mail.value,
				OnUploadResponded
				));
		}
		else if (mType == Type.Arena)
		{
			StartCoroutine(Arena.instance.UploadContactInfo_Coroutine(
			name.value,
			phone.value,
			QQ.value,
			address.value,
			mail.value,
			OnUploadResponded
			));
		}
	}

	void Hide()
	{
		Destroy(gameObject);
	}

	void Update()
	{
		btn.isEnabled = !(string.IsNullOrEmpty(name.value) || string.IsNullOrEmpty(phone.value));
	}
}
