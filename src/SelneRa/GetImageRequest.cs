/*
 * Pairs a UUID with a callback that takes a string and a Texture.
 */
using UnityEngine;

namespace SelneRa
{
	public class GetImageRequest
	{
		public string _UUID;
		public System.Action<string, Texture> _Event;

		public GetImageRequest(string uuid, System.Action<string,Texture> inEvent)
		{
			_UUID = uuid;
			_Event = inEvent;
		}
	}
}
