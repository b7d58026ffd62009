using Soomla.Store;

namespace Soomla.Store.Example {
	/// <summary>
	/// The store's catalogue: the credits currency and the four credit packs the shop sells.
	/// </summary>
	public class MuffinRushAssets : IStoreAssets {

		public const string CREDITI_ID = "currency_muffin";

		public VirtualCurrency[] GetCurrencies () {
			return new VirtualCurrency[] { new VirtualCurrency("Crediti", CREDITI_ID) };
		}

		public VirtualCurrencyPack[] GetCurrencyPacks () {
			return new VirtualCurrencyPack[] {
				new VirtualCurrencyPack("crediti089", 0.89, 1, CREDITI_ID),
				new VirtualCurrencyPack("crediti149", 1.49, 1, CREDITI_ID),
				new VirtualCurrencyPack("crediti389", 3.89, 1, CREDITI_ID),
				new VirtualCurrencyPack("crediti589", 5.89, 1, CREDITI_ID)
			};
		}
	}
}
