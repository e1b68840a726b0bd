#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security.Principal;

using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.InfoAreaServices;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

#endregion

namespace update.Crm {
	/// <summary>
	/// Base class for identification when authenticated to an applciation.
	/// </summary>
	[Export(typeof(ICrmPrincipalBase), Scope = "$transient")]
	public class CrmPrincipalBase
		: ICrmPrincipalBase, IComparable, ICloneable, IPrincipal, IEquatable<CrmPrincipalBase>, IIdentity {
		private readonly string _loginName;
		private readonly IServiceLocator _services;

		private Company _company;
		private Person _person;
		private Prospect _prospect;
		private RepUser _rep;
		private RepUser _repOrgGroup;

		/// <summary>
		/// -1 marks an unset rep ID until the constructor copies the session values.
		/// </summary>
		private readonly int _repGroupId = -1;
		private readonly int _repId = -1;
		private readonly string _repName = string.Empty;
		private readonly string _userName = string.Empty;

		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="services"> 
		/// The service locator providing the session of the user.
		/// </param>
		/// <param name="credentials">
		/// The credentials the user provided and that can be used to authenticate 
		/// him to another system for example.
		/// </param>
		public CrmPrincipalBase(IServiceLocator services, ICredentials credentials) {
			_services = services;

			// The session values are read once here; later session changes are not reflected in
			// this principal.
			var session = services.Get<ISession>();

			Credentials = credentials;
			_loginName = session.LoginName;
			_repName = session.RepName;
			_userName = session.UserName;
			AliasUserName = session.AliasUserName;
			_repId = session.RepId;
			_repGroupId = session.RepGroupId;
		}

		protected CrmPrincipalBase(ICrmPrincipalBase principal) {
			// Throws InvalidCastException when the given principal is not a CrmPrincipalBase.
			var source = (CrmPrincipalBase)principal;

			_services = source._services;
			Credentials = source.Credentials;
			_loginName = source._loginName;
			_repId = source._repId;
			_repGroupId = source._repGroupId;
			_repName = source._repName;
			_userName = source._userName;
			AliasUserName = source.AliasUserName;
			// Already loaded records are shared with the source, so a clone does not load them
			// again.
			_company = source._company;
			_person = source._person;
			_prospect = source._prospect;
			_rep = source._rep;
			_repOrgGroup = source._repOrgGroup;
		}

		protected IServiceLocator Services {
			get { return _services; }
		}

		/// <summary>
		/// Gets the sales rep. user identified by the user.
		/// </summary>
		public RepUser Rep {
			get {
				// The rep and its group leader load together on first access; this throws when the
				// session has no valid sales rep.
				AssertRep();
				return _rep;
			}
		}

		/// <summary>
		/// Gets the parent rep. which is also the group administrator. 
		/// </summary>
		public RepUser RepOrgGroup {
			get {
				AssertRep();
				return _repOrgGroup;
			}
		}

		/// <summary>
		/// Gets the <see cref="BusinessObjects.Company"/> this principal is 
		/// associated with.
		/// </summary>
		public Company Company {
			get {
				AssertCompany();
				return _company;
			}
		}

		/// <summary>
		/// Gets the <see cref="BusinessObjects.Person"/> this principal is 
		/// associated with.
		/// </summary>
		public Person Person {
			get {
				AssertPerson();
				return _person;
			}
		}

		/// <summary>
		/// Gets the <see cref="BusinessObjects.Prospect"/> this principal is 
		/// associated with.
		/// </summary>
		public Prospect Prospect {
			get {
				AssertProspect();
				return _prospect;
			}
		}

		/// <summary>
		/// Only for security zones security that interiors the server infrastructure.
		/// </summary>
		/// <param name="role">
		/// Any role ID definition is possible.
		/// Currently we handle 'su' and 'administration' for the process
		/// states of system defined role IDs.
		/// </param>
		/// <returns>
		/// A value that indicates whether the principal is a member of the 
		/// specified <paramref name="role">role</paramref>.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		bool IPrincipal.IsInRole(string role) {
			// "su" is answered from the user name alone, without asking the process service.
			if (string.Compare(role, "su", StringComparison.OrdinalIgnoreCase) == 0)
				return IsSuperUser;

			// "administration" is mapped to a fixed process ID; any other role string is used as a
			// process ID directly.
			var roleId =
				string.Compare(role, "administration", StringComparison.OrdinalIgnoreCase) == 0
					? "50050040"
					: role;
			return Services.Get<ICrmProcessService>().GetProcessState(roleId) == ProcessState.Active;
		}

		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		IIdentity IPrincipal.Identity {
			get { return this; }
		}

