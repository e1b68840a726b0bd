/*
 * Returns a user's launcher GUID from the User info area, creating and storing a new one on first
 * request. GetGuid finds the user by name. When the stored value is empty, it generates a GUID and
 * calls SaveGuidForLauncher, which writes it to that user's record through a write cursor.
 */
using update.Crm.Contracts;
using System;
using System.Linq;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Data
{
    public static class GuidForLauncherProvider
    {
        /// <summary>
        /// Returns null when the User service is missing or the name matches zero or several
        /// records. A newly generated value is returned even if the save finds no session or
        /// service and writes nothing.
        /// </summary>
        public static string GetGuid(IServiceContainer services, string username)
        {
            var userService = services.GetInfoAreaService(InfoArea.User);

            if (userService != null)
            {
                var findUserCommand = userService.CreateCommand<IFindCommand>();

                // Only the name and launcher GUID fields are requested; the record id used for
                // saving is taken from the result's RecordId.
                findUserCommand.OutputFields.Add(new[] { (int)UserDataField.Name, (int)UserDataField.GuidForLauncher });

                findUserCommand.Filter = Filter.Equals((int)UserDataField.Name, username);

                var userResult = findUserCommand.Execute();

                if (userResult != null && userResult.Count() == 1)
                {
                    var user = userResult.First();
                    var guid = user.Get((int)UserDataField.GuidForLauncher);
                    if (string.IsNullOrEmpty(guid))
                    {
                        // The "N" format yields 32 hexadecimal digits without hyphens or braces.
                        guid = Guid.NewGuid().ToString("N");
                        SaveGuidForLauncher(services, user.RecordId, user.Get((int)UserDataField.Name), guid);
                    }
                    return guid;
                }
            }

            return null;
        }

        public static void SaveGuidForLauncher(IServiceContainer services, RecordId userId, string username, string uid)
        {
            var coreSession = services.Get<ISession>();
            if (coreSession != null)
            {
                var userService = services.GetInfoAreaService(InfoArea.User);
                if (userService != null)
                {
                    var ersInfoAreaIndex = userService.Schema.InfoAreaIndex;

                    // The cursor targets the user record by its 64-bit id, and only the launcher
                    // GUID field is written.
                    using (var cursor = coreSession.CreateWriteCursor(ersInfoAreaIndex, userId.ToInt64()))
                    {
                        cursor.Fields = new[]
                            {
                                new WriteCursorField
                                {
                                    FieldId = (int) UserDataField.GuidForLauncher, //uid
                                    Value = uid
                                },
                            };
                        // Unlike FormatFlagWriter, this write does not set the flags that disable
                        // rights checks and data events.
                        cursor.Flags = CursorFlags.RelevanceLockEnabled | CursorFlags.ExclusiveLockDisabled | CursorFlags.ValidationEnabled;
                        cursor.Flags2 = CursorFlags2.ProtocolEnabled;
                        cursor.Open();
                        cursor.Write();

                        cursor.Close();
                    }
                }
            }
        }

    }
}
