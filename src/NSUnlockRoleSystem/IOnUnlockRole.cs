/*
 * Callback contract that receives the index of a newly unlocked role.
 */
namespace NSUnlockRoleSystem
{
	internal interface IOnUnlockRole
	{
		void OnUnlockRole(int roleIndex);
	}
}
