/*
 * Emits the wizard-flow data for the current configuration and vertical as JSON written straight
 * into the response, for the page's script to read. WriteScripts reads the step ids and process
 * ids once, using the session's configuration hierarchy. For each step it then writes the
 * sub-step, the script call, the events with their parameters, the argument counts and the
 * argument rows. GetEventArray supplies each event's parameter array from portal_wizardparameter,
 * and GetWizardStepText turns a missing step id into placeholder text. Every Start call on the
 * writer has a matching End call, so the order of the writes fixes the nesting the script sees.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;

using update.Configuration;
using update.Configuration.Data;
using update.Lib;
using update.Web.Base.Channels.FeedWriters;

using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;

namespace update.Configuration.Designer.Pages
{
	///<summary>
	///Description for wizardflow.
	///</summary>
	public class WizardFlow : DesignerWizardPage
	{
		#region JavaScript part, storing wizard flow data
		/// <summary>Writes the scripts (JavaScript).</summary>
		protected void WriteScripts()
		{
			// Both lookups use the same IN clause, built once from the session hierarchy, so steps
			// and processes come from the same set of configurations.
			ConfigData configData = Session.ConfigurationHierarchy;
			string strConfigInClause = GetConfigInClause(configData);
			IList<string> stepsArray = GetStepsArray(strConfigInClause, VerticalId);
			IList<string> processesArray = GetProcessesArray(strConfigInClause, VerticalId);
						
			// The writer wraps Response.Output and is disposed by the using block, so every
			// element opened below must be closed inside that block.
			JsonWriter writer = new JsonWriter(Response.Output);
			writer.EmitRootAsVar = true;
			using (writer)
			{
				// current step
                writer.Write("current_step", Request.QueryString.GetString("wizardstep"));

                // A null step list skips both steplist and steps, so the script then gets neither
                // key.
                if (stepsArray != null)
                {
                    writer.WriteElementStart("steplist");
                    // steplist maps a position to a step id: steps A and B become "0": A and "1":
                    // B, in the order GetStepsArray returned them.
                    for (int lw = 0; lw < stepsArray.Count; ++ lw)
                    {
                        writer.Write(lw.ToString(CultureInfo.CurrentCulture), stepsArray[lw]);
                    }
                    writer.WriteElementEnd();

                    /**
                     * receiving step informations
                     */
                     writer.WriteElementStart("steps");
                    foreach (string stepId in stepsArray)
                    {
                        WizardStepDetails wizardStepDetails = GetStepDetails(
                            configData,
                            stepId,
                            VerticalId);

                        // Each step becomes an element named by its own id, so the script can look
                        // a step up directly by id.
                        writer.WriteElementStart(stepId);
                        // With a linked sub-step, the step's parameters are those of event number
                        // 0. Without one, subStep is "-1" and an empty param array keeps the key
                        // present.
                        if(wizardStepDetails.SubStep != null)
                        {
                            writer.Write("subStep", GetWizardStepText(wizardStepDetails.SubStep));
                            GetEventArray(wizardStepDetails.WizardStepId, 0, writer);
                        }
                        else
                        {
                            writer.Write("subStep", "-1");
                            writer.WriteArrayStart("param");
                            writer.WriteArrayEnd();
                        }

                        // A missing script call is written as "0".
                        writer.Write("call", wizardStepDetails.ScriptCall ?? "0");

                        /**
                         * getting events
                         */
                        IList<WizardEvent> wizardEvents = GetWizardEvents(wizardStepDetails.WizardStepId);
                        // events holds one nextEvents<nr> element per event. A null list writes
                        // the string "0" instead of an array, so the reader must handle both
                        // forms.
                        if (wizardEvents != null)
                        {
							writer.WriteArrayStart("events");
							for (int el = 0;el <= (wizardEvents.Count-1);++el)
							{
								writer.WriteElementStart("nextEvents" + wizardEvents[el].EventNr);

								writer.Write("eventNr", wizardEvents[el].EventNr);
								// A null next step and a "0" next step are both written as "0";
								// only a real step id goes through GetWizardStepText.
								if (wizardEvents[el].NextStep == null)
									writer.Write("eventName", "0");
								else if (wizardEvents[el].NextStep == "0")
									writer.Write("eventName", "0");
								else
									writer.Write("eventName", GetWizardStepText(wizardEvents[el].NextStep));
								
								GetEventArray(wizardStepDetails.WizardStepId, wizardEvents[el].EventNr, writer);
								writer.WriteElementEnd();
							}
							writer.WriteArrayEnd();
						}
                        else
                        {
                            writer.Write("events", "0"); 
                        }

                        writer.Write("inputArguments", wizardStepDetails.InputArguments);
                        writer.Write("outputArguments", wizardStepDetails.OutputArguments);

                        /**
                         * getting arguments
                         */
                        writer.WriteArrayStart("arguments");
                        // Each argument row becomes argGroup<argumentnr>. Missing numbers default
                        // to 0 and missing text to "0".
                        using (RecordSet arguments = this.ExecuteQuery(
							"SELECT argumentnr, argumenttext, isarray FROM portal_wizardargument WHERE wizardstepid = ?",
							Array(new object[] { wizardStepDetails.WizardStepId })))
						while (!arguments.EOF)
						{
							writer.WriteElementStart("argGroup" + arguments.GetInt("argumentnr", 0));

							writer.Write("argumentNr", arguments.GetInt("argumentnr", 0));
							writer.Write("argumentText", arguments.GetString("argumenttext", "0"));
							writer.Write("isArray", arguments.GetInt("isarray", 0));
                            
							writer.WriteElementEnd();

							arguments.MoveNext();
						}
						writer.WriteArrayEnd();

						// Closes the element named after stepId that was opened at the start of
						// this loop pass.
						writer.WriteElementEnd();
					}
                    writer.WriteElementEnd();
				}
                // processlist is a plain array of process ids. processes then maps each id to its
                // start step, with a null start step shown as placeholder text.
                if (processesArray != null)
                {
				    /**
				     * processes
				     */
				    writer.WriteArrayStart("processlist");
				    foreach (string process in processesArray)
				    {
					    writer.Write(process);
				    }
				    writer.WriteArrayEnd();
                    writer.WriteElementStart("processes");
                    foreach (string process in processesArray)
                    {
                        WizardProcessDetails wizardProcessDetails = GetProcessDetails(configData, process);
                        writer.Write(process, GetWizardStepText(wizardProcessDetails.WizardStartStep));
                    }
                    writer.WriteElementEnd();
                }
			}
		}

        // Returns the step ID or a placeholder text if no step is given
        protected string GetWizardStepText(string stepId)
        {
            // Null yields the placeholder text; any other value, including "0", is returned
            // unchanged.
            return (stepId == null ? "no step selected" : stepId);
        }

        /**
         * Writes the parameter array for an event,
         * using informations from portal_wizardparameter.
         */
		protected void GetEventArray(int stepId, int eventId, JsonWriter writer)
		{
            // The query has no ORDER BY, so parameters appear in whatever order the database
            // returns them. Each row becomes param<nr>.
            string query = "SELECT nr, parameter, addtoarray FROM portal_wizardparameter WHERE wizardstepid = ? AND eventnr = ?";
            // The array is opened on the caller's writer, so it nests inside whatever element the
            // caller has open at that moment.
            writer.WriteArrayStart("param");

            using (RecordSet parameterRecordset = this.ExecuteQuery(query, Array(new object[] { stepId, eventId })))
			{
                while (!parameterRecordset.EOF)
                {
                    writer.WriteElementStart("param" + parameterRecordset.GetInt("nr", 0));

                    writer.Write("nr", parameterRecordset.GetInt("nr", 0));
                    writer.Write("id", parameterRecordset.GetInt("parameter", 0));
                    writer.Write("addToArray", parameterRecordset.GetInt("addtoarray", 0));
                    
                    writer.WriteElementEnd();
                    parameterRecordset.MoveNext();
                }
            }
            writer.WriteArrayEnd();
		}
		#endregion
	}
}
