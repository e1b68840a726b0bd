using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using update.Configuration.Designer;
using update.Configuration.Designer.Data;
using update.Configuration.Entities;
using update.Configuration.Data;

namespace update.Configuration.Designer
{
    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class DesignerWizardPage : DesignerPage
    {
        public class WizardStepParameter
        {
            public int Nr { get; set; }
            public string Text{ get; set; }
            public bool IsArray{ get; set; }
        };

        public const string TabHeadLineStyle = "style='background-color:#C0C0C0'";
        public const string TabStyle = "style='background-color:#E0E0E0'";

        public IList<WizardStepParameter> GetStepInputArguments(int stepid)
        {
            WizardStepParameter item;
            List<DesignerWizardPage.WizardStepParameter> lres;

            using (RecordSet rs = this.ExecuteQuery("SELECT inputarguments FROM portal_wizardstep WHERE wizardstepid = ?", stepid))
            {
                if (rs.EOF) return null;

                lres = new List<DesignerWizardPage.WizardStepParameter>();

                int numstr = rs.GetInt("inputarguments", -1);

                if (numstr <= 0) return lres;

                for (int i = 0; i < numstr; i++)
                {
                    item = new WizardStepParameter();
                    item.Nr = i + 1;
                    item.Text = string.Empty;
                    lres.Add(item);
                }
            }

            using (RecordSet rs = this.ExecuteQuery("SELECT argumentnr, argumenttext, isarray FROM portal_wizardargument WHERE wizardstepid = ? AND argumentnr > 0 ORDER BY argumentnr", stepid))
            {
                while (!rs.EOF)
                {
                    int paramid = rs.GetInt("argumentnr", -1);
                    if ((paramid > 0) && (paramid <= lres.Count))
                    {
                        lres[paramid - 1].Text = rs.GetString("argumenttext");
                        lres[paramid - 1].IsArray = rs.GetInt("isarray") != 0;
                    }
                    rs.MoveNext();
                };
            }

            return lres;
        }

        public IList<WizardStepParameter> GetStepOutputArguments(int stepid)
        {
            WizardStepParameter item;

            var lres = new List<DesignerWizardPage.WizardStepParameter>();

            using (RecordSet rs = this.ExecuteQuery("SELECT outputarguments FROM portal_wizardstep WHERE wizardstepid = ?", stepid))
            {
                if (rs.EOF) return null;


                int numstr = rs.GetInt("outputarguments", -1);
                if (numstr <= 0) return lres;

                for (int i = 0; i < numstr; i++)
                {
                    item = new WizardStepParameter();
                    item.Nr = -i - 1;
                    item.Text = string.Empty;
                    lres.Add(item);
                }
                rs.Close();
            }

            using (RecordSet rs = this.ExecuteQuery("SELECT argumentnr, argumenttext, isarray FROM portal_wizardargument WHERE wizardstepid = ? AND argumentnr < 0 ORDER BY argumentnr DESC", stepid))
            {
                while (!rs.EOF)
                {
                    int paramid = rs.GetInt("argumentnr", 0);

                    if (paramid < 0)
                    {
                        paramid = Math.Abs(paramid) - 1;
                        if (paramid < lres.Count)
                        {
                            lres[paramid].Text = rs.GetString("argumenttext");
                            lres[paramid].IsArray = rs.GetInt("isarray") != 0;
                        }
                    }
                    rs.MoveNext();
                };
                rs.Close();
            }

            return lres;
        }

        public class WizardInfo{
            public int Id { get; set; }
            public string Name { get; set; }
        }

        public class WizardStepInfo{
            public int Id { get; set; }
            public string Name { get; set; }
            public int InputArguments { get; set; }
            public int OutputArguments { get; set; }
        }

        public class WizardCallArgument
        {
            public int Parameter { get; set; }
            public bool AddToArray { get; set; }
            public string JavaScript { get; set; }
        }

        public class WizardEvent
        {
            public int EventNr { get; set; }
            public string ReturnType { get; set; }
            public int Flag { get; set; }
            public int ResultTextGroupId { get; set; }
            public int ResultTextId{ get; set; }
            public string NextStep { get; set; }
        }

        private IList<WizardCallArgument> GetCallArguments(int wizardstepid, int eventnr)
        {
            var result = new List<WizardCallArgument>();

            using (RecordSet rs = this.ExecuteQuery("SELECT parameter, addtoarray, javascript FROM portal_wizardparameter WHERE wizardstepid = ? AND eventnr = ? ORDER BY nr", wizardstepid, eventnr))
            {
                while (!rs.EOF)
                {
                    result.Add(new WizardCallArgument
                    {
                        Parameter = rs.GetInt("parameter"),
                        AddToArray = rs.GetBoolean("addtoarray"),
                        JavaScript = rs.GetString("javascript", string.Empty)
                    });
                    rs.MoveNext();
                };
            }
            
            return result;
        }

        public IList<WizardEvent> GetWizardEvents(int stepId)
        {
            using (RecordSet rs = this.ExecuteQuery("SELECT eventnr, returned_type, flag, resulttextgroupid, resulttextid, nextstep FROM portal_wizardevent WHERE wizardstepid = ? ORDER BY eventnr", stepId))
            {
                var items = new List<WizardEvent>();
                while (!rs.EOF)
                {
                    items.Add(new WizardEvent
                    {
                        EventNr = rs.GetInt("eventnr"),
                        ReturnType = rs.GetString("returned_type"),
                        Flag = rs.GetInt("flag"),
                        ResultTextGroupId = rs.GetInt("resulttextgroupid", -1),
                        ResultTextId = rs.GetInt("resulttextid", -1),
                        NextStep = rs.GetString("nextstep")
                    });
                    
                    rs.MoveNext();
                }
                return items;
            }
        }

        public void WriteStepCombo(ConfigData configData, string id, string value, IList<KeyValuePair<string,string>> addstrings, string jscripthandler, string mode)
        {
                IList<WizardStepInfo> stepList = GetAllWizardSteps(configData);

                Response.Write("<select style='width:350px;' id='" + id + "' name='" + id + "' " + jscripthandler + ">");

                if (addstrings != null)
                {
                    foreach(var pair in addstrings)
                    {
                        Response.Write("<option value=" + pair.Key);

                        if (pair.Key == value)
                             Response.Write(" SELECTED");
                        
                        Response.Write(">" + pair.Value + "</option>");
                    }
                }
   
                foreach (var pair in stepList)
                {
                    if (IsSpecialStep(pair.Name) || (((mode == "sub") && (pair.OutputArguments != -1)) || (mode != "sub")))
                    {
                        Response.Write("<option value='" + HttpUtility.HtmlEncode(pair.Name) + "'");

                       if (value == pair.Id.ToString())
                           Response.Write(" SELECTED");

                       Response.Write(">" + HttpUtility.HtmlEncode(pair.Name) + "</option>");
                    }
                }

             Response.Write("</select>");
        }

        public string ParameterText(int id)
        {
            if (id > 0)
                return "#in" + id;
            else if (id == 0)
                return "#param";
            else
                return "#out" + id;
        }

        public void DisplayParameterCombo(int eventnr, int paramnr, IList<WizardStepParameter> input_param, IList<WizardStepParameter> output_param, int act_param, int selected_value)
        {
            string selctrlname = "selParam_" + eventnr + "_" + paramnr;
            Response.Write("<SELECT onchange='parametertype_changed(" + eventnr + ", " + paramnr + ");' id='" + selctrlname + "' name='" + selctrlname + "'>");

            Response.Write("<option value=" + -9999 + ">not selected</option>");
            Response.Write("<option value=" + -9998);
            if (selected_value == -9998)
                Response.Write(" selected");
            Response.Write(">no value</option>");

            Response.Write("<option value=" + -9997);
            if (selected_value == -9997)
                Response.Write(" selected");
            Response.Write(">fixed (Javascript)</option>");

            if (act_param != 0)
            {
                Response.Write("<option value=0");
                if (selected_value == 0)
                    Response.Write(" SELECTED");
                Response.Write(">Event Parameter</option>");
            }

            if (input_param != null)
            {
                for (int i = 0; i < input_param.Count; i++)
                {
                    Response.Write("<option value=" + (i + 1));

                    if (selected_value == (i + 1))
                        Response.Write(" SELECTED");

                    Response.Write(">#in" + (i + 1) + ": " + HttpUtility.HtmlEncode(input_param[i].Text) + "</option>");
                }
            }

            if (output_param != null)
            {
                for (int i = 0; i < output_param.Count; i++)
                {
                    Response.Write("<option value=" + (-i - 1));

                    if (selected_value == -i - 1)
                        Response.Write(" SELECTED");

                    Response.Write(">#subout" + (i + 1) + ": " + HttpUtility.HtmlEncode(output_param[i].Text) + "</option>");
                }
            }
            
            Response.Write("</SELECT>");
        }

        public string SpecialDisplayString(int parameterNumber)
        {
            if (parameterNumber == 9997)
                return "fixed (Javascript)";

            if (parameterNumber == 9998)
                return "no value";

            return "#" + parameterNumber + " (?)";
        }

        public void DisplayParameters(int wizardStepId, int eventNr, int eventStepId, IList<WizardStepParameter> inputParameters, IList<WizardStepParameter> outputParameters, int currentParameter, /* Javascript mode: */ int mode)
        {
            bool displayUserVariables = false;
            bool ignoreExtraArguments = false;
            IList<WizardStepParameter> displayDefs = null;
            IList<WizardCallArgument> displayArgs;

            if (eventStepId >= -1)
            {
                if (eventStepId == -1)
                {
                    displayDefs = new List<WizardStepParameter>();
                    for (int i = 0; i < 5; i++)
                    {
                        WizardStepParameter pdef = new WizardStepParameter();
                        pdef.Nr = i + 1;
                        pdef.Text = "#" + (i + 1);
                        pdef.IsArray = false;
                        displayDefs.Add(pdef);
                    }
                    displayUserVariables = true;
                    ignoreExtraArguments = true;
                }
                else if (eventStepId == 0)
                {
                    displayDefs = GetStepOutputArguments(wizardStepId);
                }
                else
                {
                    displayDefs = GetStepInputArguments(eventStepId);
                }
            }

            if (displayDefs == null)
            {
                Response.Write("none.");
                return;
            }

            displayArgs = GetCallArguments(wizardStepId, eventNr);

            Response.Write("<table><tr " + TabHeadLineStyle + "><td width=150px>");
            if (eventStepId == 0)
                Response.Write("<b>Output argument</b>");
            else
                Response.Write("<b>Callee input</b>");
            Response.Write("</td><td width=200px><b>Variable</b></td>");
            if (mode != 0)
                Response.Write("<td style='width:160px'><b>Javascript-Variable</b></TD>");
            Response.Write("</tr>");

            if (displayDefs.Count <= 0)
            {
                Response.Write("<tr " + TabStyle + "><td colspan=3>none.</td></tr>");
            }

            for (int i = 0; i < displayDefs.Count; i++)
            {
                if (displayUserVariables)
                    Response.Write("<tr " + TabStyle + "><td><input type=text name=paramname_" + i + " id=paramname_" + i + " value='#" + (i + 1) + "'>");
                else
                {
                    Response.Write("<tr " + TabStyle + "><td>" + HttpUtility.HtmlEncode(displayDefs[i].Text));
                    if (String.IsNullOrEmpty(displayDefs[i].Text))
                        Response.Write("#"+(i+1));
                    if (displayDefs[i].IsArray)
                        Response.Write(" (Array)");
                }
                Response.Write("</td><td>");

                int? paramId = null;

                if ((displayArgs != null) && (displayArgs.Count > i))
                    paramId = displayArgs[i].Parameter;

                if (mode == 0)
                {
                    // Server Mode, display Name
                    if (paramId.HasValue)
                    {
                        if (paramId > 0)
                        {
                            if ((inputParameters == null) || (inputParameters.Count <= (paramId.Value - 1)))
                            {
                                Response.Write(SpecialDisplayString(paramId.Value));
                            }
                            else
                                Response.Write(HttpUtility.HtmlEncode(inputParameters[paramId.Value - 1].Text));
                        }
                        else if (paramId < 0)
                        {
                            if ((outputParameters == null) || (outputParameters.Count <= (-paramId.Value - 1)))
                            {
                                Response.Write(SpecialDisplayString(-paramId.Value));
                            }
                            else
                                Response.Write(HttpUtility.HtmlEncode(outputParameters[-paramId.Value - 1].Text));
                        }
                        else
                            Response.Write("Parameter");
                    }
                    else
                        Response.Write("not defined");
                }
                else
                {
                    // Javascript Mode, display Combo Box
                    if (!paramId.HasValue)
                        paramId = -9999;

                    DisplayParameterCombo(eventNr, i, inputParameters, outputParameters, currentParameter, paramId.Value);
                    Response.Write("</td><td>");
                    string inputId = "input_" + eventNr + "_" + i;
                    Response.Write("<input type='text' width='150px' id='" + inputId+ "' name='" + inputId + "'");
                    if ((paramId == null) || (paramId != -9997))
                        Response.Write(" style='display:none'");
                    Response.Write("/>");
                }
                Response.Write("</td></tr>");
            }

            // Some arguments have been ignored
            if (!ignoreExtraArguments)
            {
                if (displayArgs != null)
                {
                    if (displayArgs.Count > displayDefs.Count)
                        Response.Write("<TR class='u8-designer-table'><TD colspan=3 style='color:red'>" + (displayArgs.Count - displayDefs.Count) + " parameter(s) ignored</TD></TR>");
                }
                else
                {
                    if (displayDefs.Count >= 0)
                        Response.Write("<TR class='u8-designer-table'><TD colspan=3 style='color:red'>" + (displayDefs.Count + 1) + " parameter(s) ignored</TD></TR>");
                }
            }

            Response.Write("</table>");
        }

        public int GetCurrentStepID(ConfigData configData, string stepname, out string desc)
        {
            desc = null;

            string configInStr = GetConfigInClause(configData);
            
            using (RecordSet rs = this.ExecuteQuery(
                "SELECT wizardstepid, name, description, configid FROM portal_wizardstep " +
                "WHERE name = ? AND (verticalid = ? OR verticalid = 0) AND configid IN " + configInStr + 
                " ORDER BY configid DESC, verticalid DESC",stepname, configData.VerticalId))
            {
                if (!rs.EOF)
                {
                    desc = rs.GetString("description");
                    return rs.GetInt("wizardstepid");
                }
            }

            return -1;
        }

        public string GetStepNameAndDesc(int wizardstepid, out string desc)
        {
            using (RecordSet rs = this.ExecuteQuery("SELECT name, description FROM portal_wizardstep WHERE wizardstepid = ?", wizardstepid))
            {
                if (rs.EOF)
                {
                    desc = string.Empty;
                    return string.Empty;
                }

                desc = rs.GetString("description");
                return rs.GetString("name");
            }
        }

        public string GetStepName(int wizardstepid)
        {
            using (RecordSet rs = this.ExecuteQuery("SELECT name FROM portal_wizardstep WHERE wizardstepid = ?", wizardstepid))
            {
                if (rs.EOF)
                    return string.Empty;

                return rs.GetString("name");
            }
        }

        public IList<WizardStepInfo> GetAllWizardSteps(ConfigData configData)
        {
            string configInStr = GetConfigInClause(configData);

            IList<WizardStepInfo> stepList = new List<WizardStepInfo>();

            using (RecordSet rs = this.ExecuteQuery("SELECT wizardstepid, configid, name, inputarguments, outputarguments FROM portal_wizardstep " +
                "WHERE (verticalid = ? OR verticalid = 0) AND configid IN " + configInStr + 
                " ORDER BY name, configid DESC, verticalid DESC", configData.VerticalId))
            {
                string currentname = string.Empty;
                while (!rs.EOF)
                {
                    
                    string name = rs.GetString("name");
                    
                    if (currentname != name)
                    {
                        int id = rs.GetInt("wizardstepid");
                        int inputArguments = rs.GetInt("inputarguments");
                        int outputArguments = rs.GetInt("outputarguments");

                        stepList.Add(new WizardStepInfo { Id = id, Name = name, InputArguments = inputArguments, OutputArguments = outputArguments });

                        currentname = name;
                    }
                    rs.MoveNext();
                };
            }

            return stepList;
        }

        public int GetWizardstepEntry(IList<WizardStepInfo> steps, string name)
        {
            int i = 0;
            foreach(var s in steps)
            {
                if (s.Name == name)
                    return i;
                i++;
            }
            return -1;
        }

        public string GetWizardstepName(int stepid)
        {
            if (stepid < 0)
                return "no step selected";

            using (RecordSet rs = this.ExecuteQuery("SELECT name FROM portal_wizardstep WHERE wizardstepid = ?", stepid))
            {
                if (!rs.EOF)
                    return rs.GetString("name");

                return "Step #" + stepid + " unknown";
            }
        }

        private IList<string> _wizardSteps;
        public IList<string> GetStepsArray(string configinstr, int verticalId)
        {
            if (_wizardSteps != null)
                return _wizardSteps;

            var steps = new List<string>();
            using (RecordSet rs = this.ExecuteQuery("SELECT DISTINCT name FROM portal_wizardstep WHERE (verticalid = 0 OR verticalid = ?) AND configid IN " + configinstr + " AND name NOT in " + GetSpecialWizardPages() + " ORDER BY name", verticalId))
            {
                while (!rs.EOF)
                {
                    steps.Add(rs.GetString("name"));
                    rs.MoveNext();
                };
            }

            _wizardSteps = steps;
            return _wizardSteps;
        }

        public IList<string> GetStepsArray2(ConfigData configData, string mode)
        {
            if (_wizardSteps != null)
                return _wizardSteps;

            string configinstr = GetConfigInClause(configData); 
            string query = "SELECT DISTINCT name FROM portal_wizardstep WHERE (verticalid = 0 OR verticalid = ?) AND configid IN " + configinstr;

            if (mode == "normal")
                query += " AND (outputarguments < 0 OR name IN " + GetSpecialWizardPages() + ")";
            else if (mode == "sub")
                query += " AND (outputarguments >= 0 OR name IN " + GetSpecialWizardPages() + ")";

            query += " ORDER BY name";

            var steps = new List<string>();
            using (RecordSet rs = this.ExecuteQuery(query , configData.VerticalId))
            {
                while (!rs.EOF)
                {
                    steps.Add(rs.GetString("name"));
                    rs.MoveNext();
                };
            }

            _wizardSteps = steps;
            return _wizardSteps;
        }

        public string GetSpecialWizardPages()
        {
            return "('BACK')";
        }

        public bool IsSpecialStep(string name)
        {
            if ((name == "BACK"))
                return true;
            return false;
        }

        private IList<string> _wizardProcesses;
        public IList<string> GetProcessesArray(string configInStr, int verticalId)
        {
            if (_wizardProcesses != null)
                return _wizardProcesses;

            var processes = new List<string>();
            using (RecordSet rs = this.ExecuteQuery("SELECT DISTINCT name FROM portal_wizard WHERE (verticalid = 0 OR verticalid = ?) AND configid IN " + configInStr + " ORDER BY name", verticalId))
            {
                while (!rs.EOF)
                {
                    processes.Add(rs.GetString("name"));
                    rs.MoveNext();
                };

            }

            _wizardProcesses = processes;
            return _wizardProcesses;
        }
    
        public class WizardProcessDetails
        {
            public int WizardId{ get; set; }
            public int ConfigId{ get; set; }
            public string Description{ get; set; }
            public string WizardStartStep{ get; set; }
            public string ConfigName{ get; set; }
        };

        public WizardProcessDetails GetProcessDetails(ConfigData hierarchy, string processname)
        {
            WizardProcessDetails details = null;
            string configInStr = GetConfigInClause(hierarchy);

            using (RecordSet rs = this.ExecuteQuery("SELECT wizardid, portal_wizard.configid, portal_wizard.description, wizardstartstep, portal_config.name As ConfigName \r\n" +
                "FROM portal_wizard, portal_config \r\n" +
                "WHERE portal_wizard.configid = portal_config.configid \r\n" +
                "AND (verticalid = ? OR verticalid = 0) \r\n" +
                "AND portal_wizard.name = ? \r\n" +
                "AND portal_wizard.configid IN " + configInStr + " ORDER BY portal_wizard.configid DESC, verticalid DESC", hierarchy.VerticalId, processname))
            {
                int id = -1;
                while (!rs.EOF)
                {
                    int itemid = rs.GetInt("configid");
                    id = hierarchy.FirstOf(id, itemid);

                    if (id == itemid)
                    {
                        details = new WizardProcessDetails
                        {
                            ConfigId = id,
                            ConfigName = rs.GetString("ConfigName"),
                            Description = rs.GetString("Description"),
                            WizardId = rs.GetInt("wizardid"),
                            WizardStartStep = rs.GetString("wizardstartstep")
                        };
                        break;
                    }
                    rs.MoveNext();
                };
            }

            return details;
        }

        public class WizardStepDetails
        {
            public int WizardStepId{ get; set; }
            public int ConfigId{ get; set; }
            public string Description{ get; set; }
            public string SubStep{ get; set; }
            public string ScriptCall{ get; set; }
            public int InputArguments{ get; set; }
            public int OutputArguments{ get; set; }
            public string ConfigName{ get; set; }
        };

        public WizardStepDetails GetStepDetails(ConfigData hierarchy, string stepname, int verticalId)
        {
            WizardStepDetails details = null;
            string configInStr = Sql.InClause(hierarchy);

            using (RecordSet rs = this.ExecuteQuery("SELECT wizardstepid, portal_wizardstep.configid, portal_wizardstep.description, substep, script_call, inputarguments, outputarguments, portal_config.name As ConfigName \r\n" +
                "FROM portal_wizardstep, portal_config \r\n" +
                "WHERE portal_config.configid = portal_wizardstep.configid \r\n" +
                "AND (verticalid = ? OR verticalid = 0) \r\n" +
                "AND portal_wizardstep.name = ? \r\n" +
                "AND portal_wizardstep.configid IN " + configInStr + " ORDER BY portal_wizardstep.configid DESC, verticalid DESC", verticalId, stepname))
            {
                int id = -1;
                while (!rs.EOF)
                {
                    int itemid = rs.GetInt("configid");
                    id = hierarchy.FirstOf(id, itemid);

                    if (id == itemid)
                    {
                        details = new WizardStepDetails
                        {
                            WizardStepId = rs.GetInt("wizardstepid"),
                            ConfigId = id,
                            Description = rs.GetString("description"),
                            SubStep = rs.GetString("substep"),
                            ScriptCall = rs.GetString("script_call"),
                            InputArguments = rs.GetInt("inputarguments"),
                            OutputArguments = rs.GetInt("outputarguments"),
                            ConfigName = rs.GetString("ConfigName")
                        };
                        break;
                    }
                    rs.MoveNext();
                };
            }

            return details;
        }

        public class WizardHandlerDetails
        {
            public int ScriptId{ get; set; }
            public int ConfigId{ get; set; }
            public string Description{ get; set; }
            public string Code{ get; set; }
            public string Lang{ get; set; }
            public int VerticalId{ get; set; }
        };

        public class WizardStepConditionInfo
        {
            public int Nr{ get; set; }
            public string Name{ get; set; }
        }

        public IList<WizardStepConditionInfo> GetWizardStepConditionList(int wizardstepid)
        {
            var items = new List<WizardStepConditionInfo>();

            using(var rs = this.ExecuteQuery("SELECT conditionnr, name FROM portal_wizardcondition WHERE wizardstepid = ? ORDER BY conditionnr", wizardstepid))
            {
                while(!rs.EOF)
                {
                    items.Add(new WizardStepConditionInfo
                    {
                        Nr = rs.GetInt("conditionnr"),
                        Name = rs.GetString("name",string.Empty)
                    });

                    rs.MoveNext();
                }
            }

            return items;
        }
    }
}
