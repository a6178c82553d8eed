namespace BE
{
	/// <summary>
	/// The coin packs that the shop sells through the app store, and the coins of a reward ad.
	/// </summary>
	public static class BEIAPItems
	{
		public class Item
		{
			public int id;
			/// <summary>
			/// Also the product id in the app store.
			/// </summary>
			public string name;
			public float price;
			public int coins;

			public Item(int _id, string _name, float _price, int _coins)
			{
				id = _id;
				name = _name;
				price = _price;
				coins = _coins;
			}
		}

		public static Item[] Items = {
			new Item(1, "coins_20k", 1.99f, 20000),
			new Item(2, "coins_60k", 4.99f, 60000),
			new Item(3, "coins_150k", 9.99f, 150000),
			new Item(4, "coins_350k", 19.99f, 350000),
		};

		public static int coinsForWatchingAd = 1000;

		public static int CoinsForWatchingAd()
		{
			return coinsForWatchingAd;
		}
	}
}
