namespace BE
{
	/// <summary>
	/// The buttons of a UISGMessage.
	/// </summary>
	public enum MsgType
	{
		Ok,
	}
}
