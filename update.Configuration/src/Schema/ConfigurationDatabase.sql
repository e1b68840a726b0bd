-- The configuration database (the designer database) on PostgreSQL, for the setting <PostgreSql>:
-- the tables and columns that the statements of update.Configuration and update.Configuration.Designer
-- read and write, the views they read, the staging tables of imports, exports and updates, the
-- stored procedures they call, and the base configuration 0. The statements are written for SQL
-- Server; Data/PgDatabaseConnection.cs translates them. Integer flags stay integers.
-- Create a database with it: createdb update_config && psql -d update_config -f ConfigurationDatabase.sql

-- configurations, users, versions
CREATE TABLE portal_dbversion (
	version varchar(255));
CREATE TABLE portal_config (
	configid int, name varchar(255), parentid int, description text, pda int, updateable int,
	fileexporttarget varchar(255), offlinename varchar(255), processid int, PRIMARY KEY (configid));
CREATE TABLE portal_configversion (
	configname varchar(255), verticalid int, version varchar(255));
CREATE TABLE portal_vertical (
	verticalid int, verticalname varchar(255), PRIMARY KEY (verticalid));
CREATE TABLE portal_user (
	userid serial PRIMARY KEY, loginname varchar(255), configid int, createnewgrouponchange int,
	application varchar(255), logintype int, dynamicparent int, processid int);
CREATE TABLE portal_login (
	userid serial PRIMARY KEY, username varchar(255), password varchar(255), configid int, verticalid int,
	configmode varchar(255), designermode varchar(255));
CREATE TABLE portal_settings (
	settingname varchar(255), str_value text, int_value int, PRIMARY KEY (settingname));
CREATE TABLE portal_unithistory (
	id serial PRIMARY KEY, datetime timestamp, "user" varchar(255), operation varchar(255), unittype varchar(255),
	unitid int, name varchar(255), subname varchar(255), configid int, verticalid int, fromunitid int,
	fromname varchar(255), fromsubname varchar(255), fromconfigid int, fromverticalid int, text text);
CREATE TABLE portal_childitemstodelete (
	deleteid serial PRIMARY KEY, verticalid int, configid int, unittype varchar(255), unitname varchar(255),
	unitparameter text, currentdate timestamp, flag int);
CREATE TABLE portal_package (
	packageid serial PRIMARY KEY, name varchar(255), description text, configid int, verticalid int, flags int,
	source varchar(255), imported int, textgroupnameprefix varchar(255));
CREATE TABLE portal_package_unit (
	packageid int, unitid int, unittype varchar(255), name varchar(255), subname varchar(255), description text,
	flags int, import int, export int);
CREATE TABLE portal_bulkload (
	bulkloadid serial PRIMARY KEY, configid int, verticalid int, languageid int, operation int, status int,
	information text, startdate timestamp);
CREATE TABLE portal_protocol (
	protid serial PRIMARY KEY, "user" varchar(255), createdid timestamp, statement text);
CREATE TABLE portal_protocol_param (
	protid int, paramnr int, paramvalue text);
CREATE TABLE portal_tablelist (
	tablename varchar(255), mode_subconfig int, PRIMARY KEY (tablename));

-- data model
CREATE TABLE portal_table (
	tableid int, verticalid int, og varchar(255), bbinfoareaid varchar(255), fsinfoareaid varchar(255),
	otcinfoareaid varchar(255), tablename varchar(255), deleted int);
CREATE TABLE portal_field (
	tableid int, fieldid int, verticalid int, fieldtextid varchar(255), fieldname varchar(255), type varchar(255),
	ucat int, sortable int, uniquefieldid int, bbfieldid int, fsfieldid int, otcfieldid int, catalognr int,
	bbcatalognr int, fscatalognr int, otccatalognr int, deleted int);
CREATE TABLE portal_relations (
	tableid int, relatedtableid int, relationtype int, linkid int, linkname varchar(255), verticalid int);
CREATE TABLE portal_relationnames (
	relationnameid serial PRIMARY KEY, configid int, verticalid int, tableid int, relatedtableid int, linkid int,
	textgroupid int, textid int);
CREATE TABLE portal_infoareas (
	configid int, verticalid int, tableid int, singulartextgroupid int, singulartextid int, pluraltextgroupid int,
	pluraltextid int);
CREATE TABLE portal_field_label (
	configid int, verticalid int, tableid int, fieldid int, textgroupid int, textid int);
CREATE TABLE portal_table_pda (
	tablesettingsid int, configid int, verticalid int, tableid int, recordcount int, filter text, linkflags int,
	flags int, filtername varchar(255));
CREATE TABLE portal_table_pda_dep (
	tablesettingsid int, tableid int, queryname varchar(255), maxresults int);
CREATE TABLE portal_dm (
	datamodelid serial PRIMARY KEY, datamodelname varchar(255), configid int, verticalid int, extendsparent int,
	lastupdate timestamp);
CREATE TABLE portal_dm_table (
	datamodelid int, tableid int, flags int);
CREATE TABLE portal_dm_field (
	datamodelid int, tableid int, fieldid int);
CREATE TABLE portal_dm_relation (
	datamodelid int, tableid int, relatedtableid int, linkid int);

-- catalogs
CREATE TABLE portal_catalog (
	katnr int, bbkatnr int, fskatnr int, otckatnr int, verticalid int, parentkatnr int, syncmode int,
	completedate timestamp);
CREATE TABLE portal_catalog_value (
	catvalid serial PRIMARY KEY, katnr int, verticalid int, defaulttext varchar(255), displayvalue varchar(255),
	mandnr int, parentcatvalid int, code int, extkey varchar(255));

-- field groups and field controls
CREATE TABLE portal_control (
	controlid int, name varchar(255), PRIMARY KEY (controlid));
CREATE TABLE portal_fieldgroup (
	groupid serial PRIMARY KEY, name varchar(255), configid int, verticalid int, description text, extendsparent int,
	multidimensional int, additionalfields text);
CREATE TABLE portal_fieldgroup_info (
	groupid int, infoid int, tableid int);
CREATE TABLE portal_fieldgroup_control (
	fieldconfigid serial PRIMARY KEY, groupid int, infoid int, controlid int, configid int, description text,
	detailsformat varchar(255), extendsparent int);
CREATE TABLE portal_fieldgroup_entry (
	fieldconfigid int, nr int, tab int, width int, fieldid int, writeable int, tableid int, labeltextgroupid int,
	labeltextid int, func varchar(255), webconfigname varchar(255), linkid int, tooltiptextgroupid int,
	tooltiptextid int, token varchar(255));
CREATE TABLE portal_fieldgroup_attr (
	fieldconfigid int, attrname varchar(255), attrvalue text);
CREATE TABLE portal_fieldgroup_sort (
	fieldconfigid int, nr int, tableid int, fieldid int, linkid int, direction int);
CREATE TABLE portal_fielddetails_new (
	fieldconfigid int, tableid int, fieldid int, entry int, attrmode int, attrid int, addvalue text, linkid int);
CREATE TABLE portal_fielddetails_attr (
	attrid int, name varchar(255), optionprompt varchar(255), addinfoprompt varchar(255), PRIMARY KEY (attrid));
CREATE TABLE portal_fielddetails_modes (
	attrmode int, label varchar(255), ordernr int, PRIMARY KEY (attrmode));
CREATE TABLE portal_tabs (
	fieldconfigid int, tab int, textgroupid int, textid int, type varchar(255), processid int, addtab int,
	parent_id int, ord int, name varchar(255), extend_action int, display_as int);
CREATE TABLE portal_tabs_attr (
	fieldconfigid int, tab int, entry int, attr_mode int, attr_key varchar(255), value text, value_type varchar(255));
CREATE TABLE portal_tabs_customize (
	fieldconfigid int, name varchar(255), ord int, display_as int, collapsed int);

-- headers, buttons, menus, actions
CREATE TABLE portal_headertype (
	headertypeid int, headertypename varchar(255), nr int, PRIMARY KEY (headertypeid));
CREATE TABLE portal_headergroup (
	headergroupid serial PRIMARY KEY, name varchar(255), configid int, verticalid int, tableid int, description text,
	extendsparent int);
CREATE TABLE portal_header (
	headerid serial PRIMARY KEY, headergroupid int, headertypeid int, headername varchar(255), configid int,
	textgroupid int, textid int, imagename varchar(255), displaytype int, attrlistname varchar(255),
	description text);
CREATE TABLE portal_header_special (
	headerid int, headername varchar(255), configid int, verticalid int, description text);
CREATE TABLE portal_header_buttons (
	headerid int, buttonnr int, directbuttonname varchar(255), flags int);
CREATE TABLE portal_header_infoareas (
	headerid int, nr int, tableid int, linkid int, headergroupname varchar(255), fieldgroupname varchar(255),
	searchandlistname varchar(255), filtername varchar(255), formname varchar(255), contextmenu varchar(255),
	sublistkey varchar(255), sublistparams text, processid int, flags int, textgroupid int, textid int);
CREATE TABLE portal_header_links (
	headerid int, nr int, messagenr int, flags int, textgroupid int, textid int);
CREATE TABLE portal_directbuttons (
	directbuttonid serial PRIMARY KEY, name varchar(255), configid int, verticalid int, tableid int, refid int,
	textgroupid int, textid int, helptextgroupid int, helptextid int, imagename varchar(255), menulabel varchar(255),
	activity_menulabel varchar(255), hotkey varchar(255), flags int, processid int, description text);
CREATE TABLE portal_menuitem (
	menuid serial PRIMARY KEY, label varchar(255), description text, textgroupid int, textid int, visible int,
	og varchar(255), imagename varchar(255), leftframe int, storageinformation text, configid int, verticalid int,
	attrlistname varchar(255), alternateimage varchar(255), quicklink varchar(255), processid int,
	hotkey varchar(255));
CREATE TABLE portal_menu (
	menuid int, mainmenu int, docgroup varchar(255), headline_textgroupid int, headline_textid int,
	extendsparent int, defaultaction varchar(255));
CREATE TABLE portal_menuentry (
	menuid int, nr int, menuentry varchar(255), processid int);
CREATE TABLE portal_menuaction (
	menuid int, refid int);
CREATE TABLE portal_page (
	pageid serial PRIMARY KEY, pagename varchar(255), configid int, verticalid int, description text, flags int,
	call text, helpid varchar(255), linktable varchar(255), pagetextid varchar(255));
CREATE TABLE portal_page_arguments (
	pageid int, nr int, parametername varchar(255), argtype int, argvalue text, name2 varchar(255), description text,
	argdirection int);
CREATE TABLE portal_page_argumenttypes (
	argtype int, description text, label2 varchar(255), must int, fixed int, reference varchar(255),
	PRIMARY KEY (argtype));
CREATE TABLE portal_page_flags (
	pageflag int, PRIMARY KEY (pageflag));
CREATE TABLE portal_pageref (
	refid serial PRIMARY KEY, pagename varchar(255), flags int, configid int, verticalid int,
	owner_type varchar(255), datetime timestamp);
CREATE TABLE portal_pageref_arguments (
	refid int, argname varchar(255), argvalue text, argdirection int, data_provider varchar(255));

-- lists, views, texts of info areas
CREATE TABLE portal_tableconfig (
	expandid serial PRIMARY KEY, expandname varchar(255), verticalid int, tableid int, configid int,
	default_menu varchar(255), fieldgroupname varchar(255), tablecaptionname varchar(255),
	headergroupname varchar(255), attrlistname varchar(255), defaultmenuaction varchar(255),
	bottomcontextmenu varchar(255), viewmanagerobject varchar(255), breadcrumbtableid int,
	breadcrumbtablecaptionname varchar(255), breadcrumblinkid int, breadcrumbrelationname varchar(255),
	infoareadefaultmenu varchar(255), description text);
CREATE TABLE portal_tableconfig_cond (
	expandid int, nr int, fieldid int, compare varchar(255), fieldvalue varchar(255), catvalid int,
	alternatename varchar(255));
CREATE TABLE portal_parenttable (
	expandid int, nr int, parenttableid int, relationname varchar(255), tablecaptionname varchar(255), linkid int);
CREATE TABLE portal_searchandlist (
	searchandlistid serial PRIMARY KEY, name varchar(255), configid int, verticalid int, tableid int,
	fieldgroupname varchar(255), headergroupname varchar(255), filtername varchar(255), menu varchar(255),
	defaultaction varchar(255), bottomcontextmenu varchar(255), viewmanagerobject varchar(255),
	abcsearchfield int, helpid varchar(255), description text);
