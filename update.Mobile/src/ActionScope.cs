/*
 * Keeps a chain of nested scopes in the remoting call context, so each logical call flow sees its
 * own current scope. Enter builds a scope whose parent is the current one, and the constructor
 * makes that new scope current. Dispose makes the parent current again, so scopes are meant to be
 * disposed innermost first. Values are set on one scope and looked up through it and then its
 * ancestors.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Mobile
{
    /// <summary>
    /// Provides access to to the current <see cref="IActionScope"/>.
    /// </summary>
    internal static class ActionScope
    {
        private const string CallContextName = "u8.actionscope";

        #region Security related methods

        [CanBeNull]
        public static IActionScope Current
        {
            get { return CallContext.GetData(CallContextName) as IActionScope; }
        }

        [NotNull]
        public static IActionScope Enter()
        {
            // A null parent here makes the new scope a root.
            return new Scope(CallContext.GetData(CallContextName) as Scope);
        }

        #endregion

        #region Implementation of IDisposable

        private sealed class Scope : IActionScope, IDisposable
        {
            private readonly Scope _parent;
            private readonly IDictionary<string, object> _items;
            private bool _isDisposed;
            private int _numberOfChildren;

            public Scope(Scope parent)
            {
                _parent = parent;
                // Keys ignore case, so "User" and "user" name the same entry.
                _items = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                if (_parent != null)
                {
                    // This count lets a root scope's Dispose detect nested scopes that are still
                    // active.
                    _parent._numberOfChildren++;
                }
                CallContext.SetData(CallContextName, this);
            }

            public IActionScope Set(string name, object value)
            {
                _items[name] = value;
                return this;
            }

            public bool TryGet<T>(string name, out T value)
            {
                object recentValue;
                if (!_items.TryGetValue(name, out recentValue))
                {
                    if (_parent != null)
                        return _parent.TryGet(name, out value);

                    value = default(T);
                    return false;
                }

                // If the stored value has the wrong type, lookup falls through to the parent: with
                // "x" = "abc" here and "x" = 5 in the parent, TryGet<int>("x") yields 5.
                if (recentValue is T)
                {
                    value = (T)recentValue;
                    return true;
                }

                if (_parent != null)
                    return _parent.TryGet(name, out value);

                value = default(T);
                return false;
            }

            public void Dispose()
            {
                // A second Dispose does nothing, so the parent's count is decremented only once.
                if (_isDisposed)
                    return;

                if (_parent != null)
                {
                    _parent._numberOfChildren--;
                }
                else if (_numberOfChildren > 0)
                {
                    // Only a root checks its count, and it throws before resetting the call
                    // context, so it stays current.
                    throw new InvalidOperationException("Invalid nesting of security zones! A security zone must not be disposed while a nested zone is still active!");
                }

                // For a root scope this stores null, leaving no current scope.
                CallContext.SetData(CallContextName, _parent);
                _isDisposed = true;
            }
        }

        #endregion
    }
}
