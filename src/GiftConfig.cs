/*
 * Parses a Hashtable whose "freeGift" and "payGift" entries are ArrayLists of per-gift Hashtables,
 * wraps each one in a FreeGiftObject or PayGiftObject, and stores it by giftID. ToHashTable
 * reverses the path, asking each stored gift for its own table through IGiftInterface.
 */
using System.Collections;
using System.Collections.Generic;

public class GiftConfig 
{
    public List<FreeGiftObject> freeGiftList;
    public List<PayGiftObject> payGiftList;

    /// <summary>
    /// Keyed by giftID. The values are typed as the interface so GenerateJsonArray can serialize
    /// both kinds the same way.
    /// </summary>
    private Dictionary<int, IGiftInterface> freeGift = new Dictionary<int, IGiftInterface>();
    private Dictionary<int, IGiftInterface> payGift = new Dictionary<int, IGiftInterface>();

    public GiftConfig(List<FreeGiftObject> freeGiftList)
    {
    }

    public GiftConfig(Hashtable gift)
    {
        JsonToCode(gift);
    }

    public Hashtable ToHashTable() 
    {
        return CodeToJson();
    }

    private void JsonToCode(Hashtable table) 
    {
        // Both keys must hold an ArrayList: a missing key casts to null, and reading Count in the
        // loop then throws.
        JsonToFreeGifts((ArrayList)table["freeGift"]);
        JsonToPayGifts((ArrayList)table["payGift"]);
    }

    private Hashtable CodeToJson() 
    {
        Hashtable temp = new Hashtable();
        temp["freeGift"] = GenerateJsonArray(freeGift);
        temp["payGift"] = GenerateJsonArray(payGift);
        return temp;
    }

    private void JsonToFreeGifts(ArrayList list) {
        for (int i = 0; i < list.Count; i++)
        {
            Hashtable curGiftTable = (Hashtable)list[i];
            FreeGiftObject gift = new FreeGiftObject(curGiftTable);
            // Dictionary.Add throws on a repeated giftID, which stops the parse with the earlier
            // gifts already stored.
            freeGift.Add(gift.giftID, gift);
        }
    }

    private void JsonToPayGifts(ArrayList list) {
        for (int i = 0; i < list.Count; i++)
        {
            Hashtable curGiftTable = (Hashtable)list[i];
            PayGiftObject gift = new PayGiftObject(curGiftTable);
            payGift.Add(gift.giftID, gift);
        }
    }

    private ArrayList GenerateJsonArray(Dictionary<int, IGiftInterface> gifts) 
    {
        ArrayList list = new ArrayList();

        // Output follows the dictionary's enumeration order, which need not match the input order.
        foreach (KeyValuePair<int, IGiftInterface> kv in gifts) {
            list.Add(kv.Value.ToHashTable());
        }

        return list;
    }
}

public class FreeGiftItem 
{
    public int giftID;
    public string name;


    public string Picture;
}

public class PayGiftItem :FreeGiftItem
{
}