CREATE TABLE portal_table_caption (
	tablecaptionid serial PRIMARY KEY, tablecaptionname varchar(255), configid int, verticalid int, tableid int,
	formattextgroupid int, formattextid int, prefixtextgroupid int, prefixtextid int, imagename varchar(255),
	description text);
CREATE TABLE portal_tc_fields (
	tablecaptionid int, nr int, tableid int, fieldid int, linkid int);
CREATE TABLE portal_tc_special (
	tablecaptionid int, specnr int, formattextgroupid int, formattextid int);
CREATE TABLE portal_tc_special_fields (
	tablecaptionid int, specnr int, pos int);
CREATE TABLE portal_treeview (
	treeviewid serial PRIMARY KEY, treeviewname varchar(255), tableid int, configid int, verticalid int,
	attrlistname varchar(255), description text);
CREATE TABLE portal_treeview_table (
	treeviewid int, infoareanr int, parentinfoareanr int, tableid int, linkid int, relationname varchar(255),
	textgroupid int, textid int, tablecaptionname varchar(255), fieldgroupname varchar(255),
	searchandlistname varchar(255), filtername varchar(255), filternameinfoarea varchar(255), menulabel varchar(255),
	menulabelroot varchar(255), infoareaformname varchar(255), recordformname varchar(255),
	infoareacustomcontrol varchar(255), recordcustomcontrol varchar(255), sortinfo text, displaymax int, flags int,
	processid int);
CREATE TABLE portal_timeline (
	timelineid serial PRIMARY KEY, name varchar(255), configid int, verticalid int, description text);
CREATE TABLE portal_timeline_infoarea (
	timelineid int, infonr int, tableid int, datefieldid int, filtername varchar(255), linkid int, textgroupid int, textid int);
CREATE TABLE portal_timeline_criteria (
	timelineid int, infonr int, crittype varchar(255), critnr int, setting1 varchar(255), setting2 varchar(255),
	setting3 varchar(255), fieldid int, operator varchar(255), valuefrom varchar(255), valueto varchar(255),
	valuefromcatvalid int);
CREATE TABLE portal_quicksearch (
	quicksearchid serial PRIMARY KEY, configid int, verticalid int);
CREATE TABLE portal_quicksearch_entry (
	quicksearchid int, nr int, tableid int, fieldid int, menuname varchar(255), flags int, processid int,
	textgroupid int, textid int);
CREATE TABLE portal_docs_group (
	docgroupid serial PRIMARY KEY, name varchar(255), configid int, verticalid int, tableid int, description text);
CREATE TABLE portal_docs (
	docgroupid int, nr int, formatname varchar(255), flags int, textgroupid int, textid int);
CREATE TABLE portal_docs_fields (
	docgroupid int, docnr int, nr int, fieldid int);
CREATE TABLE portal_docs_formats (
	docgroupid int, nr int, langid int, mmformatname varchar(255));
CREATE TABLE portal_attributelist (
	attributeid serial PRIMARY KEY, name varchar(255), configid int, verticalid int, tableid int, description text);
CREATE TABLE portal_attribute (
	attributeid int, attrname varchar(255), attrvalue text);
CREATE TABLE portal_images (
	imageid serial PRIMARY KEY, name varchar(255), filename varchar(255), configid int, textgroupid int, textid int);
CREATE TABLE portal_controllerscripts (
	controllerscriptid serial PRIMARY KEY, scriptname varchar(255), scriptfilename varchar(255), description text,
	display int, flags int, configid int, verticalid int);
CREATE TABLE portal_defaultusersettings (
	defaultid serial PRIMARY KEY, configid int, verticalid int, type varchar(255), item varchar(255), val text);
CREATE TABLE portal_dataset (
	datasetid serial PRIMARY KEY, name varchar(255), configid int, verticalid int, tableid int, hide int,
	textgroupid int, textid int);
CREATE TABLE portal_dataset_filter (
	datasetid int, nr int, filtername varchar(255), filtertype varchar(255));
CREATE TABLE portal_dataset_links (
	datasetid int, nr int, linkid int, name varchar(255), filtername varchar(255));

-- forms and legacy forms
CREATE TABLE portal_form (
	form_id serial PRIMARY KEY, form_name varchar(255), verticalid int, configid int);
CREATE TABLE portal_form_item (
	form_id int, form_item_id int, item_name varchar(255), item_kind int, item_type varchar(255), options text,
	binding text, processid int, PRIMARY KEY (form_id, form_item_id));
CREATE TABLE portal_form_attr (
	form_id int, form_item_id int, form_attr_id int, attr_type int, attr_key varchar(255), attr_value text,
	PRIMARY KEY (form_id, form_item_id, form_attr_id));
CREATE TABLE portal_form_event (
	form_id int, form_item_id int, form_event_id int, event_name varchar(255), handler_type int, handler text,
	PRIMARY KEY (form_id, form_item_id, form_event_id));
CREATE TABLE portal_mask (
	maskid serial PRIMARY KEY, maskname varchar(255), masktype int, configid int, verticalid int, description text,
	tabcount int, textgroupid int, textid int, textgroupname varchar(255), hook text, width varchar(255),
	height varchar(255), attrlistname varchar(255));
CREATE TABLE portal_mask_tab (
	maskid int, tabid int, labeltextgroupid int, labeltextid int, attributes text, options text, col_count int,
	row_count int);
CREATE TABLE portal_mask_row (
	maskid int, tabid int, rownr int, attributes text, maxoccurrence int, processid int, processoptions int);
CREATE TABLE portal_mask_cell (
	maskid int, tabid int, rownr int, fieldid int, fieldtype int, controlname varchar(255), textgroupid int,
	textid int, func varchar(255), valuename varchar(255), colspan int, flags int, hook text, attributes text,
	itemattributes text, querystringarg varchar(255), addinfo1 varchar(255), addinfo2 varchar(255));
CREATE TABLE portal_mask_type (
	masktype int, masktypename varchar(255), PRIMARY KEY (masktype));
CREATE TABLE portal_mask_celltype (
	fieldtype int, typetext varchar(255), hastext int, hasfunc int, hasquerystring int, hashook int,
	hasattribute int, hasname int, PRIMARY KEY (fieldtype));
CREATE TABLE portal_mask_cellattr (
	attrid int, attrname varchar(255), PRIMARY KEY (attrid));
CREATE TABLE portal_generic_control (
	genericcontrolid serial PRIMARY KEY, controlname varchar(255), classname varchar(255), type varchar(255),
	configid int, verticalid int);

-- processes and wizards
CREATE TABLE portal_proc (
	proc_id serial PRIMARY KEY, name varchar(255), configid int, verticalid int, description text, flags int,
	step_name varchar(255), helptextgroupid int, helptextid int, processid int, header varchar(255));
CREATE TABLE portal_proc_item (
	proc_item_id serial PRIMARY KEY, proc_id int, item_type varchar(255), name varchar(255), nr int, description text,
	flags int, action_id int, textgroupid int, textid int, step_name varchar(255), view varchar(255),
	data_provider varchar(255), expression_type varchar(255), expression text, parent_nr int, helptextgroupid int,
	helptextid int);
CREATE TABLE portal_proc_step (
	proc_step_id serial PRIMARY KEY, name varchar(255), configid int, verticalid int, description text,
	action_id int, helptextgroupid int, helptextid int, processid int);
CREATE TABLE portal_proc_step_item (
	proc_step_item_id serial PRIMARY KEY, proc_step_id int, item_type varchar(255), name varchar(255), nr int,
	description text, flags int, action_id int, textgroupid int, textid int, step_name varchar(255),
	view varchar(255), data_provider varchar(255), expression_type varchar(255), expression text, parent_nr int,
	helptextgroupid int, helptextid int);
CREATE TABLE portal_process (
	processid serial PRIMARY KEY, name varchar(255), type int, displayname varchar(255), extrainfo text,
	verticalid int);
CREATE TABLE portal_process_dep (
	parentid int, childid int, flags int, nr int);
CREATE TABLE portal_wizard (
	wizardid serial PRIMARY KEY, name varchar(255), configid int, verticalid int, helpid varchar(255),
	wizardstartstep varchar(255), headlinetextgroupid int, headlinetextid int, initialevent int,
	description text);
CREATE TABLE portal_wizardstep (
	wizardstepid serial PRIMARY KEY, name varchar(255), configid int, verticalid int, wizardstep varchar(255),
	refid int, substep varchar(255), script_call text, scriptname varchar(255), inputarguments int,
	outputarguments int, displaytextgroupid int, displaytextid int, description text, long_description text);
CREATE TABLE portal_wizardargument (
	wizardstepid int, argumentnr int, argumenttext varchar(255), isarray int, displayarg int);
CREATE TABLE portal_wizardevent (
	wizardstepid int, eventnr int, returned_type varchar(255), flag int, resulttextgroupid int, resulttextid int,
	nextstep varchar(255));
CREATE TABLE portal_wizardparameter (
	wizardstepid int, eventnr int, nr int, parameter int, vartext text, javascript text, addtoarray int);
CREATE TABLE portal_wizardcondition (
	wizardstepid int, conditionnr int, name varchar(255), description text, refid int, verticalid int DEFAULT 0);
CREATE TABLE portal_wizardcond_node (
	wizardstepid int, conditionnr int, knoten int, conditiontype varchar(255), variable varchar(255), val text,
	child_left int, child_right int, krit varchar(255));
CREATE TABLE portal_wizardask (
	wizardaskid serial PRIMARY KEY, wizardaskname varchar(255), configid int, verticalid int, getname int,
	textgroupname varchar(255), description text);
CREATE TABLE portal_wizardask_records (
	wizardaskid int, nr int, type int, maxrec int, eventnr int, parameters text, textgroupid int, textid int,
	tablecaptionname varchar(255), refid int, processid int);
CREATE TABLE portal_wizardask_types (
	wizardasktype int, name varchar(255), PRIMARY KEY (wizardasktype));
CREATE TABLE portal_wizcont (
	wizardcontinueid serial PRIMARY KEY, name varchar(255), configid int, verticalid int, textgroupid int,
	textid int);
CREATE TABLE portal_wizcont_options (
	wizardcontinueid int, nr int, sortnr int, refid int, textgroupid int, textid int);

-- queries and analyses
CREATE TABLE portal_query (
	queryid serial PRIMARY KEY, name varchar(255), configid int, verticalid int, tableid int, mmformat varchar(255),
	isprivate int, new timestamp, upd timestamp, username varchar(255), textgroupid int, textid int, processid int,
	description text, migrationversion int);
CREATE TABLE portal_query_infoarea (
	queryid int, infonr int, parent_infonr int, tableid int, linkid int, relation varchar(255), optional int,
	maxnr int);
CREATE TABLE portal_query_fields (
	queryid int, infonr int, fieldnr int, fieldid int, flags int);
CREATE TABLE portal_query_sortfields (
	queryid int, infonr int, fieldnr int, fieldid int, sortorder int);
CREATE TABLE portal_query_filter (
	queryid int, infonr int, filternr int, parent_filternr int, condition varchar(255), fieldid int,
	relation varchar(255), aggregation varchar(255), functionname varchar(255));
CREATE TABLE portal_query_filtervalues (
	queryid int, infoid int, filternr int, valuenr int, fieldval text, isparam int, fieldvalnr int, catvalid int,
	fieldid int);
CREATE TABLE portal_stat (
	statid serial PRIMARY KEY, name varchar(255), queryname varchar(255), configid int, verticalid int, maxbars int,
	defaulttype varchar(255), flags int, options int, new timestamp, upd timestamp, username varchar(255),
	processid int, description text, migrationversion int);
CREATE TABLE portal_stat_table (
	statid int, tableid int, infoareaid int, occurrence int);
CREATE TABLE portal_stat_field (
	statid int, tableid int, fieldid int, flags int, default_start varchar(255), default_end varchar(255),
	slices int, listcolnr int, listwidth int, statcategory varchar(255), options text);
CREATE TABLE portal_stat_value (
	statid int, valueid int, valuename varchar(255), valuetype varchar(255), fixedstattype varchar(255),
	parameter varchar(255), options text, textgroupid int, textid int);
CREATE TABLE portal_stat_defaultvalue (
	defaultvalueid int, statid int, stattype varchar(255), tableid int, fieldid int, valuename varchar(255),
	categoryname varchar(255));
