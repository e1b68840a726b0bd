/*
 * Tests whether a string equals one of a set of literal strings or matches any of a set of regular
 * expressions, both loaded from an XML node's "String" and "Regex" child elements. Load reads the
 * case-sensitivity attribute, clears earlier entries, then adds each child through the AddMatch
 * overloads. IsMatch checks literals first and then the patterns.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using update.Lib.Xml;

#endregion

namespace update.Lib
{
    public class StringMatcher
    {
        /// <summary>
        /// Starts as true and serves as the fallback when the CaseSensitive attribute is absent.
        /// </summary>
        private bool _isCaseSensitive = true;
        /// <summary>
        /// Only the keys matter; it stays null until the first literal is added.
        /// </summary>
        private IDictionary<String, Object> _matches;
        private IList<Regex> _regularExpressions;
        private bool _useRegularExpressions;

        protected bool IsCaseSensitive
        {
            get { return _isCaseSensitive; }
            set { _isCaseSensitive = value; }
        }

        public void Load(XmlNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            // A missing attribute keeps the current value, so a second Load without it retains the
            // earlier setting.
            _isCaseSensitive = XmlConvert.ToBoolean(node.GetAttributeValue("CaseSensitive", XmlConvert.ToString(_isCaseSensitive)));
            _useRegularExpressions = XmlConvert.ToBoolean(node.GetAttributeValue("UseRegularExpressions", XmlConvert.ToString(_useRegularExpressions)));
            // Clearing first makes the next AddMatch build a new dictionary with a comparer
            // matching the setting just read.
            Clear();

            if (node.HasChildNodes)
            {
                RegexOptions options = RegexOptions.Compiled | RegexOptions.Singleline;
                if (!_isCaseSensitive)
                {
                    options |= RegexOptions.IgnoreCase;
                }
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    if (childNode.NodeType == XmlNodeType.Element)
                    {
                        if ("Regex" == childNode.LocalName)
                        {
                            AddMatch(new Regex(childNode.InnerText, options));
                        }
                        else if ("String" == childNode.LocalName)
                        {
                            AddMatch(childNode.InnerText);
                        }
                    }
                }
            }
        }

        public void Clear()
        {
            _regularExpressions = null;
            _matches = null;
        }

        public void AddMatch(Regex regex)
        {
            if (_regularExpressions == null)
            {
                _regularExpressions = new List<Regex>();
            }
            _regularExpressions.Add(regex);
        }

        public void AddMatch(String match)
        {
            if (_matches == null)
            {
                // The comparer is fixed at creation, so changing the case setting later has no
                // effect until Clear.
                var dictionaryComparer = _isCaseSensitive ? StringComparer.CurrentCulture : StringComparer.CurrentCultureIgnoreCase;
                _matches = new Dictionary<String, Object>(dictionaryComparer);
            }
            // Dictionary.Add throws on a duplicate key, such as "A" then "a" when
            // case-insensitive.
            _matches.Add(match, null);
        }

        public bool IsMatch(String pattern)
        {
            if (_matches != null)
            {
                if (_matches.ContainsKey(pattern))
                {
                    return true;
                }
            }
            if (_regularExpressions != null)
            {
                // Stops at the first regex that matches.
                return _regularExpressions.Any(regex => regex.IsMatch(pattern));
            }
            return false;
        }
    }
}