		public DateTime LastLoginDate {
			get; set;
		}

		public ICredentials Credentials {
			get;
			private set;
		}

		public string LoginName {
			get { return _loginName; }
		}

		public bool IsSuperUser {
			// Either the login name or the user name matching the super user name is enough.
			get { return UserTools.IsSuperUserName(_loginName) || UserTools.IsSuperUserName(_userName); }
		}

		public string AliasUserName {
			get;
			set;
		}

		public int RepId {
			get { return _repId; }
		}

		public int RepGroupId {
			get { return _repGroupId; }
		}

		public string UserName {
			get { return _userName; }
		}

		public string RepName {
			get { return _repName; }
		}

		IBusinessObject ICrmPrincipalBase.Rep {
			get { return Rep; }
		}

		IBusinessObject ICrmPrincipalBase.RepOrgGroup {
			get { return RepOrgGroup; }
		}

		IBusinessObject ICrmPrincipalBase.Company {
			get { return Company; }
		}

		IBusinessObject ICrmPrincipalBase.Person {
			get { return Person; }
		}

		IBusinessObject ICrmPrincipalBase.Prospect {
			get { return Prospect; }
		}

		#region IComparable / ICloneable / IEquatable<CrmPrincipalBase> Members

		public int CompareTo(object obj) {
			// Throws InvalidCastException for a non-principal; the null check only catches a null
			// argument.
			var other = (ICrmPrincipalBase)obj;
			if (other == null)
				throw new ArgumentNullException("obj");

			// Compares this name against the other one: a principal whose login name sorts later
			// compares as bigger.
			return string.Compare(_loginName, other.LoginName, true, CultureInfo.CurrentCulture);
		}

		public virtual object Clone() {
			return new CrmPrincipalBase(this);
		}

		public bool Equals(CrmPrincipalBase other) {
			if (other == null)
				return false;
			if (ReferenceEquals(this, other))
				return true;

			// Equality is by login name only, ignoring case under the current culture, to match
			// GetHashCode.
			return CompareTo(other) == 0;
		}

		#endregion

		#region IIdentity Members

		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		string IIdentity.Name {
			get { return LoginName; }
		}

		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		string IIdentity.AuthenticationType {
			get { return UserTools.CrmAuthenticationType; }
		}

		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		bool IIdentity.IsAuthenticated {
			// Every instance reports itself authenticated, since it is built only from a session.
			get { return true; }
		}

		#endregion

		#region Object Overrides

		public override bool Equals(object obj) {
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// Only an instance of the same type can be equal; equality is then by login name.
			if (obj.GetType() != GetType())
				return false;

			return Equals((CrmPrincipalBase)obj);
		}

		public override int GetHashCode() {
			return StringComparer.CurrentCultureIgnoreCase.GetHashCode(_loginName);
		}

		public override string ToString() {
			return string.Format(CultureInfo.CurrentCulture, "UserName: {0}", _userName);
		}

		#endregion

		private void AssertCompany() {
			if (_company != null)
				return;

			// The rep must load first because the company is looked up through the rep link.
			var repUser = Rep;
			// Rights are ignored so the user's own records load even when the user could not read
			// them directly.
			using (SecurityZone.Enter(new SecurityZoneOptions { IgnoreRights = true })) {
				var infoArea = Services.GetInfoAreaService("FI");
				// When no record is linked, an empty company is kept, so this lookup is not
				// repeated.
				_company = infoArea.FindFirst<Company>(repUser.AsLink(), infoArea.Schema.FieldIds) ??
						   new Company(infoArea);
			}
		}

		private void AssertPerson() {
			if (_person != null)
				return;

			var repUser = Rep;
			using (SecurityZone.Enter(new SecurityZoneOptions { IgnoreRights = true })) {
				var infoArea = Services.GetInfoAreaService("KP");
				// As with the company, an empty person stands in when none is linked.
				_person = infoArea.FindFirst<Person>(repUser.AsLink(), infoArea.Schema.FieldIds) ?? new Person(infoArea);
			}
		}

