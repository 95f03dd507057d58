/*
 * Mirrors FreeGiftObject for paid gifts. It wraps a PayGiftItem, which adds no fields to
 * FreeGiftItem, reads and writes the same three GiftJsonUtils keys, and reports a false
 * free-button flag.
 */
using System.Collections;

public class PayGiftObject : IGiftInterface
{
	private PayGiftItem mData;

    bool IGiftInterface.FreeButtom
    {
        get { return false; }
    }

	public PayGiftObject(Hashtable table) 
	{
        mData = new PayGiftItem();
        JsonToCode(table);
        
	}

    public PayGiftObject(PayGiftItem item) 
    {
        mData = item;
    }

    string IGiftInterface.picture
    {
        get { return mData.Picture; }
    }

    Hashtable IGiftInterface.ToHashTable()
    {
        return CodeToJson();
    }

    private void JsonToCode(Hashtable table) 
    {
        // A missing or non-int ID throws, because null cannot unbox to int; a missing name or
        // picture stays null.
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
