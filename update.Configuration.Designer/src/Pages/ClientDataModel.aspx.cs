/*
 * Designer page for one client data model chosen by name. OnLoad optionally creates or updates the
 * model, then reads its table infos and new fields, and WriteScripts serializes these into a
 * JavaScript model object.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Pages {
    public class ClientDataModel : DesignerPage {
        private string _dataModelName;
        private IDictionary<int, ClientDataModelDao.TableInfo> _tableInfos;
        private IDictionary<int, ClientDataModelDao.NewFields> _newFields;

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            var config = Session.ConfigurationHierarchy;
            string mode = Request.QueryString["mode"];
            _dataModelName = Request.QueryString["dataModelName"];
            PageTitle = "Client Data Model: " + _dataModelName;

            // A missing or empty dataModelName fails the request with InvalidOperationException;
            // the title is already set at this point.
            if (string.IsNullOrEmpty(_dataModelName)) {
                throw new InvalidOperationException("No data model name passed.");
            }

            var dao = new ClientDataModelDao { Connection = this.Connection };

            // mode=Update writes the model before it is read back, so the page shows the updated
            // state.
            if (mode == "Update") {
                dao.CreateOrUpdate(config, _dataModelName);
            }

            update.Configuration.Entities.ClientDataModel dataModel = dao.ReadByName(config, _dataModelName);
            // An unknown name yields id -1; table infos then stay null, while new fields are still
            // read with that id.
            int dataModelId = dataModel != null ? dataModel.Id : -1;

            if (dataModel != null) {
                _tableInfos = dao.ReadTableInfos(config, dataModelId);
            }

            _newFields = dao.ReadNewFields(config, dataModelId);
        }

        /// <summary>
        /// Writes var model = {name, tables, newFields}; members whose data is null are left out of
        /// the object.
        /// </summary>
        protected void WriteScripts() {
            Response.Write("var model = ");

            var writer = new JsonWriter(Response.Output);

            writer.Open();
            writer.Write("name", _dataModelName);
            if (_tableInfos != null) {
                ChannelTools.Serialize(writer, "tables", _tableInfos, null);
            }
            if (_newFields != null) {
                ChannelTools.Serialize(writer, "newFields", _newFields, null);
            }
            writer.Close();

            Response.Write(";\n\n");
        }
    }
}
