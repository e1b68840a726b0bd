using update.Web.Base;

namespace update.Web.Pages
{
    /// <summary>
    /// Base class for administration pages
    /// </summary>
    public class BaseAdminPage : BasePage
    {
        protected override bool OnLogin()
        {
            var userIsPublic = base.OnLogin(); // login anonym user

            // Even after a successful login, only super users are admitted; anyone else is
            // denied access.
            if (userIsPublic && !CrmBaseSession.User.IsSuperUser)
            {
                OnAccessDenied();
                userIsPublic = false;
            }

            return userIsPublic;
        }
    }
}
