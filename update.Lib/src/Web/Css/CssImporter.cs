/*
 * Inlines the content of imported .css stylesheets into a parsed StyleSheet. Import walks the
 * top-level import rules, asks UrlResolver for a path for each, reads and recursively processes
 * files that exist, and gathers their variables, mixins and ordinary rules into a temporary sheet.
 * The importing sheet's own content is added last. The gathered lists then replace those of the
 * original sheet, so imported definitions come before local ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using update.Lib.Extensions;
using update.Lib.Web.Css.Model;

namespace update.Lib.Web.Css {
    class CssImporter {
        private readonly StyleSheet _styleSheet;

        private StyleSheet _temporaryStylesheet;

        /// <summary>
        /// Must be set before Import when the sheet holds any import rule, because it is invoked
        /// without a null check; it receives the import's URL and the URL of the file that
        /// contained it.
        /// </summary>
        public Func<CssUrlResolverContext, string> UrlResolver { get; set; }

        public CssImporter(StyleSheet styleSheet) {
            _styleSheet = styleSheet;
        }

        public void Import() {
            if (_styleSheet.Rules == null) {
                return;
            }

            _temporaryStylesheet = new StyleSheet { Rules = new List<Rule>() };

            foreach (var rule in _styleSheet.Rules) {
                if (rule is ImportRule import) {
                    // Top-level imports have no parent URL; an import whose resolved path does not
                    // end in .css is kept as a rule instead of being inlined.
                    if (!Import(new CssUrlResolverContext {
                        ParentUrl = null, Url = import.Url.Value
                    })) {
                        _temporaryStylesheet.Rules.Add(import);
                    }
                }
            }

            Add(_styleSheet);

            _styleSheet.Variables = _temporaryStylesheet.Variables;
            _styleSheet.MixIns = _temporaryStylesheet.MixIns;
            _styleSheet.Rules = _temporaryStylesheet.Rules;
        }

        private bool Import(CssUrlResolverContext urlResolverContext) {
            string url = UrlResolver(urlResolverContext);

            if (!IsCssUrl(url)) {
                return false;
            }

            var parser = new CssParser();

            // A .css path that does not exist on disk still counts as handled, so its import rule
            // is dropped and nothing is added.
            if (!File.Exists(url)) {
                return true;
            }

            var s = parser.ReadStyleSheet(url);

            if (s.Rules != null) {
                foreach (var rule in s.Rules) {
                    if (rule is ImportRule import) {
                        if (!Import(new CssUrlResolverContext {
                            ParentUrl = url, Url = import.Url.Value
                        })) {
                            _temporaryStylesheet.Rules.Add(import);
                        }
                    }
                }
            }

            Add(s);

            return true;
        }

        private void Add(StyleSheet styleSheet) {
            if (styleSheet.Variables != null) {
                if (_temporaryStylesheet.Variables == null) {
                    _temporaryStylesheet.Variables = new List<VariableRule>();
                }

                _temporaryStylesheet.Variables.AddRange(styleSheet.Variables);
            }

            if (styleSheet.MixIns != null) {
                if (_temporaryStylesheet.MixIns == null) {
                    _temporaryStylesheet.MixIns = new List<MixInRule>();
                }

                _temporaryStylesheet.MixIns.AddRange(styleSheet.MixIns);
            }

            if (styleSheet.Rules != null) {
                // Import rules are left out here because those that were not inlined were already
                // added where they were met.
                var range = styleSheet.Rules.Where(r => !(r is ImportRule));
                _temporaryStylesheet.Rules.AddRange(range);
            }
        }

        static private bool IsCssUrl(string url) {
            return !string.IsNullOrEmpty(url) && url.EndsWith(".css", StringComparison.OrdinalIgnoreCase);
        }
    }
}
