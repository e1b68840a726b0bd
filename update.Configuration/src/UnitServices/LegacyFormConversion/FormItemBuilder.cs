/*
 * Builds one item of a new form from a legacy form cell, adds it to the converter's form, then
 * fills in its options, bindings and events through chained calls. CreateWidget or CreateComponent
 * must run first, because every other method writes to Item, which is null until then. Options can
 * be set directly, as text entries, or from the cell's semicolon-separated function string, where
 * a part starting with "$" becomes a binding instead of a literal. CreateBinding links the item to
 * a value name taken from the cell and, depending on the cell, also registers it on the
 * converter's shared query-string, record and XML data sources.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using update.Configuration.Contracts;
using update.Lib.Collections;
using update.Lib.Extensions;

namespace update.Configuration.UnitServices.LegacyFormConversion
{
    /// <summary>
    /// Each instance serves one item id and one cell; every public method except the properties
    /// returns the builder, so calls can be chained.
    /// </summary>
    internal class FormItemBuilder
    {
        public FormItemBuilder(LegacyFormConverter converter, string itemId, LegacyFormCell formCell)
        {
            CreateXmlMapping = true;
            _converter = converter;
            _newForm = converter.NewForm;
            _itemId = itemId;
            _formCell = formCell;
            // The cell's value name is used, or the item id through IfEmpty, then mangled and
            // prefixed; the result is the default source path of data bindings and the key in the
            // XML mapping.
            ValueName = _converter.ValueNamePrefix + LegacyFormConverter.MangleId(formCell.ValueName.IfEmpty(itemId));
            // A null or empty Func gives no parts, so every SetOptionFromFunc call then does
            // nothing; "a;$b" gives the two parts "a" and "$b".
            _funcParts = string.IsNullOrEmpty(_formCell.Func) ? new string[0] : _formCell.Func.Split(';');
        }
        public IList<string> FuncParts
        {
            get
            {
                // A new read-only view over the same array is built on each get.
                return ReadOnlyListTools.Create<string>(_funcParts);
            }
        }
        public bool NeedsBinding
        {
            get
            {
                // CreateBinding does nothing unless at least one of these three cell fields is
                // non-empty.
                return !string.IsNullOrEmpty(_formCell.ValueName) ||
                    !string.IsNullOrEmpty(_formCell.AddInfo2) || !string.IsNullOrEmpty(_formCell.QueryString);
            }
        }
        public NewFormItem Item { get; private set; }
        /// <summary>
        /// Set to true by the constructor; setting it to false before CreateBinding skips only the
        /// XML mapping step.
        /// </summary>
        public bool CreateXmlMapping { get; set; }
        /// <summary>
        /// Bindings copy the name when they are built, so changing it later does not alter bindings
        /// that already exist.
        /// </summary>
        public string ValueName { get; set; }
        public FormItemBuilder CreateWidget(string widgetType)
        {
            // Each call adds a new item to the form and makes it the target of all later calls.
            Item = new NewFormItem(_itemId, FormItemType.Widget, widgetType);
            _newForm.Items.Add(Item);
            return this;
        }
        public FormItemBuilder CreateComponent(string componentType)
        {
            Item = new NewFormItem(_itemId, FormItemType.Component, componentType);
            _newForm.Items.Add(Item);
            return this;
        }
        public FormItemBuilder SetOption(string key, object value)
        {
            // A dotted key is treated as a path: "a.b" stores the value in Options["a"]["b"].
            if (key.IndexOf('.') >= 0)
            {
                return SetOption(key.Split('.'), value);
            }
            Item.Options[key] = value;
            return this;
        }
        public FormItemBuilder SetTextOption(string key, TextEntry textEntry)
        {
            if (key.IndexOf('.') >= 0)
            {
                return SetTextOption(key.Split('.'), textEntry);
            }
            // Text entries are handed to the converter's AddTextProperty instead of being stored
            // as plain values.
            _converter.AddTextProperty(Item.Options, key, textEntry);
            return this;
        }
        public FormItemBuilder SetTextOption(IList<string> keyPath, TextEntry textEntry)
        {
            IDictionary<string, object> dict = GetLastDictionary(keyPath);
            string key = keyPath[keyPath.Count - 1];

            _converter.AddTextProperty(dict, key, textEntry);
            return this;
        }
        public FormItemBuilder SetOption(IList<string> keyPath, object value)
        {
            IDictionary<string, object> dict = GetLastDictionary(keyPath);
            dict[keyPath[keyPath.Count - 1]] = value;
            return this;
        }
        /// <summary>
        /// Walks every key but the last and returns the dictionary that should hold the last key.
        /// For the path [a, b, c] it returns Options["a"]["b"], creating "a" and "b" if missing; an
        /// existing value that is not an IDictionary&lt;string, object&gt; throws
        /// InvalidCastException.
        /// </summary>
        private IDictionary<string, object> GetLastDictionary(IList<string> keyPath)
        {
            IDictionary<string, object> dict = Item.Options;
            for (int i = 0; i < keyPath.Count - 1; i++)
            {
                if (dict.ContainsKey(keyPath[i]))
                {
                    dict = (IDictionary<string, object>)dict[keyPath[i]];
                }
                else
                {
                    dict = (IDictionary<string, object>)(dict[keyPath[i]] = new Dictionary<string, object>());
                }
            }
            return dict;
        }
        public FormItemBuilder SetOptionFromBinding(string key, object sourcePath)
        {
            return SetOptionFromBinding(key, sourcePath, null);
        }
        public FormItemBuilder SetOptionFromBinding(string key, object sourcePath, string converterId)
        {
            // Unlike CreateDataBinding, these bindings carry targetToSource set to false and use
            // the source path exactly as given, without BuildDefaultBindingPath.
            var bindingObject = new DictionaryObject
            {
                {"targetPath", key},
                {"sourcePath", sourcePath},
                {"targetToSource", false},
            };
            // Only null omits the converter here; an empty id is still stored, whereas
            // CreateDataBinding skips empty ids as well.
            if (converterId != null)
            {
                bindingObject["converter"] = converterId;
            }
            Item.Bindings.Add(bindingObject);
            return this;
        }
        public FormItemBuilder SetOptionFromBinding(IList<string> keyPath, object sourcePath)
        {
            return SetOptionFromBinding(keyPath, sourcePath, null);
        }
        public FormItemBuilder SetOptionFromBinding(IList<string> keyPath, object sourcePath, string converterId)
        {
            // The key path list itself is stored as targetPath rather than a dotted string.
            var bindingObject = new DictionaryObject
            {
                {"targetPath", keyPath},
                {"sourcePath", sourcePath},
                {"targetToSource", false},
            };
            if (converterId != null)
            {
                bindingObject["converter"] = converterId;
            }
            Item.Bindings.Add(bindingObject);
            return this;
        }
        public FormItemBuilder SetOptionFromFunc(string key, int funcPartIndex)
        {
            return SetOptionFromFunc(key, funcPartIndex, null);
        }
        public FormItemBuilder SetOptionFromFunc(string key, int funcPartIndex, string converterId)
        {
            // An index past the end leaves the option unset: with parts ["a", "$b"], index 1
            // binds, while index 2 does nothing.
            if (FuncParts.Count > funcPartIndex)
            {
                string value = FuncParts[funcPartIndex];
                // A part starting with "$" becomes a binding through FuncPartToBindingPath and
                // uses converterId; a literal part is stored as a string, and converterId is then
                // ignored.
                if (value.StartsWith("$", StringComparison.CurrentCulture))
                {
                    SetOptionFromBinding(key, LegacyFormConverter.FuncPartToBindingPath(value), converterId);
                }
                else
                {
                    // The key is used as is, so a dotted key is not split here, unlike in
                    // SetOption.
                    Item.Options[key] = value;
                }
            }
            return this;
        }
        public FormItemBuilder SetOptionFromFunc(IList<string> keyPath, int funcPartIndex)
        {
            return SetOptionFromFunc(keyPath, funcPartIndex, null);
        }
        public FormItemBuilder SetOptionFromFunc(IList<string> keyPath, int funcPartIndex, string converterId)
        {
            if (FuncParts.Count > funcPartIndex)
            {
                string value = FuncParts[funcPartIndex];
                if (value.StartsWith("$", StringComparison.CurrentCulture))
                {
                    SetOptionFromBinding(keyPath, LegacyFormConverter.FuncPartToBindingPath(value), converterId);
                }
                else
                {
                    IDictionary<string, object> dict = GetLastDictionary(keyPath);
                    dict[keyPath[keyPath.Count - 1]] = value;
                }
            }
            return this;
        }
        public FormItemBuilder CreateBinding(string converterId = null, string targetPath = "@value")
        {
            if (NeedsBinding)
            {
                // The item's own value binding always comes first; the steps below only add
                // entries to the converter's shared data sources.
                CreateDataBinding(targetPath, converterId: converterId);
                if (!string.IsNullOrEmpty(_formCell.QueryString))
                {
                    CreateQueryStringDataBinding();
                }
                // The XML mapping is skipped when CreateXmlMapping is false or when the cell's
                // field type is 14.
                if (!string.IsNullOrEmpty(_formCell.AddInfo2) && CreateXmlMapping &&
                    _formCell.FieldType != 14)
                {
                    CreateXmlBinding();
                }
            }
            return this;
        }
        public FormItemBuilder CreateDataBinding(string targetPath, string sourcePath = null, string converterId = null)
        {
            // The source path defaults to ValueName and always goes through
            // BuildDefaultBindingPath.
            var bindingObject = new DictionaryObject
                {
                    {"targetPath", targetPath},
                    {"sourcePath", LegacyFormConverter.BuildDefaultBindingPath(sourcePath ?? ValueName)}
                };
            if (!string.IsNullOrEmpty(converterId))
            {
                bindingObject["converter"] = converterId;
            }
            Item.Bindings.Add(bindingObject);
            return this;
        }
        private void CreateXmlBinding()
        {
            NewFormItem xmlDataSource = _converter.AssertXmlDataSource();

            // Each semicolon-separated path gets its own id: with ValueName "V" and AddInfo2
            // "x;y", V maps to prefix+x and V_1 maps to prefix+y. An existing mapping with the
            // same id is overwritten.
            string[] paths = _formCell.AddInfo2.Split(';');
            int n = 0;
            foreach (string path in paths)
            {
                string xmlPath = _converter.XmlPathPrefix + path;
                string id = ValueName + (n > 0 ? "_" + n : string.Empty);
                ((IDictionary<string, object>)xmlDataSource.Options["mapping"])[id] = xmlPath;
                ++n;
            }
        }
        private void CreateQueryStringDataBinding()
        {
            NewFormItem dataSource = _converter.AssertQueryStringDataComponent();
            IList<DictionaryObject> bindings = dataSource.Bindings;
            // The query-string source writes the parameter, as "#" plus its name, into this item's
            // value path.
            var bindingObject = new DictionaryObject
            {
                {"targetPath", new[] {"#" + _formCell.QueryString}},
                {"sourcePath", LegacyFormConverter.BuildDefaultBindingPath(ValueName)}
            };
            bindings.Add(bindingObject);

            // A query string of the form "F" followed only by digits also feeds the record source;
            // "F12" gives the field id "12".
            Match match = _rexFieldId.Match(_formCell.QueryString);
            if (match.Success)
            {
                NewFormItem recordDataSource = _converter.AssertBusinessObjectDataSource();
                string fieldId = match.Groups[1].Value;
                // The item's infoAreaId is copied to the record source only if the item has one
                // and the source has none yet, so the first item to supply one wins.
                string infoAreaId = Item.Options.GetAsString("infoAreaId", string.Empty);
                if (!string.IsNullOrEmpty(infoAreaId) && !recordDataSource.Options.ContainsKey("infoAreaId"))
                {
                    recordDataSource.Options.Add("infoAreaId", infoAreaId);
                }
                bindings = recordDataSource.Bindings;
                bindingObject = new DictionaryObject
                {
                    {"targetPath", new[] {"businessObject", string.Format(CultureInfo.CurrentCulture, "BusinessObjectBindingPart({0})", fieldId)}},
                    {"sourcePath", LegacyFormConverter.BuildDefaultBindingPath(ValueName)}
                };
                bindings.Add(bindingObject);
                // The field id is appended to the record source's "fields" list, which is expected
                // to be a List<object>.
                var fields = (List<object>)recordDataSource.Options["fields"];
                fields.Add(fieldId);
            }
        }
        public FormItemBuilder AddEvent(string eventName, FormEventHandlerType type, string handler)
        {
            // A null or empty handler adds no event, so callers can pass optional handlers without
            // checking them.
            if (!string.IsNullOrEmpty(handler))
            {
                Item.Events.Add(new FormEvent(eventName, type, handler));
            }
            return this;
        }
        private readonly LegacyFormConverter _converter;
        private readonly LegacyFormCell _formCell;
        private readonly string[] _funcParts;
        private readonly string _itemId;
        private readonly NewForm _newForm;
        /// <summary>
        /// Shared by every instance; group 1 captures the digits after the leading F.
        /// </summary>
        private static readonly Regex _rexFieldId = new Regex(@"^F([0-9]*)$");
    }
}
