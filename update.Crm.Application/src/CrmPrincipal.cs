namespace update.Crm
{
	using update.Lib.Contracts;
	using update.Lib.Contracts.Services;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Lib;

	/// <summary>
	/// Implements the resp.person specific part of the <see cref="System.Security.Principal.IPrincipal"/> interface
	/// </summary>
	[Export(typeof (ICrmPrincipalBase), Scope = "$transient")]
	internal sealed class CrmPrincipal : CrmPrincipalBase, ICrmPrincipal
	{
		private string _companyRecordLabel;
		private string _personRecordLabel;	

		/// <summary>
		/// Initializes a new instance of the <see cref="CrmPrincipal"/> class.
		/// </summary>
		/// <param name="services">The services.</param>
		/// <param name="credentials">The login credentials to serialize.</param>
		/// <remarks>This principal instance is serialized as user data in an ASP.Net authentication ticket.</remarks>
		public CrmPrincipal(IServiceLocator services, ICredentials credentials)
			: base(services, credentials)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CrmPrincipal"/> class.
		/// </summary>
		/// <param name="principal">The other principal object to clone from.</param>
		public CrmPrincipal(ICrmPrincipalBase principal)
			: base(principal)
		{
			// The cast throws InvalidCastException when cloning from any other ICrmPrincipalBase
			// implementation.
			var principalBase = (CrmPrincipal)principal;
			// Copies the captions already built, so a clone does not rebuild them.
			_companyRecordLabel = principalBase._companyRecordLabel;
			_personRecordLabel = principalBase._personRecordLabel;
		}

		/// <summary>
		/// Gets the person table caption
		/// </summary>
		public string PersonTableCaption
		{
			get
			{
				// Built lazily on first access from Person and then cached; a null result from the
				// builder means it is rebuilt on every access.
				AssertPersonRecordLabel();
				return _personRecordLabel;
			}
		}

		/// <summary>
		/// Gets the company table caption
		/// </summary>
		public string CompanyTableCaption
		{
			get
			{
				// Built lazily on first access from Company and cached the same way.
				AssertCompanyRecordLabel();
				return _companyRecordLabel;
			}
		}

		/// <summary>
		/// Clones this  instance.
		/// </summary>
		/// <returns>The clone of this instance.</returns>
		public override object Clone()
		{
			// Uses the copy constructor, so cached captions are carried over.
			return new CrmPrincipal(this);
		}

		/// <summary>
		/// Asserts the person table caption is initialized.
		/// </summary>
		private void AssertPersonRecordLabel()
		{
			if (_personRecordLabel != null) return;
			_personRecordLabel = TableCaptionTools.Build(Person).Text;
		}

		/// <summary>
		/// Asserts the company table caption is initialized.
		/// </summary>
		private void AssertCompanyRecordLabel()
		{
			if (_companyRecordLabel != null) return;
			_companyRecordLabel = TableCaptionTools.Build(Company).Text;
		}
	}
}
