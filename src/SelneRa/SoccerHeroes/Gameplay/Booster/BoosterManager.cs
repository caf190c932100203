using System.Collections.Generic;
using UnityEngine;

namespace SelneRa.SoccerHeroes.Gameplay.Booster
{
	/// <summary>
	/// Sells the match's boosters. A booster's price is the cost of its next use (BoosterPricingData: the costs grow
	/// with use), in that cost's currency. Charges the player owns (kept with the user's owned items) are used first
	/// and cost nothing. A click on a booster slot (PowerUpPanel) or booster button (MulliganPanel) pays, then
	/// activates the booster through PowerupManager; one the player can't pay for is refused.
	/// </summary>
	public class BoosterManager : MonoBehaviour
	{
		public PowerUpPanel _PowerUpPanel;

		void OnEnable()
		{
			PowerUpPanel.OnPowerUpClicked += HandleBoosterClicked;
			MulliganPanel.OnPowerUpActivated += HandleBoosterClicked;
		}

		void OnDisable()
		{
			PowerUpPanel.OnPowerUpClicked -= HandleBoosterClicked;
			MulliganPanel.OnPowerUpActivated -= HandleBoosterClicked;
		}

		/// <summary>Puts the priced boosters the player fires in the panel's slots and shows their prices.</summary>
		public void ReadyBoosters()
		{
			List<BoosterRuleSet> boosters = PowerupManager.Instance.pPowerUpUsageDetails.FindAll(d => d._IsActiveBooster).ConvertAll(d => new BoosterRuleSet { _Key = d._SpriteName, _Type = d._Type, _IsActiveBooster = d._IsActiveBooster });
			_PowerUpPanel.UpdateAllPowerupSlots(boosters);
			_PowerUpPanel.UpdateAllPowerUpSlots();
		}

		public static BoosterCostDetails.Details GetMinCostDetailsFor(PowerupType inType)
		{
			PowerUpUsageDetail usage = PowerupManager.Instance.pPowerUpUsageDetails.Find(d => d._Type == inType);
			PowerUpCostDetail cost = usage._CostDetail[System.Math.Min(usage.GetUsedCount(), usage._CostDetail.Count - 1)];
			return new BoosterCostDetails.Details { _CurrencyType = cost._CurrencyType, _Amount = cost._Cost };
		}

		public static int GetQuantityForItem(PowerupType inType)
		{
			string count;
			return UserData.pInstance.PlayerOwnedItems.TryGetValue(inType.ToString(), out count) ? int.Parse(count) : 0;
		}

		/// <summary>Uses an owned charge, else takes inPrice in the booster's currency; refused (false) when the balance is short.</summary>
		public static bool Purchase(PowerupType inType, int inPrice)
		{
			int owned = GetQuantityForItem(inType);
			if (owned > 0)
			{
				UserData.pInstance.PlayerOwnedItems[inType.ToString()] = (owned - 1).ToString();
				UserData.Save();
			}
			else if (inPrice > 0)
			{
				CurrencyType currency = GetMinCostDetailsFor(inType)._CurrencyType;
				if ((currency == CurrencyType.HardCurrency ? UserData.pInstance.HardCurrency : UserData.pInstance.SoftCurrency) < inPrice)
				{
					CGDebug.Log("BoosterManager: not enough " + currency + " for " + inType, CGDebug.Mask.Gameplay);
					return false;
				}
				UserData.SubtractCurrency(currency, inPrice);
			}
			PowerupManager.Instance.ActivatePowerup(inType);
			return true;
		}

		private void HandleBoosterClicked(PowerupType inType, int inPrice)
		{
			Purchase(inType, inPrice);
			_PowerUpPanel.UpdateAllPowerUpSlots();
		}
	}
}
