using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using update.Configuration.Contracts;
using update.Configuration.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;


namespace update.Configuration
{
    /// <summary>
    /// Dynamically access texts form a configuration. Always use current crm language.
    /// </summary>
    [Export(Name = "Texts", Scope = "update/Session/Configuration")]
    public class Texts : DynamicObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Texts"/> class.
        /// </summary>
        /// <param name="session">The session.</param>
        public Texts(IConfigurationSession session)
        {
            // The instance follows session configuration changes; cached texts are dropped on each
            // change.
            _session = session;
            _configuration = _session.Configuration;
            _crmLanguage = _session.CrmLanguage;
            _session.ConfigurationChanged += OnConfigurationChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Texts"/> class using an existing configuration.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="crmLanguage">The CRM language.</param>
        public Texts(IConfiguration configuration, LanguageUid crmLanguage)
        {
            // No session means no change subscription, so this instance keeps the given
            // configuration and language for its lifetime.
            _session = null;
            _configuration = configuration;
            _crmLanguage = crmLanguage;
        }
        
        #endregion

        #region Fields
        
        private readonly IConfigurationSession _session;
        /// <summary>
        /// Keys are full text ids such as "TXT_Group_3", compared ordinally.
        /// </summary>
        private readonly Dictionary<string, string> _dictionary = new Dictionary<string, string>(StringComparer.Ordinal);
        private IConfiguration _configuration;
        private LanguageUid _crmLanguage;
        
        #endregion

        #region Properties

        /// <summary>
        /// Gets the texts from the current session.
        /// </summary>
        /// <value>The current.</value>
        public static dynamic Current
        {
            get { return For(Session.Current); }
        }

        /// <summary>
        /// Gets the dictionary.
        /// </summary>
        /// <value>The dictionary.</value>
        protected Dictionary<string, string> Dictionary
        {
            get { return _dictionary; }
        }

        /// <summary>
        /// Gets the texts from the specified session.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <returns></returns>
        public static dynamic For([NotNull] IServiceLocator services)
        {
            if(services == null) throw new ArgumentNullException("services");
            // Returns dynamic so callers can use dynamic member access, e.g.
            // Texts.Current.TXT_Group_0.
            return services.Get<Texts>("Texts");
        }

        /// <summary>
        /// Returns the Texts instance explicitly.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <returns></returns>
        public static Texts As([NotNull] IServiceLocator services)
        {
            if(services == null) throw new ArgumentNullException("services");
            return services.Get<Texts>("Texts");
        }

        #endregion

        #region Methods

        /// <summary>
        /// Provides the implementation for operations that get member values. Classes derived from the <see cref="T:System.Dynamic.DynamicObject"/> class can override this method to specify dynamic behavior for operations such as getting a value for a property.
        /// </summary>
        /// <param name="binder">Provides information about the object that called the dynamic operation. The binder.Name property provides the name of the member on which the dynamic operation is performed. For example, for the Console.WriteLine(sampleObject.SampleProperty) statement, where sampleObject is an instance of the class derived from the <see cref="T:System.Dynamic.DynamicObject"/> class, binder.Name returns "SampleProperty". The binder.IgnoreCase property specifies whether the member name is case-sensitive.</param>
        /// <param name="result">The result of the get operation. For example, if the method is called for a property, you can assign the property value to <paramref name="result"/>.</param>
        /// <returns>
        /// true if the operation is successful; otherwise, false. If this method returns false, the run-time binder of the language determines the behavior. (In most cases, a language-specific run-time exception is thrown.)
        /// </returns>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            string s;
            // A member name that is not a valid text id makes the dynamic access fail.
            var r = TryGet(binder.Name, out s);
            result = s;
            return r;
        }

        /// <summary>
        /// Tries to get the text for the given text id.
        /// </summary>
        /// <param name="textId">The text id.</param>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        public bool TryGet(string textId, out string result)
        {
            result = null;
            string textGroupName;
            int index;
            if (!TextTools.TryParseTextId(textId, out textGroupName, out index))
            {
                return false;
            }
            // One lock covers both lookup and group load, so a group is loaded once per cache
            // fill.
            lock (Dictionary)
            {
                if (Dictionary.TryGetValue(textId, out result))
                {
                    return true;
                }
                // A group that cannot be loaded still returns true with a null result, so a
                // missing group yields null rather than a binder error.
                if (!TryInsertTextGroup(textGroupName))
                {
                    return true;
                }
                // Returns false when the group loaded but has no text at that index.
                return Dictionary.TryGetValue(textId, out result);
            }
        }

        /// <summary>
        /// Gets a specific text.
        /// </summary>
        public string this[string textId]
        {
            get
            {
                string result;
                return TryGet(textId, out result) ? result : null;
            }
        }

        /// <summary>
        /// Adds every text of the group under "TXT_&lt;group&gt;_&lt;index&gt;", with indexes
        /// counted from 0 in enumeration order; null entries are stored as null.
        /// </summary>
        private bool TryInsertTextGroup(string textGroupName)
        {
            var textGroup = TextTools.GetTextGroup(_configuration, textGroupName, _crmLanguage);
            if (textGroup ==  null)
            {
                return false;
            }
            var i = 0;
            foreach (var text in textGroup.Texts)
            {
                Dictionary["TXT_" + textGroup.Name + "_" + i++] = text == null ? null : text.Text;
            }
            return true;
        }

        /// <summary>
        /// This runs under the dictionary lock, so it does not overlap with TryGet on another thread.
        /// </summary>
        private void OnConfigurationChanged(object sender, EventArgs e)
        {
            lock (Dictionary)
            {
                Dictionary.Clear();
                _configuration = _session.Configuration;
                _crmLanguage = _session.CrmLanguage;
            }
        }

        #endregion
    }
}
