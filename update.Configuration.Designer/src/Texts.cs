namespace update.Configuration.Designer
{
    using System.CodeDom.Compiler;

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public static class Texts
    {
        #region Fields

        public const string TxtHome = "Startpage";
        public const string TxtTableView = "Table-View";
        public const string TxtStrings = "Texts";
        public const string TxtMenus = "Menus";
        public const string TxtFields = "Fields";
        public const string TxtObjects = "ObjectView";
        public const string TxtXSelHighlight = "XSelHighlight";
        public const string TxtXSelRights = "XSelRights";
        public const string TxtCustomize = "Customizepage";
        public const string TxtLeftFrame = "Left Frame";
        public const string TxtTableCaptions = "Table Captions";
        public const string TxtTableSettings = "Table Settings";
        public const string TxtFieldDetails = "Field Details";
        public const string TxtQuestionnaire = "Questionnaire Fields";
        public const string TxtTableOverview = "Table Overview";
        public const string TxtNewConfig = "New Configuration";
        public const string TxtWizard = "Wizard";
        public const string TxtDocuments = "Documents";
        public const string TxtPages = "Pages";
        public const string TxtImages = "Images";
        public const string TxtHeaders = "Headers";
        public const string TxtDirectButtons = "DirectButtons";
        public const string TxtLanguages = "Languages";
        public const string TxtWebConfig = "Web Configuration";

        #endregion
    }
}
