/*
 * A navigation request: a route or URL, an optional target and an ordered list of named arguments.
 * The copy constructor copies Url and Target and creates a new UrlActionArgument from each source
 * argument, so both lists can be changed separately. A null source leaves an empty action.
 */
using System;
using System.Collections.Generic;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

namespace update.Mobile.Models {
    public class UrlAction {
        private IList<UrlActionArgument> _arguments;

        public UrlAction() {
            _arguments = new List<UrlActionArgument>();
        }

        public UrlAction(UrlAction action) : this() {
            if (action == null) { return; }

            Url = action.Url;
            Target = action.Target;
            foreach (var t in action.Arguments) {
                _arguments.Add(new UrlActionArgument(t));
            }
        }

        public UrlAction(string url) : this() {
            Url = url;
        }

        public string Url { get; set; }
        public string Target { get; set; }

        /// <summary>
        /// The setter rejects null, so Arguments is never null and callers may add to it without
        /// checking.
        /// </summary>
        [NotNull]
        public IList<UrlActionArgument> Arguments {
            get { return _arguments; }
            set {
                if (value == null) {
                    throw new ArgumentNullException("value");
                }
                _arguments = value;
            }
        }
    }
}
