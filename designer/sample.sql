-- What a fresh configuration database (update.Configuration's ConfigurationDatabase.sql) lacks for the designer's first start:
-- the designer account admin with the password designer (user group SU; change it on the Logins page), the
-- default user of the base configuration, whose configuration session each designer page opens, and the
-- languages German (0) and English (1), which the text pages list; the info area Company (FI) with its field
-- Name, which the CRM's data model update would bring, for the search-and-list, tree view and analysis pages; the
-- web configuration parameter type Character, which new parameters take.
INSERT INTO portal_login (username, password, designermode) VALUES ('admin', '#1000|Ee4dbVvpYunpbfAKYh6s43iHdmloYgiv|17kkX/Aw+6HsKUO9Xza56kPZoO3eqjrR', 'SU');
INSERT INTO portal_user (loginname, configid, createnewgrouponchange, application, dynamicparent, processid) VALUES ('DefaultUser', 0, 0, 'update.generic', 0, -1);
INSERT INTO portal_language (langid, name, export2file, mmlangid, mmsublanguage) VALUES (0, 'German', 1, 0, 0), (1, 'English', 1, 1, 0);
INSERT INTO portal_table (tableid, verticalid, og, tablename, deleted) VALUES (1, 0, 'FI', 'Company', 0);
INSERT INTO portal_field (tableid, fieldid, verticalid, uniquefieldid, fieldname, deleted) VALUES (1, 2, 0, 2, 'Name', 0);
INSERT INTO portal_webconfig_type (webconfigtypeid, name, hasconfigid, hasverticalid, hasoptions) VALUES (1, 'Character', 0, 0, 0);
