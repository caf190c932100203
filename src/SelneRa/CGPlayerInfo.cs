/*
 * Player record whose JSON-persisted profile fields sit beside runtime-only status flags, with a
 * computed weight that orders players through CompareTo.
 */
using UnityEngine;
using JsonFx.Json;


namespace SelneRa
{
	[System.Serializable]
	public class CGPlayerInfo: System.IComparable
	{
		public string _Name;
	
		/// <summary>
		/// These three flags are JsonIgnore, so they exist only at runtime and never round-trip
		/// through JSON.
		/// </summary>
		[JsonIgnore] public bool _IsOnline;
		[JsonIgnore] public bool _IsBusy;
		[JsonIgnore] public bool _IsChecked;

		public bool _UseAvatarPic;
		public bool _IsGuest = true;
		public string _UUID;
		public string _BuddyCode;
		public string _OneSignalID;
		public string _Country="NoCountry";
		public int _TotalTournamentsWon;
		public int _TotalTournamentsPlayed;
		public int _CurrentMedals;
		public System.DateTime _LastCheckinTime;
		
		public CGPlayerInfo()
		{

		}
		
		/// <summary>
		/// Sort key: online sets 10000, plus one for non-guests, and unblocked players add wins,
		/// losses and draws; an online non-guest with 3, 2 and 1 scores 10007.
		/// </summary>
		private int pWeight
		{
			get
			{
				int	weight = 0;
				if (pIsBlocked)
				{
					weight = -1;
				}
				if (_IsOnline)
				{
					weight = 10000;
					if (!_IsGuest)
					{
						weight++;
					}
				}
			
				if(!pIsBlocked)
				{
					PWFStats wfStats = PWFStats.Load(_UUID);
					if (wfStats != null)
					{
						weight += (wfStats.Wins + wfStats.Losses + wfStats.Draws);
					}
				}
				return weight;
			}
		}
    
		[JsonIgnore] public string Name
		{
			get
			{
				if (_IsGuest)
				{
					return "Guest-" + _BuddyCode;
				}
				return _Name;	
			}
			
		}
		[JsonIgnore] 
		public bool pIsBlocked
		{
			get
			{
				return UserData.IsBlocked(_UUID);		
			}
		}

		public override string ToString()
		{
			return string.Format("{0}\t {1} \t {2}\t {3} \t {4}", Name, _IsOnline?"Online":"offline",  _IsBusy? "Busy": "Available", _IsGuest? "Guest":"FB", pIsBlocked? "Blocked":"Active");
		}

		//ICompare to to sort the player at once 
		
		public int CompareTo(object other) 
		{
			CGPlayerInfo otherPlayer = (CGPlayerInfo) other;
			// Comparing other against this reverses the order, so sorting puts the highest weight
			// first.
			return otherPlayer.pWeight.CompareTo(pWeight);
		}
	}
}