		private void AssertRep() {
			if (_rep != null)
				return;

			var repUserId = RepId;
			var infoArea = Services.GetInfoAreaService("ID");
			_rep = infoArea.CreateCommand<IFindCommand>()
						   .Select(infoArea.Schema.FieldIds)
						   .Where(RepTools.CreateFilterFor(repUserId))
						   .ExecuteSingle().As<RepUser>();

			if (_rep == null)
				throw new InvalidOperationException("The session is not associated with a valid sales rep.");

			// Field 2 of the rep holds the ID of its organization group leader.
			var orgGroupId = _rep.Get(2);
			if (string.IsNullOrEmpty(orgGroupId)) {
				// No organization group assigned to this particular rep, so this
				// rep _is_ the group leader itself!
				_repOrgGroup = null;
			}
			else {
				// Load the group leader
				IFilterNode filter = RepTools.CreateFilterFor(int.Parse(orgGroupId, CultureInfo.CurrentCulture));
				// This may still yield null when no rep matches the group ID.
				_repOrgGroup = infoArea.CreateCommand<IFindCommand>()
									   .Where(filter)
									   .SelectAll()
									   .ExecuteSingle()
									   .As<RepUser>();
			}
		}

		private void AssertProspect() {
			if (_prospect != null)
				return;

			var repUser = Rep;
			var infoArea = Services.GetInfoAreaService<ProspectsService>("II");

			// When the rep has no prospect one is created, so this getter can add a record.
			_prospect = (infoArea.FindFor(repUser, infoArea.Schema.FieldIds)
						?? infoArea.CreateFor(repUser)).As<Prospect>();
		}

		#region Operators

		/// <summary>
		/// The equality operator for comparing two principals.
		/// </summary>
		/// <param name="left"> 
		/// The first principal to compare.
		/// </param>
		/// <param name="right"> 
		/// The second principal to compare.
		/// </param>
		/// <returns>
		/// <c>true</c> - the two principals are equal. <para/>
		/// <c>false</c> - the two principals are different.
		/// </returns>
		public static bool operator ==(CrmPrincipalBase left, CrmPrincipalBase right) {
			// Uses object.Equals, which handles nulls before calling the override.
			return Equals(left, right);
		}

		/// <summary>
		/// The inequality operator for comparing two principals.
		/// </summary>
		/// <param name="left"> 
		/// The first principal to compare.
		/// </param>
		/// <param name="right"> 
		/// The second principal to compare.
		/// </param>
		/// <returns>
		/// <c>false</c> - the two principals are equal. <para/>
		/// <c>true</c> - the two principals are different.
		/// </returns>
		public static bool operator !=(CrmPrincipalBase left, CrmPrincipalBase right) {
			return !Equals(left, right);
		}

		/// <summary>
		/// The 'smaller' then operator for comparing two principals.
		/// </summary>
		/// <param name="left"> 
		/// The first principal to compare.
		/// </param>
		/// <param name="right"> 
		/// The second principal to compare.
		/// </param>
		/// <returns>
		/// <c>true</c> - the <paramref name="left"/> principal is 'smaller' then the 
		/// <paramref name="right"/> principal. <para/>
		/// <c>false</c> - the <paramref name="left"/> principal is not 'smaller' then 
		/// the <paramref name="right"/> principal.
		/// </returns>
		public static bool operator <(CrmPrincipalBase left, CrmPrincipalBase right) {
			// Throws NullReferenceException when left is null, and InvalidCastException is not
			// possible here since both are principals.
			return left.CompareTo(right) < 0;
		}

		/// <summary>
		/// The 'bigger' then operator for comparing two principals.
		/// </summary>
		/// <param name="left"> 
		/// The first principal to compare.
		/// </param>
		/// <param name="right"> 
		/// The second principal to compare.
		/// </param>
		/// <returns>
		/// <c>true</c> - the <paramref name="left"/> principal is 'bigger' then the 
		/// <paramref name="right"/> principal. <para/>
		/// <c>false</c> - the <paramref name="left"/> principal is not 'bigger' then 
		/// the <paramref name="right"/> principal.
		/// </returns>
		public static bool operator >(CrmPrincipalBase left, CrmPrincipalBase right) {
			return left.CompareTo(right) > 0;
		}

		#endregion
	}
}
