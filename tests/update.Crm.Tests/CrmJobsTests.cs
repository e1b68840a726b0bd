/*
 * Checks the CRM base end to end. Each test gets its own temp folder holding a copy of
 * crm-data.xml and a settings file. That file loads the CRM base plug-in and this assembly's
 * plug-ins, which include NoPhoneInternationalFormat. The constructor creates the hosting
 * environment and the ICrmBaseApplication, and Dispose tears them down and deletes the folder.
 * Tests open a Session scope, log in as SU, and then work through the session's services. Parallel
 * runs are disabled because the hosting environment and the current application are process-wide
 * statics.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Exceptions;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Xml;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace update.Crm.Tests
{
    /// <summary>
    /// The CRM base's first jobs as the program joins them: a host loads the CRM base plug-in, the CRM base application
    /// creates the core engine (the stand-in, over a copy of its sample data: FI, KP, user SU/crm) from the settings,
    /// and a session logs in and reads and writes records through the base's own services.
    /// </summary>
    public class CrmJobsTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test has its own folder and data copy.
        /// The company written in one test never shows up in another.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "update.Crm.Tests." + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Dispose sets this back, so any change the host makes to the working directory does not
        /// carry into later tests.
        /// </summary>
        private readonly string _currentDirectory = Environment.CurrentDirectory;

        public CrmJobsTests()
        {
            Directory.CreateDirectory(_folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "crm-data.xml"), Path.Combine(_folder, "crm-data.xml"));
            var settingsFile = Path.Combine(_folder, "settings.xml");
            // SystemFolder and CoreSystemFolder both point at the temp folder, so crm-data.xml
            // resolves to the copy. The virtual schema maps info area XD onto X3 with field 20, of
            // data type K and code 1. The last test depends on that mapping.
            File.WriteAllText(settingsFile,
                "<settings><update.lib>" +
                "<Logging logLevel='Warning'><Writer type='update.Lib.Logging.Writers.FileLogWriter, update.Lib' name='file' filePath='" + Path.Combine(_folder, "host.log") + "' closeOnIdleTimeout='0'/><Channel writerName='file'/></Logging>" +
                "<PlugIns><PlugIn type='update.Crm.Base.PlugIn, update.Crm'/><PlugIn assembly='update.Crm.Tests'/></PlugIns></update.lib>" +
                "<update.crm.base><SystemFolder>" + _folder + "</SystemFolder><CoreSystemFolder>" + _folder + "</CoreSystemFolder>" +
                "<AuthenticationSettings validationKey='" + new string('a', 64) + "' decryptionKey='" + new string('b', 48) + "'/><Users>" +
                "<User type='Default'><Name>SU</Name><Password>crm</Password></User><User type='Special'><Name>SU</Name><Password>crm</Password></User></Users>" +
                "<DataBase><VirtualSchema><InfoArea infoAreaId='XD' physicalInfoAreaId='X3' fieldId='20' dataType='K' code='1'/></VirtualSchema></DataBase></update.crm.base>" +
                "<update.crm.core type='update.Crm.Core.CoreApplication, update.Crm.Core'><Settings><core><data><file>crm-data.xml</file></data></core></Settings></update.crm.core></settings>");
            // QueryLanguageTests, in this same assembly, can leave a bare current application
            // through TestApplication.EnsureCurrent. It is disposed here so that a new one can be
            // built from these settings.
            if (ApplicationBase<ICrmBaseApplication>.HasCurrent)
            {
                ApplicationBase<ICrmBaseApplication>.Current.Dispose();
            }
            HostingEnvironment.Create(() => new DefaultHostingEnvironment { Name = "test", SettingsLocation = settingsFile });
            // Asking for the application creates it, and with it the core engine from the
            // settings.
            Application.Current.Get<ICrmBaseApplication>();
        }

        public void Dispose()
        {
            HostingEnvironment.Dispose();
            Environment.CurrentDirectory = _currentDirectory;
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Works on Session.Current, so it must be called inside a Session.CreateScope.
        /// </summary>
        private static ICrmBaseSession Login(string password)
        {
            var session = Session.Current.Get<ICrmBaseSession>();
            session.Login("SU", password, LanguageUid.Invalid, LoginOptions.None);
            return session;
        }

        [Fact]
        public void LoginChecksThePassword()
        {
            using (Session.CreateScope())
            {
                // Each attempt gets its own scope, so the failed login leaves no state behind for
                // the successful one.
                Assert.Throws<InvalidLoginException>(() => Login("wrong"));
            }
            using (Session.CreateScope())
            {
                ICrmBaseSession session = Login("crm");
                Assert.Equal("SU", session.User.UserName);
            }
        }

        [Fact]
        public void DerivedPrincipalsWithTheSameLoginAreEqual()
        {
            using (Session.CreateScope())
            {
                var user = Login("crm").User;
                Assert.True(new Principal(user) == new Principal(user));
            }
        }

        /// <summary>
        /// Exists only so the test can build CrmPrincipalBase instances from a logged-in user.
        /// </summary>
        private sealed class Principal : CrmPrincipalBase
        {
            public Principal(ICrmPrincipalBase principal) : base(principal)
            {
            }
        }

        [Fact]
        public void SystemTrackingOfASessionAnswersWithNoPendingLock()
        {
            using (Session.CreateScope())
            {
                Login("crm");
                var tracking = Session.Current.Get<update.Crm.Contracts.Services.ISystemTrackingService>();
                Assert.Null(tracking.GetPendingLock());
                Assert.False(tracking.IsLocked);
            }
        }

        [Fact]
        public void AddressCheckFieldsOfAnInfoAreaWithoutEntryAreNone()
        {
            using (Session.CreateScope())
            {
                Login("crm");
                // KP has no address check entry, so the list is empty rather than null.
                Assert.Empty(Session.Current.Get<update.Crm.Contracts.Services.IDataQualityService>().GetAddressCheckFields("KP"));
            }
        }

        [Fact]
        public void CompanyIsReadWithItsPersons()
        {
            using (Session.CreateScope())
            {
                Login("crm");
                // Company and City come from FI. LastName comes from the linked KP records under
                // alias P.
                var query = new QueryCommand("select (Company, City, P.LastName) from (FI) where (Company='Acme*') with (KP as P)") { MaxRows = 10 };
                var result = query.Execute(Session.Current);
                var row = result.Rows.Single();
                // row[0] is the FI record and row[1] is the linked KP record. Values are read by
                // field id: 8 holds the city and 4 the last name.
                Assert.Equal("Vienna", row[0].Get(8));
                Assert.Equal("Berger", row[1].Get(4));
            }
        }

        [Fact]
        public void FieldsOfTheCoreAreReadAsTheirTypes()
        {
            using (Session.CreateScope())
            {
                Login("crm");
                var query = new QueryCommand("select (Company, Revenue) from (FI) where (Company='Acme*')") { MaxRows = 1 };
                var company = query.Execute(Session.Current).Rows.Single()[0];
                Assert.Equal("Acme Trading", company.GetObject(2));
                // GetObject returns the field as its typed value, so Revenue arrives as the double
                // 1500000, not as text.
                Assert.Equal(1500000d, company.GetObject(28));
            }
        }

        [Fact]
        public void ResultSetXmlHasTheCatalogsBesideTheTables()
        {
            using (Session.CreateScope())
            {
                Login("crm");
                var result = new QueryCommand("select (Company, Country) from (FI) where (Company='Acme*')") { MaxRows = 1 }.Execute(Session.Current);
                var xml = new StringBuilder();
                // The report wrapper gives the parsed XML one root. That root holds both the
                // tables element and the Catalogues element that the writer emits.
                using (var writer = XmlWriter.Create(xml, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment }))
                {
                    writer.WriteStartElement("report");
                    new ResultSetXmlWriter(writer, new ResultSetXmlWriterSettings { Services = Session.Current, EmitCatalogs = true }).Write(result);
                    writer.WriteEndElement();
                }
                var report = XElement.Parse(xml.ToString());
                Assert.Equal(new[] { "table" }, report.Element("tables").Elements().Select(e => e.Name.LocalName).ToArray());
                // EmitCatalogs adds the catalog texts for catalog fields such as Country. Here the
                // first one is "Austria".
                Assert.Equal("Austria", report.Element("Catalogues").Elements().First().Value);
            }
        }

        [Fact]
        public void WrittenCompanyIsReadBackAndKept()
        {
            using (Session.CreateScope())
            {
                Login("crm");
                var companies = Session.Current.GetInfoAreaService("FI");
                // New returns a result whose BusinessObject carries the RecordId that the read
                // below needs.
                var saved = companies.New(new Company(Session.Current) { Company_ = "Delta Works", City = "Graz" }).BusinessObject;
                var read = companies.Read<Company>(saved.RecordId, "Company", "City");
                Assert.Equal("Delta Works|Graz", read.Company_ + "|" + read.City);
                // Finding the name in the copied data file shows the write reached disk, not only
                // the session.
                Assert.Contains("Delta Works", File.ReadAllText(Path.Combine(_folder, "crm-data.xml")));
            }
        }

        [Fact]
        public void RevertedChangesRestoreTheOriginalValue()
        {
            using (Session.CreateScope())
            {
                Login("crm");
                var company = new Company(Session.Current) { City = "A" };
                company.BeginTrackChanges();
                company.City = "B";
                company.City = "C";
                // Revert restores the value from before BeginTrackChanges, across both changes: A,
                // then B, then C, then back to A.
                company.EndTrackChanges(TrackChangesOperation.Revert);
                Assert.Equal("A", company.City);
            }
        }

        [Fact]
        public void VirtualInfoAreaDefaultsTakeTheHashPrefixedCatalogCodeWhenAsked()
        {
            using (Session.CreateScope())
            {
                Login("crm");
                var dealer = new BusinessObject(Session.Current.GetInfoAreaService("XD")) { CatalogValueEncoding = CatalogValueEncoding.AddHashForVarCatalogValuesWithGuid };
                dealer.ReadDefaultValues();
                // The virtual schema's default code 1 for field 20 is returned with the '#' prefix
                // this encoding adds, giving "#1".
                Assert.Equal("#1", dealer.Get(20));
            }
        }
    }

    /// <summary>Stands in for the application layer's (update.Crm.Application) session provider of the international phone format: none is set.</summary>
    [Export(typeof(IPhoneInternationalFormatProvider), Scope = "update/Session")]
    public class NoPhoneInternationalFormat : IPhoneInternationalFormatProvider
    {
        /// <summary>
        /// Null means no international format is set, and ValidationError is likewise null.
        /// </summary>
        public string Format { get { return null; } }

        public string ValidationError { get { return null; } }

        /// <summary>
        /// Needs nothing from the services.
        /// </summary>
        public void Init(IServiceLocator services)
        {
        }
    }
}
