/*
 * Provides a set of console commands, registered under "lb", that send leaderboard web-service
 * requests for testing and administration. OnExecute dispatches on args[0], and often on args[1].
 * It turns a short board code into one of the WSLeague board names, parses numbers with int.Parse,
 * and issues one or more WSLeague calls. Results arrive later in the On... callbacks; most act
 * only on a COMPLETE event and echo the response, and some also save it to a text file and count
 * the parsed LBEntry list. Deleting a range of level boards is the one stateful flow:
 * DeleteLevelLB stores the last level in mEnd, and OnLevelLeaderboardDeleted walks the range one
 * request at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using SelneRa;
using SelneRa.Facebook;
using System;

public class LeaderboardConsole : BaseBehaviour, IConsole {

	/// <summary>
	/// Inclusive upper bound of the level-board range being deleted. DeleteLevelLB sets it and each
	/// OnLevelLeaderboardDeleted step reads it, so starting a new delllb range while one is still
	/// running replaces the bound of the running chain.
	/// </summary>
	int mEnd = 0;

	void Start() {
		// The usage strings below assume that args begins with the subcommand after "lb", for
		// example args[0] == "post".
		UiConsole.Register("lb", this);
	}

	public void OnHelp() {
		UiConsole.WriteLine("Most of the commands work only for FB users");
	}

	/// <summary>
	/// args[0], and in most branches args[1] or args[2], are read before any length check, so a
	/// command must carry at least that many words. Unknown subcommands fall through with no
	/// output, and the method returns true in every case.
	/// </summary>
	public bool OnExecute(string[] args, string baseCommand) {

		if(args[0] == "post") {

			if(args[1] == "zone") {

				if(args.Length == 5) {

					// Board code in args[2]: "w" picks weekly, "a" picks all-time, and any other
					// text, "d" included, leaves daily. The same mapping repeats in each post,
					// pstrnd and get branch. The single-word commands further down distinguish
					// only "w" from daily.
					string leaderboardName = WSLeague.pDailyLeaderboard;
					if(args[2] == "w") {

						leaderboardName = WSLeague.pWeeklyLeaderboard;
					} else if(args[2] == "a") {
						leaderboardName = WSLeague.pAllTimeLeaderboard;
					}

					// int.Parse throws FormatException on non-numeric text such as "5k", and
					// nothing here catches it.
					int totalWinnings = int.Parse(args[3]);
					string zone = args[4];
					UiConsole.WriteLine("Posting to global leaderboard, totalWinnings : " + totalWinnings);
					WSLeague.PostToZonedLeaderboard(OnPostToGlobalLeaderboard, leaderboardName, totalWinnings, zone, null);
				} else {
					UiConsole.WriteLine("Error: \nUsage Zone : lb post zone {lbname} {totalwinnings} {zone}");
				}
			}
			else if(args[1] == "glb") {

				if(args.Length == 6) {

					string leaderboardName = WSLeague.pDailyLeaderboard;
					if(args[2] == "w") {
						
						leaderboardName = WSLeague.pWeeklyLeaderboard;
					} else if(args[2] == "a") {
						leaderboardName = WSLeague.pAllTimeLeaderboard;
					}

					int accumulatedScore = int.Parse(args[3]);
					int roundScore = int.Parse(args[4]);
					int goals = int.Parse(args[5]);
					// A global post carries three separate numbers, unlike the zoned post's single
					// winnings value. For example, "lb post glb w 900 120 7" posts 900
					// accumulated, 120 round score and 7 goals to the weekly board.
					WSLeague.PostToGlobalLeaderboardV2(OnPostToGlobalLeaderboard, leaderboardName, accumulatedScore, roundScore, goals);
				} else {
					UiConsole.WriteLine("Error: \nUsage GlobalLeaderboard : lb post glb {lbname} {accumulatedScore} {roundScore} {goals}");
				}
			}
			else {
				UiConsole.WriteLine("Error: \nUsage For Zone : lb post zone {lbname} {totalwinnings} {zone} \n or \n For GlobalLeaderboard : lb post glb {lbname} {accumulatedScore} {roundScore} {goals}");
			}
		} else if(args[0] == "pstrnd") {

			if(args[1] == "zone") {

				if(args.Length == 7) {

					string leaderboardName = WSLeague.pDailyLeaderboard;
					if(args[2] == "w") {

						leaderboardName = WSLeague.pWeeklyLeaderboard;
					} else if(args[2] == "a") {
						leaderboardName = WSLeague.pAllTimeLeaderboard;	
					}

					int startEntries = int.Parse(args[3]);
					int minScore = int.Parse(args[4]);
					int maxScore = int.Parse(args[5]);

					// Each generated entry gets a country drawn from these seven codes. Integer
					// Random.Range excludes its upper bound, so the index runs from 0 to 6.
					string[] arrCountry = { "IN", "US", "AU", "CA", "BR", "JP", "NZ" };

					// RandomNames.txt is read as one comma-separated list and then shuffled, so
					// each run takes a different set of first names. The count must not exceed the
					// number of names, or randomNames[i] goes out of range.
					List<string> randomNames = new List<string>(FileUtilities.ReadFromFile("RandomNames.txt").Split(','));
					Utilities.ShuffleList<string>(randomNames);

					for(int i = 0; i < startEntries; i++) {

						// Integer Random.Range excludes maxScore: with min 100 and max 500, scores
						// run from 100 to 499, and when min equals max the result is min.
						int score = UnityEngine.Random.Range(minScore, maxScore);
						string country = arrCountry[UnityEngine.Random.Range(0, arrCountry.Length)];
						UiConsole.WriteLine("Posting to global leaderboard score : " + score);
						// In the zoned form, the text before ':' in each name entry is used as
						// both display name and user ID, and args[6] is the zone. No completion
						// callback is passed, so these posts report nothing back.
						WSLeague.PostToZonedLeaderboardRandom(null, leaderboardName, score, randomNames[i].Split(':')[0], country, args[6], randomNames[i].Split(':')[0], null);
					}
				} else {
					UiConsole.WriteLine("Error: \nUsage Zone : lb pstrnd zone {lbname} {count} {min} {max} {zone}");
				}
			}
			else if(args[1] == "glb") {

				if(args.Length == 8) {

					string leaderboardName = WSLeague.pDailyLeaderboard;
					if(args[2] == "w") {
						
						leaderboardName = WSLeague.pWeeklyLeaderboard;
					} else if(args[2] == "a") {
						leaderboardName = WSLeague.pAllTimeLeaderboard;	
					}

					int startEntries = int.Parse(args[3]);
					int minScore = int.Parse(args[4]);
					int maxScore = int.Parse(args[5]);
					int roundScore = int.Parse(args[6]);
					int goals = int.Parse(args[7]);
					string[] arrCountry = { "IN", "US", "AU", "CA", "BR", "JP", "NZ" };

					List<string> randomNames = new List<string>(FileUtilities.ReadFromFile("RandomNames.txt").Split(','));
					Utilities.ShuffleList<string>(randomNames);

					for(int i = 0; i < startEntries; i++) {

						int score = UnityEngine.Random.Range(minScore, maxScore);
						string country = arrCountry[UnityEngine.Random.Range(0, arrCountry.Length)];
						UiConsole.WriteLine("Posting to global leaderboard score : " + score);
						// This form splits each entry on a space instead: the first word becomes
						// the name and the second the ID, so every entry must contain a space or
						// index 1 is out of range.
						WSLeague.PostToGlobalLeaderboardRandom(null, leaderboardName, score, roundScore, goals, randomNames[i].Split(' ')[0],country, randomNames[i].Split(' ')[1], null);
					}
				} else {
					UiConsole.WriteLine("Error: \nUsage GlobalLeaderboard : lb pstrnd glb {lbname} {count} {min} {max} {roundScore} {goals}");
				}
			}
			else {
				UiConsole.WriteLine("Error: \nUsage For Zone : lb pstrnd zone {lbname} {count} {min} {max} {zone} \n or \n For GlobalLeaderboard : lb pstrnd glb {lbname} {count} {min} {max} {roundScore} {goals}");
			}
		}
		else if(args[0] == "postfriends") {

			// Friend posts take the board code in args[1] rather than args[2], and they
			// distinguish only "w" from daily, e.g. "lb postfriends w 200 2000".
			if(args.Length == 4) {
				
				string leaderboardName = WSLeague.pDailyLeaderboard;
				if(args[1] == "w") {
					
					leaderboardName = WSLeague.pWeeklyLeaderboard;
				}

				string[] arrCountry = { "IN", "US", "AU", "CA", "BR", "JP", "NZ" };
				int minScore = int.Parse(args[2]);
				int maxScore = int.Parse(args[3]);

				// One random score is posted for each returned friend, using the friend's Facebook
				// name and ID.
				List<string> friendsList = FacebookManager.Instance.GetGameFriendIDs(false);

				for(int i = 0; i < friendsList.Count; i++) {

					int score = UnityEngine.Random.Range(minScore, maxScore);
					// Goals are random from 25 to 99, and the round score is fixed at 250 for
					// every friend entry.
					int goals = UnityEngine.Random.Range(25, 100);
					string country = arrCountry[UnityEngine.Random.Range(0, arrCountry.Length)];
					UiConsole.WriteLine("Posting to global friend leaderboard, score : " + score);
					WSLeague.PostToGlobalLeaderboardRandom(null, leaderboardName, score, 250, goals, FacebookManager.Instance.GetFBNameByID(friendsList[i]), country, friendsList[i], null);
				}

			} else {
				UiConsole.WriteLine("Error: enter min & max score range. \nUsage : lb postfriends w/d 200 2000");
			}
		}
		else if(args[0] == "get") {

			if(args[1] == "zone") {
				string leaderboardName = WSLeague.pDailyLeaderboard;
				if(args[2] == "w") {
					
					leaderboardName = WSLeague.pWeeklyLeaderboard;
				} else if(args[2] == "a") {
					leaderboardName = WSLeague.pAllTimeLeaderboard;	
				}

				UiConsole.WriteLine("getting my rank in global leaderboard");
				// Zone rank lookups accept either one or two extra words. Any other length prints
				// the heading but sends no request.
				if(args.Length == 4) {
					WSLeague.GetZonedLeaderboardRank(OnGetGlobalLeaderboard, leaderboardName, args[3], null);
				} else if(args.Length == 5) {
					WSLeague.GetZonedLeaderboardRank(OnGetGlobalLeaderboard, leaderboardName, args[3], args[4], null);
				}
			}
			else if(args[1] == "glb") {

				string leaderboardName = WSLeague.pDailyLeaderboard;
				if(args[2] == "w") {
					
					leaderboardName = WSLeague.pWeeklyLeaderboard;
				} else if(args[2] == "a") {
					leaderboardName = WSLeague.pAllTimeLeaderboard;	
				}

				UiConsole.WriteLine("getting my rank in global leaderboard");
				// With only the board code given, both optional values are sent as null; otherwise
				// args[3] is passed along.
				if(args.Length == 3) {
					WSLeague.GetGlobalLeaderboardRank(OnGetGlobalLeaderboard, leaderboardName, null, null);
				} else {
					WSLeague.GetGlobalLeaderboardRank(OnGetGlobalLeaderboard, leaderboardName, args[3], null);
				}
			}
		}
		else if(args[0] == "leaders") {

			// The page number is passed on exactly as parsed; only the daily and weekly boards can
			// be chosen here.
			if(args.Length == 3) {
				
				string leaderboardName = WSLeague.pDailyLeaderboard;
				if(args[1] == "w") {
					
					leaderboardName = WSLeague.pWeeklyLeaderboard;
				}

				int page = int.Parse(args[2]);
				UiConsole.WriteLine("getting global leaderboard leaders for page : " + page);
				WSLeague.GetGlobalLeaderboardLeaders(OnGetGlobalLeaderboardLeaders, leaderboardName, page, null);

			} else {
				UiConsole.WriteLine("Error: enter page. \nUsage : lb leaders d/w 1");
			}
		}
		else if(args[0] == "nearby") {

			if(args.Length == 2) {
				
				string leaderboardName = WSLeague.pDailyLeaderboard;
				if(args[1] == "w") {
					
					leaderboardName = WSLeague.pWeeklyLeaderboard;
				}
				
				
				UiConsole.WriteLine("getting nearby players.");
				WSLeague.GetNearbyPlayers(OnGetNearbyPlayers, leaderboardName, null);
				
			} else {
				UiConsole.WriteLine("Error: enter \nUsage : lb nearby d/w");
			}
		} else if(args[0] == "friends") {

			if(args.Length == 2) {
				
				string leaderboardName = WSLeague.pDailyLeaderboard;
				if(args[1] == "w") {
					
					leaderboardName = WSLeague.pWeeklyLeaderboard;
				}
				
				
				UiConsole.WriteLine("getting global leaderboard of friends.");
				WSLeague.GetFriendsGlobalLeaderboard(OnGetFriendsGlobalLeaderboard, leaderboardName, null);
				
			} else {
				UiConsole.WriteLine("Error: enter \nUsage : lb friends d/w");
			}
		} else if(args[0] == "delete" || args[0] == "del") {

			if(args.Length == 2) {
				
				// Here "d" keeps the daily board, in either case, as the usage text shows it.
				string leaderboardName = WSLeague.pDailyLeaderboard;
				if(args[1].ToLower() == "w") {
					leaderboardName = WSLeague.pWeeklyLeaderboard;
				}
				else if(args[1].ToLower() != "d") {
					// Any other value names a level board; for example, "lb del 12" deletes
					// "dv_special_mission_lb_12".
					leaderboardName = "dv_special_mission_lb_" + args[1];
				}
				
				
				UiConsole.WriteLine("Deleting global leaderboard : " + leaderboardName);
				WSLeague.DeleteGlobalLeaderboard(OnDeleteLeaderboard, leaderboardName, null);
				
			} else {
				UiConsole.WriteLine("Error: enter leaderboard name to delete. \nUsage : lb delete D/W");
			}
		}
		else if(args[0] == "delllb") {
			if(args.Length == 3) {
				// The range is inclusive: "lb delllb 3 5" deletes level boards 3, 4 and 5, one
				// after another.
				int start = int.Parse(args[1]);
				int end = int.Parse(args[2]);
				DeleteLevelLB(start, end);
			} else {
				UiConsole.WriteLine("Error: Inavlid args for level leaderboard");
			}
		}
		else if(args[0] == "remove" || args[0] == "rm") {

			if(args.Length == 2) {
				
				string leaderboardName = WSLeague.pDailyLeaderboard;
				if(args[1].ToLower() == "w") {
					
					leaderboardName = WSLeague.pWeeklyLeaderboard;
				}
				
				
				UiConsole.WriteLine("Removing current player from global leaderboard : " + leaderboardName);
				// Removes this device's own UUID, whereas kick and rmzone take the ID from the
				// command.
				WSLeague.RemoveUserFromleaderboard(OnRemoveUserFromleaderboard, leaderboardName, Utilities.GetUUID(), null);

			} else {
				UiConsole.WriteLine("Error: enter leaderboard name from which to remove the player. \nUsage : lb remove D/W");
			}
		} else if(args[0] == "rmzone") {
			if(args.Length == 3) {
				UiConsole.WriteLine("Removing from zoned leaderboard : " + args[1]);
				WSLeague.RemoveUserFromleaderboard(OnRemoveUserFromleaderboard, args[1], args[2], null);
			} else {
				UiConsole.WriteLine("Usage : lb rmzone zoneName uuid");
			}
		} else if(args[0] == "kick") {

			if(args.Length == 3) {
				
				string leaderboardName = WSLeague.pDailyLeaderboard;
				if(args[1].ToLower() == "w") {
					
					leaderboardName = WSLeague.pWeeklyLeaderboard;
				}
				
				
				UiConsole.WriteLine("Removing current player from global leaderboard : " + leaderboardName);
				WSLeague.RemoveUserFromleaderboard(OnRemoveUserFromleaderboard, leaderboardName, args[2], null);
				
			} else {
				UiConsole.WriteLine("Error: enter leaderboard name from which to kick the player. \nUsage : lb kick D/W uuid");
			}
		} else if(args[0] == "ban") {

			if(args.Length == 3) {
				
				string leaderboardName = WSLeague.pDailyLeaderboard;
				if(args[1].ToLower() == "w") {
					
					leaderboardName = WSLeague.pWeeklyLeaderboard;	
				}
				
				
				UiConsole.WriteLine("Adding " + args[2] + " to blackList of " + leaderboardName);
				WSLeague.AddToBlackList(OnAddedToBlacklist, leaderboardName, args[2], null);
				
			} else {
				UiConsole.WriteLine("Error: enter leaderboard name & uuid. \nUsage : lb ban D/W uuid");
			}
		} else if(args[0] == "unban") {

			if(args.Length == 3) {
				
				string leaderboardName = WSLeague.pDailyLeaderboard;
				if(args[1].ToLower() == "w") {
					
					leaderboardName = WSLeague.pWeeklyLeaderboard;
				}
				
				
				UiConsole.WriteLine("Removing " + args[2] + " from blackList of " + leaderboardName);
				WSLeague.RemoveFromBlackList(OnRemovedFromBlacklist, leaderboardName, args[2], null);
				
			} else {
				UiConsole.WriteLine("Error: enter leaderboard name & uuid. \nUsage : lb unban D/W uuid");
			}
		} else if(args[0] == "lw" || args[0] == "lastweek") {

			if(args.Length == 2) {
				
				string leaderboardName = WSLeague.pDailyLeaderboard;
				if(args[1].ToLower() == "w") {
					
					leaderboardName = WSLeague.pWeeklyLeaderboard;
				}
				
				
				UiConsole.WriteLine("Removing current player from global leaderboard : " + leaderboardName);
				WSLeague.GetLastWeekWinners(OnGetLastWeekWinners, leaderboardName, Utilities.GetUUID());
				
			} else {
				UiConsole.WriteLine("Error: enter leaderboard name from which to get last week winners. \nUsage : lb lw D/W");
			}
		} else if(args[0] == "rstzonelb") {
			// Takes no arguments and ignores any that are given; unlike the other requests here,
			// its callback also reports ERROR.
			WSLeague.ResetZonedLB(OnZoneLbReset);
		}


		return true;
	}
	/// <summary>
	/// Starts the chain with the first level board and passes start as the user data, which the
	/// callback reads back as the current level. The first delete is sent even when start exceeds
	/// end.
	/// </summary>
	private void DeleteLevelLB(int start, int end) {
		mEnd = end;
		string leaderboardName = "dv_special_mission_lb_" + start;
		Debug.Log("Deleting level leaderboard : " + leaderboardName);
		WSLeague.DeleteGlobalLeaderboard(OnLevelLeaderboardDeleted, leaderboardName, start);
	}

	/// <summary>
	/// Each completed delete sends the next one, so boards are removed strictly in order with at
	/// most one request in flight. A non-COMPLETE event ends the chain without a message, leaving
	/// the remaining levels in place.
	/// </summary>
	void OnLevelLeaderboardDeleted(WebServiceEvent inEvent, string inData, object inUserData) {
		if(inEvent == WebServiceEvent.COMPLETE) {

			Debug.Log("OnLevelLeaderboardDeleted result : " + inData);
			UiConsole.WriteLine("OnDeleteLeaderboard result : " + inData);

			// The user data is always the boxed int level passed by DeleteLevelLB or by the
			// previous step. For example, with end 5 and user data 4, id becomes 5 and level 5 is
			// deleted; on the next call id is 6, which exceeds 5, so the chain stops.
			int id = (int)inUserData;
			id++;

			if(id <= mEnd) {
				string leaderboardName = "dv_special_mission_lb_" + id;
				Debug.Log("Deleting level leaderboard : " + leaderboardName);
				WSLeague.DeleteGlobalLeaderboard(OnLevelLeaderboardDeleted, leaderboardName, id);
			} else {
				Debug.Log("Deleted all specified level leaderborads");
			}
			
			
		}
	}

	/// <summary>
	/// Like most callbacks here, it reacts only to COMPLETE; other events produce no output.
	/// </summary>
	void OnRemovedFromBlacklist(WebServiceEvent inEvent, string inData, object inUserData) {
		if(inEvent == WebServiceEvent.COMPLETE) {
			Debug.LogError("OnRemovedFromBlacklist result : " + inData);
			UiConsole.WriteLine("OnRemovedFromBlacklist result : " + inData);
		}
	}

	void OnAddedToBlacklist(WebServiceEvent inEvent, string inData, object inUserData) {
		if(inEvent == WebServiceEvent.COMPLETE) {
			Debug.LogError("OnAddedToBlacklist result : " + inData);
			UiConsole.WriteLine("OnAddedToBlacklist result : " + inData);
		}
	}

	void OnPostToGlobalLeaderboard(WebServiceEvent inEvent, string inData, object inUserData) {
		if(inEvent == WebServiceEvent.COMPLETE) {
			Debug.LogError("Post to global leaderbord result : " + inData);
			UiConsole.WriteLine("Post to global leaderbord result : " + inData);
		}
	}

	void OnGetGlobalLeaderboard(WebServiceEvent inEvent, string inData, object inUserData) {
		if(inEvent == WebServiceEvent.COMPLETE) {
			// Both zoned and global rank lookups share this callback and write to the same
			// MyRank.txt.
			FileUtilities.WriteToFile("MyRank.txt", inData, false);
			Debug.LogError("Get Leaderboard result : " + inData);
			UiConsole.WriteLine("Get Leaderboard result : " + inData);
		}
	}

	void OnGetGlobalLeaderboardLeaders(WebServiceEvent inEvent, string inData, object inUserData) {
		if(inEvent == WebServiceEvent.COMPLETE) {
			FileUtilities.WriteToFile("Leaders.txt", inData, false);
			Debug.LogError("Get Leaderboard leaders result : " + inData);
			// The response is parsed as a list of LBEntry only to log its count. The file is
			// written first, so the raw data is saved even when parsing throws.
			var leaders = Pathfinding.Serialization.JsonFx.JsonReader.Deserialize<List<LBEntry> >(inData);
			Debug.LogError("Total leaderboard entries : " + leaders.Count);
		}
	}
	
	void OnGetNearbyPlayers(WebServiceEvent inEvent, string inData, object inUserData) {
		if(inEvent == WebServiceEvent.COMPLETE) {
			FileUtilities.WriteToFile("NearByPlayers.txt", inData, false);
			Debug.LogError("OnGetNearbyPlayers result : " + inData);
			UiConsole.WriteLine("OnGetNearbyPlayers result : " + inData);
			// Parsed only for the count; the raw response has already been written and printed in
			// full.
			var nearbyPlayers = Pathfinding.Serialization.JsonFx.JsonReader.Deserialize<List<LBEntry> >(inData);
			Debug.LogError("Total nearby players : " + nearbyPlayers.Count);
		}
	}

	void OnGetFriendsGlobalLeaderboard(WebServiceEvent inEvent, string inData, object inUserData) {
		if(inEvent == WebServiceEvent.COMPLETE) {
			FileUtilities.WriteToFile("Friends.txt", inData, false);
			Debug.LogError("GetFriendsGlobalLeaderboard result : " + inData);
			UiConsole.WriteLine("GetFriendsGlobalLeaderboard result : " + inData);
			// Same save-then-count pattern as the other lookup callbacks, writing to Friends.txt.
			var friends = Pathfinding.Serialization.JsonFx.JsonReader.Deserialize<List<LBEntry> >(inData);
			Debug.LogError("Total friends in global LB : " + friends.Count);
		}
	}

	void OnDeleteLeaderboard(WebServiceEvent inEvent, string inData, object inUserData) {
		if(inEvent == WebServiceEvent.COMPLETE) {
			Debug.LogError("OnDeleteLeaderboard result : " + inData);
			UiConsole.WriteLine("OnDeleteLeaderboard result : " + inData);
		}
	}

	void OnRemoveUserFromleaderboard(WebServiceEvent inEvent, string inData, object inUserData) {
		if(inEvent == WebServiceEvent.COMPLETE) {
			Debug.LogError("OnRemoveUserFromleaderboard result : " + inData);
			UiConsole.WriteLine("OnRemoveUserFromleaderboard result : " + inData);
		}
	}

	void OnGetLastWeekWinners(WebServiceEvent inEvent, string inData, object inUserData) {
		if(inEvent == WebServiceEvent.COMPLETE) {
			FileUtilities.WriteToFile("LastWeek.txt", inData, false);
			Debug.LogError("OnGetLastWeekWinners result : " + inData);
			UiConsole.WriteLine("OnGetLastWeekWinners result : " + inData);
			// The response is saved and printed unmodified first. Then each "\"{" and "}\"" is
			// reduced to a bare brace, so entries sent as quoted object text are read as objects
			// when deserialized into LBEntry.
			inData = inData.Replace("\"{", "{");
			inData = inData.Replace("}\"", "}");
			var lastWeekWinners = Pathfinding.Serialization.JsonFx.JsonReader.Deserialize<List<LBEntry> >(inData);
			Debug.LogError("Total winners last week : " + lastWeekWinners.Count);
		}
	}

	/// <summary>
	/// This is the only callback that reports ERROR; any other non-COMPLETE event is ignored.
	/// </summary>
	void OnZoneLbReset(WebServiceEvent inEvent, string inData, object inUserData) {
		if (inEvent == WebServiceEvent.COMPLETE) {
			Debug.Log ("Zone LB Reset is completed");
		} else if (inEvent == WebServiceEvent.ERROR) {
			Debug.Log (" Zone LB Reset failed");
		}
	}
}
