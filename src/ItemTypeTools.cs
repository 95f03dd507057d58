/// <summary>
/// Tells an ItemType's category, taken from its category bits (ItemType._CatTrait).
/// </summary>
public static class ItemTypeTools
{
    public static ItemType TraitType(this ItemType type)
    {
        // Masking keeps only the category bits, so two types that differ only outside _CatTrait
        // give the same category.
        return type & ItemType._CatTrait;
    }

    public static bool isProp(this ItemType type)
    {
        // True when any bit of Prop is set in the type, not only when every Prop bit is.
        return (type & ItemType.Prop) != 0;
    }

    public static bool isRoleData(this ItemType type)
    {
        return (type & ItemType.RoleData) != 0;
    }

    public static bool isRandom(this ItemType type)
    {
        return (type & ItemType.Random) != 0;
    }

    public static bool isItemList(this ItemType type)
    {
        return (type & ItemType.ItemList) != 0;
    }
}
