using System;

using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Threading;

namespace update.Lib.Extensions
{
	/// <summary>
	/// A set of convenience extension methods for Process Services.
	/// </summary>
	public static class ProcessServiceExtensions
	{
		/// <summary>
		/// Wraps the operation in a new AsyncProcess registered under a fresh GUID id with
		/// ServiceScope.None. The id is also stored on the returned process, so callers can look it
		/// up later.
		/// </summary>
		public static AsyncProcess<T> AsProcess<T>(this IProcessService processes, [NotNull] IAsyncOperation<T> asyncOperation)
		{
			// Each call creates a new id. Wrapping the same operation twice registers two separate
			// processes.
			string processId = Guid.NewGuid().ToString();
			var process = new AsyncProcess<T>
					{
						AsyncOperation = asyncOperation,
						Id = processId
					};
			// The process is registered before it is returned, so its id can be resolved as soon
			// as the caller holds it.
			processes.CreateProcess(processId, process, ServiceScope.None);
			return process;
		}

		#region Create
		/// <summary>
		/// Creates a process containing an instance of type <typeparamref name="T"/> with the given identifier and service scope.
		/// </summary>
		/// <typeparam name="T">The type of the instance.</typeparam>
		/// <param name="processId">A process identifier/name.</param>
		/// <param name="scope">The service scope.</param>
		public static void CreateProcess<T>([NotNull] this IProcessService processService, [NotNull] string processId, ServiceScope scope) where T : class
		{
			// This registers the type, not an instance. The process service decides when to build
			// the contents.
			processService.CreateProcess(processId, typeof (T), scope);
		}

		/// <summary>
		/// Creates a process containing the given instance <paramref name="instance"/> with the given identifier and default scope <see cref="ServiceScope.None"/>.
		/// </summary>
		/// <param name="processId">A process identifier/name.</param>
		/// <param name="instance">The instance.</param>
		public static void CreateProcess(this IProcessService processService, [NotNull] string processId, [NotNull] object instance)
		{
			processService.CreateProcess(processId, instance, ServiceScope.None);
		}

		/// <summary>
		/// Creates a process containing an instance of type <typeparamref name="T" /> with the given identifier and default scope <see cref="ServiceScope.None"/>.
		/// </summary>
		/// <typeparam name="T">The type of the instance.</typeparam>
		/// <param name="processId">A process identifier/name.</param>
		public static void CreateProcess<T>(this IProcessService processService, [NotNull] string processId) where T : class
		{
			processService.CreateProcess(processId, typeof (T), ServiceScope.None);
		}
		#endregion

		#region TryGet
		/// <summary>
		/// Tries to obtain the process contents identified by <paramref name="processId"/>. Returns null on failure (e.g. when no process with the given identifier exists).
		/// </summary>
		/// <typeparam name="T">The type of the contents the process contains.</typeparam>
		/// <param name="processId">The process identifier.</param>
		/// <returns>The contents of the process with the given identifier or null on failure.</returns>
		public static T TryGetProcess<T>([NotNull] this IProcessService processService, [NotNull] string processId) where T : class
		{
			// This is a direct cast, so contents of another type throw InvalidCastException. Only
			// missing contents give null.
			return (T) processService.TryGetProcess(processId);
		}
		#endregion
	}
}
