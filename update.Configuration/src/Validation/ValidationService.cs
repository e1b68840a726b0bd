/*
 * Runs every validator registered under a name starting with "ConfigurationValidator/" against one
 * configuration and streams the issues they report. It can also send deletions back to validators
 * and render the whole result as a semicolon-separated CSV download. Each call builds its own
 * ValidationContext, and the service factory creates validator instances with that context as the
 * construction argument. Each issue is tagged with its validator's id, which is how Delete reaches
 * the same validator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Validation;
using update.Configuration.Entities;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Configuration.Validation
{
	[Export(typeof(IValidationService), Scope = "update/Session/Configuration")]
	public class ValidationService : IValidationService
	{
		private readonly IServiceLocator _services;
		private readonly IList<ServiceId> _validatorIds;
		private readonly IServiceFactory _factory;

		#region Constructors

		public ValidationService([NotNull] IServiceLocator services)
		{
			if (services == null) throw new ArgumentNullException("services");

			_services = services;
			_factory = _services.Get<IServiceFactory>();
			// The list is taken once at construction; registrations added to the factory later are
			// not seen by this instance.
			_validatorIds = _factory.Registrations.Where(r => r.Id.Name != null && r.Id.Name.StartsWith("ConfigurationValidator/", StringComparison.Ordinal)).Select(r => r.Id).ToList();
		}

		#endregion

		public IEnumerable<ValidationIssue> Validate(IConfigAndVerticalIdHierarchy configAndVerticalId)
		{
			// As an iterator, this creates the context only when enumeration starts and disposes
			// it when enumeration ends or the enumerator is disposed.
			using (var context = new ValidationContext(configAndVerticalId) { Services = _services })
			{
				foreach (var validatorId in _validatorIds)
				{
					var issues = ((IValidator)_factory.CreateInstance(validatorId, context)).Validate();
					foreach (var issue in issues)
					{
						issue.ValidatorId = validatorId;
						yield return issue;
					}
				}
			}
		}

		public void Delete(IConfigAndVerticalIdHierarchy configAndVerticalId, IEnumerable<ValidationIssue> issues)
		{
			using (var context = new ValidationContext(configAndVerticalId) { Services = _services })
			{
				// A new validator instance is created for every issue; all of them share the one
				// context built for this call.
				foreach (var issue in issues)
				{
					((IValidator)_factory.CreateInstance(issue.ValidatorId, context)).Delete(issue);
				}
			}
		}

		public void Export(IConfigAndVerticalIdHierarchy configAndVerticalId, IOutput output, string contentDisposition, string fileName)
		{
			using (var stream = new MemoryStream())
			{
				// write report into current memory stream
				var writer = new StreamWriter(stream, Encoding.UTF8);
				WriteTo(writer, "Unit Type", "Unit Name", "Sub-Unit Name", "Additional Info", "Severity", "Code", "Message");

				foreach (var issue in Validate(configAndVerticalId))
				{
					WriteTo(writer, issue.UnitType, issue.UnitName, issue.UnitSubName, issue.AdditionalInfo, issue.Severity, issue.IssueId, issue.Text.Trim("\r\n"));
				}

				writer.Flush();
				// The report is buffered so its length is known for Content-Length; rewinding
				// makes CopyTo send it from the start.
				stream.Seek(0, SeekOrigin.Begin);

				// get stream length for Content-Length header 
				long contentLength = stream.Length;
				output.ContentType = "text/csv";
				output.Headers["Content-Length"] = contentLength.ToString(CultureInfo.InvariantCulture);
				if (contentDisposition != null) output.Headers["Content-Disposition"] = MimeTools.EncodeContentDisposition(contentDisposition, fileName);

				stream.CopyTo(output.GetOutputStream());
			}
		}


		private static void WriteTo(TextWriter writer, params object[] values)
		{
			for (int i = 0; i < values.Length; i++)
			{
				if (i != 0) writer.Write(";");
				var value = values[i];
				writer.Write("\"");
				// Every field is quoted and inner quotes are doubled, e.g. He said "hi" becomes
				// "He said ""hi"""; null gives an empty quoted field.
				writer.Write(value != null ? value.ToString().Replace("\"", "\"\"") : string.Empty);
				writer.Write("\"");
			}
			writer.Write("\r\n");
		}
	}
}
