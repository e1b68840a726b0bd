/*
 * Tracks the active security zone in the logical call context, so that nested code can read the
 * options in force. Enter creates a zone that records the current zone as its parent and then
 * becomes current itself. Disposing the zone makes the parent current again. Zones must be
 * disposed innermost first, and each zone checks this by counting its active children.
 */
using System;
using System.Runtime.Remoting.Messaging;
using update.Crm.Contracts;
using update.Lib.Contracts.Annotations;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Schema;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm
{
    public static class SecurityZone
    {
        private const string CallContextName = "u8.securityzone";

        /// <summary>
        /// One shared options object serves every call to Enter() without arguments.
        /// </summary>
        private static readonly SecurityZoneOptions _defaultOptions = new SecurityZoneOptions
        {
            AllowIgnoreRights = true
        };

        [CanBeNull]
        public static ISecurityZone Current
        {
            // Returns null when no zone is active in this call context.
            get { return CallContext.GetData(CallContextName) as ISecurityZone; }
        }

        public static ISecurityZone Enter()
        {
            return Enter(_defaultOptions);
        }

        public static ISecurityZone Enter(SecurityZoneOptions options)
        {
            var parent = CallContext.GetData(CallContextName) as Zone;
            return new Zone(parent, options);
        }

        private sealed class Zone : ISecurityZone
        {
            private readonly Zone _parent;
            private readonly SecurityZoneOptions _options;
            private bool _isDisposed;
            private int _numberOfChildren;

            public Zone(Zone parent, SecurityZoneOptions options)
            {
                _parent = parent;
                _options = options;
                // When the parent's options are Important, they win over the child's, so a nested
                // zone cannot change them.
                _options = _parent != null && _parent._options.Important
                    ? _parent._options
                    : options;

                if (_parent != null)
                {
                    _parent._numberOfChildren += 1;
                }

                CallContext.SetData(CallContextName, this);
            }

            public bool IgnoreRights
            {
                get { return _options.IgnoreRights; }
            }

            public bool AllowIgnoreRights
            {
                get { return _options.AllowIgnoreRights; }
            }

            public void Dispose()
            {
                if (_isDisposed)
                {
                    return;
                }

                if (_parent != null)
                {
                    _parent._numberOfChildren -= 1;
                }

                // Throws when a nested zone is still open.
                if (_numberOfChildren > 0)
                {
                    throw new InvalidOperationException("Invalid nesting of security zones! A security zone must not be disposed while a nested zone is still active!");
                }

                // Restores the parent as current, or clears the slot when this was the outermost
                // zone.
                CallContext.SetData(CallContextName, _parent);

                _isDisposed = true;
            }
        }
    }
}
