/*
 * Serves a designer page for editing a form. OnLoad reads the form by id when one is given, takes
 * its name from the query string or the entity, and sets the package context; mode=new turns a
 * loaded form into an unsaved copy in the current configuration and vertical. WriteScript then
 * emits a response variable: for a loaded form it holds the form unit, built with
 * configuration-hierarchy lookup and fed for the browser, plus readOnly for a form from another
 * configuration; otherwise it holds just the required name.
 */
using System;
using System.Globalization;
using System.Web;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Designer;
using update.Configuration.Entities;
using update.Configuration.UnitServices;
using update.Configuration.Web.Extensions;
using update.Lib.Extensions;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages {

    public partial class Form : DesignerPage {

        Entities.Form _formEntity;
        string _formName;
        bool _isNew;

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            _formName = Request.QueryString.GetString("name", null);
            int id = Request.QueryString.GetInt32("id", -1);
            // Without an id, no entity is read and _formEntity stays null, so the name must come
            // from the query string.
            if (id >= 0) {
                _formEntity = Dao.DaoTools.ReadById<Entities.Form>(Connection, null, id);
                if (_formName == null) _formName = _formEntity.Name;
                PackageContext = new PackageContext() { UnitType = UnitType.Form, Name = _formName, ConfigId = _formEntity.ConfigId };
            }
            string mode = Request.QueryString.GetString("mode", "edit");
            if (mode == "new") {
                _isNew = true;
                // Resetting Id to -1 and taking the current ConfigId and VerticalId turns the
                // loaded form into a copy; with no loaded form only _isNew is set.
                if (_formEntity != null) {
                    _formEntity.Id = -1;
                    _formEntity.ConfigId = ConfigId;
                    _formEntity.VerticalId = VerticalId;
                }
            }

            PageTitle = String.Format(CultureInfo.CurrentCulture, "Form '{0}'", _formName);
        }

        protected void WriteScript() {

            var jw = new JsonWriter(Response.Output);
            jw.Open();
            Response.Write("var response = ");
            if (_formEntity != null) {
                // feed the form unit
                var formUnit = ((FormService)Session.ConfigurationSession.GetUnitServiceByUnitType<global::update.Configuration.Contracts.Form>()).BuildFormUnit(
                    _formEntity, UnitLookupOptions.ConfigurationHierarchy);
                jw.Write("formName", _formName);
                jw.Write("verticalId", _formEntity.VerticalId);
                formUnit.Feed(null, jw, "form", FormFeedTarget.Browser);
                // A copy made in new mode already carries the current ConfigId, so it is never
                // marked read-only.
                if (_formEntity.ConfigId != ConfigId && !_isNew) jw.Write("readOnly", true);
            } else {
                // add new
                if (_formName == null) throw new InvalidOperationException("Expected a formId and/or a formName.");
                jw.Write("formName", _formName);
            }
            jw.Close();
            Response.Write(";");
        }
    }
}
