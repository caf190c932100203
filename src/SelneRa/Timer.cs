using System;
using UnityEngine;

namespace SelneRa {
    /// <summary>
    /// Counts up toward a target or down from startTime, stepping by TimeController.deltaTime times
    /// scale each frame.
    /// </summary>
    public class Timer : MonoBehaviour {
        #region Events
        public event Action<float> OnComplete;
        public event Action<float> OnStopped;
        #endregion
        #region Enums
        public enum Format {
            HHMMSS,
            MMSS,
            MMSSmsms
        }
        #endregion

        public float startTime;
        public float time;
        public bool countDown;
        public bool count;
        private float _targetTime;

        //Time range set when timer is running from 0 to targetTime
        public float elapsedTime { get { return time; } }
        /// <summary>
        /// Has meaning only after StartTimer(float) sets a target; e.g. time 3 with target 12 gives
        /// 0.25.
        /// </summary>
        public float normalizedTime { get { return time / _targetTime; } }

        //Used to set timescale of timer;
        public float scale = 1.0f;

        /// <summary>
        /// Calculates time in hrs based on our global time stamp
        /// </summary>
        public int hours {
            get {
                // Whole hours, e.g. 7384 s gives 2.
                float val = time / 3600.0f;
                return (int)val;

            }
        }
        /// <summary>
        /// Calculates time in minutes based on our global time stamp
        /// </summary>
        public int minutes {
            get {
                // Total minutes, not wrapped at 60: 3725 s gives 62.
                float val = time / 60.0f;
                return (int)val;
            }
        }

        /// <summary>
        /// Calculates time in seconds based on our global time stamp
        /// </summary>
        public int seconds {
            get {
                // Seconds within the minute, e.g. 125.7 s gives 5.
                float val = time % 60.0f;
                return (int)val;
            }
        }

        /// <summary>
        /// Calculates time in miliseconds based on our global time stamp
        /// </summary>
        public int miliseconds {
            get {
                // Hundredths of a second, e.g. 12.347 gives 34.
                float val = time - ((int)time);
                val *= 100.0f;
                return (int)val;
            }
        }

        /// <summary>
        /// Converts entire time stamp to string, we should 
        /// be storing this on a UILabel
        /// </summary>
        public string timeStamp {
            get {
                // Pads minutes and seconds to two digits, e.g. 65.3 s reads "01:05".
                string min = minutes + string.Empty;
                if (minutes < 10)
                    min = "0" + min;
                string sec = seconds + string.Empty;
                if (seconds < 10)
                    sec = "0" + sec;
                return min + ":" + sec;
            }
        }

        /// <summary>
        /// Starts the timer using an incrementing double value. Will
        /// target given value. Use this for complete/fail checks.
        /// </summary>
        /// <param name="targetTime"></param>
        public void StartTimer(float targetTime) {
            // Forces count-up mode. time is not reset here, so call ResetTimer first to count from
            // zero.
            _targetTime = targetTime;
            countDown = false;
            count = true;
        }

        /// <summary>
        /// Starts a timer if it has been pre set as countdown or standard;
        /// </summary>
        public void StartTimer() {
            // Count-down restarts from startTime; count-up resumes from the current time.
            if (countDown) {
                time = startTime;
                count = true;
            } else {
                count = true;
            }
        }

        /// <summary>
        /// Stops this timer;
        /// </summary>
        public void StopTimer() {
            // OnStopped fires only from here, never when the timer runs out on its own.
            count = false;
            if (OnStopped != null) {
                OnStopped(time);
            }
        }

        /// <summary>
        /// Resets this timer to 0;
        /// </summary>
        public void ResetTimer() {
            time = 0.0f;
        }

        void Update() {
            if (!count)
                return;
            if (countDown) {
                time -= TimeController.deltaTime * scale;
                // Reaching zero stops counting without raising OnComplete; time can end slightly
                // below zero.
                if (time <= 0) {
                    count = false;
                }
            } else {
                time += TimeController.deltaTime * scale;
                // OnComplete receives the overshot time, which can pass the target by up to one
                // frame's step.
                if (time >= _targetTime) {
                    count = false;
                    if (OnComplete != null) {
                        OnComplete(time);
                    }
                }
            }
        }
    }
}
