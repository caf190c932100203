/*
 * Sends requests to the game's web service and hands each answer to the caller's handler.
 * WebService.Post builds a WebRequest, adds the player UUID and a JSON body, and starts it.
 * Execute runs Run as a coroutine on the single WebRequestProcessor object, so Init must have been
 * called first. Run stamps and signs the request, then waits for the reply. OnRequestComplete
 * parses the reply, retries failed transfers up to a limit and finally clears the request through
 * Dispose.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using System.Security.Cryptography;
using System.Text;

namespace SelneRa
{
    public class WebRequestProcessor : MonoBehaviour
    {
        /// <summary>
        /// Hosts every request coroutine; it stays null until Init runs, and Execute needs it set.
        /// </summary>
        internal static WebRequestProcessor mInstance = null;
        public static Action<string> OnGroupKilled;

        public static void Init()
        {
            // Repeated Init calls reuse the one existing object instead of making another.
            if (mInstance == null)
            {
                mInstance = new GameObject("WebRequestProcessor").AddComponent<WebRequestProcessor>();
                mInstance.gameObject.isStatic = true;
                // Keeps the host alive across scene loads; coroutines stop when their
                // MonoBehaviour is destroyed, so in-flight requests would otherwise be dropped.
                DontDestroyOnLoad(mInstance.gameObject);
            } 
        }
    }

    public class WebRequest: IDisposable
    {
        WSConfig mConfig;

        string mURL;
        /// <summary>
        /// Sent as the data field whenever AddData is never called or is given null or empty text.
        /// </summary>
        string mData = "{}";
        WebRequestType mRequestType = WebRequestType.GET;

        WebServiceEventHandler mEvent;
        object mUserData;

        Dictionary<string, string> mHeaders;

        /// <summary>
        /// Retries already made. It is compared with pMaxRetries to decide between retrying and
        /// reporting an error.
        /// </summary>
        int mRetryCount;
        bool mCanBeKilled = true;

        /// <summary>
        /// Worked out once by the static constructor and shared by every request.
        /// </summary>
        static string mCurrentPlatform;

        public const string mUUIDKey = "Telnora-UUID";

        public const string mContentTypeKey = "Content-Type";
        public const string mDataKey = "data";

        public const string mTimerKey = "Telnora-Timer";
        public const string mGameIDKey = "Telnora-GameID";
        public const string mPlatformKey = "Telnora-Platform";
        public const string mSecureKey = "Telnora-Secure";
        public const string mTokenKey = "Telnora-Token";
        public const string mAppVersionKey = "Telnora-AppVer";
        public const string mBuddyCodeKey = "Telnora-BuddyCode";

        

        private int pMaxRetries
        {
            // With no config for the URL, two retries are allowed, so three attempts in all.
            get { return mConfig == null ? 2 : mConfig.RetryCount; }
        }

        public WSConfig pConfig
        {
            get { return mConfig; }
        }

        public Dictionary<string, string> pHeaders
        {
            get
            {
                if (mHeaders == null) mHeaders = new Dictionary<string, string>();
                return mHeaders;
            }
        }

        public bool pCanBeKilled
        {
            set { mCanBeKilled = value; }
            get { return mCanBeKilled; }
        }
        static WebRequest()
        {
            if (string.IsNullOrEmpty(mCurrentPlatform))
            {
                mCurrentPlatform = PlatformUtilities.GetCurrentPlatform().ToString();
            }
        }
        public WebRequest(string url, WebServiceEventHandler inEvent, object inUserData)
        {
            mURL = url;
            if (inEvent != null) mEvent += inEvent;
            mUserData = inUserData;

            // May be null for an unknown URL; pMaxRetries and the timeout in Run then use fixed
            // defaults.
            mConfig = WebServiceConfig.GetConfig(mURL);
        }

        public void AddParam(string key, string value)
        {
            // Dictionary.Add throws on a duplicate key, so adding the same header name twice, or
            // calling AddUUID twice, raises an exception.
            pHeaders.Add(key, value);
        }

        public void AddUUID(string uuid)
        {
            pHeaders.Add(mUUIDKey, uuid);
        }

        public void AddData(string data)
        {
            if (!string.IsNullOrEmpty(data))
            {
                // Empty input leaves the previous body, which is "{}" by default.
                mData = data;
            }
            else
            {
                CGDebug.LogWarning("Trying to post null/empty data.", CGDebug.Mask.WebService, CGDebug.Priority.Mid);
            }
        }

        /// <summary>
        /// Returns whether the request was cleared; false means it was marked as unkillable and
        /// keeps going.
        /// </summary>
        public bool Kill()
        {
            if (mCanBeKilled)
            {
                Dispose();
            }
            return mCanBeKilled;
        }

        /// <summary>
        /// Only drops references. It does not stop a coroutine that has already started.
        /// </summary>
        public void Dispose()
        {
            mURL = null;
            mEvent = null;
            mUserData = null;
            mHeaders = null;
            mData = null;
            mConfig = null;
        }

        public void Execute(WebRequestType requestType)
        {
            WebRequestProcessor.mInstance.StartCoroutine(Run(requestType));
        }

        public IEnumerator Run(WebRequestType requestType)
        {
            CGDebug.Log("WebService calling : " + mURL, CGDebug.Mask.WebService, CGDebug.Priority.Low);
            mRequestType = requestType;

            // The ticks are read once so that the Timer header and the signature hash use the same
            // value.
            string ticks = WebService.pTicks.ToString();

            WWWForm form = new WWWForm();
            
            form.AddField(mContentTypeKey, "application/x-www-form-urlencoded");
            
            form.AddField(mDataKey, mData);


            // The form, and with it mData, is sent only for POST; GET ignores it.
            using (UnityWebRequest request = (mRequestType == WebRequestType.POST ? UnityWebRequest.Post(mURL, form) : UnityWebRequest.Get(mURL)))
            {
                if (mConfig == null)
                {
                    // UnityWebRequest.timeout is in seconds. Without a per-URL config it is 60
                    // once WebServiceConfig reports ready, and 15 before that.
                    request.timeout = WebServiceConfig.pIsReady ? 60 : 15;
                }
                else
                {
                    request.timeout = (int)mConfig.TimeOut;
                }
                request.SetRequestHeader(mTimerKey, ticks);
                if (pHeaders.ContainsKey(mUUIDKey))
                {
                    // The signature is the lowercase hex MD5 of UUID + secret + ticks. It is added
                    // only when the UUID was supplied through AddUUID.
                    request.SetRequestHeader(mSecureKey, GetMd5Hash(pHeaders[mUUIDKey] + WebService.pSecret + ticks));
                }
                request.SetRequestHeader(mGameIDKey, ProductSettings.pInstance._AppName);
                request.SetRequestHeader(mPlatformKey, mCurrentPlatform);
                request.SetRequestHeader(mAppVersionKey, ProductSettings.GetProductVersion());
                request.SetRequestHeader(mBuddyCodeKey, UserData.pBudyCode);
                // Every entry in pHeaders is also sent as a header, including the UUID, after the
                // fixed headers.
                foreach (string key in pHeaders.Keys)
                {
                    request.SetRequestHeader(key, pHeaders[key]);
                }

                yield return request.SendWebRequest();
                // The reply is handled inside the using block, before the request is disposed,
                // because OnRequestComplete reads downloadHandler.
                OnRequestComplete(request);
            }
        }

        public void OnRequestComplete(UnityWebRequest request)
        {
            bool dispose = false;
            // Transport success is not enough on its own; the body's own code field decides
            // between COMPLETE and ERROR.
            if (!request.isHttpError && !request.isNetworkError)
            {
                if (CGDebug.CanLog(CGDebug.Mask.WebService))
                {
                    CGDebug.Log("WebService Complete : " + mURL + " Data : " + request.downloadHandler.text, CGDebug.Mask.WebService, CGDebug.Priority.Low);
                }
                JSONObject jsonData = new JSONObject(request.downloadHandler.text);
                CGWebResponse response = null;
                // A body that fails to parse is ignored here, leaving response null, so it is
                // reported as "Empty response".
                try
                {
                    response = request.downloadHandler.text.FromJson<CGWebResponse>();
                }
                catch(Exception)
                {
                    
                }
                
                if (response == null || response.code != 200)
                {
                    // Code 508 still sends ERROR to the handler but skips the error log.
                    if (response == null || response.code != 508)
                        CGDebug.LogError("WebService Error!! " + mURL + " :->" + ((response == null) ? String.Empty : response.ToString()), CGDebug.Mask.None, CGDebug.Priority.High);
                    SendEvent(WebServiceEvent.ERROR, response == null ? "Empty response" : response.message);
                }
                else
                {

                    
                    // Handlers get only the body's data field as JSON text, not the whole reply.
                    string data = jsonData[mDataKey].ToString();
                    // Decryption applies only to the global leaderboard URL, and only when data is
                    // not the literal false.
                    if (mURL == ProductConfig.pInstance.GlobalLeaderboard && data != "false")
                        data = Utilities.DecryptAndDecode(data);
                    

                    SendEvent(WebServiceEvent.COMPLETE, data);

                }
                dispose = true;
            }
            else if (mRetryCount == pMaxRetries)
            {
                // With the default limit of 2, mRetryCount goes 0→1→2 on the first two failures,
                // so the third failure lands here.
                CGDebug.LogError("Error! WebService Failed : " + mURL + " Error : " + request.error, CGDebug.Mask.WebService, CGDebug.Priority.High);
                SendEvent(WebServiceEvent.ERROR, request.error);
                dispose = true;
            }
            else
            {
                // Dispose is not called on this path, so the URL, body, headers and handler carry
                // over into the fresh request that Execute builds.
                mRetryCount++;
                if (CGDebug.CanLog(CGDebug.Mask.WebService)) { Debug.LogWarningFormat("Warning! WebService Failed URL {0}, Error {1}, Retry Count {2}", mURL, request.error, mRetryCount); }
                Execute(mRequestType);
            }

            if (dispose)
            {
                // This runs after SendEvent, so handlers still receive mUserData before it is
                // cleared.
                Dispose();
            }
        }

        private void SendEvent(WebServiceEvent inEvent, string data)
        {
            if (mEvent == null) return;
            // Each listener is checked on its own, so one dead target does not block the others.
            Delegate[] listeners = mEvent.GetInvocationList();
            for (int ii = 0; ii < listeners.Length; ii++)
            {
                bool callable = true;
                // A target whose ToString returns "null", as a destroyed Unity object does, is
                // skipped with a warning. Static listeners have no target and are always called.
                if (listeners[ii].Target != null && listeners[ii].Target.ToString() == "null")
                {
                    CGDebug.LogWarning("Target object is null for : " + listeners[ii].Method.ToString(), CGDebug.Mask.WebService, CGDebug.Priority.Mid);
                    callable = false;
                }
                if (callable || listeners[ii].Target == null)
                {
                    WebServiceEventHandler sendTo = listeners[ii] as WebServiceEventHandler;
                    // Every delegate in mEvent was added as a WebServiceEventHandler, so the cast
                    // holds.
                    sendTo(inEvent, data, mUserData);
                }
            }
        }

        /// <summary>
        /// Turns the UTF-8 bytes of input into 32 lowercase hex characters, two for each byte of
        /// the 16-byte MD5 digest.
        /// </summary>
        static string GetMd5Hash(string input)
        {
            // Create a new instance of the MD5 object.
            MD5 md5Hasher = MD5.Create();
            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hasher.ComputeHash(Encoding.UTF8.GetBytes(input));
            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }
    }

    /// <summary>
    /// What every web request is signed with: the time it is sent (ticks of the server clock) and the game's key from
    /// its settings (ProductConfig.xml).
    /// </summary>
    public static class WebService
    {
        public static long pTicks
        {
            // The value is in DateTime ticks, which are 100-nanosecond units. It is sent as a
            // header and mixed into the signature.
            get { return ServerTime.pCurrentTime.Ticks; }
        }

        public static string pSecret
        {
            get { return ProductConfig.pInstance.WebServiceSecret; }
        }

        /// <summary>Posts the data (as JSON) to the service, signed for the player; inHandler hears the answer.</summary>
        public static void Post(string inURL, object inData, WebServiceEventHandler inHandler, object inUserData)
        {
            // A null handler is allowed; the constructor simply adds no listener.
            WebRequest request = new WebRequest(inURL, inHandler, inUserData);
            request.AddUUID(Utilities.GetUUID());
            request.AddData(JsonFx.Json.JsonWriter.Serialize(inData));
            request.Execute(WebRequestType.POST);
        }
    }
}
