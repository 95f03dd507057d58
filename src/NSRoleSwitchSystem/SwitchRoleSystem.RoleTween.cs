/*
 * Plays the current avatar's move-out and move-in animations around a role switch. tOut starts the
 * move-out and calls the finish callback given at construction when it completes. tIn starts the
 * move-in, and tUpdate does nothing.
 */
using System;
using UnityEngine;

namespace NSRoleSwitchSystem
{
    class RoleChangeTween : IOnRoleChange
    {
        Action mOnFinish;
        public RoleChangeTween(Action onFinish)
        {
            mOnFinish = onFinish;
        }
        public void tOut()
        {
            Avatar avatar = CurPlayerData.Instance.avatar;
            AvatarMoveAnim moveAnim = avatar.GetComponent<AvatarMoveAnim>();
            moveAnim.moveout(() =>
            {
                if (mOnFinish != null)
                {
                    mOnFinish();
                }
            });
        }

        public void tIn()
        {
            Avatar avatar = CurPlayerData.Instance.avatar;
            AvatarMoveAnim moveAnim = avatar.GetComponent<AvatarMoveAnim>();
            moveAnim.movein();
        }

        public void tUpdate()
        {
        }
    }
}
