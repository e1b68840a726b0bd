-- The web program's sample configuration (system/Config_0.xml) in the configuration database, for the start over
-- the database (settings.database.xml): its units in configuration 0, its users, languages and data model; the
-- web configuration layout "Web" (its parameter Geolocation.FindAddressStrategy) that configuration/get-web-config
-- reads; the designer account of the CRM user SU, which the designer's connect from the web program signs in.
-- Load it into a database made from update.Configuration's ConfigurationDatabase.sql, after designer/sample.sql when the designer
-- shares the database (the data model rows and the parameter type that sample.sql holds are kept).
-- The rows keep the ids of Config_0.xml; a field group's single info area is its info 1.
INSERT INTO portal_user (configid, loginname, application, processid) VALUES
  (0, 'DefaultUser', 'update.crm', -1),
  (0, 'DefaultUser', 'update.mobile', -1),
  (0, 'DefaultUser', 'update.loyalty', -1);
INSERT INTO portal_language (langid, name, mmlangid, mmsublanguage, export2file) VALUES
  (2, 'English', 1, 2, 1);
INSERT INTO portal_language (langid, name, export2file, mmlangid, mmsublanguage) VALUES
  (3, 'German', 1, 0, 1);
INSERT INTO portal_textgroup (textgroupid, configid, verticalid, name) VALUES
  (5, 0, 0, 'menu_texts'),
  (6, 0, 0, 'table_captions'),
  (900, 0, 0, 'mobile'),
  (901, 0, 0, 'Calendar'),
  (902, 0, 0, 'names_of_months_core'),
  (903, 0, 0, 'names_of_weekdays_core'),
  (904, 0, 0, 'Search_core'),
  (905, 0, 0, 'net_core_texts'),
  (907, 0, 0, 'error_validate'),
  (908, 0, 0, 'smartbook:basic'),
  (906, 0, 0, 'Authentication'),
  (180, 0, 0, 'save_text'),
  (181, 0, 0, 'email_text'),
  (182, 0, 0, 'net_campaign_mgmt'),
  (190, 0, 0, 'net_offline_text'),
  (909, 0, 0, 'error_text'),
  (186, 0, 0, 'SocialInbox'),
  (183, 0, 0, 'SystemInfo_text'),
  (184, 0, 0, 'CheckForNewRecords_Text');
INSERT INTO portal_text (textid, default_text, configid) VALUES
  (50, 'Start', 0),
  (51, 'Companies', 0),
  (52, 'Persons', 0),
  (60, '%1, %2', 0),
  (61, '%1 %2', 0),
  (62, '%1', 0),
  (9000, 'Home', 0),
  (9001, 'Companies', 0),
  (9002, 'Dashboard', 0),
  (9003, 'Favorites', 0),
  (9004, 'Recently used', 0),
  (9005, 'Calendar', 0),
  (9006, 'Calendar', 0),
  (9007, 'Month', 0),
  (9008, 'Dashboard', 0),
  (9009, 'Companies', 0),
  (9010, 'Favorites', 0),
  (9011, 'Recently used', 0),
  (9012, 'Company', 0),
  (9013, 'Company', 0),
  (9014, 'Person', 0),
  (9015, 'Person', 0),
  (9016, 'Rep', 0),
  (9017, 'Rep', 0),
  (9018, 'Home', 0),
  (9019, 'Select', 0),
  (9020, 'Calendar', 0),
  (90102, 'today', 0),
  (90103, 'No appointments on {0}', 0),
  (90104, 'tomorrow', 0),
  (90105, 'yesterday', 0),
  (90106, 'Day', 0),
  (90107, '{0} {1}', 0),
  (90108, 'Free {0} - {1}', 0),
  (90200, 'January', 0),
  (90201, 'February', 0),
  (90202, 'March', 0),
  (90203, 'April', 0),
  (90204, 'May', 0),
  (90205, 'June', 0),
  (90206, 'July', 0),
  (90207, 'August', 0),
  (90208, 'September', 0),
  (90209, 'October', 0),
  (90210, 'November', 0),
  (90211, 'December', 0),
  (90300, 'Sun', 0),
  (90301, 'Mon', 0),
  (90302, 'Tue', 0),
  (90303, 'Wed', 0),
  (90304, 'Thu', 0),
  (90305, 'Fri', 0),
  (90306, 'Sat', 0),
  (90403, 'Search for', 0),
  (90501, 'Search', 0),
  (905278, 'The recurrence has been saved.', 0),
  (905286, 'The recurrence has been deleted.', 0),
  (90700, 'Please fill in the mandatory field ', 0),
  (908025, 'Cancel', 0),
  (908085, 'Delete', 0),
  (908139, 'Delete this record?', 0),
  (90600, 'Default language', 0),
  (90605, 'Please enter a user name.', 0),
  (18015, 'The statistics have been computed.', 0),
  (18113, 'The e-mail has no sender.', 0),
  (18114, 'The sender has no e-mail address.', 0),
  (18115, 'The e-mail has no recipients.', 0),
  (18116, 'A recipient has no e-mail address; another address of the record is used.', 0),
  (18117, 'The e-mail has no text.', 0),
  (18118, 'The e-mail text is too long.', 0),
  (18119, 'The e-mail has no subject.', 0),
  (18128, 'Your rep has no e-mail signature.', 0),
  (18132, 'A recipient has no e-mail address.', 0),
  (18139, 'The e-mail has too many attachments.', 0),
  (18255, 'Approve', 0),
  (18259, 'Acknowledge', 0),
  (19001, 'Synchronization of {0} (station {1})', 0),
  (19019, 'Logging in to the offline server', 0),
  (19020, 'Comparing the versions', 0),
  (19021, 'Exporting on the server', 0),
  (19022, 'Downloading the files', 0),
  (19023, 'Running the communication', 0),
  (19024, 'Uploading the files', 0),
  (19025, 'Importing on the server', 0),
  (19026, 'Downloading the configuration', 0),
  (19027, 'Reloading the configuration', 0),
  (19036, 'Checking the client', 0),
  (909099, 'This link leads to another site: {url}. Open it only if you trust it.', 0),
  (909100, 'You are being redirected to {url}.', 0),
  (18627, '{Author}, you are invited to continue this conversation in our community: {Url}', 0),
  (18335, 'is not a known user.', 0),
  (18401, 'You have new messages.', 0),
  (18402, 'You have reminders that are due.', 0),
  (18403, 'You have new to-dos.', 0),
  (18404, 'You have new tasks.', 0);
