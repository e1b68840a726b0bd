/*
 * Renders the page that lists wizard processes and wizard steps across the configuration
 * hierarchy, five processes and ten steps per page. On POST, OnLoad reads the start offsets the
 * page posts back. WriteScripts passes the page sizes and offsets to the client script, which
 * sends new offsets to page through the lists. WriteHtml builds two tables, one for processes and
 * one for steps. Each table shows the current window of names, with edit/delete buttons for rows
 * owned by the current configuration and view/copy buttons for others. Below them come a full
 * selection list, inputs for creating new items and a copy-from list of distinct step names.
 * GetNavigateAbleStepName turns step names into goto_step links for both tables.
 */
using System;
using u8 = update.Web.Base;
using update.Configuration.Designer.Lib;
using System.Web;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Designer.Data;
using update.Configuration.Entities;
using update.Lib.Web.Json;
using update.Web.Base.Channels.FeedWriters;
using JsonWriter = update.Web.Base.Channels.FeedWriters.JsonWriter;

namespace update.Configuration.Designer.Pages
{
    public class Wizards : DesignerPage
    {
        /// <summary>
        /// Page sizes for the process and step tables. They are also sent to the client so its
        /// paging links can compute the next offsets.
        /// </summary>
        private const int DisplayProcesses = 5;
        private const int DisplaySteps = 10;

        /// <summary>
        /// Zero-based index of the first row shown; -1 means the whole list is shown. On GET these
        /// keep their default of 0, so the first page is shown.
        /// </summary>
        protected int StartProcess { get; private set; }
        protected int StartStep { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
            {
                StartProcess = Request.Form.GetInt32("startProcess");
                StartStep = Request.Form.GetInt32("startStep");
            }
        }

        protected void WriteScripts()
        {
            using (var writer = new JsonWriter(Response.Output) { EmitRootAsVar = true })
            {
                writer.Write("display_processes", DisplayProcesses);
                writer.Write("display_steps", DisplaySteps);
                writer.Write("start_process", StartProcess);
                writer.Write("start_step", StartStep);
                writer.Close();
            }
        }

