/*
 * Contract for reading business object templates from XML and applying one by name.
 */
namespace update.Crm.Schema {
    using System.Xml;
    using update.Crm.Contracts.BusinessObjects;
    internal interface IBusinessObjectTemplateProvider {
        bool ApplyTemplate(IBusinessObject bo, string templateName);
        void InitTemplates(XmlNode templateNode);
    }
}
