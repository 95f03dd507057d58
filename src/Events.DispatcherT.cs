using System.Collections.Generic;

public static partial class Events
{
    /// <summary>
    /// Listeners by key. A listener registered twice is called twice; removing takes one
    /// registration off. A dispatch calls the listeners registered when it starts, in order.
    /// </summary>
    public class DispatcherT<K>
    {
        private readonly Dictionary<K, Listener> mListeners = new Dictionary<K, Listener>();

        public void registEvent(K eve, Listener cb)
        {
            if (cb == null)
            {
                return;
            }
            Listener cur;
            mListeners.TryGetValue(eve, out cur);
            mListeners[eve] = cur + cb;
        }

        public void removeEvent(K eve, Listener cb)
        {
            Listener cur;
            if (!mListeners.TryGetValue(eve, out cur))
            {
                return;
            }
            cur -= cb;
            if (cur == null)
            {
                mListeners.Remove(eve);
            }
            else
            {
                mListeners[eve] = cur;
            }
        }

        public void dispatchEvent(K eve, IEvent e = null)
        {
            Listener cur;
            if (mListeners.TryGetValue(eve, out cur))
            {
                cur(e);
            }
        }
    }
}
