/*
 * Creates the IPropNumEncrypt implementation as a PropNumEncrypt built from a key string.
 */
namespace NSPropManager
{
	static class Factory
	{
		internal static IPropNumEncrypt Create(string key)
		{
			return new PropNumEncrypt(key);
		}
	}
}
