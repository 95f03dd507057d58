/*
 * Visitor contract with one Visit overload per pack type, each returning bool.
 */
namespace NSGiftSystem
{
	public interface IPackChacker
	{
		bool Visit(PackItem pack);

		bool Visit(PackRandom pack);
	}
}
