/*
 * Holds a form being rebuilt from legacy data as mutable collections, then flattens it into a Form
 * contract. Callers fill Items, Events and the two attribute dictionaries, can look up items by id
 * with GetItem, and call ToForm once filling is done. ToForm builds new arrays, so later changes
 * to this object do not reach a Form that was already produced.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Lib.Collections;

namespace update.Configuration.UnitServices.LegacyFormConversion
{
    internal class NewForm
    {
        public NewForm(string name)
        {
            this.Name = name;
            this.Items = new List<NewFormItem>();
            this.Events = new List<FormEvent>();
            this.DomElementAttributes = new Dictionary<string, string>();
            this.Css = new Dictionary<string, string>();
        }

        public string Name { get; set; }

        public IList<NewFormItem> Items { get; private set; } 

        public IList<FormEvent> Events { get; private set; }

        public IDictionary<string, string> DomElementAttributes { get; private set; }

        public IDictionary<string, string> Css { get; private set; }

        /// <summary>
        /// Returns the first item whose ItemId matches by ordinal string equality. If ids are
        /// duplicated the earlier item wins, and an unknown id gives null.
        /// </summary>
        public NewFormItem GetItem(string itemId)
        {
            return this.Items.FirstOrDefault(item => item.ItemId == itemId);
        }

        public Form ToForm()
        {
            // Each item converts itself through ToFormItem. Both dictionaries become FormAttribute
            // key/value pairs in the dictionaries' enumeration order.
            return new Form()
            {
                Name = this.Name,
                Items = this.Items.Select(item => item.ToFormItem()).ToArray(), 
                Events = this.Events.ToArray(),
                DomElementAttributes = this.DomElementAttributes.Select(kvp => new FormAttribute(kvp.Key, kvp.Value)).ToArray(),
                StyleAttributes = this.Css.Select(kvp => new FormAttribute(kvp.Key, kvp.Value)).ToArray(),
            };
        }
    }
}
