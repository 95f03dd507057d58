/*
 * Pet upgrade prices; PriceAfter is settable only from inside the class.
 */
namespace Subsystem.Pet
{
	public class PetUpgradeData
	{
		public int PriceAfter { get; private set; }


		public int PriceFirst { get; set; }
	}
}
