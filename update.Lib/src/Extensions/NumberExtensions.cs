/*
 * Converts kilobyte or megabyte counts to bytes; checked arithmetic throws OverflowException, for
 * example from 2048 megabytes.
 */
namespace update.Lib.Extensions
{
	public static class NumberExtensions
	{
		public static int Megabytes(this int number)
		{
			return checked(number.Kilobytes() * 1024);
		}
		public static int Kilobytes(this int number)
		{
			return checked(number * 1024);
		}
	}
}