CREATE TABLE portal_stat_category (
	statcategoryid serial PRIMARY KEY, name varchar(255), configid int, verticalid int, tableid int, fieldid int,
	othermode int, othertextgroupid int, othertextid int, textgroupid int, textid int);
CREATE TABLE portal_stat_category_value (
	statcategoryid int, valnr int, subcategoryname varchar(255), refvalue varchar(255), textgroupid int, textid int);
CREATE TABLE portal_stat_category_crit (
	statcategoryid int, valnr int, critnr int, crittype varchar(255), valuefrom varchar(255), valueto varchar(255),
	valuefromcatvalid int);
CREATE TABLE portal_stat_charttype (
	statcharttypeid serial PRIMARY KEY, name varchar(255), configid int, displaytype varchar(255),
	displaytypeparameter varchar(255), flags int, displayorder int, textgroupid int, textid int,
	charttypeoptions text);
CREATE TABLE portal_stat_function (
	statfunctionid serial PRIMARY KEY, name varchar(255), functionname varchar(255), configid int, description text);
CREATE TABLE portal_stat_fieldtypes (
	fieldtypemask int, fieldtypename varchar(255), fieldtypeshort varchar(255), PRIMARY KEY (fieldtypemask));
CREATE TABLE portal_stat_flags (
	mask int, name varchar(255), description text, func varchar(255), fieldtypes int, displayorder int,
	PRIMARY KEY (mask));

-- texts and languages
CREATE TABLE portal_textgroup (
	textgroupid serial PRIMARY KEY, name varchar(255), configid int, verticalid int, description text,
	extrainfo text, extrainfo2 text, singledimension int, singledimension_name varchar(255));
CREATE TABLE portal_textgroup_entry (
	textgroupid int, nr int, textid int, configid int);
-- TextGroupDao.FindDefaultAndUserTexts reads portal_text.* and portal_text_custom.* by position.
CREATE TABLE portal_text (
	textid serial PRIMARY KEY, meaning text, default_text text, configid int, is_sealed int);
CREATE TABLE portal_text_lang (
	textid int, langid int, text text, configid int);
CREATE TABLE portal_text_custom (
	textid int, langid int, configid int, text text, meaning text, is_sealed int);
CREATE TABLE portal_language (
	langid int, name varchar(255), export2file int, mmlangid int, mmsublanguage int, parentname varchar(255),
	PRIMARY KEY (langid));
CREATE TABLE portal_language_info (
	langid int, configid int, description text, displayorder int, imagefilename varchar(255),
	activeimagefilename varchar(255));
CREATE TABLE portal_config_language (
	configid int, langid int, exportable int, editable int, visible int);
CREATE TABLE portal_application_textusage (
	usageid serial PRIMARY KEY, configid int, verticalid int, textgroupid int, nr int, storedate timestamp);

-- web configuration
CREATE TABLE portal_webconfig_type (
	webconfigtypeid int, name varchar(255), select_statement text, hasconfigid int, hasverticalid int,
	hasoptions int, PRIMARY KEY (webconfigtypeid));
CREATE TABLE portal_webconfig (
	webconfigid serial PRIMARY KEY, name varchar(255), configid int, verticalid int, webconfigtypeid int,
	textgroupid int, textid int, optionsfrom varchar(255), tableid int, fieldid int, fieldlen int, processid int);
CREATE TABLE portal_webconfig_option (
	webconfigid int, nr int, textvalue varchar(255), textgroupid int, textid int);
CREATE TABLE portal_webconfig_value (
	webconfigvalueid serial PRIMARY KEY, name varchar(255), configid int, verticalid int, textvalue text,
	catvalid int);
CREATE TABLE portal_webconfig_layout (
	webconfiglayoutid serial PRIMARY KEY, name varchar(255), configid int, verticalid int);
CREATE TABLE portal_webconfig_tab (
	webconfiglayoutid int, tabid int, textgroupid int, textid int);
CREATE TABLE portal_webconfig_tabentry (
	webconfiglayoutid int, tabid int, fieldnr int, name varchar(255));

-- Views: texts by group entry, headers with their group, the units of every configuration, and the
-- catalog values, tables, fields and CRM processes that units refer to.
CREATE VIEW portal_textfromid AS
	SELECT e.textgroupid, e.nr, t.textid, t.default_text
	FROM portal_textgroup_entry e JOIN portal_text t ON t.textid = e.textid;

CREATE VIEW portal_allheaders AS
	SELECT h.configid, h.headergroupid, hg.name AS headergroupname, h.headerid,
		COALESCE(s.headername, h.headername, ht.headertypename) AS headername, COALESCE(s.verticalid, hg.verticalid, 0) AS verticalid
	FROM portal_header h
		LEFT JOIN portal_headergroup hg ON hg.headergroupid = h.headergroupid
		LEFT JOIN portal_headertype ht ON ht.headertypeid = h.headertypeid
		LEFT JOIN portal_header_special s ON s.headerid = h.headerid;

-- unittype holds the names of UnitType; parentconfigid is the nearest ancestor configuration that
-- holds a unit of the same type and name.
CREATE VIEW portal_configunits AS
	WITH RECURSIVE units (unittype, id, name, subname, configid, verticalid) AS (
		SELECT 'ActionTemplate', pageid, pagename, NULL, configid, verticalid FROM portal_page
		UNION ALL SELECT 'Analysis', statid, name, NULL, configid, verticalid FROM portal_stat
		UNION ALL SELECT 'AnalysisCategory', statcategoryid, name, NULL, configid, verticalid FROM portal_stat_category
		UNION ALL SELECT 'AnalysisChartType', statcharttypeid, name, NULL, configid, 0 FROM portal_stat_charttype
		UNION ALL SELECT 'AnalysisFunction', statfunctionid, name, NULL, configid, 0 FROM portal_stat_function
		UNION ALL SELECT 'AttributeList', attributeid, name, NULL, configid, verticalid FROM portal_attributelist
		UNION ALL SELECT 'Button', directbuttonid, name, NULL, configid, verticalid FROM portal_directbuttons
		UNION ALL SELECT 'ClientDataModel', datamodelid, datamodelname, NULL, configid, verticalid FROM portal_dm
		UNION ALL SELECT 'DocumentGroup', docgroupid, name, NULL, configid, verticalid FROM portal_docs_group
		UNION ALL SELECT 'Expand', expandid, expandname, NULL, configid, verticalid FROM portal_tableconfig
		UNION ALL SELECT 'FieldControl', fc.fieldconfigid, fg.name, c.name, fc.configid, fg.verticalid
			FROM portal_fieldgroup_control fc JOIN portal_fieldgroup fg ON fg.groupid = fc.groupid
			LEFT JOIN portal_control c ON c.controlid = fc.controlid
		UNION ALL SELECT 'FieldGroup', groupid, name, NULL, configid, verticalid FROM portal_fieldgroup
		UNION ALL SELECT 'FieldLabel', MIN(fieldid), CAST(tableid AS varchar), CAST(fieldid AS varchar), configid, verticalid
			FROM portal_field_label GROUP BY tableid, fieldid, configid, verticalid
		UNION ALL SELECT 'Form', form_id, form_name, NULL, configid, verticalid FROM portal_form
		UNION ALL SELECT 'FormControl', genericcontrolid, controlname, NULL, configid, verticalid FROM portal_generic_control
		UNION ALL SELECT 'Header', h.headerid, hg.name, COALESCE(h.headername, ht.headertypename), h.configid, hg.verticalid
			FROM portal_header h JOIN portal_headergroup hg ON hg.headergroupid = h.headergroupid
			LEFT JOIN portal_headertype ht ON ht.headertypeid = h.headertypeid
		UNION ALL SELECT 'Header', headerid, headername, NULL, configid, verticalid FROM portal_header_special
		UNION ALL SELECT 'HeaderGroup', headergroupid, name, NULL, configid, verticalid FROM portal_headergroup
		UNION ALL SELECT 'Image', imageid, name, NULL, configid, 0 FROM portal_images
		UNION ALL SELECT 'InfoAreaLabel', tableid, CAST(tableid AS varchar), NULL, configid, verticalid FROM portal_infoareas
		UNION ALL SELECT 'LegacyForm', maskid, maskname, NULL, configid, verticalid FROM portal_mask
		UNION ALL SELECT 'Link', relationnameid, CAST(tableid AS varchar), CAST(relatedtableid AS varchar) || '#' || CAST(linkid AS varchar), configid, verticalid
			FROM portal_relationnames
		UNION ALL SELECT 'MenuItem', menuid, label, NULL, configid, verticalid FROM portal_menuitem
		UNION ALL SELECT 'OfflineDataSet', datasetid, name, NULL, configid, verticalid FROM portal_dataset
		UNION ALL SELECT 'Process', proc_id, name, NULL, configid, verticalid FROM portal_proc
		UNION ALL SELECT 'ProcessAsk', wizardaskid, wizardaskname, NULL, configid, verticalid FROM portal_wizardask
		UNION ALL SELECT 'ProcessContinue', wizardcontinueid, name, NULL, configid, verticalid FROM portal_wizcont
		UNION ALL SELECT 'ProcessStep', proc_step_id, name, NULL, configid, verticalid FROM portal_proc_step
		UNION ALL SELECT CASE WHEN tableid IS NULL THEN 'Query' ELSE 'Filter' END, queryid, name, NULL, configid, verticalid FROM portal_query
		UNION ALL SELECT 'QuickSearch', quicksearchid, CAST(quicksearchid AS varchar), NULL, configid, verticalid FROM portal_quicksearch
		UNION ALL SELECT 'Script', controllerscriptid, scriptname, NULL, configid, verticalid FROM portal_controllerscripts
		UNION ALL SELECT 'SearchAndList', searchandlistid, name, NULL, configid, verticalid FROM portal_searchandlist
		UNION ALL SELECT 'TableCaption', tablecaptionid, tablecaptionname, NULL, configid, verticalid FROM portal_table_caption
		UNION ALL SELECT 'TextGroup', textgroupid, name, NULL, configid, verticalid FROM portal_textgroup
		UNION ALL SELECT 'Timeline', timelineid, name, NULL, configid, verticalid FROM portal_timeline
		UNION ALL SELECT 'TreeView', treeviewid, treeviewname, NULL, configid, verticalid FROM portal_treeview
		UNION ALL SELECT 'WebConfigLayout', webconfiglayoutid, name, NULL, configid, verticalid FROM portal_webconfig_layout
		UNION ALL SELECT 'WebConfigParameter', webconfigid, name, NULL, configid, verticalid FROM portal_webconfig
		UNION ALL SELECT 'WebConfigValue', webconfigvalueid, name, NULL, configid, verticalid FROM portal_webconfig_value
		UNION ALL SELECT 'WizardProcess', wizardid, name, NULL, configid, verticalid FROM portal_wizard
		UNION ALL SELECT 'WizardStep', wizardstepid, name, NULL, configid, verticalid FROM portal_wizardstep
	), ancestors (configid, ancestorid, depth) AS (
		SELECT configid, parentid, 1 FROM portal_config WHERE parentid IS NOT NULL AND parentid <> configid
		UNION ALL
		SELECT a.configid, c.parentid, a.depth + 1 FROM ancestors a JOIN portal_config c ON c.configid = a.ancestorid
		WHERE c.parentid IS NOT NULL AND c.parentid <> c.configid AND a.depth < 50
	)
	SELECT u.unittype, u.id, u.name, u.subname, u.configid, u.verticalid,
		(SELECT a.ancestorid FROM ancestors a
		 WHERE a.configid = u.configid AND EXISTS (SELECT 1 FROM units p WHERE p.configid = a.ancestorid AND p.unittype = u.unittype
			AND p.name = u.name AND p.subname IS NOT DISTINCT FROM u.subname AND p.verticalid IN (0, u.verticalid))
		 ORDER BY a.depth LIMIT 1) AS parentconfigid
	FROM units u;

