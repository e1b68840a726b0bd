namespace update.Web.Base.Extensions
{
	/// <summary>
	/// Options in writing empty values into response (empty string)
	/// </summary>
	public enum ChannelWriteEmpty
	{
		/// <summary>
		/// as &lt;null /&gt;
		/// </summary>
		AsNull,
		WriteNull = AsNull,
		/// <summary>
		/// as an empty string
		/// </summary>
		AsEmpty,
		Object = AsEmpty,
		/// <summary>
		/// do not write if the value is null
		/// </summary>
		NotAtAll,
		Undefined = NotAtAll,
	}
}
