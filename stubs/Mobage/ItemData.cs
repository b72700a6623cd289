// Stand-in for the Mobage SDK's Mobage.ItemData (platform SDK): a hard-currency item of the platform's store.
namespace Mobage
{
	public class ItemData
	{
		public string itemId;
		/// <summary>
		/// How much currency the item grants.
		/// </summary>
		public int price;
		/// <summary>
		/// What the player pays, in originCurrencyLabel's currency.
		/// </summary>
		public float originPrice;
		public string originCurrencyLabel;
	}
}
