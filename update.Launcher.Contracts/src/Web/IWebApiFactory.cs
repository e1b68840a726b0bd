/*
 * Builds an IWebApi for a non-null URL, optionally with single sign-in and a station number.
 */
#region Using Directives

using update.Lib.Contracts.Annotations;

#endregion

namespace update.Launcher.Contracts.Web
{
    public interface IWebApiFactory
    {
        IWebApi CreateWebApi([NotNull] string url, bool useSingleSignIn = false, int? clientStationNumber = null);
    }
}
