/*
 * Keeps a client-side copy of the friend list, invitations and recommended rows, filled and
 * patched from server replies. Each public coroutine builds a request and sends it through
 * Send_Coroutine, which first tries to connect and runs the RPC only if a connection is up. The
 * coroutine then casts the reply to its own request type. Replies that change listFriendInfo or
 * listInvitation raise onFriendListRefreshed through Refreshed, but recommended rows change
 * without any event. Callers get the server's result, or Failed when the cast yields null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DotaProto;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// The player's friends, invitations and recommended players, as the game server keeps them.
/// Every request is an RPC; a request that gets no reply reports Failed.
/// </summary>
public class FriendSystem : Singleton<FriendSystem>
{
	/// <summary>
	/// The most friends asked of the recommendation list, and how many rows it asks for.
	/// </summary>
	public const int TargetFriendsLimit = 20;
	public const int RecoRequestCount = 10;

	/// <summary>
	/// Raised whenever listFriendInfo or listInvitation changed.
	/// </summary>
	public static Action onFriendListRefreshed;

	/// <summary>
	/// Null until the first answer of the server.
	/// </summary>
	public List<FriendInfo> listFriendInfo;
	public List<SocialInfo> listInvitation;
	/// <summary>
	/// Null until a recommendation reply arrives. A reply that fails to cast keeps the previous
	/// rows, and no event fires when they change.
	/// </summary>
	public List<LadderRowInfo> listRecoList;

	public IEnumerator RequestFriendList_Coroutine()
	{
		SocketDriver.WaitPacket wait = new SocketDriver.WaitPacket();
		yield return StartCoroutine(Send_Coroutine(OptCode.RequestFriendList_C2S, new RequestFriendList(), wait));
		RequestFriendList data = wait.ResponseProtoData as RequestFriendList;
		// Without a usable reply, both lists and all listeners are left exactly as they were.
		if (data == null)
		{
			yield break;
		}
		// Both lists are replaced outright by the reply's lists, not merged; later coroutines
		// patch these in place.
		listFriendInfo = data.friendList;
		listInvitation = data.invitationList;
		Refreshed();
	}

	public IEnumerator RequestRecoFriends_Coroutine()
	{
		RequestRecoFriends request = new RequestRecoFriends();
		request.TargetFriendsLimit = TargetFriendsLimit;
		request.RequestCount = RecoRequestCount;
		SocketDriver.WaitPacket wait = new SocketDriver.WaitPacket();
		yield return StartCoroutine(Send_Coroutine(OptCode.RequestRecoFriends_C2S, request, wait));
		RequestRecoFriends data = wait.ResponseProtoData as RequestRecoFriends;
		if (data != null)
		{
			listRecoList = data.RecoList;
		}
	}

	public IEnumerator QuerySocialInfo_Coroutine(string socialID, Action<Respond_S2C, SocialInfo> onResult)
	{
		QuerySocialInfo request = new QuerySocialInfo();
		request.targetSocialID = socialID;
		SocketDriver.WaitPacket wait = new SocketDriver.WaitPacket();
		yield return StartCoroutine(Send_Coroutine(OptCode.QuerySocialInfo_C2S, request, wait));
		QuerySocialInfo data = wait.ResponseProtoData as QuerySocialInfo;
		if (onResult != null)
		{
			// Both arguments come from the same reply. The social info is null whenever the result
			// is the Failed fallback.
			onResult(data != null ? data.result : Respond_S2C.Failed, data != null ? data.socialInfo : null);
		}
	}

	public IEnumerator InviteFriendRequest_Coroutine(string targetUserID, Action<Respond_S2C> onResult)
	{
		InviteFriendRequest request = new InviteFriendRequest();
		// A null id becomes an empty string before sending; the other requests send the id as
		// given.
		request.targetUserID = targetUserID ?? string.Empty;
		SocketDriver.WaitPacket wait = new SocketDriver.WaitPacket();
		yield return StartCoroutine(Send_Coroutine(OptCode.InviteFriendRequest_C2S, request, wait));
		InviteFriendRequest data = wait.ResponseProtoData as InviteFriendRequest;
		if (onResult != null)
		{
			onResult(data != null ? data.result : Respond_S2C.Failed);
		}
	}

	/// <summary>
	/// The invitation leaves the list whatever the answer; an accepted one adds the new friend.
	/// </summary>
	public IEnumerator RespondFriendInvitation_Coroutine(string targetUserID, bool agree, Action<Respond_S2C> onResult)
	{
		RespondFriendInvitation request = new RespondFriendInvitation();
		request.targetUserID = targetUserID;
		request.agree = agree;
		SocketDriver.WaitPacket wait = new SocketDriver.WaitPacket();
		yield return StartCoroutine(Send_Coroutine(OptCode.RespondFriendInvitation_C2S, request, wait));
		RespondFriendInvitation data = wait.ResponseProtoData as RespondFriendInvitation;
		// The lists change only on Succeeded. Any other result leaves them alone and raises no
		// event, though onResult still gets the result.
		if (data != null && data.result == Respond_S2C.Succeeded)
		{
			if (listInvitation != null)
			{
				// Removes every invitation with this UserID, so duplicates go too.
				listInvitation.RemoveAll(info => info.UserID == targetUserID);
			}
			// A success without newFriendInfo still removes the invitation and still raises
			// Refreshed.
			if (data.newFriendInfo != null)
			{
				// The list may still be null if no friend list reply has arrived yet.
				if (listFriendInfo == null)
				{
					listFriendInfo = new List<FriendInfo>();
				}
				listFriendInfo.Add(data.newFriendInfo);
			}
			Refreshed();
		}
		if (onResult != null)
		{
			onResult(data != null ? data.result : Respond_S2C.Failed);
		}
	}

	public IEnumerator RemoveFriend_Coroutine(string targetUserID, Action<Respond_S2C> onResult)
	{
		RemoveFriend request = new RemoveFriend();
		request.targetUserID = targetUserID;
		SocketDriver.WaitPacket wait = new SocketDriver.WaitPacket();
		yield return StartCoroutine(Send_Coroutine(OptCode.RemoveFriend_C2S, request, wait));
		RemoveFriend data = wait.ResponseProtoData as RemoveFriend;
		// Removal also needs a loaded list. With listFriendInfo null, nothing is removed and no
		// event fires, yet onResult still reports the server's Succeeded.
		if (data != null && data.result == Respond_S2C.Succeeded && listFriendInfo != null)
		{
			listFriendInfo.RemoveAll(info => info.BasicInfo.UserID == targetUserID);
			Refreshed();
		}
		if (onResult != null)
		{
			onResult(data != null ? data.result : Respond_S2C.Failed);
		}
	}

	/// <summary>
	/// onResult gets the result, the award tier (1-based) and how many times it is paid.
	/// </summary>
	public IEnumerator FetchFriendAward_Coroutine(string targetUserID, Action<Respond_S2C, int, int> onResult)
	{
		FetchFriendAward request = new FetchFriendAward();
		request.targetUserID = targetUserID;
		SocketDriver.WaitPacket wait = new SocketDriver.WaitPacket();
		yield return StartCoroutine(Send_Coroutine(OptCode.FetchFriendAward_C2S, request, wait));
		FetchFriendAward data = wait.ResponseProtoData as FetchFriendAward;
		if (data != null && data.result == Respond_S2C.Succeeded && data.friendInfo != null && listFriendInfo != null)
		{
			// Friends are matched by BasicInfo.UserID, and a match is swapped for the server's
			// updated copy.
			int index = listFriendInfo.FindIndex(info => info.BasicInfo.UserID == targetUserID);
			if (index >= 0)
			{
				listFriendInfo[index] = data.friendInfo;
			}
			// This fires even when no entry matched and the list is unchanged.
			Refreshed();
		}
		if (onResult != null)
		{
			// Tier and count are both 0 when the reply is missing.
			onResult(data != null ? data.result : Respond_S2C.Failed, data != null ? data.AwardLadder : 0, data != null ? data.AwardCount : 0);
		}
	}

	/// <summary>
	/// The localized text of a server answer, key "FriendSystem_" and the answer's name.
	/// </summary>
	public string TranslateResToString(Respond_S2C res)
	{
		// Concatenation uses the enum member's name, so Respond_S2C.Failed looks up
		// "FriendSystem_Failed".
		return Localization.Get("FriendSystem_" + res);
	}

	static void Refreshed()
	{
		if (onFriendListRefreshed != null)
		{
			onFriendListRefreshed();
		}
	}

	IEnumerator Send_Coroutine(OptCode optCode, IExtensible request, SocketDriver.WaitPacket wait)
	{
		yield return StartCoroutine(SocketDriver.instance.TryConnection_Coroutine());
		// If the connect attempt fails, no RPC is sent and wait keeps whatever it held when
		// constructed.
		if (SocketDriver.instance.IsConnected())
		{
			yield return StartCoroutine(SocketDriver.instance.RPC_Coroutine(optCode, request, wait, 5));
		}
	}
}
