/*
 * Saves the target of a wizard step's call, either on the step itself (event 0) or on one of its
 * events, together with the parameters passed to it. In "doaddcall" mode the target step is looked
 * up by name in the configuration and is created with argument definitions if it is missing;
 * otherwise the target comes from "substep". The step's parameters for the event are then deleted
 * and written again from the ';'-separated "argumentinfo" list. The counts and the new step id are
 * returned.
 */
using System.Collections.Specialized;
using update.Configuration.Data;

namespace update.Configuration.Designer.Lib
{
    public static class WizardStepTools
    {
        public static WizardStepToolsResult AddOrEditCall(NameValueCollection form, int configId, int verticalId)
        {
            string mode = form.GetString("mode");
            int wizardStepId = form.GetInt32("wizardstep");
            int eventNr = form.GetInt32("eventnr");
            string stepType = form.GetString("steptype");
            // "argumentinfo" holds one entry per parameter; without it there are none.
            string[] args = form.GetString("argumentinfo") != null ? form.GetString("argumentinfo").Split(';') : new string[0];
            int argCnt = args.Length;
            int outArgCnt = 0;

            string description = string.Empty;

            int newId = 0;
            using (IDatabaseConnection db = Database.OpenConnection())
            {
                string tmpVal;
                RecordSet rst;
                if (mode == "doaddcall")
                {
                    // eliminate any 'dummy' argument(s) at end
                    bool exit = false;
                    // For "5;-9999;-9999", argCnt drops from 3 to 1, while a "-9999" in the middle
                    // of the list stays.
                    while (!exit)
                    {
                        if (argCnt == 0)
                        {
                            exit = true;
                        }
                        else
                        {
                            if (args[argCnt - 1] == "-9999")
                            {
                                argCnt--;
                            }
                            else
                            {
                                exit = true;
                            }
                        }
                    }

                    tmpVal = form.GetString("wizardstepname");
                    description = form.GetString("description");
                    // A "sub" step passes on the calling step's output argument count, which is 0
                    // when that step's row is missing; any other step type stores -1.
                    if (stepType == "sub")
                    {
                        rst = new RecordSet(db.ExecuteQuery("SELECT outputarguments FROM portal_wizardstep WHERE wizardstepid = ?", wizardStepId));
                        outArgCnt = !rst.EOF ? rst.GetInt("outputarguments", 0) : 0;
                        rst.Close();
                    }
                    else
                    {
                        outArgCnt = -1;
                    }
                    // create or find the event target step
                    rst = new RecordSet(db.ExecuteQuery("SELECT wizardstepid FROM portal_wizardstep WHERE (verticalid = ? OR verticalid = 0) AND configid = ? AND name = ?", verticalId, configId, tmpVal));
                    // The lookup matches by name within the configuration and accepts steps of
                    // this vertical or of vertical 0.
                    if (rst.EOF)
                    {
                        // step doesn't exist yet
                        newId = db.ExecuteIdentityInsert("portal_wizardstep", "wizardstepid", "configid, name, description, verticalid, " +
                            "inputarguments, outputarguments", "VALUES (", "?,?,?,?,?,?)", configId, tmpVal, description, verticalId, argCnt, outArgCnt);
                        // add argument definitions to wizardstep
                        if (argCnt > 0)
                        {
                            // The new step's arguments are numbered from 1 and named in order from
                            // "paramname_0" onward.
                            for (var lp = 1; lp <= argCnt; lp++)
                            {
                                // argument definitions (include input argument definitions in this if exist)
                                string paramName = form.GetString("paramname_" + (lp - 1));
                                db.ExecuteStatement("INSERT INTO portal_wizardargument (wizardstepid, argumentnr, argumenttext, isarray) VALUES (?,?,?,?)", newId, lp, paramName, 0);
                            }
                        }
                        // Only the calling step's rows with a negative argument number are copied,
                        // under the new step's id.
                        if (outArgCnt > 0)
                        {
                            // copy all the input argument definitions from calling step to next step
                            db.ExecuteStatement("INSERT INTO portal_wizardargument (wizardstepid, argumentnr, argumenttext, isarray) SELECT ?, argumentnr, argumenttext, isarray FROM portal_wizardargument WHERE wizardstepid = ? AND argumentnr < 0", newId, (wizardStepId));
                        }
                    }
                    else
                    {
                        // An existing step is reused as it is, and its argument definitions are
                        // left unchanged.
                        newId = rst.GetInt("wizardstepid");
                    }
                    rst.Close();
                }
                else
                {
                    // set the event target step to existing
                    tmpVal = form.GetString("substep");
                    // A "substep" of "0" clears the target by writing null.
                    if (tmpVal == "0")
                    {
                        tmpVal = null;
                    }
                    newId = 0;
                }

                // update the event target
                if (eventNr == 0)
                {
                    // In "doaddcall" mode the value written is the step name, not its id; event 0
                    // sets the step's own substep, and other events set their nextstep.
                    db.ExecuteStatement("UPDATE portal_wizardstep SET substep = ? WHERE wizardstepid = ?", tmpVal, wizardStepId);
                }
                else
                {
                    db.ExecuteStatement("UPDATE portal_wizardevent SET nextstep = ? WHERE wizardstepid = ? AND eventnr = ?", tmpVal, wizardStepId, eventNr);
                }

                // replace all wizard parameters regardless
                db.ExecuteStatement("DELETE FROM portal_wizardparameter WHERE wizardstepid = ? AND eventnr = ?", wizardStepId, eventNr);

                // Parameters are numbered from 1, and a non-numeric entry becomes int.MinValue for
                // Sql.NullIfMin. Only an entry of -9997 takes a javascript value, from
                // "input_<eventNr>_<index>" with the index starting at 0. Outside "doaddcall"
                // mode, trailing "-9999" entries are kept and written too.
                for (int lp = 1; lp <= argCnt; lp++)
                {
                    int argValue;
                    if (!int.TryParse(args[lp - 1], out argValue))
                    {
                        argValue = int.MinValue;
                    }
                    string argVal2 = argValue == -9997 ? form.GetString("input_" + (eventNr) + "_" + (lp - 1)) : null;
                    db.ExecuteStatement("INSERT INTO portal_wizardparameter (wizardstepid, eventnr, nr, parameter, addtoarray, javascript) VALUES (?,?,?,?,?,?)",
                        (wizardStepId), eventNr, lp, Sql.NullIfMin(argValue), 0, argVal2);
                }
            }

            // Outside "doaddcall" mode, SubStepId stays 0, Description stays empty and
            // OutputArguments is 0.
            return new WizardStepToolsResult()
            {
                InputArguments = argCnt,
                OutputArguments = outArgCnt,
                SubStepId = newId,
                Description = description
            };
        }
    }

    public class WizardStepToolsResult
    {
        public int InputArguments { get; internal set; }
        public int OutputArguments { get; internal set; }
        public string Description { get; internal set; }
        public int SubStepId { get; internal set; }
    }
}