CREATE VIEW portal_catval_usage AS
	SELECT v.catvalid, q.configid, q.verticalid FROM portal_query_filtervalues v JOIN portal_query q ON q.queryid = v.queryid WHERE v.catvalid IS NOT NULL
	UNION ALL SELECT c.valuefromcatvalid, s.configid, s.verticalid FROM portal_stat_category_crit c JOIN portal_stat_category s ON s.statcategoryid = c.statcategoryid
		WHERE c.valuefromcatvalid IS NOT NULL
	UNION ALL SELECT c.catvalid, t.configid, t.verticalid FROM portal_tableconfig_cond c JOIN portal_tableconfig t ON t.expandid = c.expandid WHERE c.catvalid IS NOT NULL
	UNION ALL SELECT c.valuefromcatvalid, t.configid, t.verticalid FROM portal_timeline_criteria c JOIN portal_timeline t ON t.timelineid = c.timelineid
		WHERE c.valuefromcatvalid IS NOT NULL
	UNION ALL SELECT catvalid, configid, verticalid FROM portal_webconfig_value WHERE catvalid IS NOT NULL;

-- Unit types as stored by the unit history, except DataModel, which the data model pages leave out.
CREATE VIEW portal_tableusage AS
	SELECT fg.configid, fg.verticalid, i.tableid, 'FieldGroup' AS unittype, 'InfoArea' AS role, fg.name, NULL AS subname, fg.groupid AS id
		FROM portal_fieldgroup_info i JOIN portal_fieldgroup fg ON fg.groupid = i.groupid
	UNION ALL SELECT configid, verticalid, tableid, 'HeaderGroup', 'InfoArea', name, NULL, headergroupid FROM portal_headergroup WHERE tableid IS NOT NULL
	UNION ALL SELECT configid, verticalid, tableid, 'Button', 'InfoArea', name, NULL, directbuttonid FROM portal_directbuttons WHERE tableid IS NOT NULL
	UNION ALL SELECT configid, verticalid, tableid, 'Expand', 'InfoArea', expandname, NULL, expandid FROM portal_tableconfig WHERE tableid IS NOT NULL
	UNION ALL SELECT configid, verticalid, tableid, 'SearchAndList', 'InfoArea', name, NULL, searchandlistid FROM portal_searchandlist WHERE tableid IS NOT NULL
	UNION ALL SELECT configid, verticalid, tableid, 'TableCaption', 'InfoArea', tablecaptionname, NULL, tablecaptionid FROM portal_table_caption WHERE tableid IS NOT NULL
	UNION ALL SELECT t.configid, t.verticalid, n.tableid, 'TreeView', 'Node', t.treeviewname, CAST(n.infoareanr AS varchar), t.treeviewid
		FROM portal_treeview_table n JOIN portal_treeview t ON t.treeviewid = n.treeviewid
	UNION ALL SELECT t.configid, t.verticalid, i.tableid, 'Timeline', 'InfoArea', t.name, CAST(i.infonr AS varchar), t.timelineid
		FROM portal_timeline_infoarea i JOIN portal_timeline t ON t.timelineid = i.timelineid
	UNION ALL SELECT q.configid, q.verticalid, i.tableid, CASE WHEN q.tableid IS NULL THEN 'Query' ELSE 'Filter' END, 'InfoArea', q.name, CAST(i.infonr AS varchar), q.queryid
		FROM portal_query_infoarea i JOIN portal_query q ON q.queryid = i.queryid
	UNION ALL SELECT s.configid, s.verticalid, t.infoareaid, 'Analysis', 'InfoArea', s.name, NULL, s.statid FROM portal_stat_table t JOIN portal_stat s ON s.statid = t.statid
	UNION ALL SELECT configid, verticalid, tableid, 'InfoAreaLabel', 'Label', NULL, NULL, tableid FROM portal_infoareas
	UNION ALL SELECT configid, verticalid, tableid, 'DocumentGroup', 'InfoArea', name, NULL, docgroupid FROM portal_docs_group WHERE tableid IS NOT NULL
	UNION ALL SELECT configid, verticalid, tableid, 'OfflineDataSet', 'InfoArea', name, NULL, datasetid FROM portal_dataset WHERE tableid IS NOT NULL
	UNION ALL SELECT m.configid, m.verticalid, t.tableid, 'DataModel', 'InfoArea', m.datamodelname, NULL, m.datamodelid
		FROM portal_dm_table t JOIN portal_dm m ON m.datamodelid = t.datamodelid;

CREATE VIEW portal_fieldusage AS
	SELECT fc.configid, fg.verticalid, e.tableid, e.fieldid, 'FieldControl' AS unittype, 'Field' AS role, fg.name, c.name AS subname, fc.fieldconfigid AS id
		FROM portal_fieldgroup_entry e JOIN portal_fieldgroup_control fc ON fc.fieldconfigid = e.fieldconfigid
		JOIN portal_fieldgroup fg ON fg.groupid = fc.groupid LEFT JOIN portal_control c ON c.controlid = fc.controlid
	UNION ALL SELECT fc.configid, fg.verticalid, s.tableid, s.fieldid, 'FieldControl', 'Sort', fg.name, c.name, fc.fieldconfigid
		FROM portal_fieldgroup_sort s JOIN portal_fieldgroup_control fc ON fc.fieldconfigid = s.fieldconfigid
		JOIN portal_fieldgroup fg ON fg.groupid = fc.groupid LEFT JOIN portal_control c ON c.controlid = fc.controlid
	UNION ALL SELECT q.configid, q.verticalid, i.tableid, f.fieldid, CASE WHEN q.tableid IS NULL THEN 'Query' ELSE 'Filter' END, 'Output', q.name, NULL, q.queryid
		FROM portal_query_fields f JOIN portal_query q ON q.queryid = f.queryid
		JOIN portal_query_infoarea i ON i.queryid = f.queryid AND i.infonr = f.infonr
	UNION ALL SELECT q.configid, q.verticalid, i.tableid, f.fieldid, CASE WHEN q.tableid IS NULL THEN 'Query' ELSE 'Filter' END, 'Condition', q.name, NULL, q.queryid
		FROM portal_query_filter f JOIN portal_query q ON q.queryid = f.queryid
		JOIN portal_query_infoarea i ON i.queryid = f.queryid AND i.infonr = f.infonr
	UNION ALL SELECT s.configid, s.verticalid, t.infoareaid, f.fieldid, 'Analysis', 'Field', s.name, NULL, s.statid FROM portal_stat_field f JOIN portal_stat s ON s.statid = f.statid
		JOIN portal_stat_table t ON t.statid = f.statid AND t.tableid = f.tableid
	UNION ALL SELECT configid, verticalid, tableid, fieldid, 'AnalysisCategory', 'Field', name, NULL, statcategoryid FROM portal_stat_category WHERE fieldid IS NOT NULL
	UNION ALL SELECT t.configid, t.verticalid, f.tableid, f.fieldid, 'TableCaption', 'Field', t.tablecaptionname, NULL, t.tablecaptionid
		FROM portal_tc_fields f JOIN portal_table_caption t ON t.tablecaptionid = f.tablecaptionid
	UNION ALL SELECT t.configid, t.verticalid, t.tableid, c.fieldid, 'Expand', 'Condition', t.expandname, NULL, t.expandid
		FROM portal_tableconfig_cond c JOIN portal_tableconfig t ON t.expandid = c.expandid
	UNION ALL SELECT q.configid, q.verticalid, e.tableid, e.fieldid, 'QuickSearch', 'Field', NULL, NULL, q.quicksearchid
		FROM portal_quicksearch_entry e JOIN portal_quicksearch q ON q.quicksearchid = e.quicksearchid
	UNION ALL SELECT configid, verticalid, tableid, fieldid, 'WebConfigParameter', 'Field', name, NULL, webconfigid FROM portal_webconfig WHERE fieldid IS NOT NULL
	UNION ALL SELECT configid, verticalid, tableid, fieldid, 'FieldLabel', 'Label', NULL, NULL, tableid FROM portal_field_label
	UNION ALL SELECT g.configid, g.verticalid, g.tableid, f.fieldid, 'DocumentGroup', 'Field', g.name, NULL, g.docgroupid
		FROM portal_docs_fields f JOIN portal_docs_group g ON g.docgroupid = f.docgroupid
	UNION ALL SELECT m.configid, m.verticalid, f.tableid, f.fieldid, 'DataModel', 'Field', m.datamodelname, NULL, m.datamodelid
		FROM portal_dm_field f JOIN portal_dm m ON m.datamodelid = f.datamodelid;

-- sid and ssid number the item inside the unit (entry, row, item).
CREATE VIEW portal_processusage AS
	SELECT processid, 'MenuItem' AS unittype, menuid AS id, NULL::int AS sid, NULL::int AS ssid, label AS unitname, configid, verticalid
		FROM portal_menuitem WHERE processid IS NOT NULL
	UNION ALL SELECT e.processid, 'MenuItem', m.menuid, e.nr, NULL, m.label, m.configid, m.verticalid
		FROM portal_menuentry e JOIN portal_menuitem m ON m.menuid = e.menuid WHERE e.processid IS NOT NULL
	UNION ALL SELECT processid, 'Button', directbuttonid, NULL, NULL, name, configid, verticalid FROM portal_directbuttons WHERE processid IS NOT NULL
	UNION ALL SELECT i.processid, 'Header', h.headerid, i.nr, NULL, hg.name, h.configid, hg.verticalid
		FROM portal_header_infoareas i JOIN portal_header h ON h.headerid = i.headerid JOIN portal_headergroup hg ON hg.headergroupid = h.headergroupid
		WHERE i.processid IS NOT NULL
	UNION ALL SELECT e.processid, 'QuickSearch', q.quicksearchid, e.nr, NULL, NULL, q.configid, q.verticalid
		FROM portal_quicksearch_entry e JOIN portal_quicksearch q ON q.quicksearchid = e.quicksearchid WHERE e.processid IS NOT NULL
	UNION ALL SELECT t.processid, 'FieldControl', fc.fieldconfigid, t.tab, NULL, fg.name, fc.configid, fg.verticalid
		FROM portal_tabs t JOIN portal_fieldgroup_control fc ON fc.fieldconfigid = t.fieldconfigid JOIN portal_fieldgroup fg ON fg.groupid = fc.groupid
		WHERE t.processid IS NOT NULL
	UNION ALL SELECT i.processid, 'Form', f.form_id, i.form_item_id, NULL, f.form_name, f.configid, f.verticalid
		FROM portal_form_item i JOIN portal_form f ON f.form_id = i.form_id WHERE i.processid IS NOT NULL
	UNION ALL SELECT r.processid, 'LegacyForm', m.maskid, r.tabid, r.rownr, m.maskname, m.configid, m.verticalid
		FROM portal_mask_row r JOIN portal_mask m ON m.maskid = r.maskid WHERE r.processid IS NOT NULL
	UNION ALL SELECT processid, 'Process', proc_id, NULL, NULL, name, configid, verticalid FROM portal_proc WHERE processid IS NOT NULL
	UNION ALL SELECT processid, 'ProcessStep', proc_step_id, NULL, NULL, name, configid, verticalid FROM portal_proc_step WHERE processid IS NOT NULL
	UNION ALL SELECT processid, 'Query', queryid, NULL, NULL, name, configid, verticalid FROM portal_query WHERE processid IS NOT NULL
	UNION ALL SELECT processid, 'Analysis', statid, NULL, NULL, name, configid, verticalid FROM portal_stat WHERE processid IS NOT NULL
	UNION ALL SELECT n.processid, 'TreeView', t.treeviewid, n.infoareanr, NULL, t.treeviewname, t.configid, t.verticalid
		FROM portal_treeview_table n JOIN portal_treeview t ON t.treeviewid = n.treeviewid WHERE n.processid IS NOT NULL
	UNION ALL SELECT processid, 'WebConfigParameter', webconfigid, NULL, NULL, name, configid, verticalid FROM portal_webconfig WHERE processid IS NOT NULL
	UNION ALL SELECT r.processid, 'ProcessAsk', a.wizardaskid, r.nr, NULL, a.wizardaskname, a.configid, a.verticalid
		FROM portal_wizardask_records r JOIN portal_wizardask a ON a.wizardaskid = r.wizardaskid WHERE r.processid IS NOT NULL
	UNION ALL SELECT processid, 'ConfigurationInfo', configid, NULL, NULL, name, configid, 0 FROM portal_config WHERE processid IS NOT NULL;

