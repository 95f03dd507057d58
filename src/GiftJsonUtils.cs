/// <summary>
/// Names the three Hashtable keys that both gift wrappers read and write.
/// </summary>
internal static class GiftJsonUtils
{
    public static readonly string KEY_ID = "giftID";

    public static readonly string KEY_Picture = "picture";

    public static readonly string KEY_Name = "name";
}
