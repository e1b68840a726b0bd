/*
 * Supplies the fixed set of scope definitions, three scopes identified only by Name, which Get
 * returns as a list that callers receive directly.
 */
namespace Belnevo.Lib.OAuth2.Provider
{
    using System.Collections.Generic;

    using Belnevo.Lib.OAuth2.Contract;

    public static class Scopes
    {
        public static List<Contract.Scope> Get()
        {
            // A new list and new Scope objects are built on every call, so a caller that edits the
            // result does not change what later callers receive.
            return new List<Contract.Scope>()
                               {
                                   new Scope
                                       {
                                           Name = "MailMerge"
                                       },
                                   new Scope
                                       {
                                           Name = "DocumentEdit"
                                       },
                                   new Scope
                                       {
                                           Name = "AppLauncher"
                                       }
                               };
        }
    }
}
