/*
 * Reads every option from a child element of the request's parameters element, and always starts
 * by loading the input as an XmlDocument, transformed first when a stylesheet is named. The chosen
 * route turns that document into PDF bytes in memory. Protect stamps those bytes a second time
 * only if a password or certificate is set. The final bytes are written to the request's output
 * stream with the PDF content type. All helpers are static; the one shared thing they touch is the
 * font that Render registers by alias with iText's FontFactory.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Xsl;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;
using Org.BouncyCastle.Pkcs;
using update.Lib.Contracts;
using update.Lib.Contracts.Reporting;
using update.Lib.Extensions;

namespace update.PlugIns.Reporting.Pdf
{
	/// <summary>
	/// Turns the report's XML into a PDF. The Xslt route applies the stylesheet named by 'FileName' (if any) and lays
	/// out the resulting iText XML document; the Xfdf route applies the stylesheet (if any) to get XFDF data and fills
	/// the PDF form named by 'XfdfTransformationFile'. The result is then encrypted and signed as the
	/// <see cref="PlugInParameter"/> parameters ask. Relative file names are taken from the report's base directory.
	/// </summary>
	[Export(Name = "Transformers/Pdf", Scope = "$transient")]
	public sealed class PdfTransformer : ITransformer
	{
		/// <summary>
		/// Looked up by this literal name, while the other parameters are looked up by
		/// PlugInParameter member names.
		/// </summary>
		private const string FileNameParameter = "FileName";
		private const string FontAlias = "reportfont";

		public void Transform(ITransformationRequest request)
		{
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}

			// A missing TransformationType means Xslt; other values are parsed case-insensitively,
			// and a name that is no member makes Enum.Parse throw.
			var type = GetEnum(request, PlugInParameter.TransformationType, TransformationType.Xslt);
			// The stylesheet step runs on both routes, so on the Xfdf route the stylesheet's
			// output must itself be XFDF.
			var xml = ApplyStylesheet(request, request.Input.GetInputStream());
			var pdf = Protect(request, type == TransformationType.Xfdf ? FillForm(request, xml) : Render(request, xml));

			request.Output.ContentType = "application/pdf";
			request.Output.GetOutputStream().Write(pdf, 0, pdf.Length);
		}

		private static XmlDocument ApplyStylesheet(ITransformationRequest request, Stream input)
		{
			// With XmlResolver null, loading resolves no external DTDs or entities, both for raw
			// input and for the transform result.
			var document = new XmlDocument { XmlResolver = null };
			var fileName = GetParameter(request, FileNameParameter);
			if (string.IsNullOrEmpty(fileName))
			{
				document.Load(input);
				return document;
			}

			var transform = new XslCompiledTransform();
			// The stylesheet is loaded with an XmlUrlResolver, so its xsl:import and xsl:include
			// references resolve relative to its own path.
			transform.Load(GetPath(request, fileName), GetXsltSettings(GetParameter(request, PlugInParameter.XsltSettings.ToString())), new XmlUrlResolver());
			using (var result = new MemoryStream())
			{
				using (var reader = XmlReader.Create(input))
				{
					transform.Transform(reader, null, result);
				}

				// Rewinds the buffer; without this, Load would start reading at the end of the
				// written output.
				result.Position = 0;
				document.Load(result);
			}

			return document;
		}

		/// <summary>
		/// XsltSettings is "Default", "TrustedXslt" or a comma-separated list of the XsltSettings switches to turn on
		/// ("EnableDocumentFunction, EnableScript").
		/// </summary>
		private static XsltSettings GetXsltSettings(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return XsltSettings.Default;
			}

			// A value that matches a static preset such as Default or TrustedXslt returns that
			// preset; the lookup is case-sensitive.
			var named = typeof(XsltSettings).GetProperty(value.Trim(), BindingFlags.Public | BindingFlags.Static);
			if (named != null)
			{
				return (XsltSettings)named.GetValue(null, null);
			}

			var settings = new XsltSettings();
			// Otherwise each comma-separated name switches that instance property on, so
			// 'EnableScript' enables scripts only. A name that is no property makes GetProperty
			// return null, and the call then throws.
			foreach (var name in value.Split(',').Select(n => n.Trim()).Where(n => n.Length > 0))
			{
				typeof(XsltSettings).GetProperty(name, BindingFlags.Public | BindingFlags.Instance).SetValue(settings, true, null);
			}

			return settings;
		}

		private static byte[] Render(ITransformationRequest request, XmlDocument document)
		{
			var fontFile = GetParameter(request, PlugInParameter.FontFile.ToString());
			if (!string.IsNullOrEmpty(fontFile))
			{
				// Every element that names no font of its own is set in the report's font.
				FontFactory.Register(GetPath(request, fontFile), FontAlias);
				var encoding = GetFontEncoding(request);
				// Embedding is written as 'true' or 'false', the text form the iText XML parser
				// reads together with the font and encoding.
				var embedded = GetFontEmbedded(request).ToString(CultureInfo.InvariantCulture).ToLowerInvariant();
				// Elements that already carry a font attribute keep their own font, encoding and
				// embedding.
				foreach (var element in document.SelectNodes("//*").OfType<XmlElement>().Where(e => !e.HasAttribute("font")))
				{
					element.SetAttribute("font", FontAlias);
					element.SetAttribute("encoding", encoding);
					element.SetAttribute("embedded", embedded);
				}
			}

			using (var pdf = new MemoryStream())
			{
				var pdfDocument = new Document();
				PdfWriter.GetInstance(pdfDocument, pdf);
				XmlParser.Parse(pdfDocument, document);
				// Close finishes the PDF and writes the rest of it into the stream; the check
				// skips a document the parser has already closed.
				if (pdfDocument.IsOpen())
				{
					pdfDocument.Close();
				}

				return pdf.ToArray();
			}
		}

		private static byte[] FillForm(ITransformationRequest request, XmlDocument xfdf)
		{
			var formFile = GetParameter(request, PlugInParameter.XfdfTransformationFile.ToString());
			if (string.IsNullOrEmpty(formFile))
			{
				throw new InvalidOperationException("The PDF transformer needs the form to fill in 'XfdfTransformationFile'.");
			}

			var reader = new PdfReader(GetPath(request, formFile));
			using (var pdf = new MemoryStream())
			{
				var stamper = new PdfStamper(reader, pdf);
				var fontFile = GetParameter(request, PlugInParameter.FontFile.ToString());
				if (!string.IsNullOrEmpty(fontFile))
				{
					// The substitution font is used for field values the form's own fonts cannot
					// show; encoding and embedding come from the same parameters that Render uses.
					stamper.AcroFields.AddSubstitutionFont(BaseFont.CreateFont(GetPath(request, fontFile), GetFontEncoding(request), GetFontEmbedded(request)));
				}

				using (var xfdfStream = new MemoryStream())
				{
					xfdf.Save(xfdfStream);
					stamper.AcroFields.SetFields(new XfdfReader(xfdfStream.ToArray()));
				}

				// The stamper must be closed before ToArray, because closing is what writes the
				// filled form into the stream.
				stamper.Close();
				reader.Close();
				return pdf.ToArray();
			}
		}

		/// <summary>
		/// Encrypts the PDF when 'EncryptionPassword' is given and signs it when 'CertificateRaw' (a base64 PKCS#12
		/// file) is given; 'PdfSignatureAppearance' ("llx,lly,urx,ury[,page]") makes the signature visible.
		/// </summary>
		private static byte[] Protect(ITransformationRequest request, byte[] pdf)
		{
			var password = GetParameter(request, PlugInParameter.EncryptionPassword.ToString());
			var certificate = GetParameter(request, PlugInParameter.CertificateRaw.ToString());
			// When neither is set, the rendered bytes are returned unchanged, with no second
			// stamping pass.
			if (string.IsNullOrEmpty(password) && string.IsNullOrEmpty(certificate))
			{
				return pdf;
			}

			var reader = new PdfReader(pdf);
			using (var result = new MemoryStream())
			{
				// Signing needs a signature stamper, and '\0' keeps the input's PDF version.
				// Encryption, when it is also requested, is set on this same stamper, so a single
				// pass both encrypts and signs.
				var stamper = string.IsNullOrEmpty(certificate) ? new PdfStamper(reader, result) : PdfStamper.CreateSignature(reader, result, '\0');
				if (!string.IsNullOrEmpty(password))
				{
					// Strength defaults to STANDARD_ENCRYPTION_128; permissions default to 0, with
					// no PdfWriter permission flags set.
					var strength = GetPdfWriterConstant(GetParameter(request, PlugInParameter.EncryptionStrength.ToString()), PdfWriter.STANDARD_ENCRYPTION_128);
					var permissions = GetPdfWriterConstant(GetParameter(request, PlugInParameter.EncryptionPermissions.ToString()), 0);
					stamper.SetEncryption(strength, password, null, permissions);
				}

				if (!string.IsNullOrEmpty(certificate))
				{
					Sign(request, stamper.SignatureAppearance, certificate);
				}

				stamper.Close();
				reader.Close();
				return result.ToArray();
			}
		}

		private static void Sign(ITransformationRequest request, PdfSignatureAppearance appearance, string certificate)
		{
			var store = new Pkcs12StoreBuilder().Build();
			using (var stream = new MemoryStream(Convert.FromBase64String(certificate)))
			{
				// A missing CertificatePassword is tried as an empty password.
				store.Load(stream, (GetParameter(request, PlugInParameter.CertificatePassword.ToString()) ?? string.Empty).ToCharArray());
			}

			// Takes the first alias that holds a private key; First throws when the store has
			// none.
			var alias = store.Aliases.Cast<string>().First(store.IsKeyEntry);
			var chain = store.GetCertificateChain(alias).Select(entry => entry.Certificate).ToArray();
			// The key and the full certificate chain go to SetCrypto with the WincerSigned filter,
			// and no revocation lists are passed.
			appearance.SetCrypto(store.GetKey(alias).Key, chain, null, PdfSignatureAppearance.WincerSigned);

			var visible = GetParameter(request, PlugInParameter.PdfSignatureAppearance.ToString());
			if (!string.IsNullOrEmpty(visible))
			{
				// Values are parsed with the invariant culture, so decimals use a dot. For
				// example, '36,36,236,96,2' gives the rectangle from (36,36) to (236,96) on page
				// 2. Without a fifth value page 1 is used, and a fractional page number is
				// truncated.
				var values = visible.Split(',').Select(v => float.Parse(v.Trim(), CultureInfo.InvariantCulture)).ToArray();
				appearance.SetVisibleSignature(new Rectangle(values[0], values[1], values[2], values[3]), values.Length > 4 ? (int)values[4] : 1, null);
			}
		}

		/// <summary>
		/// A number, or the names of PdfWriter constants joined by commas ("AllowPrinting, AllowCopy",
		/// "ENCRYPTION_AES_128"), which are or-ed together.
		/// </summary>
		private static int GetPdfWriterConstant(string value, int defaultValue)
		{
			if (string.IsNullOrEmpty(value))
			{
				return defaultValue;
			}

			int number;
			// The two forms cannot be mixed: '4, AllowCopy' fails TryParse, so '4' is then looked
			// up as a field name, is not found, and the aggregate throws.
			if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
			{
				return number;
			}

			return value.Split(',')
				.Select(name => typeof(PdfWriter).GetField(name.Trim(), BindingFlags.Public | BindingFlags.Static))
				.Aggregate(0, (result, field) => result | (int)field.GetValue(null));
		}

		private static string GetFontEncoding(ITransformationRequest request)
		{
			var encoding = GetParameter(request, PlugInParameter.FontEncoding.ToString());
			return string.IsNullOrEmpty(encoding) ? BaseFont.IDENTITY_H : encoding;
		}

		private static bool GetFontEmbedded(ITransformationRequest request)
		{
			var embedded = GetParameter(request, PlugInParameter.FontEmbedded.ToString());
			// bool.Parse accepts only true or false, in any letter case, and throws on anything
			// else.
			return string.IsNullOrEmpty(embedded) ? BaseFont.EMBEDDED : bool.Parse(embedded);
		}

		private static T GetEnum<T>(ITransformationRequest request, PlugInParameter parameter, T defaultValue) where T : struct
		{
			var value = GetParameter(request, parameter.ToString());
			return string.IsNullOrEmpty(value) ? defaultValue : (T)Enum.Parse(typeof(T), value, true);
		}

		private static string GetParameter(ITransformationRequest request, string name)
		{
			var parameters = request.ParametersElement;
			// Matches on local name only, ignoring namespaces, and looks only at direct children;
			// when a name repeats, the first element wins.
			var element = parameters == null ? null : parameters.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == name);
			// An empty or blank element gives an empty string, which the callers treat the same as
			// a missing parameter.
			return element == null ? null : element.InnerText.Trim();
		}

		private static string GetPath(ITransformationRequest request, string fileName)
		{
			if (Path.IsPathRooted(fileName))
			{
				return fileName;
			}

			object directory;
			// $ReportBaseDirectory takes precedence over $ReportDirectory; for example, 'form.pdf'
			// with base directory 'D:\Reports' becomes 'D:\Reports\form.pdf'.
			if (request.Command.TryGetArgumentValue("$ReportBaseDirectory", out directory) || request.Command.TryGetArgumentValue("$ReportDirectory", out directory))
			{
				return Path.Combine(directory.ToString(), fileName);
			}

			// With neither argument present, the name is resolved against the process's current
			// directory.
			return Path.GetFullPath(fileName);
		}
	}
}
