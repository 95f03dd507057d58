/*
 * Adapts a FreeGiftItem record to IGiftInterface. One constructor fills a new record from a
 * Hashtable keyed by the GiftJsonUtils names, and the other wraps an existing record. ToHashTable
 * writes the same three keys into a fresh table, and the free-button flag is fixed at true.
 */
using System.Collections;

public class FreeGiftObject : IGiftInterface
{
    private FreeGiftItem mData;

    public FreeGiftObject(Hashtable table)
    {
        mData = new FreeGiftItem();
        JsonToCode(table);
    }

    public FreeGiftObject(FreeGiftItem item)
    {
        mData = item;
    }

    string IGiftInterface.picture
    {
        get { return mData.Picture; }
    }

    bool IGiftInterface.FreeButtom
    {
        get { return true; }
    }

    Hashtable IGiftInterface.ToHashTable()
    {
        return CodeToJson();
    }

    private void JsonToCode(Hashtable table)
    {
        // A missing or non-int ID throws, because the cast cannot unbox null to int; a missing
        // name or picture just stays null.
        mData.giftID = (int)table[GiftJsonUtils.KEY_ID];
        mData.name = (string)table[GiftJsonUtils.KEY_Name];
        mData.Picture = (string)table[GiftJsonUtils.KEY_Picture];
    }

    private Hashtable CodeToJson()
    {
        Hashtable temp = new Hashtable();
        temp[GiftJsonUtils.KEY_ID] = mData.giftID;
        temp[GiftJsonUtils.KEY_Name] = mData.name;
        temp[GiftJsonUtils.KEY_Picture] = mData.Picture;
        return temp;
    }

    public int giftID
    {
        get
        {
            return mData.giftID;
        }
    }
}