-- The tables a configuration consists of, in the order an import fills them: unit tables carry the
-- configid; a child table carries the key of its parent (parentkey). idcol is the serial key that an
-- import renumbers; other columns of that name, action_id (an action is a page reference) and every
-- ...textgroupid column are renumbered with it.
CREATE FUNCTION portal_configtables() RETURNS TABLE (tablename text, idcol text, parenttable text, parentkey text, unittype text) AS $$
	VALUES
	('portal_textgroup', 'textgroupid', NULL, NULL, 'TextGroup'), ('portal_textgroup_entry', NULL, NULL, NULL, NULL),
	('portal_text', 'textid', NULL, NULL, NULL), ('portal_text_lang', NULL, NULL, NULL, NULL), ('portal_text_custom', NULL, NULL, NULL, NULL),
	('portal_pageref', 'refid', NULL, NULL, NULL), ('portal_pageref_arguments', NULL, 'portal_pageref', 'refid', NULL),
	('portal_fieldgroup', 'groupid', NULL, NULL, 'FieldGroup'), ('portal_fieldgroup_info', NULL, 'portal_fieldgroup', 'groupid', NULL),
	('portal_headergroup', 'headergroupid', NULL, NULL, 'HeaderGroup'),
	('portal_page', 'pageid', NULL, NULL, 'ActionTemplate'), ('portal_page_arguments', NULL, 'portal_page', 'pageid', NULL),
	('portal_stat', 'statid', NULL, NULL, 'Analysis'), ('portal_stat_table', NULL, 'portal_stat', 'statid', NULL),
	('portal_stat_field', NULL, 'portal_stat', 'statid', NULL), ('portal_stat_value', NULL, 'portal_stat', 'statid', NULL),
	('portal_stat_defaultvalue', NULL, 'portal_stat', 'statid', NULL),
	('portal_stat_category', 'statcategoryid', NULL, NULL, 'AnalysisCategory'),
	('portal_stat_category_value', NULL, 'portal_stat_category', 'statcategoryid', NULL),
	('portal_stat_category_crit', NULL, 'portal_stat_category', 'statcategoryid', NULL),
	('portal_stat_charttype', 'statcharttypeid', NULL, NULL, 'AnalysisChartType'),
	('portal_stat_function', 'statfunctionid', NULL, NULL, 'AnalysisFunction'),
	('portal_directbuttons', 'directbuttonid', NULL, NULL, 'Button'),
	('portal_tableconfig', 'expandid', NULL, NULL, 'Expand'), ('portal_tableconfig_cond', NULL, 'portal_tableconfig', 'expandid', NULL),
	('portal_parenttable', NULL, 'portal_tableconfig', 'expandid', NULL),
	('portal_fieldgroup_control', 'fieldconfigid', NULL, NULL, 'FieldControl'),
	('portal_fieldgroup_entry', NULL, 'portal_fieldgroup_control', 'fieldconfigid', NULL),
	('portal_fieldgroup_attr', NULL, 'portal_fieldgroup_control', 'fieldconfigid', NULL),
	('portal_fieldgroup_sort', NULL, 'portal_fieldgroup_control', 'fieldconfigid', NULL),
	('portal_fielddetails_new', NULL, 'portal_fieldgroup_control', 'fieldconfigid', NULL),
	('portal_tabs', NULL, 'portal_fieldgroup_control', 'fieldconfigid', NULL),
	('portal_tabs_attr', NULL, 'portal_fieldgroup_control', 'fieldconfigid', NULL),
	('portal_tabs_customize', NULL, 'portal_fieldgroup_control', 'fieldconfigid', NULL),
	('portal_field_label', NULL, NULL, NULL, 'FieldLabel'),
	('portal_header', 'headerid', NULL, NULL, 'Header'), ('portal_header_special', NULL, NULL, NULL, NULL),
	('portal_header_buttons', NULL, 'portal_header', 'headerid', NULL), ('portal_header_infoareas', NULL, 'portal_header', 'headerid', NULL),
	('portal_header_links', NULL, 'portal_header', 'headerid', NULL),
	('portal_images', 'imageid', NULL, NULL, 'Image'), ('portal_infoareas', NULL, NULL, NULL, 'InfoAreaLabel'),
	('portal_mask', 'maskid', NULL, NULL, 'LegacyForm'), ('portal_mask_tab', NULL, 'portal_mask', 'maskid', NULL),
	('portal_mask_row', NULL, 'portal_mask', 'maskid', NULL), ('portal_mask_cell', NULL, 'portal_mask', 'maskid', NULL),
	('portal_relationnames', 'relationnameid', NULL, NULL, 'Link'),
	('portal_menuitem', 'menuid', NULL, NULL, 'MenuItem'), ('portal_menu', NULL, 'portal_menuitem', 'menuid', NULL),
	('portal_menuentry', NULL, 'portal_menuitem', 'menuid', NULL), ('portal_menuaction', NULL, 'portal_menuitem', 'menuid', NULL),
	('portal_proc', 'proc_id', NULL, NULL, 'Process'), ('portal_proc_item', 'proc_item_id', 'portal_proc', 'proc_id', NULL),
	('portal_wizardask', 'wizardaskid', NULL, NULL, 'ProcessAsk'), ('portal_wizardask_records', NULL, 'portal_wizardask', 'wizardaskid', NULL),
	('portal_proc_step', 'proc_step_id', NULL, NULL, 'ProcessStep'),
	('portal_proc_step_item', 'proc_step_item_id', 'portal_proc_step', 'proc_step_id', NULL),
	('portal_query', 'queryid', NULL, NULL, 'Query'), ('portal_query_infoarea', NULL, 'portal_query', 'queryid', NULL),
	('portal_query_fields', NULL, 'portal_query', 'queryid', NULL), ('portal_query_sortfields', NULL, 'portal_query', 'queryid', NULL),
	('portal_query_filter', NULL, 'portal_query', 'queryid', NULL), ('portal_query_filtervalues', NULL, 'portal_query', 'queryid', NULL),
	('portal_quicksearch', 'quicksearchid', NULL, NULL, 'QuickSearch'),
	('portal_quicksearch_entry', NULL, 'portal_quicksearch', 'quicksearchid', NULL),
	('portal_searchandlist', 'searchandlistid', NULL, NULL, 'SearchAndList'),
	('portal_table_caption', 'tablecaptionid', NULL, NULL, 'TableCaption'),
	('portal_tc_fields', NULL, 'portal_table_caption', 'tablecaptionid', NULL),
	('portal_tc_special', NULL, 'portal_table_caption', 'tablecaptionid', NULL),
	('portal_tc_special_fields', NULL, 'portal_table_caption', 'tablecaptionid', NULL),
	('portal_treeview', 'treeviewid', NULL, NULL, 'TreeView'), ('portal_treeview_table', NULL, 'portal_treeview', 'treeviewid', NULL),
	('portal_timeline', 'timelineid', NULL, NULL, 'Timeline'), ('portal_timeline_infoarea', NULL, 'portal_timeline', 'timelineid', NULL),
	('portal_timeline_criteria', NULL, 'portal_timeline', 'timelineid', NULL),
	('portal_webconfig_layout', 'webconfiglayoutid', NULL, NULL, 'WebConfigLayout'),
	('portal_webconfig_tab', NULL, 'portal_webconfig_layout', 'webconfiglayoutid', NULL),
	('portal_webconfig_tabentry', NULL, 'portal_webconfig_layout', 'webconfiglayoutid', NULL),
	('portal_webconfig', 'webconfigid', NULL, NULL, 'WebConfigParameter'),
	('portal_webconfig_option', NULL, 'portal_webconfig', 'webconfigid', NULL),
	('portal_webconfig_value', 'webconfigvalueid', NULL, NULL, 'WebConfigValue'),
	('portal_controllerscripts', 'controllerscriptid', NULL, NULL, 'Script'),
	('portal_docs_group', 'docgroupid', NULL, NULL, 'DocumentGroup'), ('portal_docs', NULL, 'portal_docs_group', 'docgroupid', NULL),
	('portal_docs_fields', NULL, 'portal_docs_group', 'docgroupid', NULL), ('portal_docs_formats', NULL, 'portal_docs_group', 'docgroupid', NULL),
	('portal_generic_control', 'genericcontrolid', NULL, NULL, 'FormControl'),
	('portal_wizard', 'wizardid', NULL, NULL, 'WizardProcess'),
	('portal_wizardstep', 'wizardstepid', NULL, NULL, 'WizardStep'),
	('portal_wizardargument', NULL, 'portal_wizardstep', 'wizardstepid', NULL),
	('portal_wizardevent', NULL, 'portal_wizardstep', 'wizardstepid', NULL),
	('portal_wizardparameter', NULL, 'portal_wizardstep', 'wizardstepid', NULL),
	('portal_wizardcondition', NULL, 'portal_wizardstep', 'wizardstepid', NULL),
	('portal_wizardcond_node', NULL, 'portal_wizardstep', 'wizardstepid', NULL),
	('portal_wizcont', 'wizardcontinueid', NULL, NULL, 'ProcessContinue'),
	('portal_wizcont_options', NULL, 'portal_wizcont', 'wizardcontinueid', NULL),
	('portal_attributelist', 'attributeid', NULL, NULL, 'AttributeList'),
	('portal_attribute', NULL, 'portal_attributelist', 'attributeid', NULL),
	('portal_form', 'form_id', NULL, NULL, 'Form'), ('portal_form_item', NULL, 'portal_form', 'form_id', NULL),
	('portal_form_attr', NULL, 'portal_form', 'form_id', NULL), ('portal_form_event', NULL, 'portal_form', 'form_id', NULL),
	('portal_dm', 'datamodelid', NULL, NULL, 'ClientDataModel'), ('portal_dm_table', NULL, 'portal_dm', 'datamodelid', NULL),
	('portal_dm_field', NULL, 'portal_dm', 'datamodelid', NULL), ('portal_dm_relation', NULL, 'portal_dm', 'datamodelid', NULL),
	('portal_dataset', 'datasetid', NULL, NULL, 'OfflineDataSet'),
	('portal_dataset_filter', NULL, 'portal_dataset', 'datasetid', NULL), ('portal_dataset_links', NULL, 'portal_dataset', 'datasetid', NULL),
	('portal_defaultusersettings', 'defaultid', NULL, NULL, NULL),
	('portal_table_pda', NULL, NULL, NULL, NULL), ('portal_table_pda_dep', NULL, 'portal_table_pda', 'tablesettingsid', NULL),
	('portal_language_info', NULL, NULL, NULL, NULL), ('portal_config_language', NULL, NULL, NULL, NULL),
	('portal_package', 'packageid', NULL, NULL, NULL), ('portal_package_unit', NULL, 'portal_package', 'packageid', NULL)
$$ LANGUAGE sql IMMUTABLE;

-- Staging tables of the exports, imports and data model, catalog and process updates: one per
-- configuration table, and lists naming the groups that exported units refer to.
CREATE TABLE tmp_portal_config (LIKE portal_config);
CREATE TABLE tmp_portal_control (LIKE portal_control);
CREATE TABLE tmp_portal_table (LIKE portal_table);
CREATE TABLE tmp_portal_field (LIKE portal_field);
CREATE TABLE tmp_portal_relations (LIKE portal_relations);
CREATE TABLE tmp_portal_process (LIKE portal_process);
CREATE TABLE tmp_portal_process_dep (LIKE portal_process_dep);
CREATE TABLE tmp_portal_textgrouplist (textgroupid int, textgroupname varchar(255), configname varchar(255), verticalid int);
CREATE TABLE tmp_portal_fieldgrouplist (groupid int, name varchar(255), configname varchar(255), verticalid int);
CREATE TABLE tmp_portal_headergrouplist (headergroupid int, headergroupname varchar(255), configname varchar(255), verticalid int);
-- Filled by PORTAL_DETECT_INVALID_TEXT_REFERENCES; TemplateImporter reads columns 2 (link), 5 (unit) and 6 (configuration).
CREATE TABLE tmp_invalid_text_references (tablename varchar(255), unitid int, linkname varchar(255), textgroupid int, textid int,
	unitname varchar(255), configname varchar(255));
DO $$
DECLARE t text;
BEGIN
	FOR t IN SELECT tablename FROM portal_configtables() LOOP
		EXECUTE format('CREATE TABLE %I (LIKE %I)', 'tmp_' || t, t);
	END LOOP;
END $$;

-- The tables an export writes, each a <Table> of the export file.
INSERT INTO portal_tablelist (tablename, mode_subconfig)
	SELECT 'tmp_' || tablename, 1 FROM portal_configtables()
	UNION ALL VALUES ('tmp_portal_config', 1), ('tmp_portal_control', 1), ('tmp_portal_textgrouplist', 1), ('tmp_portal_fieldgrouplist', 1),
		('tmp_portal_headergrouplist', 1);

