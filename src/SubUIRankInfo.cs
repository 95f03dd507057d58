using DotaProto;
using UnityEngine;

/// <summary>
/// One row of a ladder list: rank, name, role icon and score.
/// </summary>
public class SubUIRankInfo : MonoBehaviour
{
	[SerializeField]
	UILabel rank;
	[SerializeField]
	UILabel name;
	[SerializeField]
	UILabel score;
	[SerializeField]
	UISprite icon;

	public void SetParam(LadderRowInfo info)
	{
		Show(info.Role, info.Rank, info.AvatarName, info.Score);
	}

	/// <summary>
	/// The player's own row.
	/// </summary>
	public void SetParam(int role, int rank, int score)
	{
		Show(role, rank, UserInfo.AvatarName, score);
	}

	void Show(int role, int rankValue, string avatarName, int scoreValue)
	{
		rank.text = rankValue > 0 ? rankValue.ToString() : "-";
		name.text = avatarName;
		score.text = scoreValue.ToString();
		RoleInfo info = RoleManager.Instance.GetRoleInfo(role);
		if (info != null)
		{
			icon.spriteName = info.PicName;
		}
	}
}
