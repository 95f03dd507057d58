/*
 * Builds a PackConfig from a SecurityElement tree. Each root child becomes a PackChannel keyed by
 * its ID attribute, and each channel's packs, Randoms and nodes sections become PackItem and
 * PackRandom arrays and a GameNode-keyed PackNode dictionary. Random packs and nodes keep their
 * channel so they can resolve pack IDs through it later. Numeric and enum attributes throw when
 * absent or malformed. A wrong tag makes the channel, pack and item parsers log and return null,
 * while the node parser throws instead.
 */
using global::System;
using global::System.Collections;
using global::System.Collections.Generic;
using System.Security;

public class PackParse 
{
    public static PackConfig Parse(SecurityElement xml) 
    {
        // A null tree yields null rather than an empty config.
        if (xml == null) 
        {
            return null;
        }

		PackConfig packConfig = new PackConfig();
		packConfig.channels = new Dictionary<string, PackChannel>();

        foreach (SecurityElement te in xml.Children) {
            PackChannel channel = ParseChannel(te);
			// Channel IDs must be unique, because Dictionary.Add throws on a repeat.
			packConfig.channels.Add(channel.channel, channel);
        }
		return packConfig;
    }

	private static PackChannel ParseChannel(SecurityElement channelXml) 
	{
		if (channelXml == null) {
			Debugger.LogError("[giftSystem] param is null : " + channelXml);
            return null;
        }

		if (channelXml.Tag != PackTags.Channel) {
			Debugger.LogError("[giftSystem] error tag : " + channelXml.Tag);
            return null;
        }

		PackChannel channel = new PackChannel();
        channel.channel = channelXml.Attribute(PackTags.ChannelID);
		// SearchForChildByTag looks among direct children, so a missing section gives null and
		// each section parser returns null for it.
		channel.pack = ParsePackItems(channelXml.SearchForChildByTag(PackTags.packs));
        channel.randomPacks = ParsePackRandoms(channelXml.SearchForChildByTag(PackTags.RandomItems),channel);
		channel.nodes = ParsePackNodes(channelXml.SearchForChildByTag(PackTags.Nodes), channel);

		return channel;
	}

	private static PackItem[] ParsePackItems(SecurityElement packsXml) 
	{
		if (packsXml == null) 
		{
			return null;
		}
		
		// An empty section returns null rather than an empty array, so callers see an empty packs
		// element and an absent one the same way.
		if (packsXml.Children == null || packsXml.Children.Count == 0) 
		{
			return null;
		}

		PackItem[] packCha = new PackItem[packsXml.Children.Count];

		int i = 0;
		foreach (SecurityElement te in packsXml.Children) 
		{
			// A child with the wrong tag leaves a null slot, which keeps the array length equal to
			// the child count.
			packCha[i++] = ParsePackItem(te);
		}
		
		return packCha;
	}

    private static PackRandom[] ParsePackRandoms(SecurityElement packsXml, PackChannel parent)
    {
        if (packsXml == null)
        {
            return null;
        }

        if (packsXml.Children == null || packsXml.Children.Count == 0)
        {
            return null;
        }

        PackRandom[] packCha = new PackRandom[packsXml.Children.Count];

        int i = 0;
        foreach (SecurityElement te in packsXml.Children)
        {
            packCha[i++] = ParsePackRandom(te, parent);
        }

        return packCha;
    }
    private static PackRandom ParsePackRandom(SecurityElement packXml, PackChannel parent)
    {
        if (packXml == null)
        {
            Debugger.LogError("error Pack Xml format ");
            return null;
        }

        // Random packs reuse the "pack" tag; only the section they sit in separates them from
        // ordinary packs.
        if (packXml.Tag != PackTags.PackItem)
        {
            Debugger.LogError("error xml tag for pack : " + packXml.Tag);
            return null;
        }
        PackRandom pack = new PackRandom(parent);
        pack.id = int.Parse(packXml.Attribute(PackTags.PackItemID));
        pack.name = packXml.Attribute(PackTags.PackItemName);
        pack.mRealPacks = new List<Int_Int>();
        // Child tags are not checked here: every child is read as a random item with an id and an
        // integer rate weight.
        foreach (SecurityElement te in packXml.Children)
        {
            Int_Int item = ParseRandomItem(te);
            if (item != null)
            {
                pack.mRealPacks.Add(item);
            }
        }

        return pack;
    }


