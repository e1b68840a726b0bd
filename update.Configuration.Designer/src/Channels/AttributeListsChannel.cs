/*
 * Manages the designer's attribute lists. Each portal_attributelist row, keyed by attributeid,
 * owns the name/value rows in portal_attribute that carry the same ID. Create and Copy insert a
 * list into the session's config after a duplicate check. Update replaces a list's attributes, and
 * Delete removes a list together with its attributes. Read and ReadForTable write lists back
 * through the channel writer. Every changing method does its work inside a single transaction from
 * BeginTransaction. Lookups are limited to the session's configuration hierarchy, and rows with
 * verticalid 0 match every vertical.
 */
using System;
using System.Text;
using update.Web.Base.Channels;
using update.Web.Base.Contracts.Channels;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;

namespace update.Configuration.Designer.Channels {
    using Globalization = System.Globalization;

    /// <summary>
    /// Channel that provides access to the portal_attributelist table
    /// </summary>
    [Channel]
    [DemandAccess(typeof(AttributeListItem))]
    public class AttributeListsChannel : LegacyChannel {

        /// <summary>Deletes the selected attribute list (and attributes, if not inherited.</summary>
        /// <param name="writer">The channel writer</param>
        /// <param name="id">ID of the attribute list to delete</param>
        [ChannelMethod]
        [DemandAccess(typeof(AttributeListItem), EntityAccessType.Delete)]
        public void Delete(IChannelWriter writer, int id) {
            // These four values are filled from the overridden list found in the lookup below.
            // They are reported to the client after the deletion.
            string name;
            string configname;
            int result;
            int tableid;
            // Only lists stored in configs with a lower ID than the session's config count as the
            // list this one overrides.
            int configid = this.Session.ConfigId;
            ConfigData hierarchy = this.Session.ConfigurationHierarchy;
            
            using(IDatabaseTransaction transaction = this.BeginTransaction()) {
                // The lookup searches the hierarchy for rows with the same name, tableid and
                // verticalid as list id. Because of ORDER BY configid DESC, the first row is the
                // match with the highest config ID below the current one. The lookup must run
                // before the DELETEs, because the EXISTS subquery needs row id to still be
                // present.
                using(RecordSet temp = this.ExecuteQuery("SELECT p.attributeid, p.name, p.tableid, portal_config.name As ConfigName FROM portal_attributelist p, portal_config WHERE p.configid IN "
                        + Sql.InClause(hierarchy) + " AND p.configid = portal_config.configid AND p.configid < ? AND EXISTS (SELECT * FROM portal_attributelist c WHERE p.name = c.name AND p.tableid = c.tableid AND p.verticalid = c.verticalid AND c.attributeid = ?) ORDER BY p.configid DESC", configid, id)) {
                    
                    // Only the first row is read, which is the closest overridden list.
                    if (!temp.EOF) {
                        name = temp.GetString("name");
                        tableid = temp.GetInt("tableid");
                        configname = temp.GetString("ConfigName");
                        result = temp.GetInt("attributeid");
                    }
                    else {
                        // No overridden list exists, so parentid is reported as -1 and the name
                        // and config name are reported as empty.
                        result = -1;
                        tableid = -1;
                        name = string.Empty;
                        configname = string.Empty;
                    }
                }
                // Attribute rows are removed before their owning list row, inside the same
                // transaction, so both deletions commit together.
                this.ExecuteStatement("DELETE FROM portal_attribute WHERE attributeid = ?", id);
                this.ExecuteStatement("DELETE FROM portal_attributelist WHERE attributeid = ?", id);
                transaction.Commit();
            }


            // The response echoes the deleted ID. parentid is the overridden list found above, or
            // -1 if there is none.
            writer.WriteElementStart("data");
            writer.Write("id", id);
            writer.Write("success", true);
            writer.Write("name", name);
            writer.Write("tableid", tableid);
            writer.Write("configname", configname);
            writer.Write("parentid", result);
            writer.WriteElementEnd();
        }


