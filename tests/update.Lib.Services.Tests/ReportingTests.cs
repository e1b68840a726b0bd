/*
 * Runs report definitions end to end through the reporting service and checks the bytes the report
 * command writes. Each test writes its stylesheet or form into the shared host folder and calls
 * Run. Run writes the customer XML and a definition whose one data source reads that XML by URI.
 * It then loads the definition, points the command's output at a memory stream and executes it.
 * The transformation markup each test passes decides whether the output is HTML, raw data, an
 * encrypted PDF, a filled form, or an exception.
 */
using System;
using System.IO;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Reporting;
using update.Lib.Exports;
using update.Lib.Extensions;
using Xunit;

namespace update.Lib.Services.Tests
{
    /// <summary>
    /// Shares one TestHost fixture, and with it one folder, with the other classes of the "host"
    /// collection. xUnit runs tests of one collection one after another, so fixed file names such
    /// as data.xml are reused safely from test to test.
    /// </summary>
    [Collection("host")]
    public class ReportingTests
    {
        /// <summary>
        /// Two customers, each with a name and a city attribute; every test looks for these values
        /// in its output.
        /// </summary>
        private const string Data = "<Customers><Customer name='Alice' city='Berlin'/><Customer name='Bob' city='Paris'/></Customers>";
        private const string Xsl = "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>";

        private readonly TestHost _host;

        public ReportingTests(TestHost host)
        {
            _host = host;
        }

        /// <summary>A report over the XML file, read by update.Lib's UriDataSource, with one transformation.</summary>
        private byte[] Run(string transformation, string uri = null, string reportFile = "report.xml")
        {
            var data = _host.Write("data.xml", Data);
            // The transformation markup goes into the definition verbatim, so an empty string
            // gives a report with no transformation. A non-null uri replaces the data file's path
            // and may itself be markup.
            var definition = _host.Write(reportFile,
                "<r:Report xmlns:r='http://schema.update.com/reporting'><r:DataSources>" +
                "<r:DataSource id='main' type='update.Lib.Reporting.UriDataSource, update.Lib'><Parameters><Uri>" + (uri ?? data) + "</Uri></Parameters></r:DataSource>" +
                "</r:DataSources><r:Transformations>" + transformation + "</r:Transformations></r:Report>");
            // LoadReport takes the path of the written definition. The command is created against
            // the current application and writes to whatever Output holds when Execute runs.
            var report = Application.Current.Get<IReportingService>().LoadReport(definition);
            var result = new MemoryStream();
            var command = report.CreateCommand(Application.Current);
            command.Output = new StreamOutput(result);
            command.Execute();
            // ToArray copies the whole stream whatever its position, so the result holds
            // everything the command wrote.
            return result.ToArray();
        }

        [Fact]
        public void ReportAppliesXsltToXmlDataSource()
        {
            var xslt = _host.Write("table.xslt", Xsl + "<xsl:template match='/'><table><xsl:for-each select='//Customer'><tr><td><xsl:value-of select='@name'/></td>" +
                "<td><xsl:value-of select='@city'/></td></tr></xsl:for-each></table></xsl:template></xsl:stylesheet>");

            // This transformation is picked by its assembly-qualified type name, and its FileName
            // parameter points to the stylesheet written above.
            var html = Encoding.UTF8.GetString(Run("<r:Transformation type='update.Lib.Reporting.XslTransformer, update.Lib'><Parameters><FileName>" + xslt + "</FileName></Parameters></r:Transformation>"));

            // The stylesheet emits one row per customer in document order, so both rows appear
            // back to back.
            Assert.Contains("<tr><td>Alice</td><td>Berlin</td></tr><tr><td>Bob</td><td>Paris</td></tr>", html);
        }

        [Fact]
        public void ArgumentValueWithAmpersandIsWrittenAsText()
        {
            // The data file is named after the report definition plus ".data", which is where the
            // data source URI below points.
            _host.Write("R&D.xml.data", Data);

            // The data source URI is the $ReportFile argument followed by ".data". With an
            // ampersand in the definition's name, the resolved path must be inserted as text, not
            // parsed as markup, for the data file to be found. With no transformation, finding a
            // customer name shows the data was read.
            var xml = Encoding.UTF8.GetString(Run("", "<r:ArgumentValue name='$ReportFile'/>.data", "R&D.xml"));

            Assert.Contains("Alice", xml);
        }

