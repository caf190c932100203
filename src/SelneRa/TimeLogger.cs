/*
 * Writes tagged timings to TimeLogger.txt in the persistent data folder and to the Unity console.
 * Init must run first: it enables logging, recreates the file, and closes the writer on app quit.
 * Until then, Log returns at once.
 */
using System;
using System.IO;
using UnityEngine;
using ZalretecHelpers;

namespace SelneRa
{
	public static class TimeLogger
	{
		static DateTime mLastAccessTime = DateTime.Now;
		static StreamWriter mWriter = null;

		public static bool _LoggingEnabled = false;


		public static void Log(string inTag, bool fromStart)
		{
			if (_LoggingEnabled == false)
				return;

			if (fromStart == true)
			{
				// Seconds since startup; this branch leaves the relative timer untouched.
				float accessTime = Time.realtimeSinceStartup;

				mWriter.WriteLine(inTag + " : " + accessTime);
				Debug.Log(inTag + " : " + accessTime);
			}
			else
			{
				// Seconds since the last relative log or Init; calls at 2.0 s and 2.5 s log 0.5.
				double accessTime = (DateTime.Now - mLastAccessTime).TotalSeconds;

				mWriter.WriteLine(inTag + " : " + accessTime);
				Debug.Log(inTag + " : " + accessTime);

				mLastAccessTime = System.DateTime.Now;
			}
		}

		#region [Init]

		static UtBehaviour.OnAppQuitDelegate onApplicationQuit;

		internal static void Init()
		{
			_LoggingEnabled = true;
			mLastAccessTime = System.DateTime.Now;

			if (!Directory.Exists(PlatformUtilities.GetPersistentDataPath()))
			{
				Directory.CreateDirectory(PlatformUtilities.GetPersistentDataPath());
			}

			FileStream fs = File.Create(PlatformUtilities.GetPersistentDataPath() + "/TimeLogger.txt");

			mWriter = new StreamWriter(fs);
			mWriter.AutoFlush = true;

			UtBehaviour.OnAppQuit += OnApplicationQuit;
		}

		static void OnApplicationQuit()
		{
			if (mWriter != null)
			{
				mWriter.Flush();
				mWriter.Close();
			}
		}

		#endregion

	}
}
