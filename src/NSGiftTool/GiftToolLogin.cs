/*
 * Login screen that shows a loading object while ConfigMgr syncs the tool's files and hides it
 * afterwards. handleOnOpen swaps this screen for the editor.
 */
using UnityEngine;

namespace NSGiftTool
{
    public class GiftToolLogin : MonoBehaviour, IUpdate
    {
        [SerializeField]
        GameObject go;

        [SerializeField]
        GameObject editor;

        bool loading = true;
        void Awake()
        {
            UpdateMgr.Regist(this); 
            editor.SetActive(false);
        }

        public void handleOnOpen()
        {
            editor.SetActive(true);
            gameObject.SetActive(false);
        }

        // Use this for initialization
        void Start()
        {
            go.SetActive(true);
            // The tool's texts are Chinese.
            Localization.language = "Dalvivo/Chinese";
            // The callback can arrive on a WebRequest completion thread, so hiding go is queued
            // through ThreadCBMgr.regist. The result and error text are ignored.
            ConfigMgr.Instance.CheckAndUpdate((bool b, string err) =>
            {
                ThreadCBMgr.regist(() =>
                {
                    go.SetActive(false);
                });
                loading = false;
            });
        }

        // Update is called once per frame
        public void Update()
        {

        }
    }
}
