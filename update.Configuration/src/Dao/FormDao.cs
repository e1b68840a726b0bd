/*
 * Stores forms with their items, item attributes and item events across portal_form,
 * portal_form_item, portal_form_attr and portal_form_event. Every read goes through FindWhere. It
 * builds forms, items and attributes from one joined query, attaches events from a second query by
 * form and item id, and rewrites legacy item options. Update finds or inserts the form row,
 * deletes its child rows and reinserts them numbered from 0. It then reloads the form and records
 * history inside the same transaction. Delete removes the child rows before the form row.
 */
namespace update.Configuration.Dao
{
	using System.Collections.Generic;
	using System.Linq;
	using Contracts;
	using Data;
	using Entities;
	using Lib;
	using Security;
	using update.Configuration.Contracts;
	using update.Configuration.Contracts.Services;
	using update.Lib.Contracts;
	using Form = update.Configuration.Entities.Form;
	using FormAttribute = update.Configuration.Entities.FormAttribute;
	using FormEvent = update.Configuration.Entities.FormEvent;
	using FormItem = update.Configuration.Entities.FormItem;

	[Export(typeof(IFindDao<Form>), Scope = "$transient")]
	[Export(typeof(IReadByIdDao<Form>), Scope = "$transient")]
	[Export(typeof(IReadByNameDao<Form>), Scope = "$transient")]
	internal class FormDao : SimpleDaoBase<Form>, IReadByIdDao<Form>, IReadByNameDao<Form>
	{
		/// <summary>
		/// Matches the given vertical or vertical 0, but only the exact config.
		/// </summary>
		public override IEnumerable<Form> Find(IConfigAndVerticalId configAndVertical)
		{
			return FindWhere("(verticalid = ? OR verticalid = 0) AND configid = ?", configAndVertical.VerticalId, configAndVertical.ConfigId);
		}

		public IEnumerable<Form> Find(IConfigAndVerticalIdHierarchy hierarchy)
		{
			// Matches any config in the hierarchy, and the ordering puts higher configid first for
			// the same form name.
			return FindWhere("(verticalid = ? OR verticalid = 0) AND configid IN " + Sql.InClause(hierarchy), hierarchy.VerticalId);
		}

		public Form ReadByName(IConfigAndVerticalId configAndVertical, string name)
		{
			// There is no vertical filter here. When several rows match, the first after ordering
			// by configid DESC and then verticalid DESC wins.
			return FindWhere("form_name = ? AND configid = ?", name, configAndVertical.ConfigId).FirstOrDefault();
		}

		public Form ReadById(IConfigAndVerticalId configAndVertical, int id)
		{
			return ReadById(id);
		}

		public Form ReadById(int id)
		{
			// Returns null when no form has that id.
			return FindWhere("f.form_id = ?", id).SingleOrDefault();
		}

		public Form ReadByName(IConfigIdHierarchy hierarchy, string name)
		{
			return FindWhere("form_name = ? AND configid IN " + Sql.InClause(hierarchy), name).FirstOrDefault();
		}