        /// <summary>Creates a copy of the specified attribute list</summary>
        /// <param name="writer">The channel writer</param>
        /// <param name="copyFromId">The ID of the attribute list to copy</param>
        /// <param name="name">The name of the copied attribute list</param>
        /// <param name="tableId">The table ID of the copied attribute list</param>
        [ChannelMethod]
        [DemandAccess(typeof(AttributeListItem), EntityAccessType.Create)]
        public void Copy(IChannelWriter writer, int copyFromId, string name, int tableId) {
            // An empty reason means the copy may go ahead. Any other value is sent to the client
            // as the failure text.
            string reason = string.Empty;
            int configid = Session.ConfigId;
            int verticalid = Session.VerticalId;

            using(IDatabaseTransaction transaction = this.BeginTransaction()) {
                
                RecordSet record;
                
                // With no name given, the copy takes the source's name and tableid, which makes it
                // an override of the source in the current config.
                if(string.IsNullOrEmpty(name)) {
                    record = this.ExecuteQuery("SELECT name, tableid, configid FROM portal_attributelist WHERE attributeid = ?", copyFromId);
                    if(record.EOF) {
                        reason = "Source attribute list does not exist.";
                    }
                    else {
                        name = record.GetString("name");
                        tableId = record.GetInt("tableid");
                        // Overriding needs a different config, so a source that already lives in
                        // the session's config would only be duplicated.
                        if (record.GetInt("configid") == configid) {
                            reason = "Attribute list already exists.";
                        }
                    }
                }
                else {
                    // With an explicit name, the copy fails if the current config already has a
                    // list with that name and table, in the session's vertical or vertical 0.
                    record = this.ExecuteQuery("SELECT attributeid FROM portal_attributelist WHERE name = ? AND tableid = ? AND configid = ? AND (verticalid = ? OR verticalid = 0)", name, tableId, configid, verticalid);
                    if(!record.EOF) {
                        reason = "Attribute list already exists.";
                    }
                }

                if (string.IsNullOrEmpty(reason)) {
                    record.Close();
                    // An INSERT ... SELECT takes description and verticalid from the source row,
                    // while name, tableId and the session's configid come from parameters. The
                    // returned value is the new identity.
                    int autoId = this.ExecuteIdentityInsert("portal_attributelist", "attributeid", "name, tableid, description, verticalid, configid", "SELECT ", "?, ?, description, verticalid, ? FROM portal_attributelist WHERE attributeid = ?", name, tableId, configid, copyFromId);
                    // The source's attribute rows are copied under the new ID.
                    this.ExecuteStatement("INSERT INTO portal_attribute (attributeid, attrname, attrvalue) SELECT ?, attrname, attrvalue FROM portal_attribute WHERE attributeid = ?", autoId, copyFromId);
                    // This reads the current config's name for the response.
                    record = this.ExecuteQuery("SELECT name FROM portal_config WHERE configid = ?", configid);

                    writer.WriteElementStart("data");
                    writer.Write("id", autoId);
                    writer.Write("success", true);
                    writer.Write("configname", record.GetString("name"));
                    writer.WriteElementEnd();
                }
                else {
                    writer.WriteElementStart("data");
                    writer.Write("success", false);
                    writer.Write("reason", reason);
                    writer.WriteElementEnd();
                }
                // The record here is either the config-name query or the failed check query. The
                // transaction is committed on both paths.
                record.Close();
                transaction.Commit();
            }
        }

        /// <summary>
        /// Creates a new atttribute list.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="name">The name of the new attribute list.</param>
        /// <param name="tableId">The table id for the new attribute list.</param>
        [ChannelMethod]
        [DemandAccess(typeof(AttributeListItem), EntityAccessType.Create)]
        public void Create(IChannelWriter writer, string name, int tableId) {
            
            int verticalId = this.Session.VerticalId;
            int configId = this.Session.ConfigId;
            
            using(IDatabaseTransaction transaction = this.BeginTransaction()) {
                // A list is a duplicate when it has the same name and table in the current config,
                // with the session's vertical or vertical 0.
                RecordSet record = this.ExecuteQuery("SELECT attributeid FROM portal_attributelist WHERE name = ? AND tableid = ? AND (verticalid = ? OR verticalid = 0) AND configid = ?", name, tableId, verticalId, configId);

                if (record.EOF) {
                    record.Close();
                    // The new row gets the session's config and vertical. Description is not set.
                    int autoId = this.ExecuteIdentityInsert("portal_attributelist", "attributeid", "name, tableid, configid, verticalid", "VALUES (", "?,?,?,?)", name, tableId, configId, verticalId);
                    record = this.ExecuteQuery("SELECT name FROM portal_config WHERE configid = ?", configId);
                    
                    writer.WriteElementStart("data");
                    writer.Write("id", autoId);
                    writer.Write("success", true);
                    writer.Write("configname", record.GetString("name"));
                    writer.WriteElementEnd();
                }
                else {
                    
                    // On a duplicate, the existing list's ID is returned with success false, so
                    // the client can open that list instead.
                    writer.WriteElementStart("data");
                    writer.Write("success", false);
                    writer.Write("id", record.GetInt("attributeid"));
                    writer.WriteElementEnd();
                }

                record.Close();
                transaction.Commit();
            }
        }

