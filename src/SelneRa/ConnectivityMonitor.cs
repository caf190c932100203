/*
 * Polls the device's reachability every frame while a component is active. On a change between
 * online and offline, it stores the new status in the static pStatus and calls the static listener
 * delegate once with it. The status and listeners are shared by all instances. pStatus starts as
 * Unknown, so the first Update always reports a change.
 */
using System;
using UnityEngine;

namespace SelneRa
{
    /// <summary>
    /// Follows the device's internet reachability each frame and tells its listeners when it changes.
    /// </summary>
    public class ConnectivityMonitor : MonoBehaviour
    {
        public enum Status
        {
            Unknown,
            Online,
            Offline
        }

        private static Action<Status> mListeners;

        public static Status pStatus { get; private set; }

        public static bool pIsInternetAvailable
        {
            get
            {
                // Any reachability other than NotReachable, carrier or local network, counts as
                // online; this does not test an actual connection.
                return Application.internetReachability != NetworkReachability.NotReachable;
            }
        }

        public static void AddListener(Action<Status> inListener)
        {
            mListeners += inListener;
        }

        public static void RemoveListener(Action<Status> inListener)
        {
            mListeners -= inListener;
        }

        void Update()
        {
            Status status = pIsInternetAvailable ? Status.Online : Status.Offline;
            if (status != pStatus)
            {
                pStatus = status;
                // The delegate becomes null once every listener has been removed, so it is checked
                // before the call.
                if (mListeners != null)
                {
                    mListeners(status);
                }
            }
        }
    }
}