		/// <summary>
		/// A negative Id means the form is looked up by name, vertical and config. If one is found,
		/// that row is updated instead of a duplicate being inserted. The form counts as new only
		/// when no id is found.
		/// </summary>
		public Form Update(Form entity, UnitHistoryInfo historyInfo = null)
		{
			int? entityId;
			if (entity.Id >= 0)
			{
				entityId = entity.Id;
			}
			else
			{
				entityId =
					(int?)Connection.ExecuteQueryScalar(
						"SELECT form_id FROM portal_form WHERE form_name = ? AND verticalid = ? AND configid = ?",
						entity.Name, entity.VerticalId, entity.ConfigId);
			}

			// Update or Save?
			var isNew = !entityId.HasValue;

			using (var transaction = Connection.BeginTransaction())
			{
			if (isNew)
			{
				// New Entity
				Permission.DemandCreateAccess(entity);
				entityId = Connection.ExecuteIdentityInsert("portal_form", "form_id",
					"form_name,verticalid,configid", "VALUES (", "?,?,?)",
					entity.Name, entity.VerticalId, entity.ConfigId);
			}
			else
			{
				// Update database entry
				Permission.DemandUpdateAccess(entity);
				// All child rows are deleted and reinserted, so item, attribute and event ids are
				// renumbered from 0 in list order on every save.
				Connection.ExecuteStatement("DELETE FROM portal_form_attr WHERE form_id = ?", entityId);
				Connection.ExecuteStatement("DELETE FROM portal_form_event WHERE form_id = ?", entityId);
				Connection.ExecuteStatement("DELETE FROM portal_form_item WHERE form_id = ?", entityId);
			}

			entity.Id = entityId.Value;

			var item = 0;
			// Null Items are saved as a form without items.
			foreach (var formItem in entity.Items ?? Enumerable.Empty<FormItem>())
			{
				Connection.ExecuteStatement(
					"INSERT INTO portal_form_item(form_id, form_item_id, item_name, item_kind, item_type, options, binding, processid) VALUES (?,?,?,?,?,?,?,?)",
					entityId, item,
					formItem.Name, formItem.Kind, formItem.ItemClass, formItem.Options, formItem.Binding,
					Sql.CrmProcessId(formItem.ProcessId));
				// The stored ids, config and vertical are written back onto the caller's objects
				// so they match the rows just inserted.
				formItem.Id = item;
				formItem.ConfigId = entity.ConfigId;
				formItem.VerticalId = entity.VerticalId;

				var attribute = 0;
				if (formItem.Attributes != null)
				{
					foreach (var formAttribute in formItem.Attributes)
					{
						Connection.ExecuteStatement(
							"INSERT INTO portal_form_attr (form_id, form_item_id, form_attr_id, attr_type, attr_key, attr_value) VALUES (?,?,?,?,?,?)",
							entityId, item, attribute, formAttribute.Kind, formAttribute.Key, formAttribute.Value);
						formAttribute.Id = attribute;
						formAttribute.ConfigId = entity.ConfigId;
						formAttribute.VerticalId = entity.VerticalId;
						attribute++;
					}
				}

				// Event ids, like attribute ids, restart at 0 for each item, because they are
				// unique only together with the form id and item id.
				var eventId = 0;
				if (formItem.Events != null)
				{
					foreach (var formEvent in formItem.Events)
					{
						Connection.ExecuteStatement(
							"INSERT INTO portal_form_event (form_id, form_item_id, form_event_id, event_name, handler_type, handler) VALUES (?,?,?,?,?,?)",
							entityId, item, eventId, formEvent.EventName, formEvent.HandlerType, formEvent.Handler);
						eventId++;
					}
				}
				item++;
			}

			// The caller gets a freshly read form, with legacy options already converted, and that
			// reloaded form is what history records.
			entity = ReadById(entity.Id);

			if (isNew)
			{
				UnitHistory.AddCreate(Connection, entity, historyInfo);
			}
			else
			{
				UnitHistory.AddUpdate(Connection, entity, historyInfo);
			}
			transaction.Commit();
			return entity;
			}
		}

		public void Delete(int id)
		{
			// When the id is not found, nothing is deleted and the transaction is left
			// uncommitted.
			using (var transaction = Connection.BeginTransaction())
			{
				var entity = ReadById(id);
				if (entity != null)
				{
					Permission.DemandDeleteAccess(entity);
					Connection.ExecuteStatement("DELETE FROM portal_form_attr where form_id = ?", id);
					Connection.ExecuteStatement("DELETE FROM portal_form_event where form_id = ?", id);
					Connection.ExecuteStatement("DELETE FROM portal_form_item where form_id = ?", id);
					Connection.ExecuteStatement("DELETE FROM portal_form where form_id = ?", id);
					UnitHistory.AddDelete(Connection, entity, null);
					transaction.Commit();
				}
			}
		}

