/*
 * Lets a designer attach, change or remove a page call, which is a portal_pageref row plus its
 * arguments, on a wizard step, wizard condition, menu item or direct button. On GET, OnLoad reads
 * the call type and ids from the query string and looks up the owner's headline and current refid.
 * On POST, OnLoad passes the form to SavePageCall, which writes everything in one transaction.
 * WriteScripts then renders the gathered state as JavaScript variables: flags, argument types,
 * passed arguments, stored argument values, selectable pages and menu action labels. WriteScripts
 * reads fields that OnLoad or SavePageCall fill, so it must run after OnLoad.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Text;
using update.Configuration.Data;
using update.Configuration.Web;
using update.Configuration.Designer.Data;
using update.Lib.Web;


namespace update.Configuration.Designer.Pages
{
	/// <summary>
	/// Designer page whose fields are filled during OnLoad and later turned into client script by
	/// WriteScripts.
	/// </summary>
	public class CallPage : DesignerPage
	{
		private int _callId;
		/// <summary>
		/// Second key, set only for WizardCondition, where callid has the form
		/// "stepid;conditionnr".
		/// </summary>
		private int _callId2;
		/// <summary>
		/// Index in the emitted pages array of the page the existing call points to; stays -1 when
		/// no listed page matches.
		/// </summary>
		private int _currentPage;
		private int _pageId;
		private string _callArgs;
		private string _callArgValues;
		private string _configInString;
        /// <summary>
        /// Defaults to "DISABLED" on GET; WriteScripts lists menu action labels only when the value
        /// differs from that sentinel.
        /// </summary>
        private string _menuAction;
		/// <summary>
		/// Holds the posted page name on POST; WriteScripts also reuses it as the loop variable
		/// while listing pages.
		/// </summary>
		private string _pageName;
		/// <summary>
		/// Argument names split on ';'. On GET they come from "args", on POST from "argumentnames";
		/// position n pairs with form field argvalue_n.
		/// </summary>
		private string[] _argArray;
        private string[] _argValueArray;

        protected bool Editable { get; private set; }
		protected bool MethodPost { get; private set; }
		protected int CallFlags { get; private set; }
		protected int RefId { get; private set; }
		protected string ArgumentNames { get; private set; }
		protected string CallBack { get; private set; }
		protected string CallIdParameter { get; private set; }
		protected string CallType { get; private set; }
		protected string Headline { get; private set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// A POST saves the posted call, while a GET only reads parameters and looks up the
			// owner.
			if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
			{
				MethodPost = true;
				SavePageCall(Request.Form);
			}
			else
			{
				MethodPost = false;
				CallType = Request.QueryString.GetString("type");
				CallIdParameter = Request.QueryString.GetString("callid");
				if (CallType == "WizardCondition")
				{
					// For example, callid "12;3" gives _callId 12 and _callId2 3; with just "12",
					// _callId2 keeps its default 0.
					var callIdParams = CallIdParameter.Split(new[] { ';' });
					_callId = Convert.ToInt32(callIdParams[0], CultureInfo.CurrentCulture);
					if (callIdParams.Length > 1) _callId2 = Convert.ToInt32(callIdParams[1], CultureInfo.CurrentCulture);
				}
				else
				{
					_callId = Convert.ToInt32(CallIdParameter, CultureInfo.CurrentCulture);
				}

				_callArgs = Request.QueryString.GetString("args", string.Empty);
				_callArgValues = Request.QueryString.GetString("argvalues", string.Empty);
				Editable = Request.QueryString.GetBool("editable");
				CallFlags = 0;
				CallBack = Request.QueryString.GetString("callback", string.Empty);
			    _menuAction = Request.QueryString.GetString("menuaction", "DISABLED");
			}
		    // Computed for both methods, though only WriteScripts' page and menu queries use it.
		    _configInString = GetConfigInClause();

		    // Stays -1 until WriteScripts finds the page of the existing call.
		    _currentPage = -1;
			if (MethodPost) return;

			// An empty args string splits into one empty element, so both arrays always have at
			// least one entry.
			_argArray = _callArgs.Split(new[] { ';' });
			_argValueArray = _callArgValues.Split(new[] { ';' });

		    if (CallType == "Wizard")
		    {
		        // The owner row supplies the headline and the refid; WriteScripts later loads the
		        // existing call through RefId.
		        using (var rs = this.ExecuteQuery("SELECT name, refid FROM portal_wizardstep WHERE wizardstepid = ?", _callId))
		        {
		            Headline = "Page Call for Wizard step '" + rs.GetString("name") + @"'";
		            RefId = rs.GetInt("refid");
		        }
		    }
		    else if (CallType == "WizardCondition")
		    {
		        using (
		            var rs = this.ExecuteQuery(
		                "SELECT portal_wizardstep.name As StepName, portal_wizardcondition.name As ConditionName, portal_wizardcondition.refid FROM portal_wizardstep, portal_wizardcondition WHERE portal_wizardstep.wizardstepid = portal_wizardcondition.wizardstepid AND portal_wizardcondition.wizardstepid = ? AND portal_wizardcondition.conditionnr = ?",
		                _callId, _callId2))
		        {
                    Headline = @"Page Call for Condition ";
		            string conditionName = rs.GetString("ConditionName");
		            // A condition without a name leaves the quoted name out of the headline.
		            if (conditionName != null) Headline += @"'" + conditionName + @"'";
		            Headline += @" of Wizard-Step '" + rs.GetString("StepName") + @"'";
                    RefId = rs.GetInt("refid");
                }
            }
		    else if (CallType == "Application" || CallType == "Context")
		    {
		        // The menu item and its action row are joined by menuid; the action row holds the
		        // refid.
		        using (var rs = this.ExecuteQuery("SELECT label, refid FROM portal_menuitem, portal_menuaction WHERE portal_menuitem.menuid = ? AND portal_menuitem.menuid = portal_menuaction.menuid", _callId))
		        {
		            if (CallType == "Application") Headline = "Page Call for Application Menu ";
		            else Headline = "Page Call for Context Menu ";

		            Headline += @"'" + rs.GetString("label") + @"'";
		            RefId = rs.GetInt("refid");
                }
            }
		    else if (CallType == "Button")
		    {
		        using (var rs = this.ExecuteQuery("SELECT name, refid FROM portal_directbuttons WHERE directbuttonid = ?", _callId))
		        {
		            Headline = "Call for Button '" + rs.GetString("name") + @"'";
		            RefId = rs.GetInt("refid");
                }
            }
		    else
		    {
		        // Other types carry the refid directly in the query string, with -1 when it is
		        // absent.
		        RefId = Request.QueryString.GetInt32("refid", -1);
				Headline ="Call for Type '" + CallType + @"'";
            }
        }
		/// <summary>
		/// An empty page name removes the call, or for a Button replaces it by a menu label.
		/// Otherwise the portal_pageref row is inserted or updated and its arguments are rewritten.
		/// If an exception occurs, Commit is never reached.
		/// </summary>
		internal void SavePageCall(NameValueCollection form)
		{
			CallType = form.GetString("type");
			CallIdParameter = form.GetString("callid");
			if (CallType == "WizardCondition")
			{
				var callIdParams = CallIdParameter.Split(new[] { ';' });
				_callId = Convert.ToInt32(callIdParams[0], CultureInfo.CurrentCulture);
				_callId2 = Convert.ToInt32(callIdParams[1], CultureInfo.CurrentCulture);
			}
			else
			{
				_callId = Convert.ToInt32(CallIdParameter, CultureInfo.CurrentCulture);
			}
			RefId = form.GetInt32("refid");
			_pageName = form.GetString("pagename");
			ArgumentNames = form.GetString("argumentnames", string.Empty);
			CallFlags = form.GetInt32("callflags");
			// For example, "a;b" gives two names and "a" gives a single-element array.
			if (ArgumentNames.IndexOf(';') >= 0) _argArray = ArgumentNames.Split(new[] { ';' });
			else _argArray =new[] {ArgumentNames };

			CallBack = form.GetString("callback");

			using (IDatabaseTransaction transaction = BeginTransaction())
			{
				if (string.IsNullOrEmpty(_pageName))
				{
					if (CallType == "Button")
					{
                        // A button without a page is pointed at a menu action label instead; its
                        // refid is cleared. _menuAction is then emptied before it is written back
                        // to the client.
                        _menuAction = form.GetString("menuaction", null);
                        this.ExecuteStatement("UPDATE portal_directbuttons SET refid = Null, menulabel = ? WHERE directbuttonid = ?", _menuAction,_callId);
						_menuAction = string.Empty;
						Headline = "The call was successfully modified.";
					}
					else if(RefId != -1)
					{
						// The arguments go first because they reference the pageref row; after
						// that, the owner's refid is cleared.
						this.ExecuteStatement("DELETE FROM portal_pageref_arguments WHERE refid = ?", RefId);
						this.ExecuteStatement("DELETE FROM portal_pageref WHERE refid = ?", RefId);
						if (CallType == "Wizard")
						{
							this.ExecuteStatement("UPDATE portal_wizardstep SET refid = Null WHERE wizardstepid = ?", _callId);
						}
						else if (CallType == "WizardCondition")
						{
							this.ExecuteStatement("UPDATE portal_wizardcondition SET refid = Null WHERE wizardstepid = ? AND conditionnr = ?", _callId, _callId2);
						}
						else if ((CallType == "Application") | (CallType == "Context"))
						{
							this.ExecuteStatement("UPDATE portal_menuaction SET refid = Null WHERE menuid = ?", _callId);
						}
						else if (CallType == "Button")
						{
							this.ExecuteStatement("UPDATE portal_directbuttons SET refid = Null, menulabel = Null WHERE directbuttonid = ?", _callId);
						}
						Headline = "The call was successfully removed.";
					}
					else
					{
						Headline = "No call defined - no changes were made.";
					}
				}
				else
				{
					// A posted refid that no longer exists in portal_pageref is treated as new by
					// resetting it to -1.
					if (RefId >= 0)
					{
                        using (var rs = this.ExecuteQuery("SELECT refid FROM portal_pageref WHERE refid = ?", RefId))
						{
							if (rs.EOF) RefId = -1;
						}
					}
					if (RefId == -1)
					{
						// The new pageref row records its owner kind and the vertical taken from
						// the owner row.
						string ownerType = CallTypeToOwnerType(CallType);
						var verticalId = GetCallTypeVerticalId(CallType);
						// On Oracle, the database time is read from dual and passed as a
						// date-tagged parameter; other databases call getdate() inline.
						if (update.Configuration.Data.Database.IsOracle)
						{
							string operationDate;
                            using (RecordSet rs = this.ExecuteQuery("SELECT sysdate FROM dual"))
							{
								operationDate = rs.GetString("sysdate");
							}
							// ExecuteIdentityInsert returns the new refid, which the statements
							// below store on the owner row.
							RefId = this.ExecuteIdentityInsert("portal_pageref", "refid", "pagename, flags, configid, verticalid, owner_type, datetime", "VALUES (", "?, ?, ?, ?, ?, ?)", _pageName, CallFlags, ConfigId, verticalId, ownerType, new object[] { "date", operationDate });
						}
						else
						{
							RefId = this.ExecuteIdentityInsert("portal_pageref", "refid", "pagename, flags, configid, verticalid, owner_type, datetime", "VALUES (", "?, ?, ?, ?, ?, getdate())", _pageName, CallFlags, ConfigId, verticalId, ownerType);
						}
						if (CallType == "Wizard")
						{
							this.ExecuteStatement("UPDATE portal_wizardstep SET refid = ? WHERE wizardstepid = ?", RefId, _callId);
						}
						else if (CallType == "WizardCondition")
						{
							this.ExecuteStatement("UPDATE portal_wizardcondition SET refid = ? WHERE wizardstepid = ? AND conditionnr = ?", RefId, _callId, _callId2);
						}
						else if ((CallType == "Context") | (CallType == "Application"))
						{
							this.ExecuteStatement("UPDATE portal_menuaction SET refid = ? WHERE menuid = ?", RefId, _callId);
						}
						else if (CallType == "Button")
						{
							this.ExecuteStatement("UPDATE portal_directbuttons SET refid = ?, menulabel = Null WHERE directbuttonid = ?", RefId, _callId);
						}
						Headline = "The call was successfully saved";
					}
					else
					{
						if (update.Configuration.Data.Database.IsOracle)
						{
							string operationDate;
                            using (RecordSet rs = this.ExecuteQuery("SELECT sysdate FROM dual"))
							{
								operationDate = rs.GetString("sysdate");
							}
							this.ExecuteStatement("UPDATE portal_pageref SET pagename = ?, flags = ?, datetime = ? WHERE refid = ?", _pageName, CallFlags, new object[] { "date", operationDate }, RefId);
						}
						else
						{
							this.ExecuteStatement("UPDATE portal_pageref SET pagename = ?, flags = ?, datetime = getdate() WHERE refid = ?", _pageName, CallFlags, RefId);
						}
						Headline = "The call was successfully modified";
						// Existing arguments are cleared here and inserted again in full by the
						// loop below.
						this.ExecuteStatement("DELETE FROM portal_pageref_arguments WHERE refid = ?", RefId);
					}
					// Only non-empty names are stored, and each value is read by position. For
					// example, "a;;c" stores a with argvalue_0 and c with argvalue_2.
					for (int n = 0; n < _argArray.Length; n++)
					{
						if (!string.IsNullOrEmpty(_argArray[n]))
						{
							string argValue = form.GetString("argvalue_" + Convert.ToString(n, CultureInfo.CurrentCulture), string.Empty);
							this.ExecuteStatement("INSERT INTO portal_pageref_arguments (refid, argname, argvalue) VALUES (?,?,?)", RefId, _argArray[n], argValue);
						}
					}
				}
				// Deletes, inserts and owner updates only take effect together, on this commit.
				transaction.Commit();
			}
		}
		/// <summary>
		/// Reads verticalid from the owner row that matches the call type and ids. Falls back to
		/// the page's VerticalId when no row is found or the type is unknown.
		/// </summary>
		private int GetCallTypeVerticalId(string callType)
		{
		    object verticalId = null;
			if (callType == "Wizard")
			{
				verticalId = Connection.ExecuteQueryScalar("SELECT verticalid FROM portal_wizardstep WHERE wizardstepid = ?", _callId);
			}
			else if (callType == "WizardCondition")
			{
				verticalId = Connection.ExecuteQueryScalar("SELECT verticalid FROM portal_wizardcondition WHERE wizardstepid = ? AND conditionnr = ?", _callId, _callId2);
			}
			else if ((callType == "Context") | (CallType == "Application"))
			{
				verticalId = Connection.ExecuteQueryScalar("SELECT verticalid FROM portal_menuitem WHERE menuid = ?", _callId);
			}
			else if (callType == "Button")
			{
				verticalId = Connection.ExecuteQueryScalar("SELECT verticalid FROM portal_directbuttons WHERE directbuttonid = ?", _callId);
			}
			if (verticalId == null) verticalId = VerticalId;
			return (int) verticalId;
		}
		/// <summary>
		/// Maps a call type to the owner_type stored on portal_pageref. Application and Context
		/// both become "menu-item"; any other type maps to null.
		/// </summary>
		private static string CallTypeToOwnerType(string callType)
		{
			switch (callType)
			{
				case "Wizard":
					return "wizard-step";
				case "Button":
					return "button";
				case "WizardCondition":
					return "wizard-condition";
				case "Application":
				case "Context":
					return "menu-item";
				default:
					return null;
			}
		}
		/// <summary>
		/// The state variables are always written. After a POST the client only needs the save
		/// result, so the method stops there.
		/// </summary>
		public void WriteScripts()
		{
			Response.WriteVar("editable", Editable);
			Response.WriteVar("methodPost", MethodPost);
			Response.WriteVar("callback", CallBack);
			Response.WriteVar("refid", RefId);
			Response.WriteVar("pagename", _pageName);
			Response.WriteVar("callid", _callId);
			Response.WriteVar("pagetype",CallType);
			Response.WriteVar("menuaction", _menuAction);
			if (MethodPost) return;
			
			WriteArgumentTypes();
			WriteArgs();
			string currentPageName = string.Empty;
			// When a call exists, its page name and flags are loaded, and its stored argument
			// values are emitted into argumentvalues keyed by argument name.
			if (RefId != -1)
			{
                using (RecordSet rs = this.ExecuteQuery("SELECT pagename, flags FROM portal_pageref WHERE refid = ?", RefId))
				{
					if (!rs.EOF)
					{
						currentPageName = rs.GetString("pagename");
						CallFlags = rs.GetInt("flags");
					}
				}
                using (RecordSet rs = this.ExecuteQuery("SELECT argname, argvalue FROM portal_pageref_arguments WHERE refid = ? ORDER BY argname", RefId))
				{
					while (!rs.EOF)
					{
						// Name and value are JSON-quoted so that quotes inside them keep the
						// script valid; values are trimmed.
						Response.Write("argumentvalues[" + update.Lib.Web.Json.JsonConvert.ToQuotedString(rs.GetString("argname")) + "]=" + update.Lib.Web.Json.JsonConvert.ToQuotedString(rs.GetString("argvalue", string.Empty).Trim()) + ";\r\n");
						rs.MoveNext();
					}
				}
			}
			// Lists pages from the configs in _configInString that belong to vertical 0 or to the
			// current vertical.
			string sql = "SELECT pageid, pagename, p1.description FROM portal_page p1 WHERE configid IN " + _configInString + " AND (verticalid = 0 OR verticalid = ?)";
			// The flag bit required depends on the call type: 4 for wizard types, 1 for
			// Application, 2 for all others.
			if ((CallType == "Wizard") | (CallType == "WizardCondition")) sql += " AND (p1.flags & 4) <> 0";
			else if (CallType == "Application") sql += " AND (p1.flags & 1) <> 0";
			else sql += " AND (p1.flags & 2) <> 0";
			// Keeps, for each name and vertical, only the page row from the highest configid among
			// the included configs.
			sql += " AND NOT EXISTS (SELECT pageid FROM portal_page WHERE configid IN " + _configInString + " AND pagename = p1.pagename AND configid > p1.configid AND verticalid = p1.verticalid)";
			// Sorting verticalid descending puts a vertical-specific page before its vertical-0
			// twin. The loop keeps only the first row per name, so "Home" in verticals 5 and 0
			// yields only the vertical 5 row.
			sql += " ORDER BY pagename, verticalid DESC";
			using (RecordSet rs = this.ExecuteQuery(sql, VerticalId))
			{
				int index = 0;
				string lastPage = string.Empty;
				while (!rs.EOF)
				{
					_pageId = rs.GetInt("pageid");
					_pageName = rs.GetString("pagename").Trim();
					if (String.Compare(_pageName, lastPage, StringComparison.CurrentCulture) != 0)
					{
						lastPage = _pageName;
						// Each entry holds the page id, name, the literal "Page", the description
						// with escaped double quotes, and the argument list.
						Response.Write("pages[" + Convert.ToString(index, CultureInfo.CurrentCulture) + "] = Array (" + Convert.ToString(_pageId, CultureInfo.CurrentCulture) + ", " + Json.ToString(_pageName) + ", ");
						Response.Write("\"Page\", \"" + rs.GetString("description", string.Empty).Trim().Replace("\"", "\\\"") + "\", ");
						WritePageArguments(_pageId);
						Response.Write(");\r\n");
						// Marks the entry whose name equals the existing call's page name.
						if (_pageName == currentPageName) _currentPage = index;
						index++;
					}
					rs.MoveNext();
				}
			}
			Response.WriteVar("current_page", _currentPage);

            // Emits the distinct labels of menu actions that already have a call, with single
            // quotes escaped for the JavaScript string.
            if (_menuAction != "DISABLED")
            {
                Response.Write("var menuactions = new Array (");
                using (RecordSet rs = this.ExecuteQuery("SELECT DISTINCT label FROM portal_menuitem, portal_menuaction WHERE portal_menuitem.menuid = portal_menuaction.menuid AND NOT portal_menuaction.refid IS NULL AND (verticalid = ? OR verticalid = 0) AND configid IN " + _configInString + " ORDER BY label", VerticalId))
                {
                    bool first = true;
                    while (!rs.EOF)
                    {
                        if (!first) Response.Write(", ");
                        else first = false;
                        Response.Write(@"'" + rs.GetString("label").Replace(@"'", @"\'") + @"'");
                        rs.MoveNext();
                    }
                }
                Response.Write(");\r\n");
            }
            else
            {
                // An empty array keeps menuactions defined on the client.
                Response.Write("var menuactions = new Array ();\r\n");
            }
        }
        /// <summary>
        /// Emits args as [value, name] pairs by position, up to the shorter of the two arrays. For
        /// example, args "a;b" with argvalues "1" gives one pair ("1", "a").
        /// </summary>
        public void WriteArgs()
		{
			Response.Write("var args = new Array ();\r\n");
			int max = _argArray.Length;
			if (max > _argValueArray.Length) max = _argValueArray.Length;
			if (max <= 0) return;
			for (int index = 0; index < max; index++)
			{
				Response.Write("args[" + Convert.ToString(index, CultureInfo.CurrentCulture) + "]= Array (" + Json.ToString(_argValueArray[index]) + ", " + Json.ToString(_argArray[index]) + ");\r\n");
			}
		}
		/// <summary>
		/// Writes one array of [name, argtype, description, default value] entries for the page.
		/// Numbered arguments come first in nr order, then unnumbered ones by name.
		/// </summary>
		public void WritePageArguments(int pageId)
		{
			// Despite its name, this turns true after the first entry. That puts a comma before
			// every later entry, across both passes.
			bool first = false;
			Response.Write("[");
			for (int pass = 0; pass <= 1; pass++)
			{
				RecordSet rs;
				if (pass == 0)
                    rs = this.ExecuteQuery("SELECT parametername, description, argtype, argvalue FROM portal_page_arguments WHERE pageid = ? AND NOT nr IS NULL ORDER BY nr, parametername", pageId);
				else
                    rs = this.ExecuteQuery("SELECT parametername, description, argtype, argvalue FROM portal_page_arguments WHERE pageid = ? AND nr IS NULL ORDER BY parametername", pageId);
				while (!rs.EOF)
				{
					if (first) Response.Write(", ");
					Response.Write("[" + Json.ToString(rs.GetString("parametername")) + ", " + Convert.ToString(rs.GetInt("argtype"), CultureInfo.CurrentCulture) + ", " + Json.ToString(rs.GetString("description", string.Empty).Trim()) + ", ");
					Response.Write(Json.ToString(rs.GetString("argvalue", string.Empty).Trim()));
					Response.Write("]");
					rs.MoveNext();
					first = true;
				}
				// The record set is not in a using block, so it is closed explicitly after each
				// pass.
				rs.Close();
			}
			Response.Write("]");
		}
		/// <summary>
		/// Emits argumenttypes indexed by argtype, each as [description, label2, must, fixed,
		/// reference], in argtype order.
		/// </summary>
		public void WriteArgumentTypes()
		{
            using (RecordSet rs = this.ExecuteQuery("SELECT argtype, description, label2, must, fixed, reference FROM portal_page_argumenttypes ORDER BY argtype"))
			{
				while (!rs.EOF)
				{
					Response.Write("argumenttypes[" + Convert.ToString(rs.GetInt("argtype"), CultureInfo.CurrentCulture) + "] = [");
					Response.Write(Json.ToString(rs.GetString("description", string.Empty).Trim()) + ", " + Json.ToString(rs.GetString("label2", string.Empty)) + ", " + Convert.ToString(rs.GetInt("must"), CultureInfo.CurrentCulture) + ", ");
					Response.Write(Convert.ToString(rs.GetInt("fixed"), CultureInfo.CurrentCulture) + ", ");
					Response.Write(Json.ToString(rs.GetString("reference")));
					Response.Write("];\r\n");
					rs.MoveNext();
				}
			}
		}
	}
}
