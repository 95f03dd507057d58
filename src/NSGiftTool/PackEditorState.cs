/*
 * Singleton for editor-wide state. The hasChange flag raises OnHasChange only when its value
 * actually flips, and SetVersion runs OnSelectChange only when the new version differs from the
 * stored one.
 */
using System;

namespace NSGiftTool
{
    public class PackEditorState
    {
        static PackEditorState s_instance;

        public static PackEditorState Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new PackEditorState();
                return s_instance;
            }
        }

        public Action<bool> OnHasChange;
        bool _change;

        string mVersion;

        /// <summary>
        /// 是否有变化
        /// </summary>
        public bool hasChange
        {
            set
            {
                // Setting the same value again is silent, so listeners hear about each change
                // once.
                if (this._change != value)
                {
                    this._change = value;
                    if (OnHasChange != null)
                        OnHasChange(this._change);
                }
            }
            get { return this._change; }
        }

        public void SetVersion(string version)
        {
            if (mVersion == version)
                return;
            mVersion = version;
            OnSelectChange();
        }
        
        /// <summary>
        /// 切换gift
        /// </summary>
        void OnSelectChange()
        {
        }

    }
}