		/// <summary>
		/// The same where clause and parameters are used in both queries, so the clause must be
		/// valid in each.
		/// </summary>
		private IEnumerable<Form> FindWhere(string whereClause, params object[] parameters)
		{
			var writer = EntityWriterProvider.Default.CreateEntityWriter();

			// Form-Items
			string SqlStatement =
				"SELECT " +
				"f.form_id, f.form_name, f.verticalid, f.configid, " +
				"fi.form_item_id, fi.item_name, fi.item_kind, fi.item_type, fi.options, fi.binding, fi.processid, " +
				"fa.form_attr_id, fa.attr_type, fa.attr_key, fa.attr_value " +
				"FROM portal_form f " +
				"LEFT OUTER JOIN portal_form_item fi ON f.form_id = fi.form_id " +
				"LEFT OUTER JOIN portal_form_attr fa ON fa.form_id = fi.form_id AND fa.form_item_id = fi.form_item_id " +
				"WHERE " + whereClause +
				" ORDER BY f.form_name, f.configid DESC, f.verticalid DESC, fi.form_item_id, fa.form_attr_id";

			var config = Connection.ExecuteQuery(SqlStatement, parameters);
			var idxForm = config.ToColumnIndex("form_id");
			var idxItem = config.ToColumnIndex("form_item_id");
			var idxAttr = config.ToColumnIndex("form_attr_id");
			// Left joins give a row with null item or attribute columns for a form without items
			// or an item without attributes. DBNullFilter keeps such rows from becoming empty
			// entities.
			config.Read(
				writer,
				new EntityReaderInfo<Form> { KeyColumn = idxForm },
				new EntityReaderInfo<FormItem> { KeyColumn = idxItem, Filter = EntityDataTools.DBNullFilter(idxItem) },
				new EntityReaderInfo<FormAttribute> { Filter = EntityDataTools.DBNullFilter(idxAttr) });

			// Events
			string EvSqlStatement =
				"SELECT " +
				"f.form_id, f.form_name, fe.form_item_id, fe.form_event_id, fe.event_name, fe.handler_type, fe.handler " +
				"FROM portal_form f " +
				"RIGHT JOIN portal_form_event fe ON f.form_id = fe.form_id " +
				"WHERE " + whereClause +
				" ORDER BY f.form_name, f.configid DESC, f.verticalid DESC, fe.form_item_id, fe.form_event_id";

			var events = Connection.ExecuteQuery(EvSqlStatement, parameters);
			var idxEvent = events.ToColumnIndex("form_event_id");
			// Events are read into their own root collection, keyed by form_event_id, and then
			// attached to their items below.
			events.Read(writer, new EntityReaderInfo<FormEvent> { KeyColumn = idxEvent });

			var forms = writer.GetRootCollectionOrEmpty<Form>();
			foreach (var formEvent in writer.GetRootCollectionOrEmpty<FormEvent>())
			{
				Form frm;
				// An event is attached only when its form was loaded and that form has an item
				// with the same ItemId. Other events are dropped.
				if (forms.TryGetById(formEvent.FormId, out frm))
				{
					var fe = formEvent;
					var formItem = frm.Items.SingleOrDefault(fi => fi.ItemId == fe.ItemId);
					if (formItem != null)
					{
						if (formItem.Events == null) formItem.Events = EntityCollection.Create<FormEvent>();
						formItem.Events.Add(formEvent);
					}
				}
			}

			// Konvertiere alte Optionsformate
			foreach (var form in forms)
			{
				ConvertLegacyFormOptions(form);
			}

			return forms.Filter();
		}

		/// <summary>
		/// Konvertiert alte Optionsformate (Z.B. "&lt;Using ... &gt;&lt;/Using&gt;") in neue Form-Optionformate
		/// </summary>
		private static void ConvertLegacyFormOptions(Form form)
		{
			if (form == null || form.Items == null) return;
			foreach (var item in form.Items)
			{
				// Only items of kind 255 are converted. For example, "<Using x=\"1\"></Using>"
				// becomes "<Options type=\"object\"><using x=\"1\"></using></Options>". Options
				// that already use another format are left unchanged.
				if (item.Kind == 255)
				{
					if (item.Options != null && item.Options.StartsWith("<Using", System.StringComparison.CurrentCulture))
					{
						item.Options = "<Options type=\"object\">" +
							item.Options.Replace("<Using", "<using").Replace("</Using>", "</using>") +
							"</Options>";
					}
				}
			}
		}
	}
}
