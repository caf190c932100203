using System;
using UnityEngine;

namespace SelneRa
{
    /// <summary>
    /// The game's logging: each line has a mask (the system it belongs to) and a priority; a line is written
    /// when its mask is enabled and its priority is at least the minimum.
    /// </summary>
    public static class CGDebug
    {
        [Flags]
        public enum Mask
        {
            None = 0,
            Gameplay = 1,
            Networking = 2,
            WebService = 4
        }

        public enum Priority
        {
            Low,
            Mid,
            High
        }

        public static Mask pEnabledMasks = Mask.Gameplay | Mask.Networking | Mask.WebService;

        public static Priority pMinPriority = Priority.Low;

        /// <summary>
        /// Lines without a mask (None) are always allowed.
        /// </summary>
        public static bool CanLog(Mask inMask)
        {
            return inMask == Mask.None || (pEnabledMasks & inMask) != 0;
        }

        private static bool CanLog(Mask inMask, Priority inPriority)
        {
            return CanLog(inMask) && inPriority >= pMinPriority;
        }

        public static void Log(string inMessage, Mask inMask = Mask.None, Priority inPriority = Priority.Low)
        {
            if (CanLog(inMask, inPriority))
            {
                Debug.Log(inMessage);
            }
        }

        public static void LogWarning(string inMessage, Mask inMask = Mask.None, Priority inPriority = Priority.Mid)
        {
            if (CanLog(inMask, inPriority))
            {
                Debug.LogWarning(inMessage);
            }
        }

        public static void LogError(string inMessage, Mask inMask = Mask.None, Priority inPriority = Priority.High)
        {
            if (CanLog(inMask, inPriority))
            {
                Debug.LogError(inMessage);
            }
        }

        public static void LogException(string inMessage, Priority inPriority = Priority.High)
        {
            if (inPriority >= pMinPriority)
            {
                Debug.LogException(new Exception(inMessage));
            }
        }
    }
}
