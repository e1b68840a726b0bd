/*
 * Creates a child configuration under the current ConfigId when the query string carries a name,
 * then renders the current configuration's ancestor chain. OnLoad runs the duplicate-name lookup
 * and the insert in one transaction and records the outcome in Saved, NewConfigId,
 * ConfigIdToSelect and the existing-id field. WriteConfigArray reads that state to show a
 * duplicate-name error, so it must run after OnLoad.
 */
using System;
using System.Web;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Configuration.Entities;
using update.Lib;
using update.Lib.Contracts.Exceptions;

namespace update.Configuration.Designer.Pages {
	public class ConfigurationCreate : DesignerPage {
		private int _existingConfigId;

		protected string Name {
			get;
			private set;
		}

		protected bool Saved {
			get;
			private set;
		}

		protected int ConfigIdToSelect {
			get;
			private set;
		}

		protected int NewConfigId {
			get;
			private set;
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			Name = Request.QueryString.GetString("name");
			string description = Request.QueryString.GetString("description");

			Saved = false;
			// -1 means no duplicate was found and nothing was created; WriteConfigArray tests for
			// a value of 0 or more.
			_existingConfigId = -1;
			NewConfigId = -1;
			if(!String.IsNullOrEmpty(Name)) {
				using(IDatabaseTransaction transaction = BeginTransaction()) {
					// When a configuration with this name already exists, nothing is inserted and
					// only its id is kept for the error message.
					using(RecordSet rs = this.ExecuteQuery("SELECT configid FROM portal_config WHERE name = ?", Array(Name))) {
						if(rs.EOF == false) {
							_existingConfigId = rs.GetInt("configid");
						} else {
							int pda;
							// The new configuration copies the current configuration's pda value,
							// or gets 0 when the current configuration has no row.
							using(RecordSet r = this.ExecuteQuery("SELECT pda FROM portal_config WHERE configid = ?", Array(ConfigId))) {
								pda = r.EOF ? 0 : r.GetInt("pda");
							}
							// Ids are allocated in bands: the next id is the band's highest
							// existing id plus one, but never below 1001. For example, with
							// ConfigId 500 and a highest id of 950 below 100000, the sum 951 is
							// raised to 1001.
							int minConfigId = (ConfigId < 100000) ? 100000 : 100000000;

							using(RecordSet r = this.ExecuteQuery("SELECT MAX(configid)+1 AS configid FROM portal_config WHERE configid < ?", Array(minConfigId))) {
								if(r.EOF) {
									NewConfigId = 1001;
								} else {
									NewConfigId = r.GetInt("configid");
									if(NewConfigId < 1001) {
										NewConfigId = 1001;
									}
								}
							}

							this.ExecuteStatement("INSERT INTO PORTAL_CONFIG (configid, parentid, name, description, pda) VALUES (?,?,?,?,?)", Array(NewConfigId, ConfigId, Name, description, pda));
							Saved = true;
							// The "selectOnSave" query flag decides whether the client should
							// switch to the new configuration or stay on its parent.
							ConfigIdToSelect = Request.QueryString.GetBool("selectOnSave") ? NewConfigId : ConfigId;
						}
					}

					transaction.Commit();
				}
			}
		}

		protected void WriteConfigArray() {
			if(_existingConfigId >= 0) {
				Response.Write("<p class='u8-error'><strong>A configuraton with name '" + HttpUtility.HtmlEncode(Name) + "' (id = " + _existingConfigId + ") already exists!</strong></p>");
				Response.WriteButton("Goto Config", "parent.NavigateHome(" + _existingConfigId + ", " + VerticalId + ")", "gotobutton");
			}

			Response.Write("<h3>Parent Configurations</h3>");
			Response.Write("<section class='parents'>");
			WriteConfigArray(Session.ConfigurationHierarchy, 0);
			Response.Write("</section>");
		}

		/// <summary>
		/// The method recurses to the root first, so ancestors are written top-down, and each level
		/// returns depth+1. The root is written at depth 0 and its child at depth 1, both with 0px
		/// padding; the grandchild, at depth 2, gets 20px.
		/// </summary>
		private int WriteConfigArray(ConfigData configData, int depth) {
			if(configData.ParentId != -1) {
				depth = WriteConfigArray(configData.Parent, depth);
			}
			Response.Write("<div style='padding-left:" + Math.Max(0, (depth - 1) * 20) + "px;'><strong>" + HttpUtility.HtmlEncode(configData.Name) + "</strong> (");
			Response.Write(HttpUtility.HtmlEncode(configData.Description));
			Response.Write(")</div>");
			return depth + 1;
		}
	}
}
