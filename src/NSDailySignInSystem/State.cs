/*
 * Four day-relation states used inside the daily sign-in system.
 */
namespace NSDailySignInSystem
{
	internal enum State
	{
		SameDay,
		ContinueDay,
		DeContinueDay,
		NextDay
	}
}
