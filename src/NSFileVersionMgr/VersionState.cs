/*
 * Version sources, numbered 1 to 4, used by the file version manager.
 */
namespace NSFileVersionMgr
{
	internal enum VersionState
	{
		Server = 1,
		Local = 2,
		DefaultVersion = 3,
		ServerNone = 4
	}
}
