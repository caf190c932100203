namespace SelneRa.Networking
{
	/// <summary>
	/// A player of the network session, as the network layer knows it.
	/// </summary>
	public abstract class CGNetworkPlayer
	{
		public abstract int ID { get; }

		public virtual void Init()
		{
		}
	}
}