-- The lists of types that action templates and process asks choose from: the argument types
-- (Contracts.ActionArgumentType), the action flags (Contracts.ActionFlags) and the ask item types
-- (Contracts.ProcessAskItemType).
INSERT INTO portal_page_argumenttypes (argtype, description, must, fixed) VALUES (1, 'Value', 0, 0), (2, 'Record', 0, 0),
	(3, 'Special', 0, 0), (4, 'Form', 0, 0), (5, 'RecordSet', 0, 0), (6, 'Callback', 0, 0), (7, 'Script', 0, 0),
	(8, 'DataSource', 0, 0), (9, 'Row', 0, 0), (10, 'Column', 0, 0), (11, 'Item', 0, 0), (12, 'RowToSelect', 0, 0);
INSERT INTO portal_page_flags (pageflag) VALUES (1), (2), (4), (8), (256), (512), (131072);
INSERT INTO portal_wizardask_types (wizardasktype, name) VALUES (1, 'Favorites'), (2, 'LastRecentUsed'), (3, 'LinkRecords'),
	(4, 'Button'), (5, 'Separator'), (6, 'Text'), (7, 'Caption'), (8, 'StepCaption'), (9, 'Link'), (10, 'ExpandView'),
	(11, 'ConditionIf'), (12, 'ConditionEndIf');

