namespace BE
{
	/// <summary>
	/// One reel of the slot machine.
	/// </summary>
	public class Reel
	{
		public bool isWildFCExists()
		{
			throw new System.NotImplementedException("issue 5, The slot machine");
		}
	}
}
