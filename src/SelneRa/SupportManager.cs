/*
 * Support requests go through one shared subclass instance. Init<T> creates it and ShowHelp uses
 * it, so Init must run first; otherwise GetInstance logs an error and returns null. ShowHelp
 * starts a coroutine that shows a loading cursor and waits up to 30 seconds for IsReady. On
 * timeout it shows an error popup; otherwise it calls the instance's OnShowHelp, whose base
 * version sends a support email. Subclasses override OnShowHelp and can use mGetTags to put a
 * spend-tier tag first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using ZalretecHelpers;
using SelneRa;

namespace SelneRa
{
    public class SupportManager
    {
        	
		private static bool mTryingToShowHelp = false;

		#region TAGS and METADATA
		public const string tag_spender_free = "free user";
		public const string tag_spender_low = "low spender";
		public const string tag_spender_medium = "medium spender";
		public const string tag_spender_high = "high spender";

		/// <summary>
		/// Tiers by total spent: 0 gives free, 15 or exactly 20 gives low, 35 or exactly 50 gives
		/// medium, and 50.01 gives high.
		/// </summary>
		private string mSpenderTagType
		{
			get
			{
				string result = tag_spender_free;
				float total = UserData.TotalDollarsSpent();
				if (total > 0)
				{
					if (total <= 20)
					{
						result = tag_spender_low;
					}
					else if (total <= 50)
					{
						result = tag_spender_medium;
					}
					else
					{
						result = tag_spender_high;
					}
				}

				return result;
			}
		}
		#endregion


		private static SupportManager mInstance;
		public SupportManager()
		{ }




		private static SupportManager GetInstance()
		{
			if (mInstance == null)
				CGDebug.LogError("Support Manager not initialised, please initialise it first");

			return mInstance;
		}

		public static bool IsReady
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The new() constraint is not used for construction; Activator creates the T instance, and
		/// any exception is only logged.
		/// </summary>
		public static void Init<T>() where T : SupportManager, new()
		{
			try
			{
				mInstance = System.Activator.CreateInstance<T>();
			}
			catch (Exception e)
			{
				Debug.Log("Support Manager Initialisation failed, \n" +
					"\t\t" + e);
			}
			finally 
			{
				Debug.Log("Support Manager Initialised SuccessFully");
			}
		}

		public static void ShowHelp()
		{
			// The static flag stops a second click from starting another waiting coroutine while
			// one is pending.
			if (mTryingToShowHelp)
				return;

			UtBehaviour.RunCoroutine(GetInstance().TryToShowHelp());
		}

		protected virtual void OnShowHelp()
		{
			OnShowHelp(null);
		}
		protected virtual void OnShowHelp(Dictionary<string, string> metadata, string[] additionaltags = null)
		{
			Debug.Log("Calling Fallback, Email Support");
			Utilities.SendEmail();
		}

		//Merge TAGS arrays
		protected string[] mGetTags(string[] additionaltags = null)
		{
			string[] tags = new string[] { mSpenderTagType };
			if (additionaltags == null)
			{
				return tags;
			}

			// The spender tag always comes first, so {"vip"} with $15 spent becomes {"low
			// spender", "vip"}.
			string [] result = new string[tags.Length + additionaltags.Length];
			System.Array.Copy(tags, result, tags.Length);
			System.Array.Copy(additionaltags, 0, result, tags.Length, additionaltags.Length);

			return result;
		 }

		/// <summary>
		/// Writes each metadata pair on its own indented line in one log message.
		/// </summary>
		protected void DebugMetaData(Dictionary<string, object> customMetadata)
		{
			string txt = "SupportManager: Sending Meta Data *";
			foreach (var item in customMetadata)
			{
				txt += "\n" + "\t\t" + item.Key + ",\t" + item.Value;
			}
			Debug.Log(txt);
		}

		private IEnumerator TryToShowHelp()
		{
			mTryingToShowHelp = true;
			UiLoadingCursor.Show(true);
			DateTime StartTime = DateTime.UtcNow;
			float timeout = 30; // seconds

			while (!IsReady && !HasTimedOut(StartTime, timeout))
			{
				yield return null;
			}
			UiLoadingCursor.Show(false);
			// The flag is cleared before the outcome is known, so a new request can start while
			// the timeout popup is open.
			mTryingToShowHelp = false;
			
			// Checks the timeout again after the loop to tell a timeout apart from readiness.
			if (HasTimedOut(StartTime, timeout))
			{
				if (GuiManager.Instance!= null)
				{
					PopupData data = new PopupData { title = "hs_error_title", message = "hs_support_timeout" };
					GuiManager.Instance.popupPanel.ShowPanel(data, true);
				}

				CGDebug.LogError("Support Manager Timed Out");
				yield break;
			}
			
			GetInstance().OnShowHelp();
		}

		private bool HasTimedOut(DateTime starttime, float lifeInSec)
		{
			TimeSpan timespan = DateTime.UtcNow.Subtract(starttime);
			// The comparison is strictly greater, so exactly 30.0 elapsed seconds does not count
			// as timed out.
			return timespan.TotalSeconds > lifeInSec;
		}

    }
}
