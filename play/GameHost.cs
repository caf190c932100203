// The start's loop: reads host lines (click, swipe, key, wait, gui, screen, quit) and runs one frame after each line;
// any other line is typed into the game's debug console.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Host;

namespace Play
{
    public class GameHost
    {
        public const float FrameRate = 30f;

        private readonly TextWriter mOutput;

        public GameHost(TextWriter output)
        {
            mOutput = output;
        }

        /// <summary>Runs one line; returns false when the line ends the program.</summary>
        public bool Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                Engine.Frame(1f / FrameRate);
                return true;
            }
            switch (words[0])
            {
                case "quit":
                    Engine.Quit();
                    return false;
                case "wait":
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture), FrameRate);
                    break;
                case "key":
                    Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    return true;
                case "click":
                    Click(line.Trim().Substring(words[0].Length).Trim());
                    break;
                case "swipe":
                    float[] v = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                    Swipe(new Vector2(v[0], v[1]), new Vector2(v[2], v[3]), v[4]);
                    break;
                case "gui":
                    Gui.Press(line.Trim().Substring(words[0].Length).Trim());
                    Engine.Frame(1f / FrameRate);
                    if (Gui.Missed != null)
                    {
                        mOutput.WriteLine("no gui control: " + Gui.Missed);
                    }
                    return true;
                case "screen":
                    mOutput.Write(Describe());
                    break;
                case "remote":
                    Remote(words);
                    break;
                default:
                    SelneRa.UiConsole.Execute(line);
                    break;
            }
            Engine.Frame(1f / FrameRate);
            return true;
        }

        /// <summary>Presses and releases the object at the given path (root name, then children, as in
        /// UIRoot/EulaPanel/agreeButton) as a touch on it does: OnPress(true), OnPress(false), OnClick, through the UI
        /// camera's dispatch.</summary>
        private void Click(string path)
        {
            int slash = path.IndexOf('/');
            GameObject root = Engine.Roots().FirstOrDefault(r => r.name == (slash < 0 ? path : path.Substring(0, slash)));
            Transform target = root == null ? null : slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
            if (target == null || !target.gameObject.activeInHierarchy)
            {
                mOutput.WriteLine((target == null ? "no object: " : "not shown: ") + path);
                return;
            }
            UICamera.Notify(target.gameObject, "OnPress", true);
            UICamera.Notify(target.gameObject, "OnPress", false);
            UICamera.Notify(target.gameObject, "OnClick", null);
        }

        /// <summary>A simulated other client: `remote join <name>` joins this client's room (and brings in its player's
        /// networked objects, as its game would), `remote move <value>` sends its move for the turn in play (finished),
        /// `remote score <score> [goals] [shots]` sends its score card in a 1v1 match, `remote leave` leaves the room;
        /// `remote connect <user id>` / `remote disconnect <user id>` bring a user's client online (connected, in no
        /// room) and off; `remote challenge <user id> [arena id]`: that user's client opens a challenge room for this
        /// player, as its game's private room (named "user id;this player's user id;Photon time").</summary>
        private void Remote(string[] words)
        {
            SelneRa.Gameplay.TurnBased.CGPhotonTurnManager turns = UnityEngine.Object.FindObjectOfType<SelneRa.Gameplay.TurnBased.CGPhotonTurnManager>();
            PhotonPlayer remote = Photon.Host.PhotonServer.Remotes.LastOrDefault(p => !p.IsInactive);
            switch (words.Length > 1 ? words[1] : string.Empty)
            {
                case "join":
                    remote = Photon.Host.PhotonServer.Join(words.Length > 2 ? words[2] : "Remote");
                    foreach (string prefab in remote != null && turns != null ? turns._PlayerObjects : new string[0])
                    {
                        Photon.Host.PhotonServer.Instantiate(remote, prefab);
                    }
                    mOutput.WriteLine(remote == null ? "remote: no room to join" : "remote: " + remote + " joins " + PhotonNetwork.room.Name);
                    break;
                case "move" when remote != null && turns != null:
                    object move = int.TryParse(words.Length > 2 ? words[2] : null, out int number) ? number : (object)(words.Length > 2 ? words[2] : null);
                    Photon.Host.PhotonServer.Rpc(remote, turns.photonView, "RPCPlayerMove", turns.Turn, move, true);
                    mOutput.WriteLine("remote: " + remote + " moves " + move + " in turn " + turns.Turn);
                    break;
                case "score" when remote != null && UnityEngine.Object.FindObjectOfType<OneVsOneMatchManager>() != null:
                    int[] n = words.Skip(2).Select(int.Parse).Concat(new int[3]).ToArray();
                    MultiplayerScoreCard card = new MultiplayerScoreCard { _Name = remote.NickName, _Score = n[0], _GoalsScored = n[1], _AttemptedShots = n[2] };
                    Photon.Host.PhotonServer.Rpc(remote, UnityEngine.Object.FindObjectOfType<OneVsOneMatchManager>().GetComponent<PhotonView>(), "RPCScoreCard", JsonUtility.ToJson(card));
                    mOutput.WriteLine("remote: " + remote + " scores " + n[0] + " (" + n[1] + " goals of " + n[2] + " shots)");
                    break;
                case "leave" when remote != null:
                    Photon.Host.PhotonServer.Leave(remote);
                    mOutput.WriteLine("remote: " + remote + " leaves");
                    break;
                case "connect" when words.Length > 2:
                    Photon.Host.PhotonServer.Connect(words[2]);
                    mOutput.WriteLine("remote: " + words[2] + " connects");
                    break;
                case "disconnect" when words.Length > 2:
                    Photon.Host.PhotonServer.Disconnect(words[2]);
                    mOutput.WriteLine("remote: " + words[2] + " disconnects");
                    break;
                case "challenge" when words.Length > 2:
                    string room = words[2] + ";" + UserData.pInstance.BuddyCode + ";" + PhotonNetwork.time;
                    Photon.Host.PhotonServer.Join(words[2], room, new ExitGames.Client.Photon.Hashtable
                    {
                        { SelneRa.Matchmaking.MatchmakingProperties.Stage, words.Length > 3 ? int.Parse(words[3]) : 0 },
                        { SelneRa.CGPhotonNetworkManager.PHTN_PROPKEY_ROOMSTART, TimeUtilities.GetEpochTime(ServerTime.pCurrentTime) },
                    });
                    mOutput.WriteLine("remote: " + words[2] + " challenges in " + room);
                    break;
                default:
                    mOutput.WriteLine("remote: join <name> | move <value> | score <score> [goals] [shots] | leave (with a remote player in a turn-based or 1v1 room) | connect <user id> | disconnect <user id> | challenge <user id> [arena id]");
                    break;
            }
        }

        /// <summary>Drags a touch from one screen point to another over the given seconds, a frame at a time.</summary>
        private static void Swipe(Vector2 from, Vector2 to, float seconds)
        {
            Engine.Pointer(from, TouchPhase.Began);
            Engine.Frame(1f / FrameRate);
            int frames = Math.Max(1, (int)Math.Round(seconds * FrameRate));
            for (int i = 1; i <= frames; i++)
            {
                Engine.Pointer(from + (to - from) * ((float)i / frames), TouchPhase.Moved);
                Engine.Frame(1f / FrameRate);
            }
            Engine.Pointer(to, TouchPhase.Ended);
        }

        /// <summary>Each active object of the scene, indented under its parent, with what it shows: panels, label texts
        /// and sprite names; a hidden panel is listed too, with what it would show; then what the last IMGUI pass drew.</summary>
        public static string Describe()
        {
            StringBuilder text = new StringBuilder();
            foreach (GameObject root in Engine.Roots().Where(r => r.activeInHierarchy))
            {
                Describe(root.transform, 0, text);
            }
            if (Gui.Drawn.Count > 0)
            {
                text.AppendLine("IMGUI:");
            }
            foreach (string control in Gui.Drawn)
            {
                text.Append("  ").AppendLine(control.Replace("\n", "\n    ").TrimEnd());
            }
            return text.ToString();
        }

        private static void Describe(Transform t, int depth, StringBuilder text)
        {
            text.Append(' ', depth * 2).Append(t.name);
            foreach (UnityEngine.UI.Text label in t.GetComponents<UnityEngine.UI.Text>())
            {
                text.Append(" text=\"").Append(label.text).Append('"');
            }
            foreach (GuiPanel panel in t.GetComponents<GuiPanel>())
            {
                text.Append(panel.isShown ? " [panel, shown]" : panel.gameObject.activeSelf ? " [panel]" : " [panel, hidden]");
            }
            foreach (UILabel label in t.GetComponents<UILabel>().Where(l => l.enabled))
            {
                text.Append(" label=\"").Append(label.text).Append('"');
            }
            foreach (AnimationState clip in t.GetComponents<Animation>().SelectMany(a => a.Cast<AnimationState>()).Where(c => c.enabled))
            {
                text.Append(" anim=").Append(clip.name);
            }
            foreach (UIProgressBar bar in t.GetComponents<UIProgressBar>())
            {
                text.Append(" value=").Append(bar.value.ToString("0.##", CultureInfo.InvariantCulture));
            }
            foreach (UISprite sprite in t.GetComponents<UISprite>().Where(s => s.enabled))
            {
                text.Append(" sprite=").Append(sprite.spriteName);
            }
            text.AppendLine();
            foreach (Transform child in t)
            {
                if (child.gameObject.activeSelf || child.GetComponent<GuiPanel>() != null)
                {
                    Describe(child, depth + 1, text);
                }
            }
        }
    }
}