INSERT INTO portal_textgroup_entry (textgroupid, nr, textid, configid) VALUES
  (5, 0, 50, 0),
  (5, 1, 51, 0),
  (5, 2, 52, 0),
  (6, 0, 60, 0),
  (6, 1, 61, 0),
  (6, 2, 62, 0),
  (900, 0, 9000, 0),
  (900, 1, 9001, 0),
  (900, 2, 9002, 0),
  (900, 3, 9003, 0),
  (900, 4, 9004, 0),
  (900, 5, 9005, 0),
  (900, 6, 9006, 0),
  (900, 7, 9007, 0),
  (900, 8, 9008, 0),
  (900, 9, 9009, 0),
  (900, 10, 9010, 0),
  (900, 11, 9011, 0),
  (900, 12, 9012, 0),
  (900, 13, 9013, 0),
  (900, 14, 9014, 0),
  (900, 15, 9015, 0),
  (900, 16, 9016, 0),
  (900, 17, 9017, 0),
  (900, 18, 9018, 0),
  (900, 19, 9019, 0),
  (900, 20, 9020, 0),
  (901, 2, 90102, 0),
  (901, 3, 90103, 0),
  (901, 4, 90104, 0),
  (901, 5, 90105, 0),
  (901, 6, 90106, 0),
  (901, 7, 90107, 0),
  (901, 8, 90108, 0),
  (902, 0, 90200, 0),
  (902, 1, 90201, 0),
  (902, 2, 90202, 0),
  (902, 3, 90203, 0),
  (902, 4, 90204, 0),
  (902, 5, 90205, 0),
  (902, 6, 90206, 0),
  (902, 7, 90207, 0),
  (902, 8, 90208, 0),
  (902, 9, 90209, 0),
  (902, 10, 90210, 0),
  (902, 11, 90211, 0),
  (903, 0, 90300, 0),
  (903, 1, 90301, 0),
  (903, 2, 90302, 0),
  (903, 3, 90303, 0),
  (903, 4, 90304, 0),
  (903, 5, 90305, 0),
  (903, 6, 90306, 0),
  (904, 3, 90403, 0),
  (905, 1, 90501, 0),
  (905, 278, 905278, 0),
  (905, 286, 905286, 0),
  (907, 0, 90700, 0),
  (908, 25, 908025, 0),
  (908, 85, 908085, 0),
  (908, 139, 908139, 0),
  (906, 0, 90600, 0),
  (906, 5, 90605, 0),
  (180, 15, 18015, 0),
  (181, 13, 18113, 0),
  (181, 14, 18114, 0),
  (181, 15, 18115, 0),
  (181, 16, 18116, 0),
  (181, 17, 18117, 0),
  (181, 18, 18118, 0),
  (181, 19, 18119, 0),
  (181, 28, 18128, 0),
  (181, 32, 18132, 0),
  (181, 39, 18139, 0),
  (182, 55, 18255, 0),
  (182, 59, 18259, 0),
  (190, 1, 19001, 0),
  (190, 19, 19019, 0),
  (190, 20, 19020, 0),
  (190, 21, 19021, 0),
  (190, 22, 19022, 0),
  (190, 23, 19023, 0),
  (190, 24, 19024, 0),
  (190, 25, 19025, 0),
  (190, 26, 19026, 0),
  (190, 27, 19027, 0),
  (190, 36, 19036, 0),
  (909, 99, 909099, 0),
  (909, 100, 909100, 0),
  (186, 27, 18627, 0),
  (183, 35, 18335, 0),
  (184, 1, 18401, 0),
  (184, 2, 18402, 0),
  (184, 3, 18403, 0),
  (184, 4, 18404, 0);
INSERT INTO portal_text_lang (textid, langid, text, configid) VALUES
  (50, 2, 'Start', 0),
  (51, 2, 'Companies', 0),
  (52, 2, 'Persons', 0);
