namespace update.Crm.Xml {
    using System;
    using System.Xml;

    /// <summary>
    /// Event data carrying an <see cref="System.Xml.XmlWriter"/> and the business object being written.
    /// </summary>
    public class XmlWriterBusinessObjectEventArgs : EventArgs {
        public XmlWriter XmlWriter { get; set; }
        public update.Crm.Contracts.BusinessObjects.IBusinessObject BusinessObject { get; set; }
    }
}
