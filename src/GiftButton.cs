/*
 * Shows on a badge how many distinct senders have gift requests, together with a shine effect. It
 * subscribes to FacebookManager events in Awake and unsubscribes in OnDestroy. Each finished read
 * or deletion recounts the request list and schedules another read after a configured delay, so
 * reads repeat.
 */
using System;
using System.Collections.Generic;
using SelneRa.Facebook;
using UnityEngine;

public class GiftButton : MonoBehaviour {
	public UILabel _Count;
	public GameObject _Shine;
	
	void Awake () {
		FacebookManager.Instance.OnReadRequests += OnReadRequests;
		FacebookManager.Instance.OnDeleteFinishedRequest += OnReadRequests;
		FacebookManager.Instance.OnLogin += OnLogin;
	}
	
	void OnEnable () 
	{
		ReadRequests();
		// The badge stays hidden until a read finishes and OnReadRequests recounts.
		_Count.transform.parent.gameObject.SetActive(false);
		_Shine.SetActive(false);
	}

	void OnDestroy()
	{
		FacebookManager.Instance.OnReadRequests -= OnReadRequests;
		FacebookManager.Instance.OnDeleteFinishedRequest -= OnReadRequests;
		FacebookManager.Instance.OnLogin -= OnLogin;
	}

	/// <summary>The requests are read again once the player has signed in.</summary>
	void OnLogin(bool signedIn)
	{
		ReadRequests();
	}

	void OnReadRequests(bool result)
	{
		List<Request> newList = new List<Request>();
		List<Request> acceptedList = new List<Request>();
		// Requests are deduplicated by fromID separately for accepted and new ones, so three
		// requests from one sender, one of them accepted, count as 2.
		foreach(Request sample in FacebookManager.Instance.pRequestList)
		{
			Request friend = null;
			if(sample.isAccepted)
			{
				friend = acceptedList.Find(delegate (Request obj){
					return obj.fromID == sample.fromID;
				});
				if(friend == null)
				{
					acceptedList.Add(sample);
				}
			}
			else
			{
				friend = newList.Find(delegate (Request obj){
					return obj.fromID == sample.fromID;
				});
				if(friend == null)
				{
					newList.Add(sample);
				}
			}
		}
		if(newList.Count > 0 || acceptedList.Count > 0)
		{
			_Count.transform.parent.gameObject.SetActive(true);
			_Count.text = (newList.Count + acceptedList.Count).ToString();
            _Shine.SetActive(true);
        }
		else
		{
			_Count.transform.parent.gameObject.SetActive(false);
			_Shine.SetActive(false);
		}

		// The delay is in seconds, 60 unless the config sets it.
		int GIFT_REFRESH_TIME = SelneRa.GameDataConfig.GetInt("GiftsRefreshTime", 60);
		Invoke("ReadRequests", GIFT_REFRESH_TIME);
	}

	void ReadRequests()
	{
		// When the player is not logged in, no read starts and no new one is scheduled, so
		// refreshing resumes through OnLogin.
		if (FacebookManager.pIsLoggedIn) {
			FacebookManager.Instance.ReadRequest();
		}
	}
}
