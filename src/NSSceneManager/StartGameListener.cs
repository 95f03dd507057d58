/*
 * Starts the stage, plays the home-to-running camera animation, then calls CallNext so the
 * iterator continues; reports priority 10.
 */
namespace NSSceneManager
{
    internal class StartGameListener : IOneByOne
    {
        int IOneByOne.priority
        {
            get { return 10; }
        }

        void IOneByOne.Execute(IteratorOneByOne it)
        {
            StageManager.Instance.startStage();
            CameraAnim.Instance.playAnim(CameraAnim.AnimId.HomeToRunning);
            it.CallNext();
        }
    }
}
