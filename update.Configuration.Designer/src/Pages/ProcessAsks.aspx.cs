/*
 * Drives the process ask designer page in two modes taken from the "mode" request value. "Edit"
 * loads one ProcessAsk by "id" in OnLoad, stamps its last modify time and sets the package
 * context. Any other mode lists the process asks of the session's configuration hierarchy.
 * WriteScripts emits the JSON model and branches on the same Mode; the edit branch relies on the
 * entity loaded in OnLoad.
 */
using System;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Designer.Data;
using update.Configuration.Entities;
using update.Configuration.Designer.Channels;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Contracts.Channels;
using update.Lib;
using ProcessAsk = update.Configuration.Entities.ProcessAsk;

namespace update.Configuration.Designer.Pages {
	public class ProcessAsks : DesignerPage {
		private ProcessAsk _entity;

		protected string Mode {
			get;
			private set;
		}

		protected int WizardAskId {
			get;
			private set;
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			Mode = Request.Params.GetString("mode");
			WizardAskId = Request.Params.GetInt32("id");

			if(Mode == "Edit") {
				var dao = CreateDao<ProcessAskDao>();
				_entity = dao.ReadById(WizardAskId);

				// When no ask has that id, the title shows "<New>", the entity is serialized as
				// null and no package context is set.
				PageTitle = "Process Ask '" + (_entity != null ? _entity.Name : "<New>") + "'";

				if(_entity != null) {
					// The channel's last modify time for this ask is stored on the entity, so it
					// travels to the client with the serialized entity.
					_entity.LastModifyTime = Channel.GetLastModifyTime(_entity.Id, "ProcessAsk");
					_entity.OverrideMissedChanges = false;

					PackageContext = new PackageContext {
						UnitType = UnitType.ProcessAsk,
						Name = _entity.Name,
						ConfigId = _entity.ConfigId
					};
				}
				return;
			} else {
				PageTitle = "Process Asks";
			}
		}

		protected void WriteScripts() {

			string mode = Mode;

			using(JsonWriter writer = new JsonWriter(Response.Output)) {
				writer.EmitRootAsVar = true;
				writer.WriteElementStart("model");

				writer.Write("mode", mode);

				if(mode == "Edit") {
					WriteEntityScript(writer);
				} else {
					WriteEntitiesScript(writer);
				}

				writer.WriteElementEnd();
			}
		}

		private void WriteEntitiesScript(JsonWriter writer) {
			var dao = CreateDao<ProcessAskDao>();

			IDesignerSession session = Session;
			IConfigAndVerticalIdHierarchy hierarchy = session.ConfigurationHierarchy;

			var entities = dao.Find(hierarchy);

			writer.WriteArrayStart("entities");
			foreach(var entity in entities) {
				writer.WriteElementStart("entity");
				writer.Write("id", entity.Id);
				writer.Write("name", entity.Name);
				writer.Write("configId", entity.ConfigId);
				writer.Write("verticalId", entity.VerticalId);
				writer.Write("description", entity.Description);
				writer.WriteElementEnd();
			}
			writer.WriteArrayEnd();
		}

		private void WriteEntityScript(IChannelWriter writer) {
			ConfigData config = Session.ConfigurationHierarchy;

			ChannelTools.Serialize(writer, "entity", _entity);

			writer.WriteElementStart("references");
			// The "references" element is always written and stays empty when no entity was
			// loaded. The steps and wizard steps are looked up by the ask's name within the
			// session's hierarchy.
			if(_entity != null) {
				ProcessAskDao dao = CreateDao<ProcessAskDao>();
				var steps = dao.FindAllStepReferences(config, _entity.Name);
				ChannelTools.Serialize(writer, "steps", steps);
				var wizardSteps = dao.FindAllWizardStepReferences(config, _entity.Name);
				ChannelTools.Serialize(writer, "wizardSteps", wizardSteps);
			}
			writer.WriteElementEnd();
		}
	}
}