INSERT INTO portal_menuitem (menuid, configid, verticalid, label, textgroupid, textid, visible, processid) VALUES
  (1, 0, 0, 'ID_NET', 5, 0, 1, -1),
  (2, 0, 0, 'ID_NET_COMPANIES', 5, 1, 1, -1),
  (3, 0, 0, 'ID_NET_PERSONS', 5, 2, 1, -1),
  (900, 0, 0, '$Home', 900, 0, 1, -1),
  (901, 0, 0, 'M_TAB_SEARCH', 900, 1, 1, -1),
  (902, 0, 0, 'M_TAB_DASHBOARD', 900, 2, 1, -1),
  (903, 0, 0, 'M_TAB_FAVORITES', 900, 3, 1, -1),
  (904, 0, 0, 'M_TAB_RECENT', 900, 4, 1, -1),
  (905, 0, 0, 'M_TAB_CALENDAR', 900, 5, 1, -1),
  (906, 0, 0, 'Calendar', 900, 6, 1, -1),
  (907, 0, 0, 'M_CAL_MONTH', 900, 7, 1, -1),
  (908, 0, 0, 'M_DASHBOARD', 900, 8, 1, -1),
  (909, 0, 0, 'M_TILE_COMPANIES', 900, 9, 1, -1),
  (910, 0, 0, 'M_TILE_FAVORITES', 900, 10, 1, -1),
  (911, 0, 0, 'M_TILE_RECENT', 900, 11, 1, -1);
INSERT INTO portal_menu (menuid, headline_textgroupid, headline_textid) VALUES
  (1, -1, -1),
  (2, -1, -1),
  (3, -1, -1),
  (900, -1, -1),
  (901, -1, -1),
  (902, -1, -1),
  (903, -1, -1),
  (904, -1, -1),
  (905, -1, -1),
  (906, -1, -1),
  (907, -1, -1),
  (908, -1, -1),
  (909, -1, -1),
  (910, -1, -1),
  (911, -1, -1);
INSERT INTO portal_menuaction (menuid, refid) VALUES
  (1, -1),
  (2, -1),
  (3, -1),
  (900, -1),
  (901, 900),
  (902, 901),
  (903, 902),
  (904, 903),
  (905, 904),
  (906, -1),
  (907, 905),
  (908, -1),
  (909, 906),
  (910, 907),
  (911, 908);
INSERT INTO portal_menuentry (menuid, nr, menuentry, processid) VALUES
  (1, 1, 'ID_NET_COMPANIES', -1),
  (1, 2, 'ID_NET_PERSONS', -1),
  (900, 1, 'M_TAB_DASHBOARD', -1),
  (900, 2, 'M_TAB_SEARCH', -1),
  (900, 3, 'M_TAB_FAVORITES', -1),
  (900, 4, 'M_TAB_RECENT', -1),
  (900, 5, 'M_TAB_CALENDAR', -1),
  (906, 1, 'M_CAL_MONTH', -1),
  (908, 1, 'M_TILE_COMPANIES', -1),
  (908, 2, 'M_TILE_FAVORITES', -1),
  (908, 3, 'M_TILE_RECENT', -1);
INSERT INTO portal_query (queryid, configid, verticalid, name, tableid, isprivate, processid, textgroupid, textid) VALUES
  (900, 0, 0, 'M_ALL_COMPANIES', 1, 0, -1, -1, -1),
  (901, 0, 0, 'FI.Vienna', 1, 0, -1, -1, -1);
INSERT INTO portal_query (queryid, configid, verticalid, name, tableid, isprivate, processid, textgroupid, textid, description) VALUES
  (30, 0, 0, 'Companies', NULL, 0, -1, -1, -1, 'All companies with their city and country');
INSERT INTO portal_query_infoarea (queryid, infonr, parent_infonr, tableid, optional, maxnr, linkid) VALUES
  (900, 0, -1, 1, 0, 0, -1),
  (901, 0, -1, 1, 0, 0, -1);
INSERT INTO portal_query_infoarea (queryid, infonr, parent_infonr, tableid, maxnr, linkid) VALUES
  (30, 1, -1, 1, 0, -1);
INSERT INTO portal_query_filter (queryid, infonr, filternr, parent_filternr, condition, fieldid) VALUES
  (901, 0, 1, -1, '=', 8);
INSERT INTO portal_query_filtervalues (queryid, infoid, filternr, valuenr, fieldval, isparam, catvalid, fieldid) VALUES
  (901, 0, 1, 1, 'Vienna', 0, -1, -1);
INSERT INTO portal_fieldgroup (groupid, configid, verticalid, name, description) VALUES
  (2501, 0, 0, 'WR', 'Service contracts'),
  (1001, 0, 0, 'FI', 'Companies'),
  (1101, 0, 0, 'KP', 'Persons'),
  (7601, 0, 0, 'WP.SerialEntry', 'Serial entry of service contract positions');
INSERT INTO portal_fieldgroup_info (groupid, tableid, infoid) VALUES
  (2501, 2501, 1),
  (1001, 1, 1),
  (1101, 2, 1),
  (7601, 76, 1);
INSERT INTO portal_table (tableid, verticalid, og, tablename) SELECT * FROM (VALUES
  (2501, 0, 'WR', 'ServiceContract'),
  (1, 0, 'FI', 'Company'),
  (2, 0, 'KP', 'Person'),
  (4, 0, 'ID', 'Rep'),
  (17, 0, 'MA', 'Contact'),
  (76, 0, 'WP', 'ServiceContractPosition'),
  (74, 0, 'IB', 'InstBase'),
  (171, 0, 'SI', 'Skill'),
  (1301, 0, 'CM', 'Campaign'),
  (1311, 0, 'AK', 'Activity'),
  (1331, 0, 'AN', 'ActivityResponse'),
  (1901, 0, 'Q1', 'QueryResult')) v (tableid, verticalid, og, tablename)
  WHERE NOT EXISTS (SELECT * FROM portal_table x WHERE x.tableid = v.tableid AND x.verticalid = v.verticalid);
