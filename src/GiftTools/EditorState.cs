/*
 * Singleton holding the tool's current State and two event tables. ChangeState fires the eventsOut
 * handlers for the state being left, then the eventsIn handlers for the state entered, and does
 * nothing when the new state equals the current one.
 */
namespace GiftTools
{
    /// <summary>
    /// 编辑器的状态维护
    /// </summary>
    public class EditorState
    {
        private static EditorState s_instance;

        public static EditorState Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new EditorState();
                return s_instance;
            }
        }

        public EventDictionary<State> eventsIn = EventDictionary<State>.Create();
        public EventDictionary<State> eventsOut = EventDictionary<State>.Create();

        State mstate;
        public void ChangeState(State state)
        {
            // The first change starts from the enum's default value, so eventsOut fires for that
            // value even if it was never entered.
            if (mstate != state)
            {
                Debugger.Log(string.Format("change state from {0} to {1}!", mstate, state));
                OnOut(mstate);
                mstate = state;
                OnIn(state);
            }
        }

        void OnOut(State state)
        {
            eventsOut.Execute(state);
        }

        void OnIn(State state)
        {
            eventsIn.Execute(state);
        }
    }
}
