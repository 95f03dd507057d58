/*
 * Tells whether this is the first launch by reading a stored flag and clearing it.
 */
using UnityEngine;

namespace NSGlobalInnerClass
{
    class FirstLaunchGame
    {
		private static string Key_FirstLaunch = "Key_FirstLaunchGame";
		public bool isFirst { get; protected set; }

		public FirstLaunchGame()
		{
			// A missing flag counts as a first launch; writing false right away makes later
			// launches read false.
			isFirst = PlayerData.GetBool(Key_FirstLaunch, true);
			if (isFirst)
            {
				PlayerData.SetBool(Key_FirstLaunch, false);
            }
		}
    }
}