INSERT INTO portal_field (fieldid, verticalid, fieldname, tableid, type, uniquefieldid) SELECT * FROM (VALUES
  (6, 0, 'ContractNo', 2501, 'Char', 6),
  (10, 0, 'ContractType', 2501, 'Char', 10),
  (13, 0, 'BeginDate', 2501, 'Date', 13),
  (14, 0, 'EndDate', 2501, 'Date', 14),
  (2, 0, 'Company', 1, 'Char', 2),
  (8, 0, 'City', 1, 'Char', 8),
  (4, 0, 'LastName', 2, 'Char', 4),
  (5, 0, 'FirstName', 2, 'Char', 5),
  (0, 0, 'Contact', 17, 'Char', 0),
  (2, 0, 'Date', 17, 'Date', 2),
  (9, 0, 'ItemName', 76, 'Char', 9),
  (4, 0, 'ItemName', 74, 'Char', 4),
  (9, 0, 'Problem', 171, 'Char', 9),
  (10, 0, 'Sector', 171, 'Char', 10),
  (3, 0, 'CampName', 1301, 'Char', 3),
  (7, 0, 'ActName', 1311, 'Char', 7),
  (3, 0, 'ActResponse', 1331, 'Char', 3),
  (2, 0, 'Queryname', 1901, 'Char', 2)) v (fieldid, verticalid, fieldname, tableid, type, uniquefieldid)
  WHERE NOT EXISTS (SELECT * FROM portal_field x WHERE x.tableid = v.tableid AND x.fieldid = v.fieldid AND x.verticalid = v.verticalid);
-- A catalog field has the type 'K' (variable catalog; 'X' fixed) and the CRM's catalog number, as the data model update
-- writes it and the catalog reads of update.Configuration and the designer take it.
INSERT INTO portal_field (fieldid, verticalid, fieldname, tableid, type, uniquefieldid, ucat, catalognr) SELECT * FROM (VALUES
  (5, 0, 'Country', 1, 'K', 5, -1, 1)) v (fieldid, verticalid, fieldname, tableid, type, uniquefieldid, ucat, catalognr)
  WHERE NOT EXISTS (SELECT * FROM portal_field x WHERE x.tableid = v.tableid AND x.fieldid = v.fieldid AND x.verticalid = v.verticalid);
INSERT INTO portal_field (fieldid, verticalid, tableid, type, uniquefieldid, ucat, catalognr) SELECT * FROM (VALUES
  (0, 0, 1, 'Long', 0, -1, -1),
  (1, 0, 1, 'Long', 1, -1, -1),
  (0, 0, 2, 'Long', 0, -1, -1),
  (1, 0, 2, 'Long', 1, -1, -1),
  (2, 0, 2, 'Long', 2, -1, -1),
  (3, 0, 2, 'Long', 3, -1, -1),
  (0, 0, 4, 'Long', 0, -1, -1),
  (3, 0, 4, 'Char', 3, -1, -1)) v (fieldid, verticalid, tableid, type, uniquefieldid, ucat, catalognr)
  WHERE NOT EXISTS (SELECT * FROM portal_field x WHERE x.tableid = v.tableid AND x.fieldid = v.fieldid AND x.verticalid = v.verticalid);
INSERT INTO portal_query_fields (queryid, infonr, fieldnr, fieldid, flags) VALUES
  (30, 1, 1, 2, 0),
  (30, 1, 2, 8, 0),
  (30, 1, 3, 5, 0);
