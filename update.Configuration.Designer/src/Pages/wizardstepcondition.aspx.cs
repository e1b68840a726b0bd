/*
 * Edits a wizard step condition stored as a tree of numbered nodes. On POST, OnLoad rewrites the
 * condition's name, description and full node list in one transaction; on GET it only reads the
 * identifying values from the query string. Either way, it then reloads the condition and its step
 * name for display and derives the writable flag from the mode. WriteScripts, WriteHtml and
 * WriteButtons run afterwards and emit the node array as JSON, the name and description fields,
 * and the page-call link and buttons, all from the state OnLoad set.
 */
using System;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;
using update.Configuration.Lib;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
    public class WizardStepCondition : DesignerWizardPage
    {
        /// <summary>
        /// True only when mode is exactly Edit; it controls the editable inputs and which buttons
        /// appear.
        /// </summary>
        private bool _writable;
        /// <summary>
        /// Reference id of the condition's page call; -1 when none is stored or the condition row
        /// is missing.
        /// </summary>
        private int _refId;
        private string _description;
        private string _name;

        protected int ConditionNr
        {
            get;
            private set;
        }

        protected int WizardStepId
        {
            get;
            private set;
        }

        protected string Args
        {
            get;
            private set;
        }

        protected string ArgValues
        {
            get;
            private set;
        }

        protected string Mode
        {
            get;
            private set;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            RecordSet recordSet;
            if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
            {
                // nodeids lists each node number; childnodes holds two entries per node in the
                // same order, at positions 2i and 2i+1.
                string[] nodeIds = Request.Form.GetArray("nodeids");
                string[] childNodes = Request.Form.GetArray("childnodes");
                WizardStepId = Request.Form.GetInt32("wizardstep");
                Mode = Request.Form.GetString("mode");
                ConditionNr = Request.Form.GetInt32("conditionid");
                _description = Request.Form.GetString("conditiondescription", (string)null);
                _name = Request.Form.GetString("conditionname", (string)null);
                using (IDatabaseTransaction databaseTransaction = BeginTransaction())
                {
                    // The node rows are replaced wholesale: every existing row for this step and
                    // condition is deleted and each posted node is inserted again. All of this
                    // happens inside one transaction that is committed only after every insert has
                    // run.
                    this.ExecuteStatement("UPDATE portal_wizardcondition SET name = ?, description = ? WHERE wizardstepid = ? AND conditionnr = ?", Array(_name, _description, WizardStepId, ConditionNr));
                    this.ExecuteStatement("DELETE FROM portal_wizardcond_node WHERE wizardstepid = ? AND conditionnr = ?", Array(WizardStepId, ConditionNr));
                    for (int i = 0; i < nodeIds.Length; i++)
                    {
                        string nodeType = Request.Form.GetString("nodetype_" + nodeIds[i]);
                        string nodeValue;
                        string variable;
                        object nodeOperator;
                        int leftChild;
                        int rightChild;
                        // Node numbers and child references are parsed as integers with the
                        // current culture; a non-numeric value throws.
                        int nodeNr = System.Convert.ToInt32(nodeIds[i], System.Globalization.CultureInfo.CurrentCulture);
                        // AND and OR read both child entries; for the node at index 1, these are
                        // childnodes[2] and childnodes[3].
                        if (nodeType == "AND" | nodeType == "OR")
                        {
                            leftChild = System.Convert.ToInt32(childNodes[2 * i], System.Globalization.CultureInfo.CurrentCulture);
                            rightChild = System.Convert.ToInt32(childNodes[2 * i + 1], System.Globalization.CultureInfo.CurrentCulture);
                            nodeValue = null;
                            variable = null;
                            nodeOperator = null;
                        }
                        else if (nodeType == "NOT")
                        {
                            // NOT reads only the left child entry; the right one is ignored.
                            leftChild = System.Convert.ToInt32(childNodes[2 * i], System.Globalization.CultureInfo.CurrentCulture);
                            // int.MinValue marks a missing child and is passed through
                            // Sql.NullIfMin before insertion.
                            rightChild = int.MinValue;
                            nodeValue = null;
                            variable = null;
                            nodeOperator = null;
                        }
                        else if (nodeType == "TRUE" | nodeType == "FALSE")
                        {
                            // TRUE and FALSE are constants with no children, variable, value or
                            // operator.
                            leftChild = int.MinValue;
                            rightChild = int.MinValue;
                            nodeValue = null;
                            variable = null;
                            nodeOperator = null;
                        }
                        else
                        {
                            leftChild = int.MinValue;
                            rightChild = int.MinValue;
                            // Any other type is a leaf whose value, variable and operator come
                            // from form fields suffixed with the node id, such as val_3 for node
                            // 3.
                            nodeValue = Request.Form.GetString("val_" + nodeIds[i]);
                            variable = Request.Form.GetString("variable_" + nodeIds[i]);
                            if (nodeType == "INARG" | nodeType == "OUTARG")
                            {
                                // INARG and OUTARG append a semicolon and the _dim field to the
                                // variable, so variable x with dimension 2 is stored as x;2.
                                variable += ";" + Request.Form.GetString("variable_" + nodeIds[i] + "_dim");
                            }
                            nodeOperator = Request.Form.GetString("operator_" + nodeIds[i]);
                        }
                        this.ExecuteStatement("INSERT INTO portal_wizardcond_node (wizardstepid, conditionnr, knoten, conditiontype, variable, val, child_left, child_right, krit) VALUES (?,?,?,?,?,?,?,?,?)", Array(WizardStepId, ConditionNr, nodeNr, nodeType, variable, nodeValue, Sql.NullIfMin(leftChild), Sql.NullIfMin(rightChild), nodeOperator));
                    }
                    databaseTransaction.Commit();
                }
            }
            else
            {
                WizardStepId = Request.QueryString.GetInt32("wizardstep");
                Mode = Request.QueryString.GetString("mode");
                ConditionNr = Request.QueryString.GetInt32("conditionid");
            }
            // An empty mode, or any mode other than Edit, leaves the page read-only.
            if (string.IsNullOrEmpty(Mode))
            {
                _writable = false;
            }
            else if (Mode == "Edit")
            {
                _writable = true;
            }
            else
            {
                _writable = false;
            }
            // Runs after any save, so on POST the posted name and description are replaced by the
            // stored values, or by empty defaults when no matching condition exists.
            recordSet = this.ExecuteQuery("SELECT portal_wizardstep.name As StepName, portal_wizardcondition.refid, portal_wizardcondition.name As Name, portal_wizardcondition.description FROM portal_wizardstep, portal_wizardcondition WHERE portal_wizardstep.wizardstepid = portal_wizardcondition.wizardstepid AND portal_wizardcondition.wizardstepid = ? AND conditionnr = ?", Array(WizardStepId, ConditionNr));
            if (!recordSet.EOF)
            {
                _refId = recordSet.GetInt("refid", -1);
                _name = recordSet.GetString("name", string.Empty);
                _description = recordSet.GetString("description", string.Empty);
                PageTitle = "Condition '" + _name + "' for Wizard-Step '" + recordSet.GetString("StepName") + "'";
            }
            else
            {
                _refId = -1;
                _name = string.Empty;
                _description = string.Empty;
                PageTitle = "Wizard-Condition";
            }
        }

        protected void WriteScripts()
        {
            // Args and ArgValues come from the form on POST and from the query string otherwise,
            // then are echoed into callargs as query-string fragments.
            if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
            {
                Args = Request.Form.GetString("args");
                ArgValues = Request.Form.GetString("argvalues");
            }
            else
            {
                Args = Request.QueryString.GetString("args");
                ArgValues = Request.QueryString.GetString("argvalues");
            }
            var jsonWriter = new JsonWriter(Response.Output)
            {
                EmitRootAsVar = true
            };
            using (var webWriter = jsonWriter)
            {
                webWriter.Write("verticalid", VerticalId);
                webWriter.Write("configid", ConfigId);
                webWriter.Write("wizardstepid", WizardStepId);
                webWriter.Write("conditionnr", ConditionNr);
                webWriter.Write("writeable", _writable);
                webWriter.Write("callargs", "&args=" + Args + "&argvalues=" + ArgValues);
                // Nodes are written in knoten order, each as an array of knoten, type, variable,
                // val, left child, right child and krit; missing strings default to 0 and missing
                // children to -1.
                RecordSet recordSet = this.ExecuteQuery("SELECT knoten, conditiontype, variable, val, child_left, child_right, krit FROM portal_wizardcond_node WHERE wizardstepid = ? AND conditionnr = ? ORDER BY knoten", Array(WizardStepId, ConditionNr));
                int nodeCount = 0;
                webWriter.WriteArrayStart("conditionarray");
                while (!recordSet.EOF)
                {
                    webWriter.WriteArrayStart("condition");
                    webWriter.Write(recordSet.GetInt("knoten"));
                    webWriter.Write(recordSet.GetString("conditiontype", "0"));
                    webWriter.Write(recordSet.GetString("variable", "0"));
                    webWriter.Write(recordSet.GetString("val", "0"));
                    webWriter.Write(recordSet.GetInt("child_left", -1));
                    webWriter.Write(recordSet.GetInt("child_right", -1));
                    webWriter.Write(recordSet.GetString("krit"));
                    webWriter.WriteArrayEnd();
                    recordSet.MoveNext();
                    nodeCount++;
                }
                webWriter.WriteArrayEnd();
            }
        }

        protected void WriteHtml()
        {
            // In edit mode, inputs call setDirty on change; otherwise the same values appear as
            // bold text and a read-only textarea. Both branches HTML-encode the name and
            // description.
            if (_writable)
            {
                Response.Write("<tr><td align='right'><b>Condition-Name</b>:</td><td>");
                Response.Write("<input TYPE='text' style='width:400px' name='conditionname' id='conditionname' onchange='setDirty();' value='" + Server.HtmlEncode(_name) + "'></td></tr>");
                Response.Write("<tr><td valign='top' align='right'><b>Description</b>:</td><td><textarea style='width:400px;height:50px' name='conditiondescription' id='conditiondescription' onchange='setDirty();'>" + Server.HtmlEncode(_description) + "</TEXTAREA>");
            }
            else
            {
                Response.Write("<tr><td align='right'><b>Condition-Name</b>:</td><td><b>" + Server.HtmlEncode(_name) + "</b></td></tr>");
                Response.Write("<tr><td align='right'><b>Description</b>:</td><td><textarea style='width:400px;height:50px' readonly>" + Server.HtmlEncode(_description) + "</textarea></td></tr>");
            }
        }

        protected void WriteButtons()
        {
            // With a page call, the cell shows its page name, or defined when no portal_pageref
            // row matches, followed by an edit or view button depending on the writable flag.
            // Without one, it shows not defined and adds a new-call button only when writable.
            if (_refId >= 0)
            {
                RecordSet recordSet = this.ExecuteQuery("SELECT pagename FROM portal_pageref WHERE refid = ?", Array(_refId));
                if (!recordSet.EOF)
                {
                    Response.Write(Server.HtmlEncode(recordSet.GetString("pagename")));
                }
                else
                {
                    Response.Write("defined");
                }
                Response.Write("</td><td>");
                if (_writable)
                {
                    Response.Write(ImageTools.GetButtonHtml("edit", "edit_pagecall(" + _refId + ");"));
                }
                else
                {
                    Response.Write(ImageTools.GetButtonHtml("view", "view_pagecall(" + _refId + ");"));
                }
            }
            else
            {
                Response.Write("not defined");
                if (_writable)
                {
                    Response.Write("</td><td>");
                    Response.Write(ImageTools.GetButtonHtml("add", "new_pagecall();"));
                }
            }
        }
    }
}
