/*
 * Supplies fixed submit and cancel action ids and returns any action id passed to
 * SwapActionIdWithSystemSetting unchanged.
 */
using UnityEngine;

namespace ProjectStar
{
    public static class PS4Utility
    {
        public static int GetSubmitActionId()
        {
            return 14;
        }
        public static int GetCancelActionId()
        {
            return 15;
        }

        public static int SwapActionIdWithSystemSetting(int actionId)
        {
            return actionId;
        }
    }
}
