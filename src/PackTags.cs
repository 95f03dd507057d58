/// <summary>
/// Holds the XML tag and attribute names shared by PackParse and PackToXml, so changing one here
/// changes both reading and writing. Several names are reused across element kinds: channels, packs
/// and items use "ID", while node entries and random items use lowercase "id". "type" and "rate"
/// also appear on more than one element, so each is meaningful only on its own element. The fields
/// are mutable statics, not constants.
/// </summary>
public static class PackTags
{
	public static string Root 				= "root";
	
	public static string Channel 			= "channel";
	
	public static string ChannelID 			= "ID";

	public static string ChannelDefault     = "Default";
	
	public static string packs 				= "packs";

	public static string PackItem 			= "pack";
	
	public static string PackItemID 		= "ID";
	
	public static string PackItemName 		= "name";
	
	public static string PackItemType 		= "type";
	
	public static string PackItemRepeat 	= "repeat";
	
	public static string PackItemPriceType 	= "priceType";

	public static string PackItemPrice 		= "price";

    public static string PackItemPrimePrice = "primePrice";

    public static string PackItemLine       = "line";

    public static string PackItemSalePrice  = "salePrice";

    public static string PackItemBaseTag = "item";

    public static string PackItemBaseType = "type";

    public static string PackItemBaseID = "ID";

    public static string PackItemBaseCount = "count";
	
	public static string Nodes 				= "nodes";

	public static string NodeItem 			= "node";

	public static string NodeItemName 		= "name";
	
	public static string NodeItemRate 		= "rate";

    public static string NodeItemTimes = "popupTime";
	
	public static string NodeItemPackID 	= "id";

    public static string NodeItemPackRate   = "rate";

    public static string NodeItemPackTag = "packid";

    public static string PackType = "type";

    public static string RandomItems = "Randoms";
    public static string RandomItem = "RandomItem";
    public static string RandomItemID = "id";
    public static string RandomItemRate = "rate";
}
