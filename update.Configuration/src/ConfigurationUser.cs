/*
 * Wraps a User together with a name and a rep group id supplied by the caller. The configuration
 * id is copied from the user at construction and can be reassigned later, while the rep group id
 * is fixed. A name equal to "SU" in any letter case makes the user a superuser.
 */
namespace update.Configuration
{
    using System;
    using System.Globalization;

    using update.Configuration.Contracts;

    internal class ConfigurationUser : IConfigurationUser
    {
        private readonly User _user;

        private readonly int _repGroupId;

        internal ConfigurationUser(string userName, int repGroupId, User user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            this._user = user;
            // Copied once, so later changes to the user's configuration id are not reflected here.
            this.ConfigurationId = this._user.ConfigurationId;
            this.Name = userName;
            this._repGroupId = repGroupId;
        }

        public int ConfigurationId { get; set; }

        public string Name { get; private set; }

        public int RepGroupId
        {
            get
            {
                return this._repGroupId;
            }

            set
            {
                // Any assignment throws InvalidOperationException; the value can only be given
                // through the constructor.
                throw new InvalidOperationException("Property 'IConfigurationUser.RepGroupId' is read-only. It must not be set!");
            }
        }

        public bool IsSuperUser
        {
            get
            {
                // Example: "su" and "Su" match, while a null Name compares below "SU" and is not a
                // superuser.
                return String.Compare(this.Name, "SU", StringComparison.OrdinalIgnoreCase) == 0;
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "Name: {0}, RepGroupId: {1}", this.Name, this.RepGroupId);
        }
    }
}
