using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Extensions
{
	/// <summary>
	/// Extension methods on <see cref="Exception"/>
	/// </summary>
	public static class ExceptionExtensions
	{
		// http://connect.microsoft.com/VisualStudio/feedback/details/386179/systemaccessviolationexception-cannot-be-caught-by-catch-all-statement
		public static bool IsCorruptingState(this Exception ex)
		{
			while (ex != null)
			{
				// These exception types signal a process state that should not be handled further.
				if (ex is AccessViolationException || ex is StackOverflowException)
				{
					return true;
				}

				var sehException = ex as SEHException;
				// A non-resumable SEH exception is treated as corrupting as well.
				if (sehException != null && !sehException.CanResume())
				{
					return true;
				}

				// Walks the whole inner chain, so a corrupting exception wrapped at any depth is
				// detected.
				ex = ex.InnerException;
			}

			return false;
		}

		public static Exception TryPreserverStackTrace(this Exception ex)
		{
			// The method is looked up once by name; when it is absent, the exception is returned
			// unchanged.
			if (_internalPreserveStackTraceMethod != null)
				_internalPreserveStackTraceMethod.Invoke(ex, null);
			return ex;
		}
		static readonly MethodInfo _internalPreserveStackTraceMethod =
			typeof(Exception).GetMethod("InternalPreserveStackTrace", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>
		/// Returns input exception as a single element of <see cref="IEnumerable{Exception}"/>, and then
		/// traverses through inner exceptions until it hits null
		/// </summary>
		/// <param name="ex">The ex.</param>
		[NotNull]
		public static IEnumerable<Exception> AsEnumerable(this Exception ex)
		{
			while (ex != null)
			{
				yield return ex;
				ex = ex.InnerException;
			}
		}

		/// <summary>
		/// Checks whether exception if <see cref="TaskCanceledException"/> or <see cref="OperationCanceledException"/>
		/// or <see cref="AggregateException"/> that contains only such exceptions deeper
		/// </summary>
		/// <param name="ex">The exception to check.</param>
		/// <returns>True if the exception is one of the above, or directly or indirectly wraps other ones.</returns>
		public static bool IsCanceledException([CanBeNull] this Exception ex)
		{
			if (ex == null)
			{
				return false;
			}
			if (ex is TaskCanceledException || ex is OperationCanceledException)
			{
				return true;
			}

			// An aggregate counts as canceled only if every inner exception is, checked
			// recursively; an empty aggregate yields true because All is true on empty.
			var aggregateException = ex as AggregateException;
			if (aggregateException != null && aggregateException.InnerExceptions != null)
			{
				return aggregateException.InnerExceptions.All(e => e.IsCanceledException());
			}

			return false;
		}
	}
}
