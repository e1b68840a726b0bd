using update.Crm.Contracts.Collections;
using update.Crm.Contracts;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using Message = update.Crm.Contracts.Data.Message;

namespace update.Crm.Data
{
	public sealed class UpdateCommand : Contracts.Data.IUpdateCommand, ICloneable
	{
		// -----------------------------------------------------------------------------
		// Constructors
		// -----------------------------------------------------------------------------

		/// <summary>
		/// Constructs a <see cref="UpdateCommand"/> instance.
		/// </summary>
		public UpdateCommand()
		{
			Statement = new UpdateStatement();
		}

		/// <summary>
		/// Constructs a <see cref="UpdateCommand"/> instance.
		/// </summary>
		/// <param name="statement">A query statement.</param>
		public UpdateCommand([NotNull] string statement)
		{
			if (statement == null) throw new ArgumentNullException("statement");
			Statement = UpdateStatementParser.Parse(statement);
		}

		/// <summary>
		/// Constructs a <see cref="UpdateCommand"/> instance.
		/// </summary>
		/// <param name="statement">A query statement.</param>
		public UpdateCommand(IUpdateStatement statement)
		{
			if (statement == null) throw new ArgumentNullException("statement");
			Statement = statement;
		}

		// -----------------------------------------------------------------------------
		// Properties
		// -----------------------------------------------------------------------------
		/// <summary>
		/// Gets or sets a query statement.
		/// </summary>
		public IUpdateStatement Statement { get; set; }

		/// <summary>
		/// Gets or sets how catalog values in the business objects will be identified.
		/// </summary>
		public CatalogValueEncoding CatalogValueEncoding { get; set; }

		/// <summary>
		/// Gets or sets the write flags for the cursor.
		/// </summary>
		public WriteFlags Flags { get; set; }

		// -----------------------------------------------------------------------------
		// Methods
		// -----------------------------------------------------------------------------
		/// <summary>
		/// Executes the command to update the master database.
		/// </summary>
		/// <returns>Number of records updated.</returns>
		public int Execute(IServiceLocator services)
		{
			// Prepare the statement in case it isn't.
			Prepare(services);

			var stm = Statement;

			// Build links.
			List<Contracts.Links.IBusinessObjectLink> links = BuildLinks().ToList();


			var infoAreaService = services.GetInfoAreaService(stm.Uid.InfoAreaId);
			var updated = 0;

			// A valid Uid updates that one record only, and Where is then ignored.
			if (stm.Uid.IsValid)
			{
				// A new object is built only from the SET fields, so other fields are not loaded
				// first.
				var bo = new BusinessObject(infoAreaService) { Uid = stm.Uid, CatalogValueEncoding = CatalogValueEncoding };
				SetFields(bo);

				Contracts.InfoAreaServices.IUpdateCommand cmd = infoAreaService.CreateCommand<Contracts.InfoAreaServices.IUpdateCommand>();
				cmd.BusinessObject = bo;
				cmd.Links = links;
				cmd.Flags = Flags;

				cmd.Execute();
				updated++;
			}
			else if (stm.Where != null)
			{
				var txs = services.Get<ITransactionService>();

				QueryCommand qry = new QueryCommand
				{
					CatalogValueEncoding = CatalogValueEncoding,
					MaxRows = int.MaxValue / 2
				};
				qry.Statement.From(stm.Uid.InfoAreaId).As("Root").Where(stm.Where);
				var rs = qry.Execute(services);

				var messages = new List<IList<Message>>();
				// All matching records are updated in one transaction. An exception before Commit
				// leaves the transaction uncommitted when it is disposed.
				using (var tx = txs.BeginTransaction(false))
				{
					foreach (IResultSetRow row in rs.Rows)
					{
						IBusinessObject bo = row[0];
						SetFields(bo);

						Contracts.InfoAreaServices.IUpdateCommand cmd = infoAreaService.CreateCommand<Contracts.InfoAreaServices.IUpdateCommand>();
						cmd.BusinessObject = bo;
						cmd.Links = links;
						cmd.Flags = Flags;

						UpdateResult result = cmd.Execute();
						// One message list is kept per row, in row order, so
						// OnPostTransactionCommit can pair messages[i] with rows[i].
						messages.Add(result.Messages);
						updated++;
					}

					tx.Commit();
				}

				// PostCommit events are raised only after a successful commit and only for the
				// filter path.
				OnPostTransactionCommit(services, stm.Uid.InfoAreaId, rs.Rows, messages);
			}
			return updated;
		}

		/// <summary>
		/// Raises the events matching the PostCommit events on the info area hub.
		/// </summary>
		/// <param name="services">A service provider.</param>
		/// <param name="infoAreaId">The info area of the post commit event.</param>
		/// <param name="rows">All records what was updated in the query.</param>
		/// <param name="messages">Messages resulting from the update.</param>
		/// <remarks>We're raising the event not as a proper event. <see cref="CommitEventArgs.BusinessObject"/>
		/// won't be editable since they've been committed..</remarks>
		private void OnPostTransactionCommit(IServiceLocator services, string infoAreaId, IResultSetRowCollection rows, IReadOnlyList<IList<Message>> messages)
		{
			if (rows == null || messages == null)
				return;

			var hub = services.Get<update.Lib.Contracts.Events.IEventHub>();
			var path = string.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/PostCommit", infoAreaId);
			var ev = hub.TryGetEvent<CommitEventArgs>(path);
			if (ev == null)
				return;

			// Relies on rows and messages having the same length and order.
			for (var i = 0; i < rows.Count; i++)
			{
				var e = new CommitEventArgs(services)
				{
					BusinessObject = rows[i][0],
					Messages = messages[i],
					CommitOperationType = Crm.Contracts.Events.CommitOperationType.Update
				};
				ev.Raise(this, e);
			}
		}

		private IEnumerable<Contracts.Links.IBusinessObjectLink> BuildLinks()
		{
			var links = Statement.Links;
			if (links != null)
			{
				foreach (var link in links)
				{
					yield return link.AsLink();
				}
			}
		}

		private void SetFields(IBusinessObject bo)
		{
			var fields = Statement.Set;
			if (fields == null)
				return;

			foreach (var field in fields)
			{
				bo.Set(field.FieldId, field.Value);
			}
		}

		/// <summary>
		/// Prepares this command for use.
		/// </summary>
		/// <param name="services">A service provider.</param>
		/// <param name="expressionEvaluationPolicy">Describes how to evaluate expressions.</param>
		/// <exception cref="UnknownInfoAreaException">If the statement references a non existing info area.</exception>
		public void Prepare(IServiceLocator services, ExpressionEvaluationPolicies expressionEvaluationPolicy = ExpressionEvaluationPolicies.ReadonlyRow)
		{
			// Preparing is skipped if the statement is already prepared, because
			// UpdateStatement.Prepare throws when called twice.
			if (!Statement.IsPrepared) Statement.Prepare(services, expressionEvaluationPolicy);
		}

		/// <summary>
		/// Clones an instance of an update command, including its statement.
		/// </summary>
		/// <returns>The clone, which is as deep a copy as required.</returns>
		public object Clone()
		{
			// The clone copies the statement, so preparing or changing the clone leaves the
			// original unchanged.
			return new UpdateCommand
			{
				Statement = (Statement == null ? null : (IUpdateStatement)Statement.Clone()),
				CatalogValueEncoding = CatalogValueEncoding,
				Flags = Flags
			};
		}

		/// <summary>
		/// Formats this object as a query statement.
		/// </summary>
		/// <returns>A formatted string.</returns>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}", Statement);
		}
	}
}