        /// <summary>Updates an existing attribute list.</summary>
        /// <param name="writer">The channel writer.</param>
        /// <param name="id">The ID of the attribute list entry to update.</param>
        /// <param name="ns">The names of the new attributes.</param>
        /// <param name="vs">The values of the new attributes.</param>
        [ChannelMethod]
        [DemandAccess(typeof(AttributeListItem), EntityAccessType.Write)]
        public void Update(IChannelWriter writer, int id, string[] ns, string[] vs) {
            // Update is a full replace: every existing attribute of the list is deleted and the
            // given pairs are inserted again. As a result, names left out of ns are removed.
            using(IDatabaseTransaction transaction = this.BeginTransaction()) {
                this.ExecuteStatement("DELETE FROM portal_attribute WHERE attributeid = ?", id);
                // ns drives the loop, and each vs[i] is read at the same index, so vs must have at
                // least as many entries as ns.
                for(int i = 0; i < ns.Length; i++) {
                    string str = vs[i];
                    // A null or empty value is stored as SQL NULL. Any other value is trimmed
                    // first, so "  a " is stored as "a" and "   " is stored as an empty string.
                    if (string.IsNullOrEmpty(str)) {
                        str = null;
                    } else {
                        str = str.Trim();
                    }
                    this.ExecuteStatement("INSERT INTO portal_attribute (attributeid, attrname, attrvalue) VALUES (?,?,?)", id, ns[i], str);
                }
                // The commit happens before the response is written, so success true is only sent
                // once the changes are stored.
                transaction.Commit();

                writer.WriteElementStart("data");
                writer.Write("success", true);
                writer.WriteElementEnd();
            }
        }

        /// <summary>Reads the specified attribute list.</summary>
        /// <param name="writer">The channel writer</param>
        /// <param name="id">The ID of the attribute list to read</param>
        [ChannelMethod]
        public void Read(IChannelWriter writer, int id) {
            
            int tableid;
            
            // For an unknown ID, Read returns without writing anything, not even an empty data
            // element.
            RecordSet record = this.ExecuteQuery("SELECT name, tableid, description, verticalid, configid FROM portal_attributelist WHERE attributeid = ?", id);
            if (record.EOF) {
                record.Close();
                return;
            }

            // tableid is read with -1 as the fallback. A negative value skips the portal_table
            // lookup below.
            tableid = record.GetInt("tableid", -1);
            writer.WriteElementStart("data");
            writer.Write("id", id);
            writer.Write("name", record.GetString("name"));
            writer.Write("description", record.GetString("description"));
            writer.Write("verticalid", record.GetInt("verticalid"));
            writer.Write("configid", record.GetInt("configid"));
            writer.Write("tableid", record.GetInt("tableid"));
            record.Close();
            // og and tablename are written only when the list has a non-negative tableid. An ID
            // with no portal_table row produces empty strings.
            if (tableid >= 0) {
                record = this.ExecuteQuery("SELECT tablename, og FROM portal_table WHERE tableid = ?", tableid);
                if (record.EOF == false) {
                    writer.Write("og", record.GetString("og"));
                    writer.Write("tablename", record.GetString("tablename"));
                }
                else {
                    writer.Write("og", string.Empty);
                    writer.Write("tablename", string.Empty);
                }
                record.Close();
            }
            // The attributes are nested inside the same data element and sorted by name.
            writer.WriteArrayStart("attributes");
            record = this.ExecuteQuery("SELECT attrname, attrvalue FROM portal_attribute WHERE attributeid = ? ORDER BY attrname", id);
            while (!record.EOF) {
                writer.WriteElementStart("attribute");
                writer.Write("name", record.GetString("attrname"));
                writer.Write("value", record.GetString("attrvalue"));
                writer.WriteElementEnd();
                record.MoveNext();
            }
            record.Close();
            writer.WriteArrayEnd();
            writer.WriteElementEnd();
        }


