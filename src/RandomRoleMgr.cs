/*
 * On passing the endless-unlock stage, sets a random role whenever playTimes lands exactly on a
 * running sum of the ChangeAvatar intervals, repeating the last interval forever.
 */
using UnityEngine;

public class RandomRoleMgr : ISetRoleChain
{
    static int[] arr
    {
        get { return SysConfig.Instance.ChangeAvatar; }
    }

    int playTimes
    {
        get { return SceneManager.Instance.playTimes; }
    }

    #region ISetRoleChain implementation

    public int priority { get { return 500; }}

    public bool SetCurRole()
    {
        if (!StageManager.Instance.HasPassedStage(SysConfig.Instance.IdMap_Unlick_Endless))
        {
            return false;
        }

        int sum = 0;
        int index = 0;

        bool bSet = false;
        // With intervals {2,3}, sums run 0,2,5,8…, so playTimes 5 sets a role and 4 does not.
        while (sum <= playTimes)
        {
            if (sum == playTimes)
            {
                int idx = RoleManager.Instance.GetRandomRoleIndex();
                // The int.MinValue sentinel means no role was given, so the loop stops and false
                // is returned.
                if (idx == int.MinValue)
                {
                    break;
                }
                CurPlayerData.Instance.SetRecommendRole(idx);
                CurPlayerData.Instance.setCurPlayer(idx);
                bSet = true;
            }
            sum += arr[index];
            if (index < (arr.Length - 1))
            {
                index += 1;
            }
        }

        return bSet;
    }

    #endregion
}
