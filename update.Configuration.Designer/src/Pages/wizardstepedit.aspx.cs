/*
 * Drives the edit dialog for one wizard step. OnLoad reads the mode and ids from the form on POST,
 * or from the query string otherwise. Inside one transaction it then either loads values for
 * display, or changes rows in portal_wizardstep, portal_wizardevent, portal_wizardargument or
 * portal_wizardparameter. The results land in private fields that WriteScripts, WriteHtml and
 * WriteButtons read, so OnLoad must run first. The mode string picks the branch in every method:
 * editcall and addcall render the call form, POST modes render a confirmation, and the other GET
 * modes render an edit form or a confirmation. Hidden inputs at the end of WriteHtml carry the
 * mode, step, argument, event and step type into the next POST.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using System.Globalization;

using update.Configuration;
using update.Configuration.Data;
using update.Lib;
using update.Web.Base.Channels.FeedWriters;

using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;

namespace update.Configuration.Designer.Pages
{
	///<summary>
	///Description for wizardstepedit.
	///</summary>
	public class WizardStepEdit : DesignerWizardPage
	{
		
		/// <summary>Inits the Page.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			//
			// Read method specific arguments (GET vs. POST)
			//
			_subInputArguments = 0;

			// Defaults to a normal step. POST overwrites it from the posted steptype field, and
			// the call modes recompute it from the database.
			_stepType = "normal";
			NameValueCollection values = Request.Form;
			// POST reads every value from Request.Form. GET reads only the mode, step, argument id
			// and event number, and resets the argument name and the array flag.
			if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
			{
				this._mode = values.GetString("mode");
				_wizardStep = values.GetInt32("wizardstep");

				/**
				 * WizardStepEdit.js.aspx calls
				 */
				_argId = values.GetInt32("argid", Int32.MinValue);
				_methodPost = true;
				_argArray = values.GetInt32("argarray", 0);
				_argName = values.GetString("argname", string.Empty);
				// On POST the event number is read without a default, unlike the GET branch, which
				// falls back to -1.
				_eventNr = values.GetInt32("eventnr");

				_stepType = values.GetString("steptype");
			}
			else
			{
				this._mode = Request.QueryString.GetString("mode");
				_wizardStep = Request.QueryString.GetInt32("wizardstep");

				/**
				 * WizardStepEdit.aspx calls
				 */
				// for add/delete, an '-1' as argId (no arg selected) is OK
				this._argId = Request.QueryString.GetInt32("argid", Int32.MinValue);
				// -1 marks a missing event number on GET.
				this._eventNr = Request.QueryString.GetInt32("eventnr", -1);
				_methodPost = false;
				_argArray = 0;
				_argName = string.Empty;
			}

			// Open transaction to database and go on processing...
			ConfigData configData = Session.ConfigurationHierarchy;

			// All reads and writes below share this transaction, and Commit is reached only if the
			// chosen branch finishes without throwing.
			using (IDatabaseTransaction transaction = BeginTransaction())
			{
				RecordSet rsStepInfo;
				// The two call modes only read data for the call form; this path writes nothing.
				if (_mode == "editcall" || _mode == "addcall")
				{
					rsStepInfo = this.ExecuteQuery("SELECT name, inputarguments, outputarguments, substep FROM portal_wizardstep WHERE wizardstepid = ?", Array(new object[] { _wizardStep }));

					_inputArguments = rsStepInfo.GetInt("inputarguments");
					_outputArguments = rsStepInfo.GetInt("outputarguments");
					// A step counts as normal only when it has -1 output arguments and the event
					// is not the call event 0. For example, outputarguments 2 gives "sub", and so
					// does eventnr 0.
					if ((_outputArguments == -1) && (_eventNr != 0))
					{
						_stepType = "normal";
					}
					else
					{
						_stepType = "sub";
					}

					// A missing name falls back to "0".
					_stepName = rsStepInfo.GetString("name", "0");

					/**
					 * linked substep
					 */
					_wizardSubStep = rsStepInfo.GetString("substep", null);

					rsStepInfo.Close();

					// editcall works out which step is called and how many parameters it takes;
					// addcall only marks that nothing is selected.
					if (_mode == "editcall")
					{
						//get step Id to get called
						string called_step;
						// The called step comes from one of three places: the posted substep
						// field, the step's own substep for call event 0, or the nextstep of the
						// event row. A missing event row counts as "0".
						if (_methodPost)
						{
							// in case of POST, the original step might have changed...
							called_step = Request.Form.GetString("substep", string.Empty);
						}
						else if (_eventNr == 0)
						{
							//use old call
							called_step = _wizardSubStep;
						}
						else
						{
							//use the next step of the event
							rsStepInfo = this.ExecuteQuery(
								"SELECT nextstep FROM portal_wizardevent WHERE wizardstepid = ? AND eventnr = ?",
								Array(new object[] { _wizardStep, _eventNr })
							);

							if (!rsStepInfo.EOF)
							{
								called_step = rsStepInfo.GetString("nextstep");
							}
							else
							{
								called_step = "0";
							}

							rsStepInfo.Close();
						}

						// "0" means no step is called. Otherwise the step is resolved to an id,
						// and its input argument count becomes the number of parameter slots, or 0
						// when the step row is missing.
						if (called_step != "0")
						{
							// we got a step to call as substep
							
							this._subStepId = GetCurrentStepID(configData, called_step, out this._description);

							rsStepInfo = this.ExecuteQuery(
								"SELECT inputarguments, outputarguments FROM portal_wizardstep WHERE wizardstepid = ?",
								Array(new object[] { _subStepId })
							);
							if (!rsStepInfo.EOF)
							{
								_subInputArguments = rsStepInfo.GetInt("inputarguments");
							}
							else
							{
								_subInputArguments = 0;
							}
							rsStepInfo.Close();

						}
						else if (_eventNr == 0)
						{
							//must not select a substep while we are in a call event
							this._description = "immediate call of the JScript-Handler (no sub-wizardstep is called)";
							_subInputArguments = 0;
						}
						else if (_stepType == "sub")
						{
							// substep returning
							this._description = "return to calling wizard step";
							// A returning sub-step hands back its own outputs, so the parameter
							// count becomes this step's output argument count.
							_subInputArguments = _outputArguments;
						}
						else
						{
							// Any other event without a next step shows a bold prompt in place of
							// a description.
							this._description = "<b><i>Please select a next step for this event!</i></b>";
							_subInputArguments = 0;
						}
					}
					else
					{
						// addcall has no selected sub-step (-1) and offers a fixed count of 5
						// parameter slots.
						this._subStepId = -1;
						_subInputArguments = 5;
					}
				}
				else
				{
					// POST applies the values submitted from a form that an earlier GET of this
					// page produced.
					if (_methodPost)
					{
						switch (_mode)
						{
							case "doeditcall":
							case "doaddcall":
								// Call linking is delegated to WizardStepTools, which reads the
								// whole form. Its result refills the fields the call form
								// displays.
								WizardStepToolsResult result = WizardStepTools.AddOrEditCall(
									Request.Form,
									ConfigId,
									VerticalId);

								this._inputArguments = result.InputArguments;
								this._outputArguments = result.OutputArguments;
								this._description = result.Description;
								this._subStepId = result.SubStepId;
								break;

							// The update always runs, and eventflag is read from the form without
							// a default.
							case "editevent":
								// event editing done, always store changes to event to DB
								string eventReturn = Request.Form.GetString("eventreturn", null);
								this.ExecuteStatement(
									"UPDATE portal_wizardevent SET returned_type = ?, flag = ? WHERE wizardstepid = ? AND eventnr = ?",
									Array(new object[] { eventReturn, Request.Form.GetInt32("eventflag"), _wizardStep, _eventNr }));
								break;

							case "addarg":
								// _argId is stored as argumentnr with its sign as given. WriteHtml
								// shows positive ids as input arguments and negative ids as output
								// arguments.
								this.ExecuteStatement(
									"INSERT INTO portal_wizardargument (wizardstepid, argumentnr, argumenttext, isarray) VALUES (?,?,?,?)",
									Array(new object[] { _wizardStep, _argId, _argName, _argArray }));
								break;

							case "displayarg":
								this.ExecuteStatement(
									"UPDATE portal_wizardargument " +
									"SET argumenttext = ?, isarray = ? " +
									"WHERE wizardstepid = ? AND argumentnr = ?",
									Array(new object[] { _argName, _argArray, _wizardStep, _argId }));
								break;

							case "addstep":
							case "editstep":
								this._inputArguments = Request.Form.GetInt32("inputarguments");
								this._outputArguments = Request.Form.GetInt32("outputarguments");
								this._stepName = Request.Form.GetString("stepname");
								this._description = Request.Form.GetString("description");
								this._longDescription = Request.Form.GetString("long_description");

								if (_mode == "addstep")
								{
									// A new step is inserted only if no step of that name exists
									// for this configuration in the current vertical or in
									// vertical 0. If one exists, nothing is inserted.
									rsStepInfo = this.ExecuteQuery(
										"SELECT wizardstep FROM portal_wizardstep " +
										"WHERE name = ? AND configid = ? AND (verticalid = 0 OR verticalid = ?)",
										Array(new object[] { _stepName, ConfigId, VerticalId })
									);

									if (rsStepInfo.EOF)
									{
										this.ExecuteIdentityInsert(
											"portal_wizardstep", "wizardstepid",
											"configid, name, description, long_description, verticalid, inputarguments, outputarguments",
											"VALUES (", "?,?,?,?,?,?,?)",
											Array(new object[] {
												ConfigId,
												_stepName,
												_description,
												_longDescription,
												VerticalId,
												_inputArguments,
												_outputArguments
										}));
									}
									else
									{
										int existingStepId = rsStepInfo.GetInt("wizardstep");
									}
									rsStepInfo.Close();

									// Int32.MinValue means no argid was posted, so nothing is
									// linked. argid 0 links the step as the parent's substep; any
									// other value links it as the next step of that event number.
									// Both links store the step name, not its id.
									if (_argId != Int32.MinValue)
									{
										//link new step automatically
										if (_argId == 0)
									{
										this.ExecuteStatement(
											"UPDATE portal_wizardstep SET substep = ? WHERE wizardstepid = ?",
											Array(new object[] { _stepName, _wizardStep }));
									}
									else
									{
										this.ExecuteStatement(
											"UPDATE portal_wizardevent " +
											"SET nextstep = ? WHERE wizardstepid = ? AND eventnr = ?",
											Array(new object[] { _stepName, _wizardStep, _argId }));
									}
								}
								}
								else
								{
									// editstep updates only the descriptions and argument counts;
									// the step name stays unchanged.
									this.ExecuteStatement(
										"UPDATE portal_wizardstep " +
										"SET description = ?, long_description = ?, inputarguments = ?, outputarguments = ? " +
										"WHERE wizardstepid = ?",
										Array(new object[] { _description, _longDescription, _inputArguments, _outputArguments, _wizardStep }));
								}
								break;

							default:
								break;
						}
					}
					else
					{
						// GET part of the dual-behaviour scripting
                        // The step has been selected and we want to retrieve its characteristics
						switch (_mode)
						{
							// Unlike the display modes further down, these GET modes change the
							// database as soon as the page loads.
							case "addevent":
								// A new event starts with an empty returned type, flag 1 and next
								// step "0", meaning no next step is chosen yet.
								this.ExecuteStatement(
									"INSERT INTO portal_wizardevent (wizardstepid,eventnr,returned_type,flag,nextstep) VALUES (?,?,'',1,'0')",
									Array(new object[] { _wizardStep, _eventNr }));
								break;

							case "deleteeventtext":
								this.ExecuteStatement(
									"UPDATE portal_wizardevent SET resulttextgroupid = Null, resulttextid = Null " +
									"WHERE wizardstepid = ? AND eventnr = ?",
									Array(new object[] { _wizardStep, _eventNr }));
								break;

							case "deletesteptext":
								this.ExecuteStatement(
									"UPDATE portal_wizardstep SET displaytextgroupid = Null, displaytextid = Null WHERE wizardstepid = ?",
									Array(new object[] { _wizardStep }));
								break;

							// The event's parameters are removed first. Event 0 stands for the
							// substep call, so for it only the step's substep link is cleared, and
							// no event row is deleted.
							case "deleteevent":
								this.ExecuteStatement(
									"DELETE FROM portal_wizardparameter WHERE wizardstepid = ? AND eventnr = ?",
									Array(new object[] { _wizardStep, _eventNr }));

								if (_eventNr == 0)
								{
									this.ExecuteStatement(
										"UPDATE portal_wizardstep SET substep = NULL WHERE wizardstepid = ?",
										Array(new object[] { _wizardStep }));
								}
								else
								{
									this.ExecuteStatement(
										"DELETE FROM portal_wizardevent WHERE wizardstepid = ? AND eventnr = ?",
										Array(new object[] { _wizardStep, _eventNr }));
								}
								break;

							// Preloads the argument's name and array flag for the form. If the row
							// is missing, the GET defaults (empty name, 0) remain.
							case "displayarg":
								rsStepInfo = this.ExecuteQuery("SELECT argumenttext, isarray FROM portal_wizardargument " +
								  "WHERE wizardstepid = ? AND argumentnr = ?",
								  Array(new object[] { _wizardStep, _argId }));

								if (!rsStepInfo.EOF)
								{
									_argName = rsStepInfo.GetString("argumenttext");
									_argArray = rsStepInfo.GetInt("isarray");
								}
								rsStepInfo.Close();
								break;

							case "deletearg":
								this.ExecuteStatement(
									"DELETE FROM portal_wizardargument WHERE wizardstepid = ? AND argumentnr = ?",
									Array(new object[] { _wizardStep, _argId }));
								break;

							case "editevent":
								rsStepInfo = this.ExecuteQuery(
									"SELECT returned_type, flag, resulttextgroupid, resulttextid " +
									"FROM portal_wizardevent WHERE wizardstepid = ? AND eventnr = ?",
									Array(new object[] { _wizardStep, _eventNr }));
								// A missing event row yields flag 0 and an empty returned type.
								_eventFlag = rsStepInfo.EOF ? 0 : rsStepInfo.GetInt("flag", 0);
								_eventReturn = rsStepInfo.EOF ? string.Empty : rsStepInfo.GetString("returned_type", string.Empty);
								rsStepInfo.Close();
								break;

							case "addstep":
							case "editstep":
								// Defaults for a new step. editstep overwrites them from the
								// stored row, and keeps them if the row is missing.
								_inputArguments = 0;
								_outputArguments = 0;
								_stepName = "WIZARDID_";
								_description = "New Step";
								_longDescription = "Please enter a description of this step";
								if (_mode == "editstep")
								{
									rsStepInfo = this.ExecuteQuery(
										"SELECT name, inputarguments, outputarguments, description, long_description FROM portal_wizardstep WHERE wizardstepid = ?",
										Array(new object[] { _wizardStep }));

									if (!rsStepInfo.EOF)
									{
										_inputArguments = rsStepInfo.GetInt("inputarguments");
										_outputArguments = rsStepInfo.GetInt("outputarguments");
										_stepName = rsStepInfo.GetString("name");
										_description = rsStepInfo.GetString("description");
										_longDescription = rsStepInfo.GetString("long_description");
									}
									rsStepInfo.Close();
								}
								break;

							default:
								break;
						}
					}
				}

				// Close transaction
				transaction.Commit();
			}
		}
		
        /// <summary>Writes the scripts (JavaScript).</summary>
		protected void WriteScripts()
		{
			// Always writes eventnr, the parameter count and the mode for the page script. Only
			// the call modes add the stored parameters.
			JsonWriter writer = new JsonWriter(Response.Output);
			writer.EmitRootAsVar = true;
			using (writer)
			{
				/**
				 * wizard step details:
				 */
				writer.Write("eventnr", _eventNr);
				writer.Write("paramanz", _subInputArguments);
				writer.Write("mode", _mode);

				if (_mode == "editcall" || _mode == "addcall")
				{
					// Parameters are read in nr order for this step and event.
					RecordSet paramsRecordSet = this.ExecuteQuery(
						"SELECT nr, parameter, javascript FROM portal_wizardparameter WHERE wizardstepid = ? AND eventnr = ? ORDER BY nr",
						Array(new object[] { _wizardStep, _eventNr }));

					int number = 0;
					writer.WriteArrayStart("aWizardParameters");

					while (!paramsRecordSet.EOF)
					{
						// Each row becomes a three-item array: number, parameter id, and the
						// JavaScript text with each single quote escaped by a backslash.
						writer.WriteArrayStart("params");
						writer.Write(paramsRecordSet.GetInt("nr"));
						writer.Write(paramsRecordSet.GetInt("parameter"));
						writer.Write(paramsRecordSet.GetString("javascript", string.Empty).Replace("'", "\\'"));
						writer.WriteArrayEnd();
						number++;
						paramsRecordSet.MoveNext();
					}
					writer.WriteArrayEnd();
	}
			}
		}

        /// <summary>Writes the Html.</summary>
        protected void WriteHtml()
        {
            //
            // Write method specific content (GET vs. POST)
            //
            if (_mode == "editcall" || _mode == "addcall")
            {
                // Event 0 is the substep call; any other number configures the handling of that
                // event.
                if (_eventNr == 0)
                {
                    Response.Write("<H3>Configure Substep-Call</H3>");
                }
                else
                {
                    Response.Write("<H3>Configure Event Handling for Event Nr. " 
						+ Convert.ToString(_eventNr, CultureInfo.CurrentCulture) + "</H3>");
                }
                Response.Write("<table>");
                ConfigData configData = Session.ConfigurationHierarchy;
                if (_mode == "editcall")
                {
                    // List of additional selections placed before the available steps
					List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
					Response.Write("<tr><td>Wizard Step:</td><td>");

					// pull down menu with additional selection of "no sub step", "return to caller" or "not selected"
					// treated as step with the special ID "0"
					string description;
					// The label of the extra "0" entry follows the same cases as OnLoad's
					// description: no substep for event 0, return to caller for a sub step,
					// otherwise not selected.
					if (_eventNr == 0)
                    {
						description = NoSubStepText;
                    }
                    else if (_stepType == "sub")
                    {
						description = ReturnToCaller;
                    }
                    else
                    {
						description = "not selected";
					}
					list.Add(new KeyValuePair<string, string>("0", description));

					// The combo preselects _subStepId: -1 after addcall, or -2 when editcall found
					// no called step. Changing the selection resubmits the form.
					WriteStepCombo(configData, "substep", Convert.ToString(_subStepId, CultureInfo.CurrentCulture), list, "onchange='submit_click();'", _stepType);
                    Response.Write("</td>");
                    // The add button switches to addcall, which replaces the combo with free text
                    // inputs.
                    Response.Write("<td>" + ImageTools.GetButtonHtml("add", "changemode(\"addcall\");", null) + "</td>");
                    Response.Write("</tr>");
                    Response.Write("<tr><td>Description:</td><td>");
                    Response.Write(_description + "</td></tr>");
                }
                else
                {
                    Response.Write("<tr><td>Wizard Step:</td><td>");
                    Response.Write("<input type='text' style='width:200px' name='wizardstepname' id='wizardstepname'>");
                    Response.Write("</td>");
                    Response.Write("<td>" + ImageTools.GetButtonHtml("view", "changemode(\"editcall\");", null) + "</td>");
                    Response.Write("</tr>");
                    Response.Write("<tr><td>Description:</td><td>");
                    Response.Write("<input type='text' style='width:200px' name='description' id='description'></td></tr>");
                }

				Response.Write("<tr><td><br /><br /></td></tr>");
				Response.Write("<tr><td>Arguments:</td><td>");

                // _subInputArguments, set in OnLoad, decides whether the parameter table is shown
                // at all.
                if (_subInputArguments == 0)
                {
                    Response.Write("none.");
                }
                else
                {
					IList<WizardStepParameter> stepInputArguments = GetStepInputArguments(_wizardStep);

					IList<WizardStepParameter> stepOutputArguments;
					int itemsToSelect;
					// Event 0 offers no output arguments to choose from. Other events offer the
					// outputs of the step's linked substep, with one item to select. That lookup
					// also overwrites _description, after it has already been written.
					if (_eventNr == 0)
					{
						stepOutputArguments = null;
						itemsToSelect = 0;
					}
					else
					{
						int currentStepID = GetCurrentStepID(configData, _wizardSubStep, out _description);
						stepOutputArguments = GetStepOutputArguments(currentStepID);
						itemsToSelect = 1;
					}

					DisplayParameters(_wizardStep, _eventNr, _subStepId, stepInputArguments, stepOutputArguments, itemsToSelect, 1);
				}
				Response.Write("</td></tr>");
				Response.Write("</table>");
            }
            else
            {
                // POST modes only confirm changes that OnLoad has already committed.
                if (_methodPost)
                {
                    switch (_mode)
                    {
						case "doeditcall":
							Response.Write("<table><tr><td>The selected step was linked to its parent step.</td></tr></table>");
							break;

						case "doaddcall":
							Response.Write("<table><tr><td>The new wizard step was successfully created and linked to its parent step.</td></tr></table>");
							break;

						case "addarg":
							Response.Write("<table><tr><td>Argument definition was successfully added.</td></tr></table>");
							break;

						case "displayarg":
							Response.Write("<table><tr><td>Argument definition was successfully modified.</td></tr></table>");
							break;

						case "editstep":
							Response.Write("<table><tr><td>The Wizard step was successfully modified.</td></tr></table>");
							break;

                        case "editevent":
							Response.Write("<table><tr><td>The Event was successfully modified.</td></tr></table>");
							break;

						case "addstep":
							Response.Write("<table><tr><td>The Wizard step was successfully added.</td></tr></table>");
							break;

						default:
							break;
					}
				}
				else
				{
					//
					// Initial calls
					//
					switch (_mode)
					{
						case "deletesteptext":
							Response.Write("<table><tr><td>The Text was removed from the wizard step.</td></tr></table>");
							break;

						case "deleteeventtext":
							Response.Write("<table><tr><td>The Text was removed from the wizard event.</td></tr></table>");
							break;

						case "deleteevent":
							if (_eventNr == 0)
							{
								Response.Write("<table><tr><td>The Substep was successfully deleted.</td></tr></table>");
							}
							else
							{
								Response.Write("<table><tr><td>The Event was successfully deleted.</td></tr></table>");
							}
							break;
						case "addevent":
							Response.Write("<table><tr><td>The Event was successfully created.</td></tr></table>");
							break;

						case "deletearg":
							Response.Write("<table><tr><td>Argument definition was successfully deleted.</td></tr></table>");
							break;

						case "addarg":
						case "displayarg":
							Response.Write("<table>");

							Response.Write("<tr><td colspan='2'><h3>");
							// A positive argid shows as an input argument. Any other value shows
							// as an output argument with the sign removed, so argid -2 shows
							// "Output Argument #2".
							if (_argId > 0)
							{
								Response.Write("Input Argument #" +
									Convert.ToString(_argId, CultureInfo.CurrentCulture));
							}
							else
							{
								Response.Write("Output Argument #" +
									Convert.ToString(-_argId, CultureInfo.CurrentCulture));
							}
							Response.Write("</h3></td></tr>");

							Response.Write("<tr><td>Argument Name:</td><td>"
								+ "<input type='text' name='argname' id='argname' value='" + HttpUtility.HtmlAttributeEncode(_argName ?? string.Empty) + "'></td></tr>");

							Response.Write("<tr><td>"
								+ "<input type='radio' name='argarray' id='argarray0' value='0'");
							// The radio button matching _argArray is pre-checked; a value other
							// than 0 or 1 checks neither button.
							if (_argArray == 0)
							{
								Response.Write(" checked");
							}

							Response.Write(">Single Argument</td>"
								+ "<td>"
								+ "<input type='radio' name='argarray' id='argarray0' value='1'");

							if (_argArray == 1)
							{
								Response.Write(" checked");
							}
							Response.Write(">Aggregate Argument</td>"
										   + "</tr></table>");
							break;
						//
						// editstep / addstep
						case "editstep":
						case "addstep":
							// Only a null long description gets a usage template. The output
							// section is added unless the step is normal (-1 outputs).
							if (_longDescription == null)
							{
								_longDescription = "Usage: \r\n\r\n" +
										"Input Arguments:\r\n none.";
								if (_outputArguments != -1)
									_longDescription += " \r\n\r\n" +
										"Output Arguments:\r\n none.";
							}
							Response.Write("<table>");
							Response.Write("<tr><td></td><td><big><b>"
								+ "Wizard Step Configuration"
								+ "</b></big></td></tr>");
							// The name is shown as text and posted back through a hidden field, so
							// it cannot be edited here.
							Response.Write("<tr><td>Step Name:</td><td><B> " 
								+ HttpUtility.HtmlEncode(_stepName ?? string.Empty) 
								+ "</B></TD></TR>"
								+ "<input type='hidden' id='stepname' name='stepname' value='" 
								+ HttpUtility.HtmlAttributeEncode(_stepName ?? string.Empty) + "'>");

							// -1 output arguments marks a normal step, and any other value marks a
							// substep, the same test OnLoad uses for the step type.
							if (_outputArguments != -1)
							{
								Response.Write("<tr><td>Type:</td><td><b>SUBSTEP</b>&nbsp;(only callable as substep and from events within substeps)</td></tr>");
							}
							else
							{
								Response.Write("<tr><td>Type:</td><td><b>NORMAL</b>&nbsp;(not callable as substep and not useable within substeps)</td></tr>");
							}
							Response.Write("<tr><td>Input Arguments:</td><td>" 
                                + "<input type='text' style='width:50px' id='inputarguments' name='inputarguments' value=" 
								+ _inputArguments + "></td></tr>");
							// A normal step still posts outputarguments, as a hidden -1, so the
							// POST branch reads the same field for both step types.
							if (_outputArguments != -1)
								Response.Write("<tr><td>Output Arguments:</td><td>" 
									+ "<input type='text' style='width:50px' id='outputarguments' name='outputarguments' value=" 
									+ _outputArguments + "></td></tr>");
							else // always to be set! needed in JS
								Response.Write("<input type='hidden' name='outputarguments' id='outputarguments' value='-1'>");

							Response.Write("<tr><td>Description:</td><td>" + "<input type='text' style='width:500px' id='description' name='description' value='" + HttpUtility.HtmlAttributeEncode(_description ?? string.Empty) +"'></td></tr>");
							Response.Write("<tr><td>Long Description:</td><td>" + "<textarea id='long_description' name='long_description' style='width:500px;height:140px'>" + HttpUtility.HtmlEncode(_longDescription) + "</textarea></td></tr>");

							break;
						
						//
						// editevent
						//
						case "editevent":
							Response.Write("<table>");
							Response.Write("<tr><td colspan='2'><b>Event Parameters</b></td></tr>");
							Response.Write("<tr><td>Table Caption:</td><td>" 
                                + "<input type='text' style='width:100px' id='eventreturn' name='eventreturn' value='" + HttpUtility.HtmlAttributeEncode(_eventReturn ?? string.Empty) + "'></td></tr>");
							Response.Write("<tr><td>Flag (Step completed):</td><td>" 
                                + "<input type='text' style='width:100px' id='eventflag' name='eventflag' value=" 
								+ _eventFlag + "></td></td>");
							break;

						default:
							break;
					}
				}
			}

			// These hidden fields carry the state OnLoad reads on the next POST.
			Response.Write("<input type='hidden' id='argumentinfo' name='argumentinfo' value='' />");
            Response.Write("<input type='hidden' id='mode' name='mode' value='" + HttpUtility.HtmlAttributeEncode(_mode ?? string.Empty) + "' />");
            Response.Write("<input type='hidden' id='wizardstep' name='wizardstep' value='" + _wizardStep + "' />");
            Response.Write("<input type='hidden' id='argid' name='argid' value='" + _argId + "' />");
            Response.Write("<input type='hidden' id='eventnr' name='eventnr' value='" + _eventNr + "' />");
            Response.Write("<input type='hidden' id='steptype' name='steptype' value='" + HttpUtility.HtmlAttributeEncode(_stepType ?? string.Empty) + "' />");
		}

        /// <summary>Writes the Buttons.</summary>
        protected void WriteButtons()
        {
            // The call modes get Cancel and Save. POST results get a single OK that refreshes. The
            // GET edit forms get Cancel and Submit, and the GET modes that write immediately get a
            // refreshing OK.
            if (_mode == "editcall" || _mode == "addcall")
            {
                Extensions.WriteButtonCell(Response, "Cancel", "closewindow_click()", "btnClose");
                Response.Write("</td><td>&nbsp;</td><td>");
                Extensions.WriteButtonCell(Response, "Save", "submitcall_click()", "btnSubmit");
                
            }
            else
            {
                if (_methodPost)
                {
                    // ALWAYS need to refresh when in GO mode
                    Extensions.WriteButtonCell(Response, "OK", "closewindowrefresh_click()", "btnClose");
                }
                else
                {
                    switch (_mode)
                    {
                        case "addarg":
                        case "displayarg":
                        case "editstep":
                        case "addstep":
                        case "editevent":
                            Extensions.WriteButtonCell(Response, "Cancel", "closewindow_click()", "btnClose");
                            Response.Write("</td><td>&nbsp;</td><td>");
                            Extensions.WriteButtonCell(Response, "Submit", "submit_click()", "btnSubmit");
                            break;

                        // ALWAYS need to refresh when in GO mode
                        case "deletearg":
                        case "deletesteptext":
                        case "deleteeventtext":
                        case "deleteevent":
                        case "addevent":
                        // On GET, OnLoad has no branch for these two modes, so they only show the
                        // OK button.
                        case "doeditcall":
                        case "doaddcall":
                            Extensions.WriteButtonCell(Response, "OK", "closewindowrefresh_click()", "btnClose");
                            break;

                        default:
                            break;
                    }
                }
            }
        }

		#region WebForm-Designer : Private Variablen & Funktionen

		/// <summary>
		/// Selects the branch in every method. It is read from the form on POST or from the query
		/// string on GET.
		/// </summary>
		private string _mode;
		private int _wizardStep;
		/// <summary>
		/// An argument number, or the event number when a new step is linked. It is Int32.MinValue
		/// when not given and negative for output arguments.
		/// </summary>
		private int _argId;
		private bool _methodPost;
		private string _argName;
		private int _argArray;
		/// <summary>
		/// "normal" or "sub"; it round-trips through a hidden field.
		/// </summary>
		private string _stepType;
		private int _inputArguments;
		/// <summary>
		/// -1 marks a normal step, which cannot be called as a substep.
		/// </summary>
		private int _outputArguments;
		private string _stepName;
		private string _description;
		private string _longDescription;
		/// <summary>
		/// 0 is the substep call event; -1 when a GET request omits it.
		/// </summary>
		private int _eventNr;
		/// <summary>
		/// The number of parameter slots in the call form; 0 hides the parameter table.
		/// </summary>
		private int _subInputArguments;
		/// <summary>
		/// The substep name stored on the step row, read only by the call modes.
		/// </summary>
		private string _wizardSubStep;
		private int _eventFlag;
		private string _eventReturn;

		///<summary>ID of the step called as substep.</summary>
		private int _subStepId = -2;
		#endregion
	}
}
