namespace SelneRa.SoccerHeroes.Gameplay.Booster
{
	/// <summary>What a booster costs.</summary>
	public class BoosterCostDetails
	{
		/// <summary>One price: the currency and the amount.</summary>
		public class Details
		{
			public CurrencyType _CurrencyType;
			public int _Amount;
		}
	}
}