-- The base configuration 0, its version (AssertConfigurationVersion compares it with the web
-- application's assembly version) and the verticals that Sql.VerticalSql knows.
INSERT INTO portal_dbversion (version) VALUES ('8.90');
INSERT INTO portal_vertical (verticalid, verticalname) VALUES (0, 'Default'), (1, 'BB'), (2, 'FS'), (3, 'OTC');
INSERT INTO portal_config (configid, name, parentid, description, pda, updateable) VALUES (0, 'UPDATE_DEFAULT', NULL, 'Base configuration', 0, 1);
INSERT INTO portal_configversion (configname, verticalid, version) VALUES ('UPDATE_DEFAULT', 0, '1.0.0.0'), ('UPDATE_DEFAULT', 1, '1.0.0.0'),
	('UPDATE_DEFAULT', 2, '1.0.0.0'), ('UPDATE_DEFAULT', 3, '1.0.0.0');

-- Stored procedures. The connection calls a procedure as SELECT * FROM name(arguments); each one
-- returns the number of rows it changed.

-- Empties the staging tables.
CREATE FUNCTION portal_drop_upgradetables() RETURNS int AS $$
DECLARE t text;
BEGIN
	FOR t IN SELECT tablename FROM pg_tables WHERE schemaname = current_schema() AND tablename LIKE 'tmp\_%' LOOP
		EXECUTE format('DELETE FROM %I', t);
	END LOOP;
	RETURN 0;
END $$ LANGUAGE plpgsql;

-- Deletes a configuration with all its units.
CREATE FUNCTION portal_delete_configuration(config int) RETURNS int AS $$
DECLARE r record; n int := 0; cnt int;
BEGIN
	FOR r IN SELECT * FROM portal_configtables() WHERE parenttable IS NOT NULL LOOP
		EXECUTE format('DELETE FROM %I WHERE %I IN (SELECT %I FROM %I WHERE configid = $1)', r.tablename, r.parentkey, r.parentkey, r.parenttable)
			USING config;
		GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	END LOOP;
	FOR r IN SELECT * FROM portal_configtables() WHERE parenttable IS NULL LOOP
		EXECUTE format('DELETE FROM %I WHERE configid = $1', r.tablename) USING config;
		GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	END LOOP;
	DELETE FROM portal_config WHERE configid = config;
	GET DIAGNOSTICS cnt = ROW_COUNT;
	RETURN n + cnt;
END $$ LANGUAGE plpgsql;

-- Moves every unit, and the users and logins, of one configuration to another.
CREATE FUNCTION portal_moveallunits(oldid int, newid int) RETURNS int AS $$
DECLARE t text; n int := 0; cnt int;
BEGIN
	FOR t IN SELECT tablename FROM portal_configtables() WHERE parenttable IS NULL UNION ALL VALUES ('portal_user'), ('portal_login') LOOP
		EXECUTE format('UPDATE %I SET configid = $2 WHERE configid = $1', t) USING oldid, newid;
		GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	END LOOP;
	RETURN n;
END $$ LANGUAGE plpgsql;

-- Renames a text group, and the groups of that name that the configuration's descendants hold.
CREATE FUNCTION portal_rename_textgroup(groupid int, config int, vertical int, newname varchar) RETURNS int AS $$
DECLARE oldname varchar; n int;
BEGIN
	SELECT name INTO oldname FROM portal_textgroup WHERE textgroupid = groupid;
	WITH RECURSIVE descendants (configid) AS (
		SELECT configid FROM portal_config WHERE parentid = config AND configid <> config
		UNION SELECT c.configid FROM portal_config c JOIN descendants d ON c.parentid = d.configid)
	UPDATE portal_textgroup SET name = newname
	WHERE textgroupid = groupid OR (name = oldname AND verticalid = vertical AND configid IN (SELECT configid FROM descendants));
	GET DIAGNOSTICS n = ROW_COUNT;
	RETURN n;
END $$ LANGUAGE plpgsql;

-- Merges a configuration's text group (oldgroupid, -1 for none) into the group of that name in its
-- parent (currentgroupid): the child's texts replace the parent's texts of the same number, the
-- others move over; the units of the configuration then refer to the parent's group.
CREATE FUNCTION portal_publish_textgroup_to_parent(currentgroupid int, oldgroupid int, movedconfigid int) RETURNS int AS $$
DECLARE parentconfig int; e record; target int; r record; n int := 0; cnt int;
BEGIN
	IF oldgroupid < 0 OR oldgroupid = currentgroupid THEN
		RETURN 0;
	END IF;
	SELECT configid INTO parentconfig FROM portal_textgroup WHERE textgroupid = currentgroupid;
	FOR e IN SELECT nr, textid FROM portal_textgroup_entry WHERE textgroupid = oldgroupid LOOP
		SELECT textid INTO target FROM portal_textgroup_entry WHERE textgroupid = currentgroupid AND nr = e.nr;
		IF FOUND THEN
			UPDATE portal_text p SET default_text = t.default_text, meaning = t.meaning FROM portal_text t WHERE p.textid = target AND t.textid = e.textid;
			DELETE FROM portal_text_lang WHERE textid = target AND langid IN (SELECT langid FROM portal_text_lang WHERE textid = e.textid);
			UPDATE portal_text_lang SET textid = target, configid = parentconfig WHERE textid = e.textid;
			DELETE FROM portal_textgroup_entry WHERE textgroupid = oldgroupid AND nr = e.nr;
			DELETE FROM portal_text WHERE textid = e.textid;
		ELSE
			UPDATE portal_textgroup_entry SET textgroupid = currentgroupid, configid = parentconfig WHERE textgroupid = oldgroupid AND nr = e.nr;
			UPDATE portal_text SET configid = parentconfig WHERE textid = e.textid;
			UPDATE portal_text_lang SET configid = parentconfig WHERE textid = e.textid;
		END IF;
		n := n + 1;
	END LOOP;
	DELETE FROM portal_textgroup WHERE textgroupid = oldgroupid;
	FOR r IN SELECT k.table_name, k.column_name FROM information_schema.columns k JOIN portal_configtables() t ON t.tablename = k.table_name
		WHERE k.table_schema = current_schema() AND k.column_name LIKE '%textgroupid' AND k.table_name NOT LIKE 'portal\_text%' LOOP
		EXECUTE format('UPDATE %I SET %I = $1 WHERE %I = $2', r.table_name, r.column_name, r.column_name) USING currentgroupid, oldgroupid;
		GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	END LOOP;
	RETURN n;
END $$ LANGUAGE plpgsql;

-- Adds to a client data model the tables and fields that the units of its configuration and the
-- configuration's ancestors use, and the links among its tables, then stamps it.
CREATE FUNCTION ipad_update_dm(modelid int) RETURNS int AS $$
DECLARE m record; n int := 0; cnt int;
BEGIN
	SELECT * INTO m FROM portal_dm WHERE datamodelid = modelid;
	IF NOT FOUND THEN
		RETURN 0;
	END IF;
	CREATE TEMP TABLE IF NOT EXISTS portal_dm_configs (configid int) ON COMMIT DROP;
	DELETE FROM portal_dm_configs;
	INSERT INTO portal_dm_configs
		WITH RECURSIVE hierarchy (configid, parentid, depth) AS (
			SELECT configid, parentid, 0 FROM portal_config WHERE configid = m.configid
			UNION ALL SELECT c.configid, c.parentid, h.depth + 1 FROM portal_config c JOIN hierarchy h ON c.configid = h.parentid
			WHERE h.parentid <> h.configid AND h.depth < 50)
		SELECT configid FROM hierarchy;
	INSERT INTO portal_dm_field (datamodelid, tableid, fieldid)
		SELECT DISTINCT modelid, u.tableid, u.fieldid FROM portal_fieldusage u
		WHERE u.configid IN (SELECT configid FROM portal_dm_configs) AND u.verticalid IN (0, m.verticalid) AND u.unittype <> 'DataModel'
			AND u.tableid IS NOT NULL AND u.fieldid IS NOT NULL
			AND NOT EXISTS (SELECT 1 FROM portal_dm_field f WHERE f.datamodelid = modelid AND f.tableid = u.tableid AND f.fieldid = u.fieldid);
	GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	INSERT INTO portal_dm_table (datamodelid, tableid, flags)
		SELECT DISTINCT modelid, u.tableid, 0 FROM (
			SELECT tableid FROM portal_tableusage WHERE configid IN (SELECT configid FROM portal_dm_configs) AND verticalid IN (0, m.verticalid)
				AND unittype <> 'DataModel'
			UNION SELECT tableid FROM portal_dm_field WHERE datamodelid = modelid) u
		WHERE u.tableid IS NOT NULL AND NOT EXISTS (SELECT 1 FROM portal_dm_table t WHERE t.datamodelid = modelid AND t.tableid = u.tableid);
	GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	INSERT INTO portal_dm_relation (datamodelid, tableid, relatedtableid, linkid)
		SELECT DISTINCT modelid, r.tableid, r.relatedtableid, r.linkid FROM portal_relations r
		WHERE r.verticalid IN (0, m.verticalid)
			AND r.tableid IN (SELECT tableid FROM portal_dm_table WHERE datamodelid = modelid)
			AND r.relatedtableid IN (SELECT tableid FROM portal_dm_table WHERE datamodelid = modelid)
			AND NOT EXISTS (SELECT 1 FROM portal_dm_relation d WHERE d.datamodelid = modelid AND d.tableid = r.tableid
				AND d.relatedtableid = r.relatedtableid AND d.linkid IS NOT DISTINCT FROM r.linkid);
	GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	UPDATE portal_dm SET lastupdate = now() WHERE datamodelid = modelid;
	RETURN n;
END $$ LANGUAGE plpgsql;

-- Takes the CRM data model of a vertical from tmp_portal_table, tmp_portal_field and
-- tmp_portal_relations: new info areas and fields are added, known ones updated (a column of another
-- vertical keeps its value), missing ones marked deleted; the links are replaced.
CREATE FUNCTION portal_upgrade_mminfo(vertical int) RETURNS int AS $$
DECLARE n int := 0; cnt int;
BEGIN
	UPDATE portal_table p SET og = t.og, bbinfoareaid = COALESCE(t.bbinfoareaid, p.bbinfoareaid), fsinfoareaid = COALESCE(t.fsinfoareaid, p.fsinfoareaid),
		otcinfoareaid = COALESCE(t.otcinfoareaid, p.otcinfoareaid), tablename = t.tablename, deleted = 0
	FROM tmp_portal_table t WHERE p.tableid = t.tableid AND p.verticalid = t.verticalid;
	GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	INSERT INTO portal_table (tableid, verticalid, og, bbinfoareaid, fsinfoareaid, otcinfoareaid, tablename, deleted)
		SELECT tableid, verticalid, og, bbinfoareaid, fsinfoareaid, otcinfoareaid, tablename, 0 FROM tmp_portal_table t
		WHERE NOT EXISTS (SELECT 1 FROM portal_table p WHERE p.tableid = t.tableid AND p.verticalid = t.verticalid);
	GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	UPDATE portal_table p SET deleted = 1 WHERE p.verticalid IN (0, vertical) AND COALESCE(p.deleted, 0) = 0
		AND NOT EXISTS (SELECT 1 FROM tmp_portal_table t WHERE t.tableid = p.tableid AND t.verticalid = p.verticalid);

	UPDATE portal_field p SET fieldtextid = t.fieldtextid, fieldname = t.fieldname, type = t.type, ucat = t.ucat, sortable = t.sortable,
		uniquefieldid = COALESCE(t.uniquefieldid, p.uniquefieldid), bbfieldid = COALESCE(t.bbfieldid, p.bbfieldid),
		fsfieldid = COALESCE(t.fsfieldid, p.fsfieldid), otcfieldid = COALESCE(t.otcfieldid, p.otcfieldid),
		catalognr = COALESCE(t.catalognr, p.catalognr), bbcatalognr = COALESCE(t.bbcatalognr, p.bbcatalognr),
		fscatalognr = COALESCE(t.fscatalognr, p.fscatalognr), otccatalognr = COALESCE(t.otccatalognr, p.otccatalognr), deleted = 0
	FROM tmp_portal_field t WHERE p.tableid = t.tableid AND p.fieldid = t.fieldid AND p.verticalid = t.verticalid;
	GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	INSERT INTO portal_field (tableid, fieldid, verticalid, fieldtextid, fieldname, type, ucat, sortable, uniquefieldid, bbfieldid, fsfieldid,
			otcfieldid, catalognr, bbcatalognr, fscatalognr, otccatalognr, deleted)
		SELECT tableid, fieldid, verticalid, fieldtextid, fieldname, type, ucat, sortable, uniquefieldid, bbfieldid, fsfieldid,
			otcfieldid, catalognr, bbcatalognr, fscatalognr, otccatalognr, 0 FROM tmp_portal_field t
		WHERE NOT EXISTS (SELECT 1 FROM portal_field p WHERE p.tableid = t.tableid AND p.fieldid = t.fieldid AND p.verticalid = t.verticalid);
	GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	UPDATE portal_field p SET deleted = 1 WHERE p.verticalid IN (0, vertical) AND COALESCE(p.deleted, 0) = 0
		AND NOT EXISTS (SELECT 1 FROM tmp_portal_field t WHERE t.tableid = p.tableid AND t.fieldid = p.fieldid AND t.verticalid = p.verticalid);

	DELETE FROM portal_relations WHERE verticalid = vertical;
	INSERT INTO portal_relations (tableid, relatedtableid, relationtype, linkid, linkname, verticalid)
		SELECT tableid, relatedtableid, relationtype, linkid, linkname, verticalid FROM tmp_portal_relations;
	GET DIAGNOSTICS cnt = ROW_COUNT;
	RETURN n + cnt;
END $$ LANGUAGE plpgsql;

-- Takes the CRM's access-rights processes of a vertical from tmp_portal_process and
-- tmp_portal_process_dep; processes of the vertical (or of none) that the CRM no longer has go.
CREATE FUNCTION portal_upgrade_crmprocesses(vertical int) RETURNS int AS $$
DECLARE n int := 0; cnt int;
BEGIN
	UPDATE portal_process p SET name = t.name, type = t.type, displayname = t.displayname, extrainfo = t.extrainfo, verticalid = t.verticalid
	FROM tmp_portal_process t WHERE p.processid = t.processid;
	GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	INSERT INTO portal_process (processid, name, type, displayname, extrainfo, verticalid)
		SELECT processid, name, type, displayname, extrainfo, verticalid FROM tmp_portal_process t
		WHERE NOT EXISTS (SELECT 1 FROM portal_process p WHERE p.processid = t.processid);
	GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	DELETE FROM portal_process_dep WHERE parentid IN (SELECT processid FROM tmp_portal_process) OR childid IN (SELECT processid FROM tmp_portal_process);
	DELETE FROM portal_process p WHERE (p.verticalid IS NULL OR p.verticalid = vertical)
		AND NOT EXISTS (SELECT 1 FROM tmp_portal_process t WHERE t.processid = p.processid);
	DELETE FROM portal_process_dep WHERE parentid NOT IN (SELECT processid FROM portal_process) OR childid NOT IN (SELECT processid FROM portal_process);
	INSERT INTO portal_process_dep (parentid, childid, flags, nr) SELECT parentid, childid, flags, nr FROM tmp_portal_process_dep;
	GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	PERFORM setval(pg_get_serial_sequence('portal_process', 'processid'), GREATEST((SELECT max(processid) FROM portal_process), 1));
	RETURN n;
END $$ LANGUAGE plpgsql;

-- Export: the staging tables get the units of a configuration (of the vertical and vertical 0; a
-- vertical below 0 takes all), or only those a package lists, with their child rows, and the lists
-- of the text, field and header groups the units refer to.
CREATE FUNCTION portal_export(config int, vertical int, pkg int) RETURNS int AS $$
DECLARE r record; k record; cond text; n int := 0; cnt int;
BEGIN
	PERFORM portal_drop_upgradetables();
	INSERT INTO tmp_portal_config SELECT * FROM portal_config WHERE configid = config;
	INSERT INTO tmp_portal_control SELECT * FROM portal_control;
	FOR r IN SELECT * FROM portal_configtables() LOOP
		IF r.parenttable IS NOT NULL THEN
			cond := format('%I IN (SELECT %I FROM %I)', r.parentkey, r.parentkey, 'tmp_' || r.parenttable);
		ELSE
			cond := 'configid = $1';
			IF vertical >= 0 AND EXISTS (SELECT 1 FROM information_schema.columns
					WHERE table_schema = current_schema() AND table_name = r.tablename AND column_name = 'verticalid') THEN
				cond := cond || ' AND verticalid IN (0, $2)';
			END IF;
			IF pkg IS NOT NULL THEN
				IF r.tablename = 'portal_package' THEN
					cond := cond || ' AND packageid = $3';
				ELSIF r.tablename = 'portal_textgroup_entry' THEN
					cond := 'textgroupid IN (SELECT textgroupid FROM tmp_portal_textgroup)';
				ELSIF r.tablename IN ('portal_text', 'portal_text_lang', 'portal_text_custom') THEN
					cond := 'textid IN (SELECT textid FROM tmp_portal_textgroup_entry)';
				ELSIF r.tablename = 'portal_header_special' THEN
					cond := 'headerid IN (SELECT headerid FROM tmp_portal_header)';
				ELSIF r.unittype IS NOT NULL AND r.idcol IS NOT NULL THEN
					cond := cond || format(' AND %I IN (SELECT u.id FROM portal_configunits u JOIN portal_package_unit p ON p.unittype = u.unittype'
						' AND p.name = u.name AND p.subname IS NOT DISTINCT FROM u.subname WHERE p.packageid = $3 AND u.configid = $1 AND u.unittype = %L)',
						r.idcol, r.unittype);
				ELSE
					CONTINUE;
				END IF;
			END IF;
		END IF;
		EXECUTE format('INSERT INTO %I SELECT * FROM %I WHERE ', 'tmp_' || r.tablename, r.tablename) || cond USING config, vertical, pkg;
		GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	END LOOP;
	IF pkg IS NOT NULL THEN
		-- the actions the package's units call
		FOR k IN SELECT table_name, column_name FROM information_schema.columns WHERE table_schema = current_schema()
			AND table_name LIKE 'tmp\_portal\_%' AND column_name IN ('refid', 'action_id') AND table_name NOT LIKE 'tmp\_portal\_pageref%' LOOP
			EXECUTE format('INSERT INTO tmp_portal_pageref SELECT * FROM portal_pageref WHERE refid IN (SELECT %I FROM %I)'
				' AND refid NOT IN (SELECT refid FROM tmp_portal_pageref)', k.column_name, k.table_name);
		END LOOP;
		INSERT INTO tmp_portal_pageref_arguments SELECT * FROM portal_pageref_arguments WHERE refid IN (SELECT refid FROM tmp_portal_pageref);
	END IF;
	INSERT INTO tmp_portal_fieldgrouplist (groupid, name, configname, verticalid)
		SELECT g.groupid, g.name, c.name, g.verticalid FROM portal_fieldgroup g JOIN portal_config c ON c.configid = g.configid
		WHERE g.groupid IN (SELECT groupid FROM tmp_portal_fieldgroup_control UNION SELECT groupid FROM tmp_portal_fieldgroup);
	INSERT INTO tmp_portal_headergrouplist (headergroupid, headergroupname, configname, verticalid)
		SELECT g.headergroupid, g.name, c.name, g.verticalid FROM portal_headergroup g JOIN portal_config c ON c.configid = g.configid
		WHERE g.headergroupid IN (SELECT headergroupid FROM tmp_portal_header UNION SELECT headergroupid FROM tmp_portal_headergroup);
	FOR k IN SELECT table_name, column_name FROM information_schema.columns WHERE table_schema = current_schema()
		AND table_name LIKE 'tmp\_portal\_%' AND column_name LIKE '%textgroupid' AND table_name NOT LIKE '%list' LOOP
		EXECUTE format('INSERT INTO tmp_portal_textgrouplist (textgroupid, textgroupname, configname, verticalid)'
			' SELECT g.textgroupid, g.name, c.name, g.verticalid FROM portal_textgroup g JOIN portal_config c ON c.configid = g.configid'
			' WHERE g.textgroupid IN (SELECT %I FROM %I) AND g.textgroupid NOT IN (SELECT textgroupid FROM tmp_portal_textgrouplist)',
			k.column_name, k.table_name);
	END LOOP;
	RETURN n;
END $$ LANGUAGE plpgsql;

CREATE FUNCTION portal_create_exporttables(config int, vertical int) RETURNS int AS $$
	SELECT portal_export(config, vertical, NULL);
$$ LANGUAGE sql;

CREATE FUNCTION portal_create_exportpackage(pkg int, vertical int) RETURNS int AS $$
	SELECT portal_export((SELECT configid FROM portal_package WHERE packageid = $1), $2, $1);
$$ LANGUAGE sql;

-- Import: the staged units replace the target configuration's units (all of them, or for a package
-- those of the types and names the package lists) of the import's vertical and vertical 0. Serial
-- keys are renumbered and references follow them; a reference to a group the import does not hold
-- is looked up by the group's name and configuration in the lists.
CREATE FUNCTION portal_import(target int, vertical int, pkg boolean) RETURNS int AS $$
DECLARE r record; k record; cols text; exprs text; ref text; expr text; n int := 0; cnt int; hasvertical boolean;
BEGIN
	CREATE TEMP TABLE IF NOT EXISTS portal_idmap (tablename text, oldid int, newid int) ON COMMIT DROP;
	DELETE FROM portal_idmap;
	-- the units the staged ones replace
	CREATE TEMP TABLE IF NOT EXISTS portal_replaced (tablename text, id int) ON COMMIT DROP;
	DELETE FROM portal_replaced;
	IF pkg THEN
		INSERT INTO portal_replaced SELECT t.tablename, u.id FROM portal_configunits u
			JOIN tmp_portal_package_unit p ON p.unittype = u.unittype AND p.name = u.name AND p.subname IS NOT DISTINCT FROM u.subname
			JOIN portal_configtables() t ON (t.unittype = u.unittype OR (u.unittype = 'Filter' AND t.unittype = 'Query')) AND t.idcol IS NOT NULL
			WHERE u.configid = target AND u.verticalid IN (0, vertical);
	ELSE
		FOR r IN SELECT * FROM portal_configtables() WHERE parenttable IS NULL AND idcol IS NOT NULL AND tablename <> 'portal_text' LOOP
			hasvertical := EXISTS (SELECT 1 FROM information_schema.columns WHERE table_schema = current_schema()
				AND table_name = r.tablename AND column_name = 'verticalid');
			EXECUTE format('INSERT INTO portal_replaced SELECT $1, %I FROM %I WHERE configid = $2', r.idcol, r.tablename)
				|| CASE WHEN hasvertical THEN ' AND verticalid IN (0, $3)' ELSE '' END USING r.tablename, target, vertical;
		END LOOP;
	END IF;
	DELETE FROM portal_text_lang WHERE textid IN (SELECT e.textid FROM portal_textgroup_entry e JOIN portal_replaced rp ON rp.id = e.textgroupid
		AND rp.tablename = 'portal_textgroup');
	DELETE FROM portal_text_custom WHERE textid IN (SELECT e.textid FROM portal_textgroup_entry e JOIN portal_replaced rp ON rp.id = e.textgroupid
		AND rp.tablename = 'portal_textgroup');
	DELETE FROM portal_text WHERE textid IN (SELECT e.textid FROM portal_textgroup_entry e JOIN portal_replaced rp ON rp.id = e.textgroupid
		AND rp.tablename = 'portal_textgroup');
	DELETE FROM portal_textgroup_entry WHERE textgroupid IN (SELECT id FROM portal_replaced WHERE tablename = 'portal_textgroup');
	DELETE FROM portal_header_special WHERE headerid IN (SELECT id FROM portal_replaced WHERE tablename = 'portal_header');
	FOR r IN SELECT * FROM portal_configtables() WHERE parenttable IS NOT NULL LOOP
		IF EXISTS (SELECT 1 FROM portal_configtables() t WHERE t.tablename = r.parenttable AND t.idcol IS NOT NULL) THEN
			EXECUTE format('DELETE FROM %I WHERE %I IN (SELECT id FROM portal_replaced WHERE tablename = $1)', r.tablename, r.parentkey)
				USING r.parenttable;
		ELSIF NOT pkg THEN
			EXECUTE format('DELETE FROM %I WHERE %I IN (SELECT %I FROM %I WHERE configid = $1)', r.tablename, r.parentkey, r.parentkey, r.parenttable)
				USING target;
		END IF;
	END LOOP;
	FOR r IN SELECT * FROM portal_configtables() WHERE parenttable IS NULL
		AND tablename NOT IN ('portal_textgroup_entry', 'portal_text', 'portal_text_lang', 'portal_text_custom') LOOP
		IF r.idcol IS NOT NULL THEN
			EXECUTE format('DELETE FROM %I WHERE %I IN (SELECT id FROM portal_replaced WHERE tablename = $1)', r.tablename, r.idcol)
				USING r.tablename;
		ELSIF NOT pkg AND r.tablename <> 'portal_header_special' THEN
			hasvertical := EXISTS (SELECT 1 FROM information_schema.columns WHERE table_schema = current_schema()
				AND table_name = r.tablename AND column_name = 'verticalid');
			EXECUTE format('DELETE FROM %I WHERE configid = $1', r.tablename) || CASE WHEN hasvertical THEN ' AND verticalid IN (0, $2)' ELSE '' END
				USING target, vertical;
		END IF;
	END LOOP;

	-- new keys for the staged rows
	FOR r IN SELECT * FROM portal_configtables() WHERE idcol IS NOT NULL LOOP
		IF pkg AND r.tablename IN ('portal_package') THEN
			CONTINUE;
		END IF;
		EXECUTE format('INSERT INTO portal_idmap SELECT $1, %I, nextval(pg_get_serial_sequence($1, $2)) FROM (SELECT DISTINCT %I FROM %I WHERE %I IS NOT NULL) s',
			r.idcol, r.idcol, 'tmp_' || r.tablename, r.idcol) USING r.tablename, r.idcol;
	END LOOP;

	FOR r IN SELECT * FROM portal_configtables() LOOP
		IF pkg AND r.tablename IN ('portal_package', 'portal_package_unit') THEN
			CONTINUE;
		END IF;
		cols := NULL; exprs := NULL;
		FOR k IN SELECT column_name FROM information_schema.columns WHERE table_schema = current_schema() AND table_name = r.tablename
			ORDER BY ordinal_position LOOP
			ref := NULL;
			IF k.column_name = 'configid' THEN
				expr := target::text;
			ELSE
				IF k.column_name = 'action_id' THEN
					ref := 'portal_pageref';
				ELSIF k.column_name LIKE '%textgroupid' THEN
					ref := 'portal_textgroup';
				ELSIF k.column_name <> 'textid' OR r.tablename LIKE 'portal\_text%' THEN
					SELECT t.tablename INTO ref FROM portal_configtables() t WHERE t.idcol = k.column_name;
				END IF;
				IF ref IS NULL THEN
					expr := format('s.%I', k.column_name);
				ELSE
					expr := format('(SELECT m.newid FROM portal_idmap m WHERE m.tablename = %L AND m.oldid = s.%I)', ref, k.column_name);
					IF ref = 'portal_textgroup' THEN
						expr := expr || format(', (SELECT g.textgroupid FROM tmp_portal_textgrouplist l JOIN portal_config c ON c.name = l.configname'
							' JOIN portal_textgroup g ON g.configid = c.configid AND g.name = l.textgroupname AND g.verticalid = l.verticalid'
							' WHERE l.textgroupid = s.%I LIMIT 1)', k.column_name);
					ELSIF ref = 'portal_fieldgroup' THEN
						expr := expr || format(', (SELECT g.groupid FROM tmp_portal_fieldgrouplist l JOIN portal_config c ON c.name = l.configname'
							' JOIN portal_fieldgroup g ON g.configid = c.configid AND g.name = l.name AND g.verticalid = l.verticalid'
							' WHERE l.groupid = s.%I LIMIT 1)', k.column_name);
					ELSIF ref = 'portal_headergroup' THEN
						expr := expr || format(', (SELECT g.headergroupid FROM tmp_portal_headergrouplist l JOIN portal_config c ON c.name = l.configname'
							' JOIN portal_headergroup g ON g.configid = c.configid AND g.name = l.headergroupname AND g.verticalid = l.verticalid'
							' WHERE l.headergroupid = s.%I LIMIT 1)', k.column_name);
					END IF;
					expr := format('COALESCE(%s, s.%I)', expr, k.column_name);
				END IF;
			END IF;
			cols := COALESCE(cols || ', ', '') || quote_ident(k.column_name);
			exprs := COALESCE(exprs || ', ', '') || expr;
		END LOOP;
		EXECUTE format('INSERT INTO %I (%s) SELECT %s FROM %I s', r.tablename, cols, exprs, 'tmp_' || r.tablename);
		GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	END LOOP;
	RETURN n;
