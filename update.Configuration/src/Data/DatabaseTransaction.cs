/*
 * Wraps an IDbTransaction, or nests under a parent IDatabaseTransaction, and tracks its
 * TransactionState. A root instance owns the underlying transaction: it commits or rolls it back,
 * then sets its state and raises Ends. A nested instance owns nothing, reads its state from the
 * parent, forwards Ends subscriptions to it and passes Rollback up, so only the root ends the real
 * transaction. Disposing a root that is still active commits it when AutoCommit is set and rolls
 * it back otherwise.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Configuration.Contracts;
using update.Configuration.Exceptions;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Data
{
	internal class DatabaseTransaction<T> : IDatabaseTransaction
		where T : class, IDbTransaction
	{
		private bool _isDisposed;
		private IDatabaseTransaction _parent;
		private TransactionState _state;
		private T _transaction;
		private EventHandler _endsHandler;

		public DatabaseTransaction([NotNullAttribute] IDatabaseTransaction parent)
		{
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}

			// Nesting is allowed only under an active parent, because a nested instance has no
			// state of its own to fall back on.
			if (parent.State != TransactionState.Active)
			{
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Cannot create a nested transaction on a transaction that is not active but '{0}'.", parent.State));
			}

			_parent = parent;
		}

		public DatabaseTransaction(T transaction)
		{
			_transaction = transaction;
			State = TransactionState.Active;
		}

		public T UnderlyingTransaction
		{
			get { return _transaction; }
		}

		#region Implementation of IDatabaseTransaction


		public event EventHandler Ends
		{
			add
			{
				// Handlers added to a nested transaction are stored on the parent, so they fire
				// when the root transaction ends.
				if (_parent != null)
				{
					_parent.Ends += value;
				}
				else
				{
					_endsHandler += value;
				}
			}
			remove
			{
				if (_parent != null)
				{
					_parent.Ends -= value;
				}
				else
				{
					_endsHandler -= value;
				}
			}
		}

		public bool AutoCommit
		{
			get; set;
		}

		public TransactionState State
		{
			get
			{
				if (_parent != null)
				{
					return _parent.State;
				}
				else
				{
					return _state;
				}
			}
			private set
			{
				if (_parent != null)
				{
					throw new InvalidOperationException("Only the state of the root transaction can be set.");
				}

				_state = value;
			}
		}

		public void Commit()
		{
			if (State != TransactionState.Active)
			{
				throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Cannot commit a transaction that is in state {0}.", State));
			}

			// A nested instance has no transaction here, so Commit leaves the root active and the
			// root decides the outcome.
			if (_transaction != null)
			{
				try
				{
					_transaction.Commit();
				}
				catch (Exception e)
				{
					// If the driver's Commit throws, State stays Active and Ends is not raised.
					throw new ConfigurationDatabaseException("Transaction.Commit failed", e);
				}

				// State is set before Ends fires, so handlers that read the sender's State see
				// Committed or Rolledback.
				State = TransactionState.Committed;
				if (_endsHandler != null)
				{
					_endsHandler(this, EventArgs.Empty);
				}
			}
		}

		public void Rollback()
		{
			if (State != TransactionState.Active)
			{
				throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Cannot rollback a transaction that is in state {0}.", State));
			}

			if (_transaction != null)
			{
				try
				{
					_transaction.Rollback();
				}
				catch (Exception e)
				{
					throw new ConfigurationDatabaseException("Transaction..Rollback failed", e);
				}

				State = TransactionState.Rolledback;
				if (_endsHandler != null)
				{
					_endsHandler.Invoke(this, EventArgs.Empty);
				}
			}
			else if (_parent != null)
			{
				// Rolling back a nested transaction rolls back the whole root transaction.
				_parent.Rollback();
			}}

		#endregion

		#region IDisposable Pattern

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!_isDisposed)
			{
				if (disposing)
				{
					if (_parent == null)
					{
						// Only an undecided root is ended here; a nested instance leaves the
						// outcome to its parent.
						if (State == TransactionState.Active)
						{
							if (AutoCommit)
							{
								Commit();
							}
							else
							{
								Rollback();
							}
						}
					}

					_transaction = null;
					_parent = null;
				}
			}
			_isDisposed = true;
		}

		~DatabaseTransaction()
		{
			Dispose(false);
		}

		#endregion
	}
}
