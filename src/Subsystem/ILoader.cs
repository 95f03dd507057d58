/*
 * Loader contract: named, started and stopped, checked, reports progress and writes state.
 */
namespace Subsystem
{
	public interface ILoader
	{
		string Name
		{
			get;
		}



		void Start();

		void Stop();

		bool Check();

		float GetProgress();

		void WriteState();
	}
}
