/*
 * Gives IAsyncOperation a parameterless Wait that passes a timeout of -1 milliseconds, the usual
 * .NET value for no limit.
 */
using System;
using update.Lib.Contracts;

namespace update.Lib.Extensions
{
	public static class AsyncOperationExtensions
	{
		private readonly static TimeSpan _infinite = TimeSpan.FromMilliseconds(-1);
		public static void Wait(this IAsyncOperation asyncOperation)
		{
			asyncOperation.Wait(_infinite);
		}
	}
}