        [Fact]
        public void PdfTransformerGivesEncryptedPdfOfTheReport()
        {
            var xslt = _host.Write("itext.xslt", Xsl + "<xsl:template match='/'><itext><paragraph size='16'>Customers</paragraph><xsl:for-each select='//Customer'>" +
                "<paragraph><xsl:value-of select='@name'/> lives in <xsl:value-of select='@city'/></paragraph></xsl:for-each></itext></xsl:template></xsl:stylesheet>");

            // The transformation is chosen by the name Pdf rather than by a type. The stylesheet's
            // itext markup describes the document, and the password and permission parameters are
            // meant to make the output encrypted.
            var pdf = Run("<r:Transformation name='Pdf'><Parameters><FileName>" + xslt + "</FileName><EncryptionPassword>secret</EncryptionPassword>" +
                "<EncryptionPermissions>AllowPrinting</EncryptionPermissions></Parameters></r:Transformation>");

            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
            // Opening without the password is expected to fail with iTextSharp's
            // BadPasswordException, which shows a user password was set.
            Assert.Throws<BadPasswordException>(() => new PdfReader(pdf));
            var reader = new PdfReader(pdf, Encoding.ASCII.GetBytes("secret"));
            Assert.True(reader.IsEncrypted());
            // Masking the permission flags with AllowPrinting checks that the printing bit is set,
            // whatever the other bits are.
            Assert.Equal(PdfWriter.AllowPrinting, reader.Permissions & PdfWriter.AllowPrinting);
            // PDF content streams hold text as literals in parentheses, so the joined paragraph
            // shows up as one such literal on page one.
            Assert.Contains("(Alice lives in Berlin)", Encoding.ASCII.GetString(reader.GetPageContent(1)));
        }

        [Fact]
        public void PdfTransformerFillsFormFromXfdf()
        {
            var form = Path.Combine(_host.Folder, "form.pdf");
            // A blank form with two text fields, name and city, is written with iTextSharp; the
            // using block closes the file before the report reads it.
            using (var file = new FileStream(form, FileMode.Create))
            {
                var document = new Document();
                var writer = PdfWriter.GetInstance(document, file);
                document.Open();
                document.Add(new Paragraph("Customer"));
                writer.AddAnnotation(new TextField(writer, new Rectangle(100, 700, 300, 720), "name").GetTextField());
                writer.AddAnnotation(new TextField(writer, new Rectangle(100, 670, 300, 690), "city").GetTextField());
                document.Close();
            }
            // The stylesheet turns the data into XFDF using the second customer, so a wrong index
            // would fill in the first customer's values.
            var xslt = _host.Write("xfdf.xslt", Xsl + "<xsl:template match='/'><xfdf xmlns='http://ns.adobe.com/xfdf/'><fields>" +
                "<field name='name'><value><xsl:value-of select='//Customer[2]/@name'/></value></field>" +
                "<field name='city'><value><xsl:value-of select='//Customer[2]/@city'/></value></field></fields></xfdf></xsl:template></xsl:stylesheet>");

            // With TransformationType Xfdf, the stylesheet's output fills the form named by
            // XfdfTransformationFile.
            var pdf = Run("<r:Transformation name='Pdf'><Parameters><FileName>" + xslt + "</FileName><TransformationType>Xfdf</TransformationType>" +
                "<XfdfTransformationFile>" + form + "</XfdfTransformationFile></Parameters></r:Transformation>");

            var fields = new PdfReader(pdf).AcroFields;
            Assert.Equal("Bob", fields.GetField("name"));
            Assert.Equal("Paris", fields.GetField("city"));
        }

        [Fact]
        public void FailingTransformationFailsTheReport()
        {
            // With Xfdf chosen but no form file given, executing the report is expected to wrap
            // the transformation's failure in a BusinessLogicException whose inner message names
            // the missing parameter.
            var error = Assert.Throws<BusinessLogicException>(() =>
                Run("<r:Transformation name='Pdf'><Parameters><TransformationType>Xfdf</TransformationType></Parameters></r:Transformation>"));

            Assert.Contains("XfdfTransformationFile", error.InnerException.Message);
        }
    }
}