END $$ LANGUAGE plpgsql;

-- The import's vertical is the one of the bulk load row TemplateImporter wrote for it.
CREATE FUNCTION portal_upgrade_configfromtmp() RETURNS int AS $$
	SELECT portal_import(
		(SELECT c.configid FROM portal_config c JOIN tmp_portal_config t ON t.name = c.name ORDER BY c.configid LIMIT 1),
		COALESCE((SELECT verticalid FROM portal_bulkload WHERE status = 1 ORDER BY bulkloadid DESC LIMIT 1), 0), false);
$$ LANGUAGE sql;

-- The staged package definitions replace the target configuration's packages of the same name.
CREATE FUNCTION portal_upgrade_packagedef(target int) RETURNS int AS $$
DECLARE p record; newid int; n int := 0;
BEGIN
	FOR p IN SELECT * FROM tmp_portal_package LOOP
		DELETE FROM portal_package_unit WHERE packageid IN (SELECT packageid FROM portal_package WHERE configid = target AND name = p.name);
		DELETE FROM portal_package WHERE configid = target AND name = p.name;
		INSERT INTO portal_package (name, description, configid, verticalid, flags, source, imported, textgroupnameprefix)
			VALUES (p.name, p.description, target, p.verticalid, p.flags, p.source, 1, p.textgroupnameprefix) RETURNING packageid INTO newid;
		INSERT INTO portal_package_unit (packageid, unitid, unittype, name, subname, description, flags, import, export)
			SELECT newid, unitid, unittype, name, subname, description, flags, import, export FROM tmp_portal_package_unit WHERE packageid = p.packageid;
		n := n + 1;
	END LOOP;
	RETURN n;
END $$ LANGUAGE plpgsql;

CREATE FUNCTION portal_upgrade_package(target int) RETURNS int AS $$
	SELECT portal_import(target, COALESCE((SELECT verticalid FROM portal_bulkload WHERE status = 1 ORDER BY bulkloadid DESC LIMIT 1), 0), true);
$$ LANGUAGE sql;

-- Staged text references (a ...textgroupid column with its ...textid column, the text's number in
-- the group) that point at a text neither the staged texts nor the database's group of that name hold.
CREATE FUNCTION portal_invalid_text_references() RETURNS TABLE (tablename text, textgroupcol text, textcol text, invalid text) AS $$
	SELECT k.table_name::text, k.column_name::text, t.column_name::text,
		format('%1$I.%2$I IS NOT NULL AND %1$I.%3$I IS NOT NULL'
			' AND NOT EXISTS (SELECT 1 FROM tmp_portal_textgroup_entry e WHERE e.textgroupid = %1$I.%2$I AND e.nr = %1$I.%3$I)'
			' AND NOT EXISTS (SELECT 1 FROM tmp_portal_textgrouplist l JOIN portal_config c ON c.name = l.configname'
			' JOIN portal_textgroup g ON g.configid = c.configid AND g.name = l.textgroupname AND g.verticalid = l.verticalid'
			' JOIN portal_textgroup_entry e ON e.textgroupid = g.textgroupid AND e.nr = %1$I.%3$I WHERE l.textgroupid = %1$I.%2$I)',
			k.table_name, k.column_name, t.column_name)
	FROM information_schema.columns k JOIN information_schema.columns t ON t.table_schema = k.table_schema AND t.table_name = k.table_name
		AND t.column_name = left(k.column_name, length(k.column_name) - length('textgroupid')) || 'textid'
	WHERE k.table_schema = current_schema() AND k.table_name LIKE 'tmp\_portal\_%' AND k.column_name LIKE '%textgroupid'
		AND k.table_name NOT LIKE 'tmp\_portal\_text%';
$$ LANGUAGE sql STABLE;

CREATE FUNCTION portal_detect_invalid_text_references() RETURNS int AS $$
DECLARE r record; n int := 0; cnt int;
BEGIN
	DELETE FROM tmp_invalid_text_references;
	FOR r IN SELECT * FROM portal_invalid_text_references() LOOP
		EXECUTE format('INSERT INTO tmp_invalid_text_references SELECT %L, NULL, %L, %I.%I, %I.%I, NULL,'
			' (SELECT l.configname FROM tmp_portal_textgrouplist l WHERE l.textgroupid = %I.%I LIMIT 1) FROM %I WHERE ',
			r.tablename, r.tablename || '.' || r.textgroupcol, r.tablename, r.textgroupcol, r.tablename, r.textcol, r.tablename, r.textgroupcol,
			r.tablename) || r.invalid;
		GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	END LOOP;
	RETURN n;
END $$ LANGUAGE plpgsql;

CREATE FUNCTION portal_delete_invalid_text_references() RETURNS int AS $$
DECLARE r record; n int := 0; cnt int;
BEGIN
	FOR r IN SELECT * FROM portal_invalid_text_references() LOOP
		EXECUTE format('UPDATE %I SET %I = NULL, %I = NULL WHERE ', r.tablename, r.textgroupcol, r.textcol) || r.invalid;
		GET DIAGNOSTICS cnt = ROW_COUNT; n := n + cnt;
	END LOOP;
	RETURN n;
END $$ LANGUAGE plpgsql;

-- The base configuration's units that the code presumes: the validators read the action templates, buttons, text
-- groups, web configuration parameters (of which they check Style) and layouts and wizards of a configuration's
-- hierarchy through DAOs that answer null, not an empty list, when there are none. They take id 0, so the units a
-- designer makes still count from 1. And the field control types (FieldControlType) that the field controls, the
-- units' views and CompareConfigurations.aspx name.
INSERT INTO portal_page (pageid, pagename, configid, verticalid, flags, call) VALUES (0, 'Process', 0, 0, 0, 'Process');
INSERT INTO portal_directbuttons (directbuttonid, name, configid, verticalid, flags, processid) VALUES (0, 'Default', 0, 0, 0, -1);
INSERT INTO portal_textgroup (textgroupid, name, configid, verticalid) VALUES (0, 'SelfAdmin_FieldControl', 0, 0);
INSERT INTO portal_webconfig (webconfigid, name, configid, verticalid, textgroupid, textid) VALUES (0, 'Style', 0, 0, -1, -1);
INSERT INTO portal_webconfig_layout (webconfiglayoutid, name, configid, verticalid) VALUES (0, 'Default', 0, 0);
INSERT INTO portal_wizard (wizardid, name, configid, verticalid, wizardstartstep) VALUES (0, 'Default', 0, 0, 'Default');
INSERT INTO portal_wizardstep (wizardstepid, name, configid, verticalid) VALUES (0, 'Default', 0, 0);
INSERT INTO portal_control (controlid, name) VALUES (0, 'Details'), (1, 'List'), (3, 'Search'), (4, 'Edit'), (6, 'Matchup'),
	(7, 'MatchupList'), (12, 'MiniDetails');
