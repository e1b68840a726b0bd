#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

using update.Crm.Contracts;
using update.Crm.Contracts.Exceptions;
using update.Lib.Contracts.Exceptions;

#endregion

namespace update.Crm {
	/// <summary>
	/// Static methods dealing with users are provide by this class.
	/// <para/>
	/// The CRM server differentiates between <b>regular users</b>, the 
	/// <b>super user</b> and <b>anonymous users</b>; sometimes referred to as 
	/// <b>web users</b>. When a user logs into a client, he will typically sign in 
	/// as a regular user. Under exceptional circumstances the user may cause a 
	/// superuser session to be opened. In both cases the user must provide his user 
	/// name and a password which both will be verified when he signs in the 
	/// client-server session.
	/// <para/>
	/// This class provides information which user names are reserved for such 
	/// special users.
	/// </summary>
	public static class UserTools {
		/// <summary>
		/// The name of the published super user.
		/// </summary>
		public const string SuperUserName = "SU";

		/// <summary>
		/// The user names stored in the database are encrypted; this is the name of 
		/// the encryption key used.
		/// </summary>
		internal const string EncryptionKeyName = "update.eight.users";

		/// <summary>
		/// The authentication type that is used in Crm authentication.
		/// </summary>
		public const string CrmAuthenticationType = "Crm";

		/// <summary>
		/// The sequence of characters that form the 'marker' for an automatically 
		/// signing user.
		/// </summary>
		public const string AutoSignInUserPrefix = "*%";

		/// <summary>
		/// Determines whether the given user name is the super user.
		/// </summary>
		/// <param name="userName">
		/// User name to check.
		/// </param>
		/// <returns>
		/// <c>true</c> - the given user name is the super user. <para/>
		/// <c>false</c> - the user name is not the super user.
		/// </returns>
		public static bool IsSuperUserName(string userName) {
			// The argument order does not matter because the comparison is symmetric.
			return EqualsUserName(SuperUserName, userName);
		}

		/// <summary>
		/// Compares two user names.
		/// </summary>
		/// <param name="userName1">
		/// First user name.
		/// </param>
		/// <param name="userName2">
		/// Second user name.
		/// </param>
		/// <returns>
		/// <c>true</c> - the given user names are equal. <para/>
		/// <c>false</c> - the given user names are different.
		/// </returns>
		public static bool EqualsUserName(string userName1, string userName2) {
			// Ordinal comparison ignoring case, so "su" and "Su" both match the super user name;
			// two null names compare equal and a null never equals a non-null name.
			return string.Compare(userName1, userName2, StringComparison.OrdinalIgnoreCase) == 0;
		}

		/// <summary>
		/// Asserts whether the Thread.CurrentPrincipal is an <b>authenticated</b> principal.
		/// </summary>
		/// <returns>
		/// <c>true</c> when the thread has a valid authenticated pricipal, 
		/// otherwise <c>false</c>
		/// </returns>
		/// <remarks>
		/// Single sign in can only be possible when the thread has already signed in as Crm user.
		/// </remarks>
		public static bool IsSingleSignInPossible() {
			// The principal is per thread, so the answer depends on the thread calling this.
			var principal = Thread.CurrentPrincipal;
			if (principal == null) {
				return false;
			}

			// Any principal whose identity reports itself authenticated counts, not only a Crm
			// principal.
			return principal.Identity.IsAuthenticated;
		}

		/// <summary>
		/// Validates wheter the authentication is still valid or has expired.
		/// </summary>
		/// <param name="session">
		/// The session to validate the authentication.
		/// </param>
		/// <returns>
		/// <c>true</c> - the authentication is still valid. <para/>
		/// <c>false</c> - the authentication is not valid anymore because it has 
		/// expired.
		/// </returns>
		public static bool IsAuthenticationValid(ICrmBaseSession session) {
			// Only the three listed login failures map to false; any other exception from the
			// session escapes to the caller.
			try {
				// Returning normally from the assertion is taken as proof that the authentication
				// is still valid.
				session.AssertAuthenticated();
				return true;
			}
			catch (LoginExpiredException) {
				return false;
			}
			catch (InvalidLoginException) {
				return false;
			}
			catch (AccessDeniedException) {
				return false;
			}
		}
	}
}
