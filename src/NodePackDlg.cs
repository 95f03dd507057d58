using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gift pack offer (UIDlgId.PackDlg) shown on a game node. Its param is a Tuple of the node's
/// packs and the callback that lets the node's chain go on. The packs show one after another, each
/// with its name and price: Buy pays for it through GiftSystem.BuyPack, Close passes it by; after
/// the last one the dialog closes and the callback runs.
/// </summary>
public class NodePackDlg : UIDisplayBase
{
	[SerializeField]
	private UILabel packName;

	[SerializeField]
	private UILabel price;

	[SerializeField]
	private GameObject btnBuy;

	[SerializeField]
	private GameObject btnClose;

	private List<PackNode.Elem> packs;
	private Action onFinish;
	private int index;
	private PackItem pack;

	protected override void Init()
	{
		UIEventListener.Get(btnBuy).onClick = delegate { Buy(); };
		UIEventListener.Get(btnClose).onClick = delegate { Next(); };
	}

	protected override void OnShow()
	{
		UINewDlg dlg = GetComponent<UINewDlg>();
		Tuple<List<PackNode.Elem>, Action> p = dlg.mParam == null ? null : dlg.mParam.Getobject() as Tuple<List<PackNode.Elem>, Action>;
		packs = p == null ? new List<PackNode.Elem>() : p.mVal1;
		onFinish = p == null ? null : p.mVal2;
		index = -1;
		Next();
	}

	void Next()
	{
		index++;
		if (index >= packs.Count)
		{
			Action cb = onFinish;
			onFinish = null;
			GetComponent<UINewDlg>().Hide();
			CommonFunctions.CallAction(cb);
			return;
		}
		PackNode.Elem elem = packs[index];
		PackChannel channel = elem.node.parent;
		pack = elem.type == PackNode.Type.Random
			? GiftSystem.Instance.GetRealPackFromRandom(channel.GetRandomPack(elem.packId))
			: channel.GetPackItem(elem.packId);
		if (pack == null)
		{
			Next();
			return;
		}
		packName.text = pack.name;
		price.text = pack.price == null ? string.Empty : pack.price.val.ToString();
	}

	void Buy()
	{
		GiftSystem.Instance.BuyPack(pack, delegate(bool paid, List<BaseItem> items)
		{
			if (paid)
			{
				Next();
			}
		});
	}
}
