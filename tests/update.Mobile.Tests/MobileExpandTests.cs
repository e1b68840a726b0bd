/*
 * Runs the mobile record screens against a started web program through WebProgram's curl calls.
 * One cookie file carries the login session from the constructor into every request. Screen
 * prefixes "mobile/" and appends the cookie options, and Post turns each form field into a
 * --data-urlencode pair so values holding ';', '[' or '~' arrive intact. Tests that change data
 * confirm the result through a second route, the CRUD read API or the search screen, rather than
 * trusting the redirect alone. xUnit creates a new instance per test, so each test gets its own
 * web program and login.
 */
using System;
using update.Server.Web.Tests;
using Xunit;

namespace update.Mobile.Tests
{
    /// <summary>
    /// The mobile record screens (update.Mobile.Web's ExpandController over update.Mobile's ExpandService and update.Crm.Application's expand view) as web/run starts
    /// them on the sample data: a record shown, its edit form saved, a new person linked to a company, the mandatory check.
    /// </summary>
    public sealed class MobileExpandTests : IDisposable
    {
        private const string Cookies = "expand.cookies";
        private readonly WebProgram _web = new WebProgram();

        public MobileExpandTests()
        {
            // Address is null when the program failed to start, and the assertion message then
            // carries Error.
            Assert.True(_web.Address != null, _web.Error);
            // The login stores the session cookie in the cookie file that every later request
            // reads and updates.
            Screen("home/login", "-d", "UserName=SU&Password=crm&Language=1");
        }

        public void Dispose()
        {
            _web.Dispose();
        }

        private string Screen(string url, params string[] arguments)
        {
            // Four slots are added for "-c", file, "-b", file; for example, two arguments give an
            // array of six with the cookie options last.
            var all = new string[arguments.Length + 4];
            arguments.CopyTo(all, 0);
            new[] { "-c", Cookies, "-b", Cookies }.CopyTo(all, arguments.Length);
            return _web.Curl("mobile/" + url, all);
        }

        private string Post(string url, params string[] form)
        {
            // Each field takes two slots, so three fields give six arguments alternating
            // "--data-urlencode" and the field text.
            var arguments = new string[form.Length * 2];
            for (var i = 0; i < form.Length; i++)
            {
                arguments[i * 2] = "--data-urlencode";
                arguments[i * 2 + 1] = form[i];
            }
            return Screen(url, arguments);
        }

        [WebFact]
        public void ACompanyAndAPersonWithItsCompanyAreShown()
        {
            var company = Screen("expand/details?uid=FI;x0000000100000001");
            Assert.Contains("200 OK", company);
            Assert.Contains("<h2>Acme Trading, Vienna</h2>", company);
            Assert.Contains("<span class=\"u8-value\">Austria</span>", company);

            var person = Screen("expand?uid=KP;x0000000100000001");
            Assert.Contains("<h2>Anna Berger</h2>", person);
            Assert.Contains("<span class=\"u8-value\">Acme Trading</span>", person);
        }

        [WebFact]
        public void AnEditedFieldIsSavedInTheRecord()
        {
            var form = Screen("expand/edit?uid=FI;x0000000100000002");
            Assert.Contains("name=\"fields[Root/8]\" value=\"Hamburg\"", form);

            // An update is not checked for mandatory fields: the company's name (mandatory) is not posted and stays.
            var saved = Post("expand/edit", "uid=FI;x0000000100000002", "name=FI", "fields[Root/8]=Bremen", "fields[Root/5]=#0~#1");
            Assert.Contains("302 Found", saved);
            // The ';' of the uid comes back percent-encoded as %3B in the redirect target.
            Assert.Contains("Location: /mobile/expand/details?uid=FI%3Bx0000000100000002", saved);

            // Reading field 8 through the CRUD API confirms that the save reached the stored
            // record and not only the form.
            var read = _web.Curl("api/crud/read", "-H", "Content-Type: application/json", "-d", "[\"FI;x0000000100000002\",[\"8\"],null]", "-c", Cookies, "-b", Cookies);
            Assert.Contains("\"values\":{\"8\":\"Bremen\"}", read);
            var details = Screen("expand/details?uid=FI;x0000000100000002");
            Assert.Contains("<span class=\"u8-value\">Austria</span>", details);
            Assert.Contains("<span class=\"u8-value\">Nordwind Logistics</span>", details);
        }

        [WebFact]
        public void ANewPersonIsCreatedLinkedToTheCompany()
        {
            var form = Screen("expand/new?name=KP&link=FI;x0000000100000002");
            Assert.Contains("name=\"links\" value=\"FI/x0000000100000002/-1\"", form);
            Assert.Contains("name=\"fields[Root/4]\"", form);

            var saved = Post("expand/edit", "uid=KP", "name=KP", "links=FI/x0000000100000002/-1", "fields[Root/5]=Nina", "fields[Root/4]=Neumann");
            Assert.Contains("302 Found", saved);
            // The new record's id is not known beforehand, so it is cut from the Location header:
            // the text after "Location: " (10 characters) up to the carriage return.
            var location = saved.Substring(saved.IndexOf("Location: ", StringComparison.Ordinal) + 10).Split('\r')[0];
            Assert.StartsWith("/mobile/expand/details?uid=KP%3B", location);

            // The leading '/' is dropped because Curl is given paths without one everywhere else.
            var person = _web.Curl(location.Substring(1), "-c", Cookies, "-b", Cookies);
            Assert.Contains("<h2>Nina Neumann</h2>", person);
            Assert.Contains("<span class=\"u8-value\">Nordwind Logistics</span>", person);
        }

        [WebFact]
        public void ARecordIsDeletedAfterItsQuestion()
        {
            var question = Screen("expand/deleteQuestion?uid=KP;x0000000100000002");
            Assert.Contains("<p>Delete this record?</p>", question);
            // In the rendered link the ';' is encoded in lower case (%3b) and the '&' is escaped
            // as &amp;.
            Assert.Contains("/mobile/expand/delete?Uid=KP%3bx0000000100000002&amp;Force=True", question);

            Assert.Contains("{\"action\":\"action://back\"}", Screen("expand/delete?uid=KP;x0000000100000002"));
            Assert.Contains("The record &#39;KP;x0000000100000002&#39; does not exist.", Screen("expand/details?uid=KP;x0000000100000002"));
        }

        [WebFact]
        public void ARecordScreenWithoutARecordIsRefused()
        {
            var refused = Screen("expand/edit?name=KP");
            // A record screen asked for with a name but no uid answers with a server error and
            // this message.
            Assert.Contains("500 Internal Server Error", refused);
            Assert.Contains("Failed to view record! Invalid Uid!", refused);
        }

        [WebFact]
        public void AMandatoryFieldLeftEmptyStopsTheSaveOfANewRecord()
        {
            var refused = Post("expand/edit", "uid=KP", "name=KP", "fields[Root/5]=Otto");
            Assert.Contains("500 Internal Server Error", refused);
            Assert.Contains("Please fill in the mandatory field LastName", refused);

            // Searching for the first name afterwards shows that the refused save created no
            // person.
            var persons = _web.Curl("mobile/search/result?infoAreaId=KP&term=Otto&fields=FirstName", "-H", "X-Requested-With: XMLHttpRequest", "-c", Cookies, "-b", Cookies);
            Assert.DoesNotContain("data-uid=\"KP;", persons);
        }
    }
}
