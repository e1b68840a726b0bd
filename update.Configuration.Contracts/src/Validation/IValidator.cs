/*
 * Single validator: Validate returns a sequence of issues annotated not null, and Delete removes
 * one issue, also annotated not null.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Contracts.Validation
{
	public interface IValidator
	{
		[NotNull]
		IEnumerable<ValidationIssue> Validate();
		void Delete([NotNull] ValidationIssue issue);
	}
}
