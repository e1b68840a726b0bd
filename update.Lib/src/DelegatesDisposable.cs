/*
 * Collects cleanup actions and runs them, in the order they were added, when disposed.
 */
namespace update.Lib {
	using System;
	using System.Collections.Generic;

	public sealed class DelegatesDisposable : IDisposable {
		private readonly IList<Action> _disposeActions = new List<Action>();
		public void Add(Action action) {
			_disposeActions.Add(action);
		}
		public void Dispose() {
			GC.SuppressFinalize(this);
			// The list is not cleared, so a second Dispose runs every action again, and an
			// exception from one action stops the actions after it.
			foreach (var disposeAction in _disposeActions) {
				disposeAction();
			}
		}
	}
}
