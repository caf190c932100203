/*
 * Holds a single GameManager that can be reached statically: Instance searches the scene when no
 * instance is set yet, CurrentMode reads that instance's Mode, and Awake keeps the first instance
 * it registers.
 */
using UnityEngine;
using SelneRa.Networking;

namespace SelneRa.Gameplay
{
	public class GameManager : MonoBehaviour 
	{
		private static GameManager mInstance;
		
		public GameMode Mode;

		public static GameManager Instance
		{
			get
			{
				if (mInstance == null)
				{
					mInstance = GameObject.FindObjectOfType<GameManager>();
				}
				return mInstance;
			}
		}

		public static GameMode CurrentMode
		{
			get
			{
				return Instance.Mode;
			}
		}

		protected virtual void Awake()
		{
			if (mInstance != null && mInstance != this)
			{
				// Destroys only this component; its GameObject stays in the scene.
				Destroy(this);
				return;
			}
			mInstance = this;
		}

		public void StartGame()
		{

		}

		public void PauseGame(bool state)
		{

		}

		public void EndGame()
		{

		}
	}
}
