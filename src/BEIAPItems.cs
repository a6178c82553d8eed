namespace BE
{
	public static class BEIAPItems
	{
		public static int CoinsForWatchingAd()
		{
			throw new System.NotImplementedException("issue 7, The shop");
		}
	}
}
