/*
 * Runs the core engine through its contracts on a private copy of the sample data file. The
 * constructor copies the file into a new temp folder and Dispose deletes it; xUnit makes a new
 * instance per test, so each test writes only to its own copy. Login() opens the application and a
 * user session on that folder. Companies() and Rows() wrap the multi-info-area read cursor, so the
 * filter and hierarchy tests compare joined text rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using update.Crm.Core.Contracts;
using LanguageCode = update.Lib.Contracts.LanguageCode;
using Xunit;

namespace update.Crm.Core.Tests
{
    /// <summary>The engine's rules through the contracts, on a copy of the sample data file (FI=1, KP=2, user SU/crm).</summary>
    public class CoreEngineTests : IDisposable
    {
        /// <summary>
        /// These are info-area indexes in the sample data, not info-area ids.
        /// </summary>
        private const int FI = 1, KP = 2;
        private readonly string _directory = Path.Combine(Path.GetTempPath(), "crm-core-" + Guid.NewGuid().ToString("N"));

        public CoreEngineTests()
        {
            Directory.CreateDirectory(_directory);
            // The shared sample file next to the test binaries is only read; every write goes to
            // this copy.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "crm-data.xml"), Path.Combine(_directory, "crm-data.xml"));
        }

        public void Dispose()
        {
            // The true argument deletes the folder's contents along with it.
            Directory.Delete(_directory, true);
        }

        [Fact]
        public void LoginChecksThePasswordOfTheDataFile()
        {
            // The engine type is loaded by assembly-qualified name, and true makes a missing type
            // throw instead of returning null.
            var application = (IApplication)Activator.CreateInstance(Type.GetType("update.Crm.Core.CoreApplication, update.Crm.Core", true));
            // A wrong application password fails with error code 100.
            Assert.Equal(100, Assert.Throws<CoreException>(() => application.Login(new LoginRequest { Username = "SU", Password = "wrong", Path = _directory })).ErrorCode);
            application.Login(new LoginRequest { Username = "SU", Password = "crm", Path = _directory });
            Assert.False(application.IsEnterpriseVersion);

            ISession session = application.CreateSession();
            // The user name is matched regardless of case ("su" logs in later), but the password
            // is not: "CRM" fails.
            Assert.Throws<CoreException>(() => session.Login(new UserLoginRequest { Username = "su", Password = "CRM", Language = LanguageCode.Invalid }));
            // After a failed login the session id stays -1, and cursors cannot be made before a
            // login succeeds.
            Assert.Equal(-1, session.SessionId);
            Assert.Equal((int)ErrorCode.UserNotLoggedIn, Assert.Throws<CoreException>(() => session.CreateReadCursorMD()).ErrorCode);

            session.Login(new UserLoginRequest { Username = "su", Password = "crm", Language = LanguageCode.Invalid });
            Assert.True(session.SessionId >= 0);
            // The SU user's rep id is 1.
            Assert.Equal(1, session.RepId);
            Assert.True(session.IsLoggedIn("SU", "crm"));
        }

        [Fact]
        public void FilterTextSelectsRecords()
        {
            ISession session = Login();
            // Filter text names fields as F followed by the field id. A trailing '*' makes a
            // prefix match, and AND, OR, NOT and parentheses combine conditions.
            Assert.Equal(new[] { "Acme Trading" }, Companies(session, "F8='Vie*' AND F5='Austria'"));
            Assert.Equal(new[] { "Nordwind Logistics" }, Companies(session, "F5='#2' OR (F28>'2000000' AND NOT F2='Acme*')"));
            // These two lines record how the parser reads text with an unbalanced ")(" and with a
            // missing operator; both still select records.
            Assert.Equal(new[] { "Acme Trading", "Nordwind Logistics" }, Companies(session, "F28<'1000000' OR F16)("));
            Assert.Equal(new[] { "Nordwind Logistics" }, Companies(session, "F16() F28<'1000000.5'"));
            // A trailing AND with no condition after it throws CoreException.
            Assert.Throws<CoreException>(() => Companies(session, "F2='x' AND"));
        }

        [Fact]
        public void WrittenRecordIsLinkedAndKeptInTheDataFile()
        {
            ISession session = Login();
            long id;
            // Record id 0 on the write cursor creates a new record. Fields and link references
            // must be set before Open.
            using (IWriteCursor cursor = session.CreateWriteCursor(KP, 0))
            {
                cursor.Fields = new[] { new WriteCursorField { FieldId = 4, Value = "Novak" } };
                // The new person is linked to company (1,2) through link id -1.
                cursor.LinkRecordReferences = new[] { LinkRecordReference.Create(FI, new StatSeqNo(1, 2).ToInt64(), -1) };
                cursor.Open();
                id = cursor.Write();
            }

            // The new record gets the next sequence number after those in the sample data, here
            // (1,3).
            Assert.Equal(new StatSeqNo(1, 3).ToInt64(), id);
            // The second login rereads the data file, so the read below shows the record was
            // stored, not just cached.
            ISession reopened = Login();
            using (IReadCursor cursor = reopened.CreateReadCursor(KP))
            {
                cursor.FieldIds = new[] { 4, 0, 1, 3 };
                cursor.LinkRecordReferences = new[] { LinkRecordReference.Create(FI, new StatSeqNo(1, 2).ToInt64(), 0) };
                ICursorResultRow row = cursor.CreateResultRow();
                Assert.True(cursor.Read(id, row));
                // Values come back in the order of FieldIds, not sorted by field id.
                Assert.Equal(new[] { "Novak", "1", "2", "3" }, row.Values);
            }

            using (ITransaction transaction = reopened.BeginTransaction(TransactionFlags.None))
            {
                // The delete runs on a new cursor of the same session while the transaction is
                // open, so the rollback undoes it.
                reopened.CreateReadCursor(KP).Delete(id);
                transaction.Rollback();
            }

            IReadCursor afterRollback = reopened.CreateReadCursor(KP);
            Assert.True(afterRollback.Read(id, afterRollback.CreateResultRow()));

            // A deleted record's key is not given again.
            afterRollback.Delete(id);
            using (IWriteCursor cursor = reopened.CreateWriteCursor(KP, 0))
            {
                cursor.Fields = new[] { new WriteCursorField { FieldId = 4, Value = "Horak" } };
                cursor.Open();
                // Although (1,3) was deleted, the next new record gets (1,4).
                Assert.Equal(new StatSeqNo(1, 4).ToInt64(), cursor.Write());
            }
        }

        [Fact]
        public void ChildNodesReadTheLinkedRecords()
        {
            ISession session = Login();
            IReadCursorMD cursor = session.CreateReadCursorMD();
            // The company settings form the root and the person settings its child; each result
            // row joins the values of both levels with '/'.
            IReadCursorMDInfoAreaSettings company = cursor.CreateInfoAreaSettings(), person = cursor.CreateInfoAreaSettings();
            company.InfoAreaIndex = FI;
            company.FieldIds = new[] { 2 };
            person.InfoAreaIndex = KP;
            person.FieldIds = new[] { 4 };
            // Children are sorted by field 4 descending, and each company row pairs the company
            // with a person.
            person.SortFields = new[] { new SortField { FieldId = 4, Descending = true } };
            company.Children = new[] { person };
            cursor.InfoAreaSettings = company;
            Assert.Equal(new[] { "Acme Trading/Berger", "Nordwind Logistics/Hansen" }, Rows(cursor));

            // A link reference to person (1,2) narrows the result to the company linked to that
            // person.
            cursor.LinkRecordReferences = new[] { LinkRecordReference.Create(KP, new StatSeqNo(1, 2).ToInt64(), -1) };
            Assert.Equal(new[] { "Nordwind Logistics/Hansen" }, Rows(cursor));

            cursor.LinkRecordReferences = null;
            // With NotExisting on the child, this data returns no rows.
            person.Flags = InfoAreaCursorFlags.NotExisting;
            Assert.Empty(Rows(cursor));
            person.Flags = InfoAreaCursorFlags.None;
            // The hierarchy is reversed here: the person becomes the root and the company the
            // child, showing field 5.
            company.InfoAreaIndex = KP;
            company.FieldIds = new[] { 4 };
            person.InfoAreaIndex = FI;
            person.FieldIds = new[] { 5 };
            person.SortFields = null;
            Assert.Equal(new[] { "Berger/Austria", "Hansen/Germany" }, Rows(cursor));
        }

        [Fact]
        public void EscalationShowsTheTodosThatAreDue()
        {
            // 40 is the to-do info-area index. Fields 7, 8 and 18 hold the due date (yyyyMMdd), a
            // time and the state.
            const int TD = 40;
            ISession session = Login();
            Func<string, long> todo = date =>
            {
                using (IWriteCursor cursor = session.CreateWriteCursor(TD, 0))
                {
                    cursor.Fields = new[] { new WriteCursorField { FieldId = 7, Value = date }, new WriteCursorField { FieldId = 8, Value = "0000" }, new WriteCursorField { FieldId = 18, Value = "0" } };
                    cursor.Open();
                    return cursor.Write();
                }
            };
            // Three to-dos are due yesterday, today and tomorrow relative to the local date at run
            // time.
            long yesterday = todo(DateTime.Today.AddDays(-1).ToString("yyyyMMdd")), today = todo(DateTime.Today.ToString("yyyyMMdd")), tomorrow = todo(DateTime.Today.AddDays(1).ToString("yyyyMMdd"));

            // A default request updates the escalation state of every to-do.
            session.Collaboration.UpdateEscalations(new UpdateEscalationRequest());

            using (IReadCursor cursor = session.CreateReadCursor(TD))
            {
                cursor.FieldIds = new[] { 18 };
                Func<long, string> state = id =>
                {
                    ICursorResultRow row = cursor.CreateResultRow();
                    Assert.True(cursor.Read(id, row));
                    return row.Values[0];
                };
                // State field 18 reads back as text: past-due is "Missed", due today is "Show",
                // and the future is "Open".
                Assert.Equal(new[] { "Missed", "Show", "Open" }, new[] { state(yesterday), state(today), state(tomorrow) });
            }
        }

        /// <summary>
        /// The application login opens the data folder, and the user login then makes the session
        /// usable; both use SU/crm.
        /// </summary>
        private ISession Login()
        {
            IApplication application = new CoreApplication();
            application.Login(new LoginRequest { Username = "SU", Password = "crm", Path = _directory });
            ISession session = application.CreateSession();
            session.Login(new UserLoginRequest { Username = "SU", Password = "crm", Language = LanguageCode.Invalid });
            return session;
        }

        /// <summary>
        /// Reads field 2 (the company name) of every FI record that matches the filter text.
        /// </summary>
        private static IEnumerable<string> Companies(ISession session, string filter)
        {
            IReadCursorMD cursor = session.CreateReadCursorMD();
            cursor.InfoAreaSettings = cursor.CreateInfoAreaSettings();
            cursor.InfoAreaSettings.InfoAreaIndex = FI;
            cursor.InfoAreaSettings.FieldIds = new[] { 2 };
            cursor.InfoAreaSettings.Filter = filter;
            return Rows(cursor);
        }

        /// <summary>
        /// The cursor is opened and closed on each call, so settings changed between calls apply on
        /// the next call. One result row object is reused for every read.
        /// </summary>
        private static List<string> Rows(IReadCursorMD cursor)
        {
            var rows = new List<string>();
            cursor.Open();
            var row = new CursorMDResultRow();
            while (cursor.Read(row))
            {
                rows.Add(string.Join("/", row.InfoAreaResults.SelectMany(r => r.Values)));
            }

            cursor.Close();
            return rows;
        }
    }
}
