/*
 * Turns a PackConfig back into the SecurityElement tree that PackParse reads: a root holding one
 * channel element per channel, each nesting its packs, random packs and nodes. There is one ToXml
 * overload per object kind. Booleans are written as "1" or "0", and enums and numbers go through
 * ToString, which are the forms the parser accepts. GiftSystem.ToString uses this to dump the
 * loaded config.
 */
using global::System;
using global::System.Collections;
using global::System.Collections.Generic;
using System.Security;

public class PackToXml 
{
    public static SecurityElement ToXml(PackConfig packConfig) 
    {
        SecurityElement root = new SecurityElement(PackTags.Root);

        // A null or channel-less config still yields the root element, with no children.
        if (packConfig == null || packConfig.channels == null || packConfig.channels.Count == 0)
        {
            return root;
        }

        // Channels, and the nodes below them, come out in dictionary enumeration order.
        foreach (var item in packConfig.channels.Values)
        {
            root.AddChild(ToXml(item));
        }

        return root;
    }

    /// <summary>
    /// The packs, Randoms and nodes elements are always written, even when empty. PackParse reads
    /// an empty section (an element with no children) back as null, as it reads an absent one.
    /// </summary>
    public static SecurityElement ToXml(PackChannel packCha) 
    {
        SecurityElement channel = new SecurityElement(PackTags.Channel);
        channel.AddAttribute(PackTags.ChannelID, packCha.channel);

        SecurityElement packRoot = new SecurityElement(PackTags.packs);
        channel.AddChild(packRoot);
        if (packCha.pack != null && packCha.pack.Length != 0)
        {
            foreach (var item in packCha.pack)
            {
                packRoot.AddChild(ToXml(item));
            }
        }
        SecurityElement packRandomRoot = new SecurityElement(PackTags.RandomItems);
        channel.AddChild(packRandomRoot);
        if (packCha.randomPacks != null && packCha.randomPacks.Length != 0)
        {
            foreach (var item in packCha.randomPacks)
            {
                packRandomRoot.AddChild(ToXml(item));
            }
        }


        SecurityElement nodeRoot = new SecurityElement(PackTags.Nodes);
        channel.AddChild(nodeRoot);
        if (packCha.nodes != null && packCha.nodes.Count != 0)
        {
            foreach (var item in packCha.nodes.Values)
            {
                nodeRoot.AddChild(ToXml(item));
            }
        }

        return channel;
    }

    public static SecurityElement ToXml(PackRandom packCha)
    {
        SecurityElement e = new SecurityElement(PackTags.PackItem);
        // Random packs use the same "pack" tag and ID and name attributes as ordinary packs; only
        // their parent Randoms element tells them apart.
        e.AddAttribute(PackTags.PackItemID, packCha.id.ToString());
        e.AddAttribute(PackTags.PackItemName, packCha.name);

        if (packCha.mRealPacks != null)
        {
            for (int i = 0; i < packCha.mRealPacks.Count; i++)
            {
                e.AddChild(ToXml(packCha.mRealPacks[i]));
            }
        }

        return e;
    }

    public static SecurityElement ToXml(Int_Int randomItem)
    {
        SecurityElement e = new SecurityElement(PackTags.RandomItem);
        // i1 is written as the id and i2 as the rate, the same order in which ParseRandomItem
        // reads them back.
        e.AddAttribute(PackTags.RandomItemID, randomItem.i1.ToString());
        e.AddAttribute(PackTags.RandomItemRate, randomItem.i2.ToString());
        return e;
    }

    public static SecurityElement ToXml(PackItem packCha) 
    {
        SecurityElement e = new SecurityElement(PackTags.PackItem);
        e.AddAttribute(PackTags.PackItemID, packCha.id.ToString());
        e.AddAttribute(PackTags.PackItemName, packCha.name);
        e.AddAttribute(PackTags.PackItemType, packCha.type.ToString());
        // repeat is written as "1" or "0", and the parser treats only "1" as true.
        e.AddAttribute(PackTags.PackItemRepeat, packCha.repeat ? "1" : "0");
        if (packCha.price == null)
        {
            // A null price becomes empty priceType and price attributes. The parser sees the empty
            // priceType and restores a null price without reading price.
            e.AddAttribute(PackTags.PackItemPriceType, string.Empty);
            e.AddAttribute(PackTags.PackItemPrice, string.Empty);
        }
        else
        {
            e.AddAttribute(PackTags.PackItemPriceType, packCha.price.priceType.ToString());
            // The price type goes out by enum name and the value as a number, so BasePrice.Create
            // can rebuild the price on parse.
            e.AddAttribute(PackTags.PackItemPrice, packCha.price.val.ToString());
        }
        e.AddAttribute(PackTags.PackItemPrimePrice, packCha.primePrice);
        e.AddAttribute(PackTags.PackItemLine, packCha.line ? "1" : "0");
        e.AddAttribute(PackTags.PackItemSalePrice, packCha.salePrice);

        if (packCha.items != null) 
        {
            for (int i = 0 ; i < packCha.items.Length; i++)
            {
                e.AddChild(ToXml(packCha.items[i]));
            }
        }

        return e;
    }

    public static SecurityElement ToXml(BaseItem item) 
    {
        SecurityElement itemEle = new SecurityElement(PackTags.PackItemBaseTag);
        itemEle.AddAttribute(PackTags.PackItemBaseType, item.type.ToString());
        itemEle.AddAttribute(PackTags.PackItemBaseID, item.id.ToString());
        // The item's num is written as the count attribute, which the parser passes as the count
        // to BaseItem.Create.
        itemEle.AddAttribute(PackTags.PackItemBaseCount, item.num.ToString());
        return itemEle;
    }

    public static SecurityElement ToXml(PackNode packCha)
    {
        SecurityElement node = new SecurityElement(PackTags.NodeItem);
        node.AddAttribute(PackTags.NodeItemName, packCha.node.ToString());
        // rate.ToString uses the current culture, as does float.Parse on reading, so the value
        // reads back correctly under the same culture.
        node.AddAttribute(PackTags.NodeItemRate, packCha.rate.ToString());
        node.AddAttribute(PackTags.NodeItemTimes, packCha.popupTimes);

        if (packCha != null && packCha.packList != null)
        {
            for (int i = 0; i < packCha.packList.Count; i++)
            {
                // Each entry is a "packid" element carrying id, type and rate; the parser reads
                // those attributes without checking the tag.
                SecurityElement pack = new SecurityElement(PackTags.NodeItemPackTag);
                pack.AddAttribute(PackTags.NodeItemPackID, packCha.packList[i].packId.ToString());
                pack.AddAttribute(PackTags.PackType, packCha.packList[i].type.ToString());
                pack.AddAttribute(PackTags.NodeItemPackRate, packCha.packList[i].rate.ToString());
                node.AddChild(pack);
            }
        }
        return node;
    }
}