        /// <summary>Lists the attribute lists for the specified table.</summary>
        /// <param name="writer">The channel writer.</param>
        /// <param name="tableId">The ID of the table for which the attribute lists will be listed.</param>
        [ChannelMethod]
        public void ReadForTable(IChannelWriter writer, string tableId) {
            
            ConfigData configHierarchy;
            RecordSet recordset;

            // The hierarchy supplies both the config IDs for the IN clause and the vertical used
            // in the filter.
            configHierarchy = this.Session.ConfigurationHierarchy;

            // "All" is the only non-numeric value accepted. Any other value goes through int.Parse
            // in the current culture and throws if it is not a number.
            if (tableId == "All") {
                recordset = this.ExecuteQuery("SELECT attributeid, portal_attributelist.name, tableid, portal_attributelist.configid, portal_config.name As ConfigName, portal_attributelist.verticalid FROM portal_attributelist, portal_config "
                                                        + "WHERE portal_attributelist.configid IN " + Sql.InClause(configHierarchy)
                                                        + " AND (verticalid = 0 OR verticalid = ?)"
                                                        + " AND portal_attributelist.configid = portal_config.configid"
                                                        + " ORDER BY portal_attributelist.name, tableid, portal_attributelist.configid DESC",
                                                        configHierarchy.VerticalId);
            }
            else {
                // For a specific table, lists with a negative tableid are also returned, so they
                // appear under every table.
                recordset = this.ExecuteQuery("SELECT attributeid, portal_attributelist.name, tableid, portal_attributelist.configid, portal_config.name As ConfigName, portal_attributelist.verticalid FROM portal_attributelist, portal_config "
                                                        + "WHERE portal_attributelist.configid IN " + Sql.InClause(configHierarchy)
                                                        + " AND (verticalid = 0 OR verticalid = ?)"
                                                        + " AND portal_attributelist.configid = portal_config.configid"
                                                        + " AND (tableid = ? OR tableid < 0)"
                                                        + " ORDER BY portal_attributelist.name, portal_attributelist.configid DESC",
                                                        configHierarchy.VerticalId, int.Parse(tableId, Globalization.CultureInfo.CurrentCulture));
            }
            // Rows come sorted by name with configid descending, so each name's first row is the
            // one from the highest config ID. The loop writes that row and skips the following
            // rows that repeat its name and tableid.
            writer.WriteArrayStart("data");
            string section = string.Empty;
            // The starting pair of an empty name and -2 ensures the first row is written, unless
            // that row has an empty name and tableid -2. A null tableid is read as -1, so it does
            // not match the -2 start.
            int tableId2 = -2;
            while (!recordset.EOF) {
                string atrName = recordset.GetString("name");
                int atrTableId = recordset.GetInt("tableid", -1);
                // A row is written only when its name or tableid differs from the previously
                // written row. For example, rows (A,5,cfg 3), (A,5,cfg 1), (B,5,cfg 1) produce A
                // from cfg 3 and then B.
                if (atrName != section || atrTableId != tableId2) {
                    writer.WriteElementStart("attribute");
                    writer.Write("attributeid", recordset.GetInt("attributeid"));
                    writer.Write("name", atrName);
                    writer.Write("tableid", atrTableId);
                    writer.Write("configid", recordset.GetInt("configid"));
                    writer.Write("configname", recordset.GetString("configname"));
                    writer.Write("verticalid", recordset.GetInt("verticalid"));
                    writer.WriteElementEnd();
                    section = atrName;
                    tableId2 = atrTableId;
                }
                recordset.MoveNext();
            }
            recordset.Close();
            writer.WriteArrayEnd();
        }

    }
}
