using System.Collections.Generic;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Schnittstelle für das Evaluieren von Ausdrücken.
	/// </summary>
	public interface IExpressionEvaluationResult
	{
		/// <summary>
		/// Der evaluierte Wert.
		/// </summary>
		object Value { get; }

		/// <summary>
		/// Das Feld der evaluierten Berechnung.
		/// </summary>
		FieldUid Field { get; }

		/// <summary>
		/// Der formatierte Anzeigewert des evaluierten Wertes.
		/// </summary>
		string DisplayValue { get; }

		/// <summary>
		/// Evaluierungsergebnis.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// Evaluierung abgeschlossen.
		/// </summary>
		bool Finished { get; }
	}


	/// <summary>
	/// Bietet die Funktionalität, Ausdrücke zu evaluieren.
	/// </summary>
	public interface IExpressionsService
	{
		/// <summary>
		/// Die Liste aller registrierten Ausdrücke. D.h. die als
		/// Ausdruck deklarierten Felder.
		/// </summary>
		[NotNull]
		IList<RegisteredExpression> RegisteredExpressions { get; }

		/// <summary>
		/// The policy defaults to Always; the overload with field ties the result to that field.
		/// </summary>
		IExpressionEvaluationResult EvaluateExpression([NotNull] IServiceLocator services, [NotNull] string expression, FieldUid field, ExpressionEvaluationPolicies policy = ExpressionEvaluationPolicies.Always);

		/// <summary>
		/// Same as the overload with field, without binding the expression to a field.
		/// </summary>
		IExpressionEvaluationResult EvaluateExpression([NotNull] IServiceLocator services, [NotNull] string expression, ExpressionEvaluationPolicies policy = ExpressionEvaluationPolicies.Always);
	}
}