        protected void WriteHtml()
        {
            int start, end;
            string description;
            // Computed once and reused for the process list, the step list and the copy-from
            // query.
            var configInClause = GetConfigInClause(Session.ConfigurationHierarchy);

            Response.Write("<table><tr><td>");
            Response.WriteButton("Refresh Page", "frmWizRoot.submit();", "btnNew2");
            Response.Write("</td>");
            Response.Write("<td>");
            Response.WriteButton("Wizard Ask Configurations", "wizardaskdefs();", "btnExpandPages");
            Response.Write("</td>");
            Response.Write("<td>");
            Response.WriteButton("Wizard Continue Configurations", "wizardcontinuedefs();", "btnContinue");
            Response.Write("</td></tr></table>");

            var obj = new DesignerWizardPage();

            var processes = obj.GetProcessesArray(configInClause, VerticalId);
            Response.Write("<table class='u8-designer-table'>");
            Response.Write("<tr class='u8-designer-headline'><td><b>Wizard Process</b></td><td></td><td><b>Configuration</b></td>" +
                "<td><b>Description</b></td><td><b>Initial Step</b></td></tr>");
            // A null list renders a "no processes." row in place of the table body.
            if (processes != null)
            {
                // Window arithmetic: with 12 processes and StartProcess 10, start is 10 and end =
                // 10 + 5 - 1 = 14, clamped to 11, so two rows show. An offset past the end, or an
                // empty list, leaves end below start and renders no rows.
                if (StartProcess == -1)
                {
                    start = 0;
                    end = processes.Count - 1;
                }
                else
                {
                    start = StartProcess;
                    if (start < 0) start = 0;
                    end = start + DisplayProcesses - 1;
                    if (end > processes.Count - 1) end = processes.Count - 1;
                }

                for (var i = start; i <= end; i++)
                {
                    var details = obj.GetProcessDetails(Session.ConfigurationHierarchy, processes[i]);
                    description = details.Description ?? "no description";

                    string initialStep;
                    if (details.WizardStartStep == null)
                        initialStep = "no initial step selected";
                    else
                        initialStep = GetNavigateAbleStepName(details.WizardStartStep);

                    // The name is JSON-quoted for the JavaScript call, and the whole call is then
                    // attribute-encoded for the href. The visible text is HTML-encoded separately.
                    Response.Write("<tr><td><a href='" + HttpUtility.HtmlAttributeEncode("javascript:goto_process(" +
                        JsonConvert.ToQuotedString(processes[i]) + ");") + "'><b>" + HttpUtility.HtmlEncode(processes[i]) +
                        "</b></a></td><td>");
                    // Ownership decides the buttons. Rows from the current configuration get
                    // edit/delete and a bold config name; inherited rows get view/copy and an
                    // italic name. Delete and copy pass the WizardId along with the name.
                    if (details.ConfigId == ConfigId)
                    {
                        Response.Write("<table><tr><td>" + ImageTools.GetButtonHtml("edit", "goto_process(" +
                            JsonConvert.ToQuotedString(processes[i]) + ");") + "</td><td>" + ImageTools.GetButtonHtml("delete", "deleteprocess(" +
                            JsonConvert.ToQuotedString(processes[i]) + ", " + details.WizardId + ");") + "</td></tr></table>");
                        Response.Write("</td><td><b>" + HttpUtility.HtmlEncode(details.ConfigName) + "</b>");
                    }
                    else
                    {
                        Response.Write("<table><tr><td>" + ImageTools.GetButtonHtml("view", "goto_process(" +
                            JsonConvert.ToQuotedString(processes[i]) + ");") + "</td><td>" + ImageTools.GetButtonHtml("copy", "copyprocess(" +
                            JsonConvert.ToQuotedString(processes[i]) + ", " + details.WizardId + ");") + "</td></tr></table>");
                        Response.Write("</td><td><i>" + HttpUtility.HtmlEncode(details.ConfigName) + "</i>");
                    }
                    // initialStep is not encoded here because GetNavigateAbleStepName already
                    // returns encoded HTML or a fixed literal.
                    Response.Write("</td><td>" + HttpUtility.HtmlEncode(description) + "</td><td>" + initialStep + "</td></tr>");
                }

                // In show-all mode, only a "First" link is offered, which returns to paging.
                // Otherwise the pager row appears only when rows exist before or after the window,
                // and it always includes "All".
                if (StartProcess == -1)
                {
                    Response.Write("<tr><td align='center'><a href='javascript:first_processes();'>First</a></td>");
                }
                else if (start > 0 | end < processes.Count - 1)
                {
                    Response.Write("<tr><td align='center'>");
                    if (start > 0)
                        Response.Write("&nbsp;<a href='javascript:prev_processes();'>Previous</a>");
                    Response.Write("&nbsp;<a href='javascript:all_processes();'>All</a>");
                    if (end < processes.Count - 1)
                        Response.Write("&nbsp;<a href='javascript:next_processes();'>Next</a>");
                    Response.Write("</td>");
                }

                // The pager cell and this cell share a row; the remaining four columns hold the
                // selection and create controls.
                Response.Write("<td colspan='4'>");
            }
            else
            {
                Response.Write("<tr><td><b>no processes.</b></td><td colspan='4'>");
            }

            Response.Write("<table><tr><td>");
            if (processes != null)
            {
                Response.Write("<select id='processlist' name='processlist' style='width:350px'>");
                // The dropdown lists every process, not just the current window.
                for (var i = 0; i <= processes.Count - 1; i++)
                {
                    Response.Write("<option value='" + HttpUtility.HtmlAttributeEncode(processes[i]) + "'>" +
                        HttpUtility.HtmlEncode(processes[i]) + "</option>");
                }
                Response.Write("</select></td><td>");
                Response.WriteButton("Show Process", "process_selected();", "btnSelectProc");
                Response.Write("</td></tr><tr><td>");
            }
            Response.Write("<input type='text' name='newProcess' id='newProcess' style='width:350px'>" +
                "</td><td>");
            Response.WriteButton("Create Process", "newwizardprocess();", "btnNewProc");

            Response.Write("</td></tr></table>");

            Response.Write("</td></tr></table><br />");

            // The same variable now holds the step names, and the block below repeats the process
            // table's paging with DisplaySteps and StartStep.
            processes = obj.GetStepsArray(configInClause, VerticalId);
            Response.Write("<table class='u8-designer-table'>");
            Response.Write("<tr class='u8-designer-headline'><td><b>Wizard Step</b></td><td></td><td><b>Configuration</b></td>" +
                "<td><b>Description</b></td></tr>");
            if (processes != null)
            {
                if (StartStep == -1)
                {
                    start = 0;
                    end = processes.Count - 1;
                }
                else
                {
                    start = StartStep;
                    if (start < 0) start = 0;
                    // For example, StartStep 20 with 25 steps gives start 20 and end 29, clamped
                    // to 24, so five rows show with "Previous" but no "Next".
                    end = start + DisplaySteps - 1;
                    if (end > processes.Count - 1) end = processes.Count - 1;
                }
                for (var i = start; i <= end; i++)
                {
                    var details = obj.GetStepDetails(Session.ConfigurationHierarchy, processes[i], VerticalId);
                    description = details.Description ?? "no description";

                    Response.Write("<tr><td>" + GetNavigateAbleStepName(processes[i]) + "</td><td>");
                    if (ConfigId == details.ConfigId)
                    {
                        Response.Write("<table><tr><td>" + ImageTools.GetButtonHtml("edit", "goto_step(" +
                            JsonConvert.ToQuotedString(processes[i]) + ");") + "</td><td>" + ImageTools.GetButtonHtml("delete", "deletestep (" +
                            JsonConvert.ToQuotedString(processes[i]) + ", " + details.WizardStepId + ");") + "</td></tr></table>");
                        Response.Write("</td><td><b>" + HttpUtility.HtmlEncode(details.ConfigName) + "</b>");
                    }
                    else
                    {
                        Response.Write("<table><tr><td>" + ImageTools.GetButtonHtml("view", "goto_step(" +
                            JsonConvert.ToQuotedString(processes[i]) + ");") + "</td><td>" + ImageTools.GetButtonHtml("copy", "copystep (" +
                            JsonConvert.ToQuotedString(processes[i]) + ", " + details.WizardStepId + ");") + "</td></tr></table>");
                        Response.Write("</td><td><i>" + HttpUtility.HtmlEncode(details.ConfigName) + "</i>");
                    }
                    Response.Write("</td><td>" + HttpUtility.HtmlEncode(description) + "</td></tr>");
                }

                if (StartStep == -1)
                {
                    Response.Write("<tr><td align='center'><a href='javascript:first_steps();'>First</a></td>");
                }
                else if (start > 0 | end < processes.Count - 1)
                {
                    Response.Write("<tr><td align='center'>");
                    if (start > 0)
                        Response.Write("&nbsp;<a href='javascript:prev_steps();'>Previous</a>");
                    Response.Write("&nbsp;<a href='javascript:all_steps();'>All</a>");
                    if (end < processes.Count - 1)
                        Response.Write("&nbsp;<a href='javascript:next_steps();'>Next</a>");
                    Response.Write("</td>");
                }

                // The step table has four columns, so after the pager cell three remain.
                Response.Write("<td colspan='3'>");
            }
            else
            {
                Response.Write("<tr><td><b>no steps.</b></td><td colspan=3>");
            }

            Response.Write("<table><tr><td>");
            if (processes != null)
            {
                Response.Write("<select id='steplist' name='steplist' style='width:350px'>");
                for (var i = 0; i <= processes.Count - 1; i++)
                {
                    Response.Write("<option value='" + HttpUtility.HtmlAttributeEncode(processes[i]) + "'>" +
                        HttpUtility.HtmlEncode(processes[i]) + "</option>");
                }
                Response.Write("</select></td><td>");
                Response.WriteButton("Show Wizard-Step", "step_selected();", "btnSelect");
                Response.Write("</td></tr><tr><td>");
            }
            Response.Write("<input type='text' name='newStep' id='newStep' style='width:350px'></td><td>");
            Response.WriteButton("Create Step", "newwizardstep();", "btnNew");
            Response.Write("</td><td>");
            Response.WriteButton("Create Substep", "newsubstep();", "btnNew2");
            if (processes != null)
            {
                // Steps from vertical 0 or the current vertical, excluding the special wizard
                // pages. The ordering puts all rows for one name together, with the highest
                // configid and then the highest verticalid first.
                var wizardStepNumberZero =
                    this.ExecuteQuery(
                        "SELECT wizardstepid, name FROM portal_wizardstep WHERE (verticalid = 0 OR verticalid = ?) " +
                        "AND configid IN " + configInClause + " AND name NOT in " + obj.GetSpecialWizardPages() +
                        " ORDER BY name, configid DESC, verticalid DESC", Array(VerticalId));
                string lastWizardStep = string.Empty;
                Response.Write("</td></tr><tr><td align='right'>Copy from:<select id='copyStep' name='copyStep' style='width:280px'>" +
                    "<option value='' selected>---</option>");
                while (!wizardStepNumberZero.EOF)
                {
                    var stepname = wizardStepNumberZero.GetString("name");
                    // Only the first row of each name becomes an option. If rows ("A", config 5)
                    // and ("A", config 2) arrive, only the config 5 step id is offered.
                    if (stepname != lastWizardStep)
                    {
                        Response.Write("<option value='" + wizardStepNumberZero.GetIntAsString("wizardstepid") +
                            "'>" + HttpUtility.HtmlEncode(stepname) + "</option>");
                        lastWizardStep = stepname;
                    }
                    wizardStepNumberZero.MoveNext();
                }
                Response.Write("</select>");
            }

            Response.Write("</td></tr></table>");
            Response.Write("</td></tr></table>");
        }

        /// <summary>
        /// Returns HTML for a step name. Null gives "not defined". The special NoSubStepText and
        /// ReturnToCaller names are returned unchanged and without encoding. Any other name becomes
        /// an encoded bold goto_step link.
        /// </summary>
        public string GetNavigateAbleStepName(string name)
        {
            string ret;

            if (name == null)
            {
                ret = "not defined";
            }
            else if (name == NoSubStepText || name == ReturnToCaller)
            {
                ret = name;
            }
            else
            {
                ret = "<a href='" + HttpUtility.HtmlAttributeEncode("javascript:goto_step(" + JsonConvert.ToQuotedString(name) + ");") +
                    "'><b>" + HttpUtility.HtmlEncode(name) + "</b></a>";
            }

            return ret;
        }
    }
}
