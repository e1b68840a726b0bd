namespace update.Configuration.Contracts
{
	/// <summary>
	/// Values of the integer three-state settings of units, such as <see cref="MenuItem.Visible"/>: 0 is no, and an item
	/// with Visible 0 is hidden.
	/// </summary>
	public static class TriState
	{
		public const int No = 0;
	}
}
