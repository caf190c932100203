using System.Collections.Generic;

namespace SelneRa.Gameplay
{
	/// <summary>
	/// A player of the match session: its ID (the network actor number) and whether it plays on this device.
	/// </summary>
	public class Player
	{
		public enum Status
		{
			Initialising,
			Active,
			OutOfFocus,
			Disconnected,
		}

		public enum AppStatus
		{
			None,
			Foreground,
			Background,
		}

		public int ID { get; protected set; }
		public bool IsLocal { get; protected set; }
		public Status pStatus { get; protected set; }

		/// <summary>Room properties changed (all of them, each player's included).</summary>
		public virtual void FCALLRoomPropertyUpdated(Dictionary<string, object> properties)
		{
		}

		/// <summary>This player's own properties changed.</summary>
		public virtual void FCALLPropertyUpdated(Dictionary<string, object> properties)
		{
		}

		public override string ToString()
		{
			return GetType().Name + " " + ID + (IsLocal ? " (local)" : "") + " " + pStatus;
		}
	}
}
