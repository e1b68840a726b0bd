/*
 * Builds ValidationIssue objects that carry a severity, an issue id and a help text loaded from a
 * Markdown file named after the id. A build can start from a new issue or from one already filled
 * with unit details copied from an entity. The loaded text passes through a rewrite that turns
 * double-bracket wiki references into Markdown links.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using update.Configuration.Contracts.Validation;
using update.Configuration.Entities;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

namespace update.Configuration.Validation
{
	internal static class ValidationIssues
	{
		public static ValidationIssue Error(string issueId, ValidationIssue issue = null)
		{
			return Create(issueId, Severity.Error, issue);
		}

		public static ValidationIssue Error(string issueId, IEntity entity)
		{
			return Create(issueId, Severity.Error, entity);
		}

		public static ValidationIssue Warning(string issueId, ValidationIssue issue = null)
		{
			return Create(issueId, Severity.Warning, issue);
		}

		public static ValidationIssue Warning(string issueId, IEntity entity)
		{
			return Create(issueId, Severity.Warning, entity);
		}

		/// <summary>
		/// When an issue is passed in, it is changed in place and returned, and any Severity,
		/// IssueId and Text it had are overwritten; unit fields set by the caller stay as they
		/// were.
		/// </summary>
		public static ValidationIssue Create(string issueId, Severity severity, ValidationIssue issue = null)
		{
			if (issue == null)
			{
				issue = new ValidationIssue();
			}

			issue.Severity = severity;
			issue.IssueId = issueId;
			issue.Text = GetIssueText(issueId);
			return issue;
		}

		public static ValidationIssue Create(string issueId, Severity severity, [NotNull] IEntity entity)
		{
			if (entity == null) throw new ArgumentNullException("entity");

			return Create(issueId, severity, ToIssue(entity));
		}

		/// <summary>
		/// Copies identification only; the unit type is the runtime class name, so an entity
		/// subclass reports its own name.
		/// </summary>
		public static ValidationIssue ToIssue(this IEntity entity)
		{
			return new ValidationIssue
			{
				UnitName = entity.Name,
				UnitSubName = entity.SubName,
				UnitId = entity.Id,
				UnitType = entity.GetType().Name
			};
		}

		private static readonly Regex _rexWikiLinks = new Regex(@"\[\[([^\]]+)\]\]", RegexOptions.Multiline | RegexOptions.Compiled);

		private static string GetIssueText(string issueId)
		{
			string text = null;
			// The path is relative to the application base directory, e.g. id C0007 maps to
			// data/validationissues/C0007.md; a missing file gives null text, which ProcessText
			// returns unchanged.
			string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data/validationissues", issueId + ".md");
			if (File.Exists(fileName)) text = File.ReadAllText(fileName);

			return ProcessText(text);
		}

		private static string ProcessText(string text)
		{
			if (string.IsNullOrEmpty(text)) return text;

			// Each [[Page Name]] becomes a Markdown link whose text is Page Name and whose target
			// is built by WikiUrl.
			text = _rexWikiLinks.Replace(text, match =>
			{
				return "[" + match.Groups[1].Value + "](" + WikiUrl(match.Groups[1].Value) + ")";
			});
			return text;
		}

		private static string WikiUrl([NotNull] string title)
		{
			if (title == null) throw new ArgumentNullException("title");

			// Spaces become underscores before escaping, so "Page Name" is sent as the title
			// Page_Name.
			return "https://support.vendor.example/wiki/index.php?title=" + Uri.EscapeDataString(title.Replace(' ', '_'));
		}
	}
}
