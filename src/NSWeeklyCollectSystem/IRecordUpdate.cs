/*
 * Callback contract for weekly collect progress updates and for finishing.
 */
namespace NSWeeklyCollectSystem
{
	internal interface IRecordUpdate
	{
		void IOnRecordUpdate(int taskIndex, int num);

		void IOnFinish();
	}
}