    private static Int_Int ParseRandomItem(SecurityElement packXml)
    {
        int id = int.Parse(packXml.Attribute(PackTags.RandomItemID));
        int rate = int.Parse(packXml.Attribute(PackTags.RandomItemRate));
        return new Int_Int(id, rate);
    }
	private static PackItem ParsePackItem(SecurityElement packXml) 
	{
		if (packXml == null)
		{
			Debugger.LogError("error Pack Xml format ");
			return null;
		}
		
		if (packXml.Tag != PackTags.PackItem)
		{
			Debugger.LogError("error xml tag for pack : " + packXml.Tag);
			return null;
		}
		
		PackItem pack = new PackItem();
		pack.id = int.Parse(packXml.Attribute(PackTags.PackItemID));
		pack.name = packXml.Attribute(PackTags.PackItemName);
		pack.type = (PackType)Enum.Parse(typeof(PackType), packXml.Attribute(PackTags.PackItemType));
		// Only the exact string "1" sets repeat; "0", any other value, or a missing attribute
		// gives false.
		pack.repeat = packXml.Attribute(PackTags.PackItemRepeat) == "1" ? true : false;

        string tempPriceType = packXml.Attribute(PackTags.PackItemPriceType);
        // An absent or empty priceType means no price, which is also how PackToXml writes a null
        // price. Otherwise the price attribute must be an int: a priceType naming a PriceType
        // member with price="30" gives BasePrice.Create(that type, 30).
        if (string.IsNullOrEmpty(tempPriceType))
        {
            pack.price = null;
        }
        else
        {

            PriceType priceType = (PriceType)Enum.Parse(typeof(PriceType), tempPriceType);
            int val = int.Parse(packXml.Attribute(PackTags.PackItemPrice));
            pack.price = BasePrice.Create(priceType, val);
        }
        // primePrice and salePrice are kept as raw strings and are null when absent.
        pack.primePrice = packXml.Attribute(PackTags.PackItemPrimePrice);
        pack.line = packXml.Attribute(PackTags.PackItemLine) == "1" ? true : false;
        pack.salePrice = packXml.Attribute(PackTags.PackItemSalePrice);

		// The index advances only on a parsed item, so rejected children leave null slots at the
		// end. With three children and the middle one mistagged, items[0] and items[1] are filled
		// and items[2] stays null.
		pack.items = new BaseItem[packXml.Children.Count];
		int index = 0;
		foreach (SecurityElement te in packXml.Children)
		{
			BaseItem item = ParseBaseItem(te);
			if (item != null)
			{
				pack.items[index++] = item;
			}
		}
		
		return pack;
	}

	private static BaseItem ParseBaseItem(SecurityElement itemXml) 
	{
		if (itemXml == null)
		{
			Debugger.LogError("error item xml foramt");
			return null;
		}
		if (itemXml.Tag != PackTags.PackItemBaseTag)
		{
			Debugger.LogError("error xml tag for baseitem : " + itemXml.Tag);
			return null;
		}
		
		ItemType type = (ItemType)Enum.Parse(typeof(ItemType), itemXml.Attribute(PackTags.PackItemBaseType));
		int id = int.Parse(itemXml.Attribute(PackTags.PackItemBaseID));
		int count = int.Parse(itemXml.Attribute(PackTags.PackItemBaseCount));
		
		return BaseItem.Create(type, id, count);
	}

	private static Dictionary<GameNode, PackNode> ParsePackNodes(SecurityElement NodesXml, PackChannel parent)
    {
        if (NodesXml == null)
        {
            return null;
        }

        if (NodesXml.Children == null || NodesXml.Children.Count == 0)
        {
            return null;
        }

        Dictionary<GameNode, PackNode> packNodes = new Dictionary<GameNode, PackNode>();
        foreach (SecurityElement node in NodesXml.Children)
        {
            PackNode packNode = ParsePackNode(node, parent);
            // Each GameNode may appear only once per channel; a repeated node name throws from
            // Dictionary.Add.
            packNodes.Add(packNode.node, packNode);
        }
        return packNodes;
    }

    private static PackNode ParsePackNode(SecurityElement nodeXml, PackChannel parent)
    {
        if (nodeXml == null)
        {
            // Unlike the other parsers, a bad node throws instead of logging, which aborts the
            // whole Parse call.
            throw new ArgumentNullException("节点为null");
        }

        if (nodeXml.Tag != PackTags.NodeItem)
        {
            throw new ArgumentException("参数Tag错误：" + nodeXml.Tag);
        }

        PackNode packNode = new PackNode(parent);
        packNode.node = (GameNode)Enum.Parse(typeof(GameNode), nodeXml.Attribute(PackTags.NodeItemName));
        // float.Parse follows the current culture's decimal separator, matching the rate.ToString
        // used by PackToXml.
        packNode.rate = float.Parse(nodeXml.Attribute(PackTags.NodeItemRate));
        packNode.popupTimes = nodeXml.Attribute(PackTags.NodeItemTimes);

        // packList is assigned only when the node has child entries.
        if (nodeXml.Children != null && nodeXml.Children.Count > 0)
        {
            packNode.packList = new List<PackNode.Elem>();

            for (int i = 0; i < nodeXml.Children.Count; i++)
            {
                SecurityElement e = nodeXml.Children[i] as SecurityElement;
                // Entry tags are not checked. Each entry needs a PackNode.Type name, an integer id
                // and an integer rate, and is linked back to this node.
                PackNode.Type type = (PackNode.Type)Enum.Parse(typeof(PackNode.Type), e.Attribute(PackTags.PackType));
                int id = int.Parse(e.Attribute(PackTags.NodeItemPackID));
                int rate = int.Parse(e.Attribute(PackTags.NodeItemPackRate));
                packNode.packList.Add(new PackNode.Elem(type, id, rate, packNode));
            }
        }

        return packNode;
    }
}
