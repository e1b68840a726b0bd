namespace update.Lib.ComponentModel
{
	/// <summary>
	/// Reads the plain text of an installation serial. The serial's decoding is not part of this source
	/// tree, so no serial is read: the edition check that rests on it stays in force.
	/// </summary>
	public class SerialValidator
	{
		public SerialValidator(bool option1, bool option2, bool option3)
		{
		}

		/// <summary>
		/// The decoded serial, or null when the serial can't be read.
		/// </summary>
		public string GetPlain(string serial)
		{
			return null;
		}
	}
}
