using UnityEngine;

namespace GiftTools
{
    /// <summary>
    /// Channel editor panel component. Start and Update do nothing yet.
    /// </summary>
    public class UIChannelEditor : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
