using System;
using System.Collections.Generic;

/// <summary>
/// An amount of one item: its kind (ItemType), its id within the kind and how many.
/// In a config cell an item is written "type,id,num", the type by its ItemType name or number
/// (e.g. "Prop,402,5"); a list of items separates them with ';'.
/// </summary>
[Serializable]
public class BaseItem
{
    public ItemType type;
    public int id;
    public int num;

    public static BaseItem Create(ItemType type, int id, int num)
    {
        BaseItem item = new BaseItem();
        item.type = type;
        item.id = id;
        item.num = num;
        return item;
    }

    /// <summary>
    /// Null, with an error logged, for a cell that is not "type,id,num".
    /// </summary>
    public static BaseItem Parse(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }
        string[] fields = str.Split(Const.stringSplitSymble1, StringSplitOptions.RemoveEmptyEntries);
        ItemType type;
        int id, num;
        if (fields.Length != 3
            || !Enum.TryParse(fields[0].Trim(), out type)
            || !int.TryParse(fields[1].Trim(), out id)
            || !int.TryParse(fields[2].Trim(), out num))
        {
            Debugger.LogError("error item format : " + str);
            return null;
        }
        return Create(type, id, num);
    }

    /// <summary>
    /// Items separated by ';'. Null when the string is empty or any item fails to parse.
    /// </summary>
    public static BaseItem[] ParseBaseItem_Arr(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }
        string[] parts = str.Split(Const.stringSplitSymble2, StringSplitOptions.RemoveEmptyEntries);
        List<BaseItem> items = new List<BaseItem>(parts.Length);
        foreach (string part in parts)
        {
            BaseItem item = Parse(part);
            if (item == null)
            {
                return null;
            }
            items.Add(item);
        }
        return items.ToArray();
    }
}
