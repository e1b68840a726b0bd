/*
 * Renders the designer page for one wizard step and carries out the edits that page requests
 * through its query string. OnLoad reads the "mode" parameter. It either changes the step's
 * conditions and redirects, copies or deletes the step, or loads it with LoadWizardStep.
 * LoadWizardStep fills the shared fields that the Write…Html and WriteScripts methods later turn
 * into HTML rows and a JSON block. Editing controls appear only when the step row found for the
 * active configuration hierarchy belongs to the current configuration; otherwise the same methods
 * write view and copy links. Every change runs inside a transaction opened with BeginTransaction
 * and committed at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using update.Configuration.Contracts;
using update.Configuration.Designer;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;
using update.Lib.Xml;
using update.Web.Base.Channels.FeedWriters;
using UnitType = update.Configuration.Contracts.UnitType;



namespace update.Configuration.Designer.Pages
{
	public partial class WizardStep : DesignerWizardPage
	{
		/// <summary>
		/// True only when the step row chosen by LoadWizardStep belongs to the current ConfigId;
		/// every Write…Html method checks it to choose between edit/delete/add buttons and
		/// read-only output.
		/// </summary>
		protected bool Write { get; private set; }
        /// <summary>
        /// Id of the "wizard_texts" text group, looked up lazily by WriteEventText and
        /// WriteStepText; OnLoad sets it to Int32.MinValue, and any negative value means it has not
        /// been resolved yet.
        /// </summary>
        int _wizardTextGroupId;
        /// <summary>
        /// Id of the step row actually loaded or created; -1 when none was found. It differs from
        /// _stepId after a copy or when the step was found by name.
        /// </summary>
        int _wizardStepId;
        /// <summary>
        /// Step name from the "name" query parameter, replaced by the stored name after condition
        /// edits, copies, deletes and failed lookups.
        /// </summary>
        string _stepName;
        /// <summary>
        /// Request mode from the query string; LoadWizardStep overwrites it with "Error" when the
        /// step is missing, and the create and copy paths clear it.
        /// </summary>
        string _mode;
        /// <summary>
        /// Stored outputarguments value: zero or more marks a substep, a negative value marks a
        /// normal step.
        /// </summary>
        int _outputArgumentCount;
        /// <summary>
        /// Page reference (portal_pageref refid) of the step's default page call, -1 when none;
        /// CopyWizardStep also uses it as scratch for copied action ids.
        /// </summary>
        int _refId;
        /// <summary>
        /// Name of the called substep, or NoSubStepText when the step calls none.
        /// </summary>
        string _stepText;
        /// <summary>
        /// Input arguments of the loaded step, from GetStepInputArguments.
        /// </summary>
        IList<WizardStepParameter> _inputParameters;
        /// <summary>
        /// Output arguments shown and passed to DisplayParameters; first the step's own, then
        /// replaced by the substep's in WriteSubStepHtml.
        /// </summary>
        IList<WizardStepParameter> _outputParameters;
        /// <summary>
        /// Id of the called substep, resolved through GetCurrentStepID, or -1 when there is none.
        /// </summary>
        int _subStep;
        /// <summary>
        /// Vertical of the chosen step row; 0 makes the header say the step is used in all
        /// verticals.
        /// </summary>
        int _actVerticalId;
        /// <summary>
        /// Event handlers of the step, from GetWizardEvents; WriteEventsHtml renders one row per
        /// entry.
        /// </summary>
        IList<WizardEvent> _eventArray;
        /// <summary>
        /// Stored inputarguments count; 0 makes WriteInputArgumentsHtml print "none.".
        /// </summary>
        int _inputArgumentCount;
        /// <summary>
        /// Short description; "???" when the column is empty. CopyWizardStep also reuses it for
        /// condition descriptions.
        /// </summary>
        string _description;
        /// <summary>
        /// Description of a referenced step, written as an out parameter by GetCurrentStepID and
        /// reused per event row.
        /// </summary>
        string _subStepDescription;
        /// <summary>
        /// Text group of the step's display text, -1 when none.
        /// </summary>
        int _textGroupId;
        /// <summary>
        /// Text number of the step's display text within _textGroupId, -1 when none.
        /// </summary>
        int _textId;
        /// <summary>
        /// Step id taken from the request ("id", or "wizardstep" for condition modes); mutations
        /// act on this id.
        /// </summary>
        int _stepId;
        /// <summary>
        /// Second condition number read by SwapCondition.
        /// </summary>
        int _swapId;
        /// <summary>
        /// SQL text shared by the three updates in SwapCondition.
        /// </summary>
        string _statement;
        /// <summary>
        /// Top-level control with ID "errorPanel"; its first child receives the "does not exist"
        /// message.
        /// </summary>
        Control _errorPanel;
        /// <summary>
        /// Top-level control with ID "deletedPanel", shown after a delete.
        /// </summary>
        Control _deletedPanel;
        /// <summary>
        /// Top-level control with ID "wizardStepPanel", holding the normal step view.
        /// </summary>
        Control _wizardStepPanel;
        /// <summary>
        /// Configuration the chosen step row came from, -1 when none; compared with ConfigId to set
        /// Write.
        /// </summary>
        int _actConfigId;


        /// <summary>
        /// Routes the request by mode. Condition modes change data and then redirect. Copy and
        /// Delete change data and then fall through to rendering. Every other mode only loads the
        /// step.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

			// Only direct children of the page are searched, so the three panels must be top-level
			// controls with these exact IDs, or the fields stay null.
			foreach(Control ctrl in Controls)
			{
				if (ctrl.ID == "errorPanel")
				{
					_errorPanel = ctrl;
				}
				else if (ctrl.ID == "deletedPanel")
				{
					_deletedPanel = ctrl;
				}
				else if (ctrl.ID == "wizardStepPanel")
				{
					_wizardStepPanel = ctrl;
				}
			}
			// -1 is the fallback when "id" is absent; LoadWizardStep treats any id of zero or
			// below as absent and looks the step up by name.
			_stepId = Request.QueryString.GetInt32("id", -1);

			// Int32.MinValue marks the text group as not yet looked up; any negative value
			// triggers GetWizardTextgroup on first use.
			_wizardTextGroupId = Int32.MinValue;
			_inputArgumentCount = 0;
			_outputArgumentCount = 0;

			_mode = Request.QueryString.GetString("mode");
			_stepName = Request.QueryString.GetString("name");

			// Condition edits address the step through the "wizardstep" parameter instead of "id".
			if((_mode=="addCond")||(_mode=="swapCond")||(_mode=="deleteCond"))
			{
				_stepId = Request.QueryString.GetInt32("wizardstep", -1);
				// The change is applied only when the step belongs to the current configuration;
				// for a foreign step the page still reloads the name and redirects without
				// changing anything.
				if (IsOwnStep(_stepId))
					switch(_mode)
					{
						case "addCond":
							AddCondition();
							break;
						case "swapCond":
							SwapCondition();
							break;
						case "deleteCond":
							DeleteCondition();
							break;
					}

				// The stored name replaces the query name, so the redirect below points at the
				// step even when the request carried no name.
				using (RecordSet rs1 = this.ExecuteQuery("SELECT name FROM portal_wizardstep WHERE wizardstepid = ?", _stepId))
				{
					if(!rs1.EOF)
					{
						_stepName = rs1.GetString("name");
					}
				}
				
				// Response.Redirect with a single argument ends the current response, so none of
				// the code below runs for the condition modes.
				RefreshPage();
			}

			// "Copy" copies the step given by id; "CopyName" copies using the name already read
			// from the query string. Afterwards the page displays the copy, or the step of that
			// name already in this configuration.
			if(_mode=="Copy"||_mode=="CopyName")
			{
				CopyWizardStep();
				_stepId = _wizardStepId;
			}
			else if(_mode=="Delete")
			{
				// Deletion is limited to steps owned by the current configuration; the deleted
				// panel below is shown either way.
				if (IsOwnStep(_stepId))
					DeleteWizardStep();
			}

			// For Delete the title uses the name read from the deleted row, or an empty name when
			// the row was missing or not owned.
			PageTitle = "Wizard-Step '" + _stepName + "'";
			this.Write = false;
			// After a delete nothing is loaded, so the step fields keep their defaults and
			// WriteScripts writes nothing.
			if(_mode == "Delete")
			{
				_deletedPanel.Visible = true;
			}
			else
			{
				LoadWizardStep(_stepId);
			}
            // A package context is attached only when the shown step is editable, that is owned by
            // the current configuration.
            if (this.Write == true)
            {
                PackageContext = new PackageContext { UnitType = UnitType.WizardStep, Name = _stepName, ConfigId = _actConfigId};
            }
            
            
        }


        #region WriteScripts
		/// <summary>
		/// Emits the client-side argument data as a JSON variable: argument counts, the step's
		/// input argument names and, when a substep is called, that substep's output argument names
		/// and count. Both name arrays start with an empty entry, so position 1 holds argument
		/// number 1 when arguments are numbered from 1.
		/// </summary>
		protected void WriteScripts()
		{
			int substepArgCount = 0;

			// The writer is created before the Delete check, so a deleted step gets only what the
			// writer emits on disposal, with no data members.
			using ( JsonWriter json = new JsonWriter(Response.Output) { EmitRootAsVar = true } )
			{
				if(_mode=="Delete")
				{
					return;
				}
				json.Write("inargcount", _inputArgumentCount);
				json.Write("outargcount", _outputArgumentCount);
				// Input argument names are skipped when the step failed to load (mode "Error" or
				// id -1).
				if((_mode!="Error")&&(_wizardStepId!=-1))
				{
					using (RecordSet rs = this.ExecuteQuery("SELECT argumenttext, argumentnr FROM portal_wizardargument WHERE argumentnr > 0 AND wizardstepid = ? ORDER BY argumentnr", _wizardStepId))
					{
						json.WriteArrayStart("inargnames");
						// Placeholder at index 0; for example input arguments 1 and 2 named "a"
						// and "b" produce ["", "a", "b"].
						json.Write(String.Empty);
						while(!rs.EOF)
						{
							json.Write(rs.GetString("argumenttext"));
							rs.MoveNext();
						}
						json.WriteArrayEnd();
					}
				}

				// Output names come from the called substep, not from this step, because events
				// map the substep's results back into this step.
				if(_subStep >= 0)
				{
					using (RecordSet rs = this.ExecuteQuery("SELECT outputarguments FROM portal_wizardstep WHERE wizardstepid = ?", _subStep))
					{
						if(!rs.EOF)
						{
							substepArgCount = rs.GetInt("outputarguments");
						}

						// Output arguments are stored with negative numbers; descending order
						// lists -1, -2, -3…, so array position n holds output argument n.
						using (RecordSet rs1 = this.ExecuteQuery("SELECT argumenttext, argumentnr FROM portal_wizardargument WHERE argumentnr < 0 AND wizardstepid = ? ORDER BY argumentnr DESC", _subStep))
						{
							json.WriteArrayStart("outargnames");
							json.Write(String.Empty);
							while(!rs1.EOF)
							{
								json.Write(rs1.GetString("argumenttext"));
								rs1.MoveNext();
							}
							json.WriteArrayEnd();
						}
					}
				}

				// Stays 0 when there is no substep or its row is missing.
				json.Write("subargcount", substepArgCount);
			}
		}
        #endregion






        #region Write HTML

        /// <summary>
        /// Writes the header rows: step name, vertical scope, description, step type, and which
        /// wizards, substep calls and events point to this step by name. It ends with the edit or
        /// copy link and the dependency link.
        /// </summary>
        protected void WriteHeaderHtml()
        {
            Response.Write("<tr class='u8-designer-headline'><td colspan='2'><big><b>Wizard Step '" + HttpUtility.HtmlEncode(_stepName) + "'</b></big>");
            if (_actVerticalId == 0) Response.Write("(USED IN ALL VERTICALS)");
            Response.Write("</td></tr>");
            // "???" is the fallback LoadWizardStep stores for a missing description, so, like
            // empty or "0", it hides the row.
            if ((_description != null) && (_description != String.Empty) && (_description != "0") && (_description != "???"))
            {
                Response.Write("<tr><td colspan='2'>" + _description + "</td></tr>");
            }
            Response.Write("<tr><td colspan='2'>");
            // Same rule as the rest of the page: an output argument count of 0 or more means the
            // step is a substep.
            if (_outputArgumentCount >= 0)
            {
                Response.Write("Type:&nbsp;<b>SUBSTEP</b>&nbsp;(only callable as substep and from events within substeps)");
            }
            else
            {
                Response.Write("Type:&nbsp;<b>NORMAL</b>&nbsp;(not callable as substep and not useable within substeps)");
            }
            Response.Write("</td></tr>");

            Response.Write("<tr><td><br /></td></tr>");

            // References are found by step name, not id, because wizards, substeps and events
            // store the target step's name.
            using (RecordSet rs = this.ExecuteQuery("SELECT DISTINCT name FROM portal_wizard WHERE wizardstartstep = ? ORDER BY name", _stepName))
            {
                if (!rs.EOF)
                {
                    Response.Write("<tr style='background-color:#E0E0E0'><td colspan='2'>&nbsp;&nbsp;Initial step of wizard process: ");
                    while (!rs.EOF)
                    {
                        Response.Write("<b>" + HttpUtility.HtmlEncode(rs.GetString("name")) + "</b>");
                        rs.MoveNext();
                        // The cursor has already moved on, so a comma is written only when another
                        // name follows; names "A","B" produce "A, B".
                        if (!rs.EOF)
                        {
                            Response.Write(", ");
                        }
                    }
                    Response.Write("</td></tr>");
                }
            }

            // Lists every step whose substep column names this step.
            using (RecordSet rs = this.ExecuteQuery("SELECT DISTINCT name FROM portal_wizardstep WHERE substep = ?", _stepName))
            {
                if (rs.EOF)
                {
                    Response.Write("<tr><td colspan='2'>&nbsp;&nbsp;The wizard step is not called as substep.</td></tr>");
                }
                else
                {
                    Response.Write("<tr><td colspan='2'>&nbsp;&nbsp;Sub-Called from: ");
                    while (!rs.EOF)
                    {
                        Response.Write("<a href='javascript:display_wizardstep(" + GetScriptLinkArgument(rs.GetString("name")) + ")'>" + HttpUtility.HtmlEncode(rs.GetString("name")) + "</a>");
                        rs.MoveNext();
                        if (!rs.EOF)
                        {
                            Response.Write(", ");
                        }
                    }
                    Response.Write("</td></tr>");
                }
            }


            // Lists the owning steps of every event whose nextstep is this step's name, once each
            // through DISTINCT.
            using (RecordSet rs = this.ExecuteQuery("SELECT DISTINCT portal_wizardstep.name FROM portal_wizardevent, portal_wizardstep WHERE portal_wizardevent.wizardstepid = portal_wizardstep.wizardstepid AND nextstep = ?", _stepName))
            {
                if (rs.EOF)
                {
                    Response.Write("<tr><td colspan='2'>&nbsp;&nbsp;The wizard step is not referenced from an event.</td></tr>");
                }
                else
                {
                    Response.Write("<tr><td colspan='2'>&nbsp;&nbsp;Referenced from: ");
                    while (!rs.EOF)
                    {
                        Response.Write("<a href='javascript:display_wizardstep(" + GetScriptLinkArgument(rs.GetString("name")) + ")'>" + HttpUtility.HtmlEncode(rs.GetString("name")) + "</a>");
                        rs.MoveNext();
                        if (!rs.EOF)
                        {
                            Response.Write(", ");
                        }
                    }
                    Response.Write("</td></tr>");
                }
            }

            // An editable step offers editing; a step inherited from another configuration offers
            // copying into the current one instead.
            Response.Write("<tr><td width='50%'>&nbsp;&nbsp;");
            if (this.Write)
            {
                Response.Write("<a href='javascript:edit_step(" + _wizardStepId + ");'><b>Edit Step Configuration</b></a>");
                
            }
            else
            {
                Response.Write("<a href='javascript:copy_step(" + _wizardStepId + ");'><b>Copy Step to Configuration</b></a>");
            }
            Response.Write("</td><td align='right' width='50%'>&nbsp;&nbsp;<a href='javascript:display_dependencies(" + GetScriptLinkArgument(_stepName) + ");'>View Dependency Tree</a></td></tr>");

        }


        /// <summary>
        /// One row per input argument; an argument with no text shows only its number, plus an add
        /// button when editable.
        /// </summary>
        protected void WriteInputArgumentsHtml()
        {
            // Either no list was loaded or the stored count is 0; either way "none." is written.
            if ((_inputParameters == null) || (_inputArgumentCount == 0))
            {
                Response.Write("<tr><td>none.</td></tr>");
            }
            else
            {
                // Arguments are shown in the order GetStepInputArguments returns them.
                foreach (WizardStepParameter arg in _inputParameters)
                {
                    Response.Write("<tr><td>" + Convert.ToString(arg.Nr, System.Globalization.CultureInfo.CurrentCulture) + ".</td><td>");
                    // Text is written unencoded, so argument text can carry markup into the cell.
                    if (arg.Text != null)
                    {
                        Response.Write(arg.Text);
                        if (arg.IsArray) { Response.Write(" (Array)"); }
                        if (this.Write)
                        {
                            Response.Write("</td><td>" + ImageTools.GetButtonHtml(image: "edit", title: null, javascript: "display_argument(" + _wizardStepId + "," + arg.Nr + ");"));
                            Response.Write("</td><td>" + ImageTools.GetButtonHtml(image: "delete", title: null, javascript: "delete_argument(" + _wizardStepId + "," + arg.Nr + ");") + "</td></tr>");
                        }
                        else
                        {
                            Response.Write("</td></tr>");
                        }
                    }
                    else
                    {
                        // A row without text has no edit or delete button; the add button passes
                        // the argument number so the client creates that slot.
                        if (this.Write)
                        {
                            Response.Write(ImageTools.GetButtonHtml(image: "add", title: null, javascript: "add_argument(" + _wizardStepId + "," + arg.Nr + ");") + "</td></tr>");
                        }
                        else
                        {
                            Response.Write("</td></tr>");
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Same layout as WriteInputArgumentsHtml for output arguments, which are stored with
        /// negative numbers.
        /// </summary>
        protected void WriteOutputArgumentsHtml()
        {
            if ((_outputParameters == null) || (_outputArgumentCount == 0))
            {
                Response.Write("<tr><td>none.</td></tr>");
            }
            else
            {
                foreach (WizardStepParameter arg in _outputParameters)
                {
                    // The label uses the absolute value, so stored number -2 is shown as "2."; the
                    // script calls below still pass the signed -2.
                    Response.Write("<tr><td>" + Convert.ToString(Math.Abs(arg.Nr), System.Globalization.CultureInfo.CurrentCulture) + ".</td><td>");
                    if (arg.Text != null)
                    {
                        Response.Write(arg.Text);
                        if (arg.IsArray) { Response.Write(" (Array)"); }
                        if (this.Write)
                        {
                            // The signed number goes to the client so display_argument and
                            // delete_argument address the output slot rather than the input slot
                            // with the same absolute number.
                            Response.Write("</td><td>" + ImageTools.GetButtonHtml(image: "edit", title: null, javascript: "display_argument(" + _wizardStepId + "," + Convert.ToString(arg.Nr, System.Globalization.CultureInfo.CurrentCulture) + ");"));
                            Response.Write("</td><td>" + ImageTools.GetButtonHtml(image: "delete", title: null, javascript: "delete_argument(" + _wizardStepId + "," + Convert.ToString(arg.Nr, System.Globalization.CultureInfo.CurrentCulture) + ");") + "</td></tr>");
                        }
                        else
                        {
                            Response.Write("</td></tr>");
                        }
                    }
                    else
                    {
                        if (this.Write)
                        {
                            Response.Write(ImageTools.GetButtonHtml(image: "add", title: null, javascript: "add_argument(" + _wizardStepId + "," + arg.Nr + ");") + "</td></tr>");
                        }
                        else
                        {
                            Response.Write("</td></tr>");
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Writes the substep cell with add, or edit and delete, buttons and the substep's
        /// parameter mapping. As a side effect it switches _outputParameters to the called
        /// substep's outputs, or to an empty list when there is no substep.
        /// WriteOutputArgumentsHtml and WriteEventsHtml read that field when called afterwards.
        /// </summary>
        protected void WriteSubStepHtml()
        {
            Response.Write("<td><table><tr><td>" + GetNavigateAbleStepName(_stepText) + "</td>");
            if (this.Write)
            {
                // The substep call is addressed as event number 0 in edit_call and delete_event.
                if (_subStep < 0)
                {
                    Response.Write("<td>" + ImageTools.GetButtonHtml(image: "add", title: null, javascript: "edit_call(" + _wizardStepId + ", 0);") + "</td>");
                }
                else
                {
                    Response.Write("<td>" + ImageTools.GetButtonHtml(image: "edit", title: null, javascript: "edit_call(" + _wizardStepId + ", 0);") + "</td>");
                    Response.Write("<td>" + ImageTools.GetButtonHtml(image: "delete", title: null, javascript: "delete_event(" + _wizardStepId + ", 0);") + "</td>");
                }
            }
            // Normalised so the concatenation below never writes an empty value in place of the
            // description.
            if (_subStepDescription == null)
            {
                _subStepDescription = String.Empty;
            }
            Response.Write("</tr><tr><td colspan='2'>" + _subStepDescription + "</td></tr></table></td>");

            // Parameter mapping is rendered only when a substep is actually called.
            if (_stepText != NoSubStepText)
            {
                Response.Write("<td></td><td>");
                DisplayParameters(_wizardStepId, 0, _subStep, _inputParameters, null, 0, 0);
                Response.Write("</td>");
                // Events after this point map the substep's outputs, so the field is reloaded from
                // the substep id.
                _outputParameters = GetStepOutputArguments(_subStep);
            }
            else
            {
                // An empty list, not null, so later DisplayParameters calls get no output
                // arguments.
                _outputParameters = new List<WizardStepParameter>();
            }
        }


        /// <summary>
        /// One row per condition in list order. Editable steps get delete, up/down, edit and an add
        /// row; others get only a view button.
        /// </summary>
        protected void WriteConditionalPageCallsHtml()
        {
            IList<WizardStepConditionInfo> conditions = GetWizardStepConditionList(_wizardStepId);
            for (int i = 0; i <= conditions.Count - 1; i++)
            {

                if (this.Write)
                {
                    Response.Write("<tr><td>" + ImageTools.GetButtonHtml(image: "delete", title: null, javascript: "delete_condition(" + _wizardStepId + ", " + Convert.ToString(conditions[i].Nr, System.Globalization.CultureInfo.CurrentCulture) + ");") + "</td><td>");
                    // The first condition has no up button and the last has no down button. Each
                    // swap passes this condition's number and its neighbour's, which SwapCondition
                    // exchanges.
                    if (i > 0)
                    {
                        Response.Write(ImageTools.GetButtonHtml(image: "up", title: null, javascript: "swap_condition (" + _wizardStepId + ", " + Convert.ToString(conditions[i].Nr, System.Globalization.CultureInfo.CurrentCulture) + ", " + Convert.ToString(conditions[i - 1].Nr, System.Globalization.CultureInfo.CurrentCulture) + ");"));
                    }
                    Response.Write("</td><td>");
                    if (i < conditions.Count - 1)
                    {
                        Response.Write(ImageTools.GetButtonHtml(image: "down", title: null, javascript: "swap_condition (" + _wizardStepId + ", " + Convert.ToString(conditions[i].Nr, System.Globalization.CultureInfo.CurrentCulture) + ", " + Convert.ToString(conditions[i + 1].Nr, System.Globalization.CultureInfo.CurrentCulture) + ");"));
                    }
                    Response.Write("</td><td align='right'>" + ImageTools.GetButtonHtml(image: "edit", title: null, javascript: "edit_condition(" + _wizardStepId + ", " + Convert.ToString(conditions[i].Nr) + ");") + "</td><td>" + conditions[i].Name + "</td></tr>");
                }
                else
                {
                    Response.Write("<tr><td align='right'>" + ImageTools.GetButtonHtml(image: "view", title: null, javascript: "view_condition(" + _wizardStepId + ", " + Convert.ToString(conditions[i].Nr, System.Globalization.CultureInfo.CurrentCulture) + ");") + "</td><td>" + conditions[i].Name + "</td></tr>");
                }


            }
            // The black separator row is drawn only when at least one condition precedes the add
            // row.
            if (this.Write)
            {
                if (conditions.Count > 0)
                {
                    Response.Write("<tr height='1' style='background-color:black'><td colspan='5'></td></tr>");
                }
                Response.Write("<tr><td colspan='4' align='right'>" + ImageTools.GetButtonHtml(image: "add", title: null, javascript: "add_condition (" + _wizardStepId + ");") + "</td><td><i>Add Condition</i></td></tr>");
            }
        }


        /// <summary>
        /// Writes the default page call cell: the referenced page name, or "not defined", followed
        /// by an edit, view or add button.
        /// </summary>
        protected void WriteDefaultPageCallHtml()
        {
            // A negative refid means no page reference; LoadWizardStep stores -1 when the column
            // is empty.
            if (_refId >= 0)
            {
                using (RecordSet rs = this.ExecuteQuery("SELECT pagename FROM portal_pageref WHERE refid = ?", _refId))
                {
                    if (!rs.EOF)
                    {
                        Response.Write(rs.GetString("pagename"));
                    }
                    else
                    {
                        // The step has a refid but no portal_pageref row, so only "defined" is
                        // shown.
                        Response.Write("defined");
                    }
                }
                Response.Write("</td><td>");
                if (this.Write)
                {
                    Response.Write(ImageTools.GetButtonHtml(image: "edit", title: null, javascript: "edit_pagecall(" + _wizardStepId + ", " + Convert.ToString(_refId, System.Globalization.CultureInfo.CurrentCulture) + ");"));
                }
                else
                {
                    Response.Write(ImageTools.GetButtonHtml(image: "view", title: null, javascript: "view_pagecall(" + _wizardStepId + ", " + Convert.ToString(_refId, System.Globalization.CultureInfo.CurrentCulture) + ");"));
                }
            }
            else
            {
                Response.Write("not defined");
                if (this.Write)
                {
                    Response.Write("</td><td>");
                    Response.Write(ImageTools.GetButtonHtml(image: "add", title: null, javascript: "new_pagecall(" + _wizardStepId + ");"));
                }
            }
        }


        /// <summary>
        /// Renders one row per event with number, edit/delete buttons, return type, flag, result
        /// text, next step and parameter mapping. It then offers an input pre-filled with a
        /// proposed number for a new event.
        /// </summary>
        protected void WriteEventsHtml()
        {
            // Proposed number for a new event: -1 when no event list was loaded, 1 when the list
            // is empty, otherwise the last event's number plus one.
            int eventNr = -1;

            if (_eventArray != null)
            {
                if (_eventArray.Count > 0)
                {
                    ConfigData cfgData = Session.ConfigurationHierarchy;
                    int subStepId = -2;

                    for (int i = 0; i <= _eventArray.Count - 1; i++)
                    {

                        Response.Write("<tr><td>" + Convert.ToString(_eventArray[i].EventNr, System.Globalization.CultureInfo.CurrentCulture) + "</td><td>");
                        if (this.Write)
                        {
                            Response.Write(ImageTools.GetButtonHtml(image: "edit", title: null, javascript: "edit_event(" + Convert.ToString(_wizardStepId, System.Globalization.CultureInfo.CurrentCulture) + "," + Convert.ToString(_eventArray[i].EventNr, System.Globalization.CultureInfo.CurrentCulture) + ");"));
                            Response.Write(ImageTools.GetButtonHtml(image: "delete", title: null, javascript: "delete_event(" + Convert.ToString(_wizardStepId, System.Globalization.CultureInfo.CurrentCulture) + "," + Convert.ToString(_eventArray[i].EventNr, System.Globalization.CultureInfo.CurrentCulture) + ");") + "</td><td>");
                        }

                        // A return type that formats as "0" is shown as an empty cell.
                        if (Convert.ToString(_eventArray[i].ReturnType, System.Globalization.CultureInfo.CurrentCulture) != "0")
                        {
                            Response.Write(Convert.ToString(_eventArray[i].ReturnType, System.Globalization.CultureInfo.CurrentCulture) + "</td><td>" + Convert.ToString(_eventArray[i].Flag, System.Globalization.CultureInfo.CurrentCulture) + "</td><td>");
                        }
                        else
                        {
                            Response.Write("&nbsp;</td><td>" + Convert.ToString(_eventArray[i].Flag, System.Globalization.CultureInfo.CurrentCulture) + "</td><td>");
                        }

                        WriteEventText(
                            eventNr: _eventArray[i].EventNr,
                            textGroupId: _eventArray[i].ResultTextGroupId,
                            textId: _eventArray[i].ResultTextId);

                        Response.Write("</td><td>");
                        // Cleared per event, so a previous event's description does not carry over
                        // to rows whose next step is "0" or null.
                        _subStepDescription = String.Empty;
                        String nextStepName;
                        // Next step null means no target; "0" means the event ends the step.
                        if (_eventArray[i].NextStep == null)
                        {
                            nextStepName = "none";
                        }
                        else if (_eventArray[i].NextStep == "0")
                        {
                            // Ending the step returns to the caller for a substep; a normal step
                            // has no caller, so it is shown as not defined.
                            if (_outputArgumentCount >= 0)
                            {
                                nextStepName = ReturnToCaller;
                            }
                            else
                            {
                                nextStepName = NotDefined;
                            }
                            // 0 is passed to DisplayParameters as the target when the event
                            // returns to the caller.
                            subStepId = 0;
                        }
                        else
                        {
                            nextStepName = _eventArray[i].NextStep;

                            // Resolves the named step in the active configuration hierarchy and
                            // also fetches its description for the cell below.
                            subStepId = GetCurrentStepID(cfgData, nextStepName, out _subStepDescription);
                        }

                        Response.Write("<table><tr><td>" + GetNavigateAbleStepName(nextStepName) + "</td>");
                        if (this.Write)
                        {
                            Response.Write("<td>" + ImageTools.GetButtonHtml(image: "edit", title: null, javascript: "edit_call(" + _wizardStepId + ", " + Convert.ToString(_eventArray[i].EventNr, System.Globalization.CultureInfo.CurrentCulture) + ");") + "</td>");
                        }

                        if (_subStepDescription == null)
                        {
                            _subStepDescription = String.Empty;
                        }
                        Response.Write("</tr><tr><td colspan='2'>" + _subStepDescription + "</td></tr></table>");
                        Response.Write("</td>");


                        // Parameters are shown for any named target, and for a return only in
                        // substeps, where results go back to the caller; a normal step returning
                        // gets a fixed-width spacer instead.
                        if ((_eventArray[i].NextStep != "0") || (_outputArgumentCount >= 0))
                        {
                            Response.Write("<td>");
                            DisplayParameters(_wizardStepId, _eventArray[i].EventNr, subStepId, _inputParameters, _outputParameters, 1, 0);
                        }
                        else
                        {
                            Response.Write("<td><div style='width:150px'></div> ");
                        }
                        Response.Write("</td></tr>");
                    }
                    // Taken from the last list entry, so a list ending with event 4 proposes 5.
                    eventNr = _eventArray[_eventArray.Count - 1].EventNr + 1;
                }
                else
                {
                    Response.Write("<tr><td>no event handlers</td></tr>");
                    eventNr = 1;
                }
            }

            if (this.Write)
            {
                // Editable steps get a text box named "newevent" holding the proposed number,
                // which add_event submits with the step id.
                Response.Write("<tr><td><input style='width:20px' type='text' id='newevent' name='newevent' value=" + Convert.ToString(eventNr) + "></td><td>");
                Response.Write(ImageTools.GetButtonHtml(image: "add", title: null, javascript: "add_event(" + Convert.ToString(_wizardStepId, System.Globalization.CultureInfo.CurrentCulture) + ");") + "</td></tr>");
            }
        }

        #endregion


        /// <summary>
        /// Resolves the step by id, or by _stepName when no positive id is given. The search covers
        /// rows in the current vertical or vertical 0 within the active configuration hierarchy. In
        /// Create/CreateSub mode a missing step is created in the current configuration. It then
        /// fills the fields the Write methods use, or switches to the error panel.
        /// </summary>
        private void LoadWizardStep(int? stepId)
        {
            
			_wizardStepId = -1;

            ConfigData config = Session.ConfigurationHierarchy;

            _actConfigId = -1;

            // -1 from the query string and 0 both count as "no id", so the lookup falls back to
            // the name.
            bool byStepId = stepId.HasValue && stepId > 0;

            if (byStepId || !String.IsNullOrEmpty(_stepName))
            {
                
                using (var transaction = BeginTransaction())
                {
                    // A step can exist in several configurations of the hierarchy and in the
                    // shared vertical 0, so the query can return several rows.
                    string query = "SELECT wizardstepid, configid, verticalid FROM portal_wizardstep WHERE (verticalid = 0 OR verticalid = ?) AND configid IN " + GetConfigInClause(config);
                    RecordSet rsWizards;

                    if (byStepId)
                    {
                        query += " AND wizardstepid = ?";
                        rsWizards = this.ExecuteQuery(query, VerticalId, stepId.Value);
                    }
                    else
                    {
                        query += " AND name = ?";
                        rsWizards = this.ExecuteQuery(query, VerticalId, _stepName);
                    }

                    // No visible row: the step is either created (Create/CreateSub) or reported
                    // missing.
                    if (rsWizards.EOF == true)
                    {
                        rsWizards.Close();

                        // CreateSub stores no fixed output count (Int32.MinValue passed through
                        // NullIfMin), while Create stores -1, which the page treats as a normal
                        // step.
                        if ((_mode == "Create") || (_mode == "CreateSub"))
                        {
                            int outputarguments;
                            if (_mode == "CreateSub")
                            {
                                outputarguments = Int32.MinValue;
                            }
                            else
                            {
                                outputarguments = -1;
                            }

                            // Looks for a row with the exact name, configuration and vertical
                            // first, so an existing row is reused.
                            rsWizards = this.ExecuteQuery("SELECT wizardstepid FROM portal_wizardstep WHERE name = ? AND configid = ? AND verticalid = ?", _stepName, ConfigId, VerticalId);

                            if (!rsWizards.EOF)
                            {
                                _wizardStepId = rsWizards.GetInt("wizardstepid");
                            }
                            else
                            {
                                // Inserts the new step with only configuration, vertical, name and
                                // output count; all other columns keep their database defaults.
                                _wizardStepId = this.ExecuteIdentityInsert(
                                    "portal_wizardstep",
                                    "wizardstepid",
                                    "configid, verticalid, name, outputarguments",
                                    "VALUES (",
                                    "?,?,?,?)",
                                    ConfigId, VerticalId, _stepName, update.Configuration.Data.Sql.NullIfMin(outputarguments));
                            }

                            // The created step belongs to the current configuration, so Write
                            // becomes true below.
                            _actConfigId = ConfigId;

                            rsWizards.Close();
                        }
                        else
                        {
                            ((System.Web.UI.HtmlControls.HtmlGenericControl)_errorPanel.Controls[0]).InnerHtml = "<H3>Wizard-Step '" + HttpUtility.HtmlEncode(_stepName) + "' does not exist.</H3>";
                            // The name is cleared and mode set to "Error"; the rest of the page
                            // then shows the error panel and WriteScripts skips the input names.
                            _stepName = String.Empty;
                            _wizardStepId = -1;
                            _mode = "Error";
                        }

                        // Set even in the error path; rows found in the else branch take their
                        // vertical from the row instead.
                        _actVerticalId = VerticalId;
                    }
                    else
                    {
                        _actConfigId = -1;

                        // FirstOf chooses between this row's configuration and the best one so
                        // far, starting from -1. When it picks this row's configuration, this
                        // row's id and vertical replace the earlier choice, so after the loop they
                        // come from the preferred row.
                        while (!rsWizards.EOF)
                        {
                            int cfgId = rsWizards.GetInt("configid");
                            _actConfigId = config.FirstOf(cfgId, _actConfigId);
                            if (_actConfigId == cfgId)
                            {
                                _wizardStepId = rsWizards.GetInt("wizardstepid");
                                _actVerticalId = rsWizards.GetInt("verticalid");
                            }
                                
                            rsWizards.MoveNext();
                        }
                        rsWizards.Close();
                    }

                    transaction.Commit();
                }
            }

            // Runs also when neither an id nor a name was given; _wizardStepId is then -1.
            if (_mode != "Error")
            {
                _wizardStepPanel.Visible = true;
                _errorPanel.Visible = false;
                if ((_mode == "Create") || (_mode == "CreateSub"))
				{
					// Create modes are cleared after the row exists, so later code does not take
					// them as a pending action.
					_mode = String.Empty;
				}
                // An inherited step, one whose chosen row is from another configuration in the
                // hierarchy, is shown read-only with a copy link.
                this.Write = (_actConfigId == ConfigId);

                using (RecordSet rs = this.ExecuteQuery("SELECT displaytextgroupid, displaytextid, substep, scriptname, script_call, description, long_description, inputarguments, outputarguments, refid FROM portal_wizardstep WHERE wizardstepid = ?", _wizardStepId))
				{
					// A null substep column means the step calls no substep; the NoSubStepText
					// marker and -1 id then suppress the substep parameter and JSON output.
					_stepText = rs.GetString("substep");
					if(_stepText == null)
					{
						_stepText = NoSubStepText;
						_subStepDescription = String.Empty;
					    
						_subStep = -1;
					}
					else
					{
						// Resolves the substep name to an id in the current hierarchy and fills
						// its description.
						_subStep = GetCurrentStepID(config, _stepText, out _subStepDescription);
					}
					_inputArgumentCount = rs.GetInt("inputarguments");
					_outputArgumentCount = rs.GetInt("outputarguments");
					// -1 marks "no page reference" for WriteDefaultPageCallHtml.
					_refId = rs.GetInt("refid", -1);
                    

					_inputParameters = GetStepInputArguments(_wizardStepId);
					// Output arguments are loaded only for substeps, those with an output count of
					// 0 or more; normal steps leave the list null, which displays as "none.".
					if(_outputArgumentCount >= 0)
					{
						_outputParameters = GetStepOutputArguments(_wizardStepId);
					}
				

					_textGroupId = rs.GetInt("displaytextgroupid", -1);
					_textId = rs.GetInt("displaytextid", -1);
                    // "???" marks a missing description; WriteHeaderHtml hides it.
                    _description = rs.GetString("description", fallback: "???");
                    rs.GetString("long_description", fallback: "description missing!");
				}

				_eventArray = GetWizardEvents(_wizardStepId); 
			}
			else
			{
				_errorPanel.Visible = true;
				_wizardStepPanel.Visible = false;
			}
		}
        

        #region AddCondition

        /// <summary>
        /// Appends a new empty condition numbered one above the current highest; for example
        /// existing numbers 1, 2 and 5 give 6, and no conditions gives 1.
        /// </summary>
        private void AddCondition()
        {
            using (var transaction = BeginTransaction())
            {
                int myCondition;
                // The read and the insert share one transaction, so the number is taken and used
                // within the same unit of work.
                using (RecordSet rs = this.ExecuteQuery("SELECT conditionnr FROM portal_wizardcondition WHERE wizardstepid = ? ORDER BY conditionnr DESC", _stepId))
                {
                    if (!rs.EOF)
                    {
                        myCondition = rs.GetInt("conditionnr") + 1;
                    }
                    else
                    {
                        myCondition = 1;
                    }
                }

                // Only the step id and number are set; name, refid and nodes are filled by later
                // editing.
                this.ExecuteStatement("INSERT INTO portal_wizardcondition (wizardstepid, conditionnr) VALUES (?,?)", _stepId, myCondition);

                transaction.Commit();
            }
        }
        #endregion



        #region DeleteCondition

        /// <summary>
        /// Deletes one condition ("conditionid") of the step together with its page reference and
        /// its condition nodes.
        /// </summary>
        private void DeleteCondition()
        {
            int conditionId = Request.QueryString.GetInt32("conditionid");

            using (var transaction = BeginTransaction())
            {
                // The page reference is removed first; DeleteRef ignores a refid of -1, which
                // stands for an empty column.
                using (RecordSet rs = this.ExecuteQuery("SELECT refid FROM portal_wizardcondition WHERE wizardstepid = ? AND conditionnr = ?", _stepId, conditionId))
                {
                    if (!rs.EOF)
                    {
                        DeleteRef(rs.GetInt("refid", -1));
                    }
                }

                // Nodes go before the condition row, matching the order used when the whole step
                // is deleted.
                this.ExecuteStatement("DELETE FROM portal_wizardcond_node WHERE wizardstepid = ? AND conditionnr = ?", _stepId, conditionId);
                this.ExecuteStatement("DELETE FROM portal_wizardcondition WHERE wizardstepid = ? AND conditionnr = ?", _stepId, conditionId);

                transaction.Commit();
            }
        }
        #endregion



        #region SwapCondition

        /// <summary>
        /// Exchanges the numbers of conditions "conditionid" and "swapid" in both the condition and
        /// the node table. -1 serves as a temporary number, so no two conditions share a number
        /// between steps. This relies on -1 never being a real condition number of the step.
        /// </summary>
        private void SwapCondition()
        {
            int conditionId = Request.QueryString.GetInt32("conditionid");
            _swapId = Request.QueryString.GetInt32("swapid");

            using (var transaction = BeginTransaction())
            {
                // Three-step exchange: swapping 2 and 3 moves 2→-1, then 3→2, then -1→3.
                _statement = "UPDATE portal_wizardcondition SET conditionnr = ? WHERE conditionnr = ? AND wizardstepid = ?";

                // The condition row is moved to the temporary number first, so the next update
                // cannot also match it.
                this.ExecuteStatement(_statement, -1, conditionId, _stepId);
                this.ExecuteStatement(_statement, conditionId, _swapId, _stepId);
                this.ExecuteStatement(_statement, _swapId, -1, _stepId);

                // The node table is renumbered the same way, so nodes stay attached to their
                // condition.
                _statement = "UPDATE portal_wizardcond_node SET conditionnr = ? WHERE conditionnr = ? AND wizardstepid = ?";

                this.ExecuteStatement(_statement, -1, conditionId, _stepId);
                this.ExecuteStatement(_statement, conditionId, _swapId, _stepId);
                this.ExecuteStatement(_statement, _swapId, -1, _stepId);

                transaction.Commit();
            }
        }

        #endregion

        #region CopyWizardStep

        /// <summary>
        /// Copies the step into the current configuration under _stepName. Arguments, events,
        /// parameters, the default page call (as a copied action), conditions with actions, and
        /// condition nodes are copied with it. If a step of that name already exists in the current
        /// configuration, its id is used and nothing is copied.
        /// </summary>
        private void CopyWizardStep()
        {
            // In "Copy" mode the name comes from the source row; "CopyName" keeps the name from
            // the query string, so a copy can be renamed.
            if (_mode == "Copy")
            {
                using (RecordSet rs = this.ExecuteQuery("SELECT name FROM portal_wizardstep WHERE wizardstepid = ?", _stepId))
                {
                    if (!rs.EOF)
                    {
                        _stepName = rs.GetString("name");
                    }
                    else
                    {
                        _stepName = String.Empty;
                    }
                }
            }

            // With no name, as when the source id does not exist, nothing is copied and
            // _wizardStepId is left unchanged.
            if (!String.IsNullOrEmpty(_stepName))
            {
                // Checks the current configuration only; a same-named step elsewhere in the
                // hierarchy does not stop the copy.
                using (RecordSet rs = this.ExecuteQuery("SELECT wizardstepid FROM portal_wizardstep WHERE name = ? AND configid = ?", _stepName, ConfigId))
                {
                    if (!rs.EOF)
                    {
                        _wizardStepId = rs.GetInt("wizardstepid");
                    }
                    else
                    {
                        // All inserts for one copy share a single transaction, committed after the
                        // last table.
                        using (var transaction = BeginTransaction())
                        {
                            using (RecordSet rsWizard = this.ExecuteQuery("SELECT refid FROM portal_wizardstep WHERE wizardstepid = ?", _stepId))
                            {


                                // Int32.MinValue stands for "no page call" here; it is replaced
                                // only when the source has a refid.
                                _refId = Int32.MinValue;
                                if (!rsWizard.EOF)
                                {
                                    _refId = rsWizard.GetInt("refid", Int32.MinValue);

                                    if (_refId != Int32.MinValue)
                                    {
                                        // The page call is duplicated through ActionDao for the
                                        // current configuration and vertical, so the copy does not
                                        // share the source's reference.
                                        _refId = CopyAction(_refId);
                                    }
                                }

                                // INSERT … SELECT clones the source row and overrides only
                                // configid, name and refid; vertical and all other columns are
                                // taken unchanged.
                                _wizardStepId = this.ExecuteIdentityInsert(
                                    "portal_wizardstep",
                                    "wizardstepid",
                                    "configid, name, displaytextgroupid, displaytextid, substep, scriptname, script_call, description, long_description, verticalid, inputarguments, outputarguments, refid",
                                    "SELECT ",
                                    "?, ?, displaytextgroupid, displaytextid, substep, scriptname, script_call, description, long_description, verticalid, inputarguments, outputarguments, ? FROM portal_wizardstep WHERE wizardstepid = ?",
                                    ConfigId, _stepName, _refId, _stepId);

                                // Child rows are cloned with the new step id; argument, event and
                                // parameter numbers stay as in the source, so references between
                                // them still line up.
                                this.ExecuteStatement("INSERT INTO portal_wizardargument (wizardstepid, argumentnr, argumenttext, isarray) SELECT ?, argumentnr, argumenttext, isarray FROM portal_wizardargument WHERE wizardstepid = ?", _wizardStepId, _stepId);
                                this.ExecuteStatement("INSERT INTO portal_wizardevent (wizardstepid, eventnr, returned_type, flag, resulttextgroupid,resulttextid,nextstep) SELECT ?, eventnr, returned_type, flag, resulttextgroupid,resulttextid,nextstep FROM portal_wizardevent WHERE wizardstepid = ?", _wizardStepId, _stepId);
                                this.ExecuteStatement("INSERT INTO portal_wizardparameter (wizardstepid, eventnr, nr, parameter, addtoarray, vartext, javascript) SELECT ?, eventnr, nr, parameter, addtoarray, vartext, javascript FROM portal_wizardparameter WHERE wizardstepid = ?", _wizardStepId, _stepId);

                                // Conditions are copied row by row because each one's action must
                                // be duplicated to get a new refid.
                                using (RecordSet rs1 = this.ExecuteQuery("SELECT conditionnr, refid, name, description FROM portal_wizardcondition WHERE wizardstepid = ?", _stepId))
                                {
                                    while (!rs1.EOF)
                                    {
                                        int conditionNr = rs1.GetInt("conditionnr");
                                        _refId = rs1.GetInt("refid", Int32.MinValue);
                                        string name = rs1.GetString("name");
                                        _description = rs1.GetString("description");

                                        // Only conditions with a refid are inserted into the copy.
                                        if (_refId != Int32.MinValue)
                                        {
                                            _refId = CopyAction(_refId);
                                            this.ExecuteStatement("INSERT INTO portal_wizardcondition (wizardstepid, conditionnr, refid, name, description) VALUES (?,?,?,?,?)", _wizardStepId, conditionNr, _refId, name, _description);
                                        }
                                        rs1.MoveNext();
                                    }
                                }

                                // All condition nodes are cloned, keyed by the unchanged condition
                                // numbers.
                                this.ExecuteStatement("INSERT INTO portal_wizardcond_node (wizardstepid, conditionnr, knoten, conditiontype, variable, val, child_left, child_right, krit) SELECT ?, conditionnr, knoten, conditiontype, variable, val, child_left, child_right, krit FROM portal_wizardcond_node WHERE wizardstepid = ?", _wizardStepId, _stepId);
                            }

                            // Mode is cleared after a real copy; when an existing step was reused,
                            // mode stays "Copy" or "CopyName".
                            _mode = String.Empty;

                            transaction.Commit();
                        }
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Removes the step with id _stepId and all dependent rows: parameters, arguments, events,
        /// condition nodes, conditions with their page references, and finally the step row and its
        /// own page reference. Everything runs in one transaction.
        /// </summary>
        void DeleteWizardStep()
        {
            using (var transaction = BeginTransaction())
            {
                // Child tables are cleared before the step row itself.
                this.ExecuteStatement("DELETE FROM portal_wizardparameter WHERE wizardstepid = ?", _stepId);
                this.ExecuteStatement("DELETE FROM portal_wizardargument WHERE wizardstepid = ?", _stepId);
                this.ExecuteStatement("DELETE FROM portal_wizardevent WHERE wizardstepid = ?", _stepId);
                this.ExecuteStatement("DELETE FROM portal_wizardcond_node WHERE wizardstepid = ?", _stepId);


                int refId;
                // Conditions are deleted one at a time so each one's page reference can be removed
                // with it; a refid below 0 means none.
                using (RecordSet rs = this.ExecuteQuery("SELECT conditionnr, refid FROM portal_wizardcondition WHERE wizardstepid = ?", _stepId))
                {
                    while (!rs.EOF)
                    {
                        int conditionNr = rs.GetInt("conditionnr");

                        refId = rs.GetInt("refid", -1);
                        this.ExecuteStatement("DELETE FROM portal_wizardcondition WHERE wizardstepid = ? AND conditionnr = ?", _stepId, conditionNr);
                        if (refId >= 0)
                        {
                            DeleteRef(refId);
                        }

                        rs.MoveNext();
                    }
                }

                // The name is read before the row is deleted so the page title can still show it.
                using (RecordSet rs = this.ExecuteQuery("SELECT name, refid FROM portal_wizardstep WHERE wizardstepid = ?", _stepId))
                {
                    if (!rs.EOF)
                    {
                        _stepName = rs.GetString("name");
                        refId = rs.GetInt("refid", -1);
                    }
                    else
                    {
                        _stepName = String.Empty;
                        refId = -1;
                    }
                }

                // The step's own page reference is removed after the row; DeleteRef skips the -1
                // used when the row or column is missing.
                this.ExecuteStatement("DELETE FROM portal_wizardstep WHERE wizardstepid = ?", _stepId);
            
                DeleteRef(refId);

                transaction.Commit();
            }
        }



        /// <summary>
        /// Turns a step name into a bold display_wizardstep link. null becomes "not defined", and
        /// the marker texts NoSubStepText, ReturnToCaller and NotDefined are returned as plain
        /// text.
        /// </summary>
        public string GetNavigateAbleStepName(string name)
		{
            string res;
			if(name == null)
			{
                res = "not defined";
			}
			else if ((name == NoSubStepText) || (name == ReturnToCaller) || (name == NotDefined))
			{
                res = name;
			}
			else
			{
                // The script argument and the visible name are encoded separately: one as a quoted
                // JavaScript string inside the attribute, the other as HTML text.
                res = "<a href='javascript:display_wizardstep(" + GetScriptLinkArgument(name) + ");'><b>" + HttpUtility.HtmlEncode(name) + "</b></a>";
			}
            return res;
		}


        /// <summary>
        /// Builds a JavaScript string literal for use inside a single-quoted href="javascript:…"
        /// attribute; null becomes an empty string literal.
        /// </summary>
        private static string GetScriptLinkArgument(string value)
        {
            // JSON quoting escapes quotes and backslashes, so the name cannot end the literal
            // early.
            string quoted = update.Lib.Web.Json.JsonConvert.ToQuotedString(value ?? String.Empty);
            // Browsers percent-decode javascript: URLs before running them, so "%" is written as
            // "%25"; a name like "50%" reaches the script as "50%". HtmlEncode then keeps the
            // value inside the attribute.
            return HttpUtility.HtmlEncode(quoted.Replace("%", "%25"));
        }


        /// <summary>
        /// True only when a step with this id exists in the current configuration; OnLoad uses it
        /// to keep deletes and condition edits to owned steps.
        /// </summary>
        private bool IsOwnStep(int stepId)
        {
            using (RecordSet rs = this.ExecuteQuery("SELECT wizardstepid FROM portal_wizardstep WHERE wizardstepid = ? AND configid = ?", stepId, ConfigId))
            {
                return !rs.EOF;
            }
        }


        /// <summary>
        /// Removes a page reference and its arguments; negative ids are ignored. It returns true in
        /// every case.
        /// </summary>
        public bool DeleteRef(int refId)
        {
            // Arguments are deleted before the reference row they belong to.
            if (refId >= 0)
            {
                this.ExecuteStatement("DELETE FROM portal_pageref_arguments WHERE refid = ?", refId);
                this.ExecuteStatement("DELETE FROM portal_pageref WHERE refid = ?", refId);
            }
            return true;
        }


        /// <summary>
        /// Reloads the page for the current step by name; the URL carries no mode, so the next
        /// request only displays the step.
        /// </summary>
        public void RefreshPage()
		{
            // The name is URL-encoded because step names can contain characters that are reserved
            // in a query string.
            Response.Redirect("WizardStep.aspx?verticalid=" + Convert.ToString(VerticalId) + "&configurationid=" + Convert.ToString(ConfigId, System.Globalization.CultureInfo.CurrentCulture) + "&name=" + HttpUtility.UrlEncode(_stepName));
		}


        /// <summary>
        /// Returns the id of the "wizard_texts" text group, creating the group in the current
        /// configuration when the lookup returns -1.
        /// </summary>
        public int GetWizardTextgroup()
        {
            // Looked up through TextGroupDao with the arguments 0 and 0; -1 means no such group
            // was found.
            int textgroupId = CreateDao<update.Configuration.Dao.TextGroupDao>().GetTextGroupId(0, 0, "wizard_texts");
            // When created here, the group is stored with vertical 0 and the current
            // configuration.
            if (textgroupId == -1)
            {
                textgroupId = this.ExecuteIdentityInsert(
						"portal_textgroup",
						"textgroupid",
						"name, extrainfo, extrainfo2, verticalid, configid",
						"VALUES (",
						"?,?,?,?,?)",
						"wizard_texts", "-1", -1, 0, ConfigId);
            }
            return textgroupId;
        }

        /// <summary>
        /// Writes an event's result text as a link to modify_text_popup, followed by edit/delete
        /// buttons when a text exists or an add button when not, and only for editable steps.
        /// </summary>
        public void WriteEventText(int eventNr, int textGroupId, int textId)
        {
            Response.Write("<table><tr><td>");
            // A negative text id means the event has no text yet; the add button then targets the
            // shared wizard text group with id -1.
            if (textId >= 0)
            {
                using (RecordSet rs2 = this.ExecuteQuery("SELECT default_text FROM portal_textfromid WHERE textgroupid = ? AND nr = ?", textGroupId, textId))
                {
                    if (!rs2.EOF)
                    {
                        Response.Write("<a href='javascript:modify_text_popup (" + Convert.ToString(textGroupId, System.Globalization.CultureInfo.CurrentCulture) + ", " + Convert.ToString(textId, System.Globalization.CultureInfo.CurrentCulture) + ")'>" + rs2.GetString("default_text") + "</a>");
                    }
                }
            }
            else
            {
                // The group is resolved at most once per request and cached in _wizardTextGroupId.
                if (_wizardTextGroupId < 0)
                {
                    _wizardTextGroupId = GetWizardTextgroup();
                }

                // Replaces the event's own group so a new text is created in the wizard text
                // group.
                textGroupId = _wizardTextGroupId;

                textId = -1;
            }

            if (this.Write)
            {
                // -1 is exactly what the else branch set, so this separates existing texts from
                // new ones.
                if (textId != -1)
                {
                    Response.Write("</td><td>" + ImageTools.GetButtonHtml(image: "edit", title: null, javascript: "edit_eventtext(" + _wizardStepId + ", " + Convert.ToString(eventNr, System.Globalization.CultureInfo.CurrentCulture) + ", " + textGroupId + ", " + textId + ");") + "</td>");
                    Response.Write("<td>" + ImageTools.GetButtonHtml(image: "delete", title: null, javascript: "delete_eventtext (" + _wizardStepId + "," + Convert.ToString(eventNr, System.Globalization.CultureInfo.CurrentCulture) + ");") + "</td>");
                }
                else
                {
                    Response.Write("</td><td>" + ImageTools.GetButtonHtml(image: "add", title: null, javascript: "edit_eventtext(" + _wizardStepId + ", " + Convert.ToString(eventNr, System.Globalization.CultureInfo.CurrentCulture) + ", " + textGroupId + ", " + textId + ");") + "</td>");
                }
            }
            else
            {
                Response.Write("</td>");
            }

            Response.Write("</tr></table>");
        }

        /// <summary>
        /// Writes the step's display text, using the ids loaded by LoadWizardStep.
        /// </summary>
        protected void WriteDisplayTextHtml()
        {
            WriteStepText(_textGroupId, _textId);
        }

        /// <summary>
        /// Same layout as WriteEventText for the step's display text: a link to the text, plus
        /// edit/delete or add buttons for editable steps.
        /// </summary>
        public void WriteStepText(int textGroupId, int textId)
        {


            Response.Write("<table><tr><td>");

            // A missing portal_textfromid row writes nothing in the cell, yet still counts as an
            // existing text for the buttons below.
            if (textId >= 0)
            {
                using (RecordSet rs2 = this.ExecuteQuery("SELECT default_text FROM portal_textfromid WHERE textgroupid = ? AND nr = ?", textGroupId, textId))
                {
                    if (!rs2.EOF)
                    {
                        Response.Write("<a href='javascript:modify_text_popup (" + textGroupId + ", " + textId + ")'>" + rs2.GetString("default_text") + "</a>");
                    }
                }

            }
            else
            {
                // Same lazy lookup of the wizard text group as in WriteEventText.
                if (_wizardTextGroupId < 0)
                {
                    _wizardTextGroupId = GetWizardTextgroup();
                }

                textGroupId = _wizardTextGroupId;

                textId = -1;
            }

            // Tested with >= 0 here; because the else branch sets textId to -1, this matches the
            // -1 test in WriteEventText.
            if (this.Write)
            {
                if (textId >= 0)
                {
                    Response.Write("</td><td>" + ImageTools.GetButtonHtml(image: "edit", title: null, javascript: "edit_steptext(" + _wizardStepId + ", " + textGroupId + ", " + textId + ");") + "</td>");
                    Response.Write("<td>" + ImageTools.GetButtonHtml(image: "delete", title: null, javascript: "delete_steptext (" + _wizardStepId + ");") + "</td>");
                }
                else
                {
                    Response.Write("</td><td>" + ImageTools.GetButtonHtml(image: "add", title: null, javascript: "edit_steptext(" + _wizardStepId + ", " + textGroupId + ", " + textId + ");") + "</td>");
                }
            }
            else
            {
                Response.Write("</td>");
            }

            Response.Write("</tr></table>");
        }


		/// <summary>
		/// Duplicates an action into the current configuration and vertical (ConfigAndVertical) and
		/// returns the id of the copy.
		/// </summary>
		private int CopyAction(int actionId)
		{
            return CreateDao<update.Configuration.Dao.ActionDao>().Copy(actionId, ConfigAndVertical);
		}
    }
}
