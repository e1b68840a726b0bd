namespace update.Crm
{
	using System;
	using System.Xml;
	
	using update.Lib.Xml;
	using update.Crm.Contracts;

	/// <summary>
	/// Implements the crm application settings.
	/// </summary>
	internal sealed class CrmApplicationSettings : ICrmApplicationSettings
	{
		private bool _isVerbose = false;
		private string _mailServer;
		private string _supportEmailAddress;

		/// <summary>
		/// Gets the user defined name of the mail server
		/// </summary>
		public string MailServer
		{
			get { return _mailServer; }
		}

		/// <summary>
		/// Gets the e-mail address of the technical support
		/// </summary>
		/// <value>The support email address.</value>
		public string SupportEmailAddress
		{
			get { return _supportEmailAddress; }
		}

		/// <summary>
		/// Loads the configuration node.
		/// </summary>
		/// <param name="node">The node.</param>
		public void Load(XmlNode node)
		{
			if (node == null) throw new ArgumentNullException("node");

			// Each element keeps its current value when the element is absent, so Load can be
			// called again to layer partial sections.
			_mailServer = node.GetElementText("MailServer", _mailServer);
			// The pipe-separated list gives alternative element names for the support address.
			_supportEmailAddress = node.GetElementText("SupportEmailAddress|MailTo|TechnicalMailTo", _supportEmailAddress);
			// Boolean.Parse throws FormatException unless the text is "true" or "false" in any
			// casing; a missing element parses the previous value.
			_isVerbose = Boolean.Parse(node.GetElementText("IsVerbose", _isVerbose.ToString()));
		}
	}
}