INSERT INTO portal_webconfig_value (webconfigvalueid, configid, verticalid, name, textvalue) VALUES
  (1301, 0, 0, 'MarketingCalendarTableCaptions', 'CM=CM,AN=AN'),
  (4701, 0, 0, 'Lyris.Enabled', 'true'),
  (4702, 0, 0, 'Lyris.SiteID', 'site1'),
  (4703, 0, 0, 'Lyris.SyncMiddlewareUri', 'stomp://127.0.0.1:61613'),
  (4704, 0, 0, 'Lyris.DoubleOptinMapping', 'FI:1=200|KP:1=200|PE:1=200'),
  (4705, 0, 0, 'Lyris.Host', 'http://127.0.0.1:18117'),
  (4706, 0, 0, 'Lyris.APIPassword', 'lyris-api'),
  (4707, 0, 0, 'Lyris.MailingListUrlTemplate', 'http://127.0.0.1:18117/lists/{mailingListId}'),
  (4708, 0, 0, 'Lyris.MessageUrlTemplate', 'http://127.0.0.1:18117/lists/{mailingListId}/messages/{messageId}'),
  (4709, 0, 0, 'Lyris.SuggestedMailingListNamePrefix', 'CRM-'),
  (4710, 0, 0, 'Lyris.SegmentUrlTemplate', 'http://127.0.0.1:18117/lists/{mailingListId}/segments/{segmentId}'),
  (4711, 0, 0, 'Lyris.ActivityExecutionIdDemographicId', '5'),
  (1901, 0, 0, 'BuyingCenter.MissingRoles.Opportunity.Definition', '{"roleGroups":[{"name":"Decision","roles":["Decision maker","Budget owner"]},{"name":"Technical","roles":["User"]}]}'),
  (2601, 0, 0, 'UpdateServer.RepID', '1'),
  (2602, 0, 0, 'Geolocation.FindAddressStrategy', 'StopOnAddress'),
  (1801, 0, 0, 'ContactsSynchronization.Templates', '<TemplatesConfiguration><Templates>
      <Template><Name>Persons</Name><InfoAreaConfigurations><InfoAreaConfiguration><InfoArea>KP</InfoArea><Mappings>
        <FieldMapping><CRMFieldName>LastName</CRMFieldName><ExchangeField><Name>Surname</Name><MapiPropertyType>String</MapiPropertyType></ExchangeField></FieldMapping>
        <FieldMapping><CRMFieldName>FirstName</CRMFieldName><ExchangeField><Name>GivenName</Name><MapiPropertyType>String</MapiPropertyType></ExchangeField></FieldMapping>
        <FieldMapping><CRMFieldName>E-mail1</CRMFieldName><ExchangeField><Name>EmailAddress1</Name><MapiPropertyType>String</MapiPropertyType></ExchangeField></FieldMapping>
        <FieldMapping><CRMFieldName>Tel1</CRMFieldName><ExchangeField><Name>BusinessPhone</Name><MapiPropertyType>String</MapiPropertyType></ExchangeField></FieldMapping>
      </Mappings></InfoAreaConfiguration></InfoAreaConfigurations></Template>
      <Template><Name>Companies</Name><InfoAreaConfigurations><InfoAreaConfiguration><InfoArea>FI</InfoArea><Mappings>
        <FieldMapping><CRMFieldName>Company</CRMFieldName><ExchangeField><Name>CompanyName</Name><MapiPropertyType>String</MapiPropertyType></ExchangeField></FieldMapping>
        <FieldMapping><CRMFieldName>City</CRMFieldName><ExchangeField><Name>BusinessAddressCity</Name><MapiPropertyType>String</MapiPropertyType></ExchangeField></FieldMapping>
      </Mappings></InfoAreaConfiguration></InfoAreaConfigurations></Template>
    </Templates><DefaultTemplateName>Persons</DefaultTemplateName><AllowTemplateSelection>true</AllowTemplateSelection></TemplatesConfiguration>');
INSERT INTO portal_language_info (langid, configid, description, displayorder) VALUES
  (2, 0, 'English', 1),
  (3, 0, 'Deutsch', 2);
INSERT INTO portal_wizardask (wizardaskid, configid, verticalid, wizardaskname, description) VALUES
  (1, 0, 0, 'SampleAsk', 'Sample question');
INSERT INTO portal_wizcont (wizardcontinueid, configid, verticalid, name) VALUES
  (1, 0, 0, 'SampleContinue');
INSERT INTO portal_proc (proc_id, configid, verticalid, name, description, flags, step_name) VALUES
  (1, 0, 0, 'SampleProcess', 'Sample sales process', 0, 'SampleStep');
INSERT INTO portal_proc_item (proc_item_id, proc_id, item_type, name, nr, description, flags, step_name, parent_nr) VALUES
  (1, 1, 'phase', 'Qualify', 1, 'Qualify the lead', 0, 'SampleStep', -1);
INSERT INTO portal_proc_item (proc_item_id, proc_id, item_type, name, nr, description, flags, parent_nr) VALUES
  (2, 1, 'phase', 'Close', 2, 'Close the deal', 0, -1);
INSERT INTO portal_proc_item (proc_item_id, proc_id, item_type, nr, flags, expression_type, expression, parent_nr) VALUES
  (3, 1, 'condition-activate', 3, 0, 'filter', 'Company = ''Acme Trading''', 2);
INSERT INTO portal_proc_step (proc_step_id, configid, verticalid, name, description) VALUES
  (1, 0, 0, 'SampleStep', 'Sample step');
INSERT INTO portal_page (pageid, configid, verticalid, pagename, flags, call) VALUES
  (900, 0, 0, 'MobileTiles', 0, 'tiles'),
  (901, 0, 0, 'MobileFavorites', 0, 'favorites'),
  (902, 0, 0, 'MobileRecentlyUsed', 0, 'recentlyused'),
  (903, 0, 0, 'MobileCalendar', 0, 'calendar'),
  (904, 0, 0, 'MobileSearch', 0, 'search'),
  (905, 0, 0, 'QueryTile', 0, 'Query'),
  (906, 0, 0, 'RecordListView', 0, 'RecordListView'),
  (907, 0, 0, 'CalendarMonthView', 0, 'calendar/monthView'),
  (908, 0, 0, 'FavoritesTile', 0, 'Favorites'),
  (909, 0, 0, 'RecentlyUsedTile', 0, 'RecentlyUsed'),
  (920, 0, 0, 'Login', 0, 'crm/login');
INSERT INTO portal_pageref (refid, configid, verticalid, pagename, flags, owner_type) VALUES
  (900, 0, 0, 'MobileSearch', 0, 'menu-item'),
  (901, 0, 0, 'MobileTiles', 0, 'menu-item'),
  (902, 0, 0, 'MobileFavorites', 0, 'menu-item'),
  (903, 0, 0, 'MobileRecentlyUsed', 0, 'menu-item'),
  (904, 0, 0, 'MobileCalendar', 0, 'menu-item'),
  (905, 0, 0, 'CalendarMonthView', 0, 'menu-item'),
  (906, 0, 0, 'QueryTile', 0, 'menu-item'),
  (907, 0, 0, 'FavoritesTile', 0, 'menu-item'),
  (908, 0, 0, 'RecentlyUsedTile', 0, 'menu-item');
INSERT INTO portal_pageref_arguments (refid, argname, argvalue, argdirection) VALUES
  (900, 'infoAreaId', 'FI', 0),
  (900, 'fields', 'Company', 0),
  (901, 'name', 'M_DASHBOARD', 0),
  (905, 'infoAreaId', 'MA', 0),
  (905, 'date', '', 0),
  (906, 'name', 'M_ALL_COMPANIES', 0);
INSERT INTO portal_dm (datamodelid, configid, verticalid, datamodelname, extendsparent) VALUES
  (900, 0, 0, 'iPad', 0);
INSERT INTO portal_dm_table (datamodelid, tableid, flags) VALUES
  (900, 1, 0),
  (900, 2, 0);
INSERT INTO portal_dm_field (datamodelid, tableid, fieldid) VALUES
  (900, 1, 0),
  (900, 1, 1),
  (900, 1, 2),
  (900, 1, 5),
  (900, 1, 8),
  (900, 2, 0),
  (900, 2, 1),
  (900, 2, 2),
  (900, 2, 3),
  (900, 2, 4),
  (900, 2, 5);
INSERT INTO portal_dm_relation (datamodelid, tableid, relatedtableid, linkid) VALUES
  (900, 2, 1, 0);
INSERT INTO portal_dataset (datasetid, configid, verticalid, name, tableid, hide, textgroupid, textid) VALUES
  (900, 0, 0, 'Companies', 1, 0, -1, -1),
  (901, 0, 0, 'Persons', 2, 0, -1, -1);
INSERT INTO portal_tableconfig (expandid, configid, verticalid, expandname, tableid, tablecaptionname, fieldgroupname, defaultmenuaction) VALUES
  (1, 0, 0, 'FI', 1, 'FI', 'FI', 'ID_NET_COMPANIES'),
  (2, 0, 0, 'KP', 2, 'KP', 'KP', 'ID_NET_PERSONS');
INSERT INTO portal_fieldgroup_control (fieldconfigid, configid, groupid, controlid, infoid) VALUES
  (2501, 0, 2501, 1, 1),
  (1001, 0, 1001, 4, 1),
  (1002, 0, 1001, 1, 1),
  (1003, 0, 1001, 0, 1),
  (1101, 0, 1101, 0, 1),
  (1102, 0, 1101, 4, 1),
  (7601, 0, 7601, 1, 1);
INSERT INTO portal_fieldgroup_entry (nr, fieldconfigid, fieldid, tableid, tab, linkid) VALUES
  (25011, 2501, 6, 2501, 0, -1),
  (25012, 2501, 10, 2501, 0, -1),
  (25013, 2501, 13, 2501, 0, -1),
  (25014, 2501, 14, 2501, 0, -1),
  (10011, 1001, 2, 1, 0, -1),
  (10012, 1001, 8, 1, 0, -1),
  (10013, 1001, 5, 1, 0, -1),
  (10014, 1001, 28, 1, 0, -1),
  (10021, 1002, 2, 1, 0, -1),
  (10022, 1002, 8, 1, 0, -1),
  (10023, 1002, 5, 1, 0, -1),
  (10031, 1003, 2, 1, 0, -1),
  (10032, 1003, 8, 1, 0, -1),
  (10033, 1003, 5, 1, 0, -1),
  (11011, 1101, 5, 2, 0, -1),
  (11012, 1101, 4, 2, 0, -1),
  (11013, 1101, 2, 1, 0, -1),
  (11014, 1101, 8, 1, 0, -1),
  (11021, 1102, 5, 2, 0, -1),
  (11022, 1102, 4, 2, 0, -1),
  (76011, 7601, 9, 76, 0, -1),
  (76012, 7601, 4, 74, 0, -1);
INSERT INTO portal_quicksearch (quicksearchid, configid, verticalid) VALUES
  (1, 0, 0);
INSERT INTO portal_quicksearch_entry (quicksearchid, nr, tableid, fieldid, flags, textgroupid, textid, menuname) VALUES
  (1, 1, 1, 2, 0, 5, 1, 'ID_NET_COMPANIES'),
  (1, 2, 2, 4, 0, 5, 2, 'ID_NET_PERSONS');
INSERT INTO portal_table_caption (tablecaptionid, configid, verticalid, tablecaptionname, tableid, formattextgroupid, formattextid, imagename) VALUES
  (1, 0, 0, 'FI', 1, 6, 0, 'Company'),
  (2, 0, 0, 'KP', 2, 6, 1, 'Person');
INSERT INTO portal_table_caption (tablecaptionid, configid, verticalid, tablecaptionname, imagename) VALUES
  (3, 0, 0, 'PB', 'Relation');
INSERT INTO portal_table_caption (tablecaptionid, configid, verticalid, tablecaptionname, tableid, formattextgroupid, formattextid) VALUES
  (171, 0, 0, 'SI', 171, 6, 0),
  (1301, 0, 0, 'CM', 1301, 6, 2),
  (1311, 0, 0, 'AK', 1311, 6, 2),
  (1331, 0, 0, 'AN', 1331, 6, 2),
  (1901, 0, 0, 'Q1', 1901, 6, 2);
INSERT INTO portal_tc_fields (tablecaptionid, nr, tableid, fieldid, linkid) VALUES
  (1, 1, 1, 2, -1),
  (1, 2, 1, 8, -1),
  (2, 1, 2, 5, -1),
  (2, 2, 2, 4, -1),
  (171, 1, 171, 9, -1),
  (171, 2, 171, 10, -1),
  (1301, 1, 1301, 3, -1),
  (1311, 1, 1311, 7, -1),
  (1331, 1, 1331, 3, -1),
  (1901, 1, 1901, 2, -1);
INSERT INTO portal_tc_special (tablecaptionid, specnr, formattextgroupid, formattextid) VALUES
  (1, 1, 6, 2);
INSERT INTO portal_tc_special_fields (tablecaptionid, specnr, pos) VALUES
  (1, 1, 2);
INSERT INTO portal_treeview (treeviewid, configid, verticalid, treeviewname, tableid, description) VALUES
  (1, 0, 0, 'FI', 1, 'Company and its persons');
INSERT INTO portal_treeview_table (treeviewid, infoareanr, tableid, parentinfoareanr, displaymax, flags, textgroupid, textid, linkid, processid) VALUES
  (1, 0, 1, 0, 0, 0, -1, -1, -1, -1);
INSERT INTO portal_treeview_table (treeviewid, infoareanr, tableid, parentinfoareanr, displaymax, flags, tablecaptionname, textgroupid, textid, linkid, processid) VALUES
  (1, 1, 2, 0, 10, 0, 'KP', -1, -1, -1, -1);
INSERT INTO portal_timeline (timelineid, configid, verticalid, name, description) VALUES
  (2611, 0, 0, 'Appointments', 'The appointments of a company or person');
INSERT INTO portal_timeline_infoarea (infonr, timelineid, tableid, datefieldid, linkid) VALUES
  (2612, 2611, 17, 2, -1);
INSERT INTO portal_timeline_criteria (critnr, timelineid, infonr, crittype, setting1, setting2, fieldid, operator, valuefrom, valueto, valuefromcatvalid) VALUES
  (2613, 2611, 2612, '0', 'visit', 'visit', 0, '=', '1', '', -1);
INSERT INTO portal_infoareas (tableid, configid, verticalid, singulartextgroupid, singulartextid, pluraltextgroupid, pluraltextid) VALUES
  (1, 0, 0, 900, 12, 900, 13),
  (2, 0, 0, 900, 14, 900, 15),
  (4, 0, 0, 900, 16, 900, 17);
INSERT INTO portal_header (headerid, configid, headername, headertypeid, headergroupid, textgroupid, textid, displaytype) VALUES
  (900, 0, 'Home.Header', -1, -1, 900, 18, 0),
  (901, 0, 'Select', -1, -1, 900, 19, 0),
  (902, 0, 'Calendar.Header', -1, -1, 900, 20, 0);
INSERT INTO portal_header_special (headerid, headername, configid, verticalid) VALUES
  (900, 'Home.Header', 0, 0),
  (901, 'Select', 0, 0),
  (902, 'Calendar.Header', 0, 0);
INSERT INTO portal_docs_group (docgroupid, configid, verticalid, name, tableid, description) VALUES
  (1, 0, 0, 'Letters', 1, 'Letters to companies');
INSERT INTO portal_docs (docgroupid, nr, formatname, textgroupid, textid, flags) VALUES
  (1, 1, 'Letter', -1, -1, 0);
INSERT INTO portal_docs_formats (docgroupid, nr, langid, mmformatname) VALUES
  (1, 1, 2, 'Letter');
INSERT INTO portal_docs_fields (docgroupid, docnr, nr, fieldid) VALUES
  (1, 1, 1, 2),
  (1, 1, 2, 8);
INSERT INTO portal_stat (statid, configid, verticalid, name, queryname, maxbars, defaulttype, flags, options, username, processid, description, migrationversion) VALUES
  (1, 0, 0, 'CompaniesByCountry', 'Companies', 10, 'Bar', 0, 0, '', -1, 'Companies per country', 0);
INSERT INTO portal_stat_table (statid, tableid, infoareaid, occurrence) VALUES
  (1, 0, 1, 0);
INSERT INTO portal_stat_field (statid, tableid, fieldid, flags, slices, listcolnr, listwidth) VALUES
  (1, 0, 5, 1, 0, 0, 0);
INSERT INTO portal_stat_value (statid, valueid, valuename, valuetype, textgroupid, textid) VALUES
  (1, 1, 'Count', 'Count', -1, -1);
INSERT INTO portal_stat_charttype (statcharttypeid, configid, name, displaytype, textgroupid, textid, flags, displayorder) VALUES
  (1, 0, 'Bar', 'Bar', -1, -1, 0, 1),
  (2, 0, 'Pie', 'Pie', -1, -1, 0, 2);
INSERT INTO portal_stat_fieldtypes (fieldtypemask, fieldtypename, fieldtypeshort) VALUES
  (1, 'Category', 'C'),
  (2, 'Number', 'N');
INSERT INTO portal_stat_flags (mask, name, description, displayorder, fieldtypes) VALUES
  (1, 'Category', 'The field groups the rows', 1, 1);
INSERT INTO portal_stat_function (statfunctionid, configid, name, functionname, description) VALUES
  (1, 0, 'Sum', 'sum', 'Sum of the values');
INSERT INTO portal_webconfig_type (webconfigtypeid, name, hasconfigid, hasverticalid, hasoptions) SELECT * FROM (VALUES
  (1, 'Character', 0, 0, 0)) v (webconfigtypeid, name, hasconfigid, hasverticalid, hasoptions)
  WHERE NOT EXISTS (SELECT * FROM portal_webconfig_type x WHERE x.webconfigtypeid = v.webconfigtypeid);
INSERT INTO portal_webconfig (webconfigid, name, configid, verticalid, webconfigtypeid, textgroupid, textid, processid) VALUES
  (1, 'Geolocation.FindAddressStrategy', 0, 0, 1, -1, -1, -1);
INSERT INTO portal_webconfig_layout (webconfiglayoutid, name, configid, verticalid) VALUES
  (1, 'Web', 0, 0);
INSERT INTO portal_webconfig_tab (webconfiglayoutid, tabid, textgroupid, textid) VALUES
  (1, 0, -1, -1);
INSERT INTO portal_webconfig_tabentry (webconfiglayoutid, tabid, fieldnr, name) VALUES
  (1, 0, 0, 'Geolocation.FindAddressStrategy');
INSERT INTO portal_login (username, configid, verticalid, designermode) VALUES
  ('crm:SU', 0, 0, 'SU');
-- the serial keys continue after the ids given here
SELECT setval(pg_get_serial_sequence('portal_dataset', 'datasetid'), (SELECT max(datasetid) FROM portal_dataset)),
  setval(pg_get_serial_sequence('portal_dm', 'datamodelid'), (SELECT max(datamodelid) FROM portal_dm)),
  setval(pg_get_serial_sequence('portal_docs_group', 'docgroupid'), (SELECT max(docgroupid) FROM portal_docs_group)),
  setval(pg_get_serial_sequence('portal_fieldgroup', 'groupid'), (SELECT max(groupid) FROM portal_fieldgroup)),
  setval(pg_get_serial_sequence('portal_fieldgroup_control', 'fieldconfigid'), (SELECT max(fieldconfigid) FROM portal_fieldgroup_control)),
  setval(pg_get_serial_sequence('portal_header', 'headerid'), (SELECT max(headerid) FROM portal_header)),
  setval(pg_get_serial_sequence('portal_menuitem', 'menuid'), (SELECT max(menuid) FROM portal_menuitem)),
  setval(pg_get_serial_sequence('portal_page', 'pageid'), (SELECT max(pageid) FROM portal_page)),
  setval(pg_get_serial_sequence('portal_pageref', 'refid'), (SELECT max(refid) FROM portal_pageref)),
  setval(pg_get_serial_sequence('portal_proc', 'proc_id'), (SELECT max(proc_id) FROM portal_proc)),
  setval(pg_get_serial_sequence('portal_proc_item', 'proc_item_id'), (SELECT max(proc_item_id) FROM portal_proc_item)),
  setval(pg_get_serial_sequence('portal_proc_step', 'proc_step_id'), (SELECT max(proc_step_id) FROM portal_proc_step)),
  setval(pg_get_serial_sequence('portal_query', 'queryid'), (SELECT max(queryid) FROM portal_query)),
  setval(pg_get_serial_sequence('portal_quicksearch', 'quicksearchid'), (SELECT max(quicksearchid) FROM portal_quicksearch)),
  setval(pg_get_serial_sequence('portal_stat', 'statid'), (SELECT max(statid) FROM portal_stat)),
  setval(pg_get_serial_sequence('portal_stat_charttype', 'statcharttypeid'), (SELECT max(statcharttypeid) FROM portal_stat_charttype)),
  setval(pg_get_serial_sequence('portal_stat_function', 'statfunctionid'), (SELECT max(statfunctionid) FROM portal_stat_function)),
  setval(pg_get_serial_sequence('portal_table_caption', 'tablecaptionid'), (SELECT max(tablecaptionid) FROM portal_table_caption)),
  setval(pg_get_serial_sequence('portal_tableconfig', 'expandid'), (SELECT max(expandid) FROM portal_tableconfig)),
  setval(pg_get_serial_sequence('portal_text', 'textid'), (SELECT max(textid) FROM portal_text)),
  setval(pg_get_serial_sequence('portal_textgroup', 'textgroupid'), (SELECT max(textgroupid) FROM portal_textgroup)),
  setval(pg_get_serial_sequence('portal_timeline', 'timelineid'), (SELECT max(timelineid) FROM portal_timeline)),
  setval(pg_get_serial_sequence('portal_treeview', 'treeviewid'), (SELECT max(treeviewid) FROM portal_treeview)),
  setval(pg_get_serial_sequence('portal_webconfig', 'webconfigid'), (SELECT max(webconfigid) FROM portal_webconfig)),
  setval(pg_get_serial_sequence('portal_webconfig_layout', 'webconfiglayoutid'), (SELECT max(webconfiglayoutid) FROM portal_webconfig_layout)),
  setval(pg_get_serial_sequence('portal_webconfig_value', 'webconfigvalueid'), (SELECT max(webconfigvalueid) FROM portal_webconfig_value)),
  setval(pg_get_serial_sequence('portal_wizardask', 'wizardaskid'), (SELECT max(wizardaskid) FROM portal_wizardask)),
  setval(pg_get_serial_sequence('portal_wizcont', 'wizardcontinueid'), (SELECT max(wizardcontinueid) FROM portal_wizcont));
