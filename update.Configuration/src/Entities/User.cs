using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Represents a database User row.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverageAttribute]
    [ConfigurationEntity("User")]
    internal class User : EntityBase
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the User class.
        /// </summary>
        public User()
        {
            ProcessId = -1;
        }

        #endregion Initialization

        #region Properties

        #region Table Columns

        /// <summary>
        /// Gets or sets the UserName.
        /// </summary>
        public string UserName
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the NewOnChange.
        /// </summary>
        public int NewOnChange
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the Application.
        /// </summary>
        public string Application
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the LoginType.
        /// </summary>
        public int LoginType
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the HasDynamicParent.
        /// </summary>
        public bool HasDynamicParent
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the DynamicParentConfigId.
        /// </summary>
        public int DynamicParentConfigId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the ProcessId.
        /// </summary>
        public int ProcessId
        {
            get; set;
        }

        #endregion Table Columns

        #endregion Properties

        #region Constants

        /// <summary>
        /// Xml element name of the User entity.
        /// </summary>
        protected override string XmlElementName
        {
            get { return "User"; }
        }

        #endregion Constants

        #region Xml serializing

        /// <summary>
        /// Invoked when child xml element is detected.
        /// </summary>
        /// <param name="reader">Xml reader positioned at the enclosed xml element.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "UserName":
                    if (reader.IsEmptyElement) { UserName = string.Empty; reader.Read(); }
                    else UserName = reader.ReadElementContentAsString();
                    break;
                case "NewOnChange":
                    if (reader.IsEmptyElement) { NewOnChange = 0; reader.Read(); }
                    else NewOnChange = reader.ReadElementContentAsInt();
                    break;
                case "Application":
                    if (reader.IsEmptyElement) { Application = string.Empty; reader.Read(); }
                    else Application = reader.ReadElementContentAsString();
                    break;
                case "LoginType":
                    if (reader.IsEmptyElement) { LoginType = 0; reader.Read(); }
                    else LoginType = reader.ReadElementContentAsInt();
                    break;
                case "HasDynamicParent":
                    if (reader.IsEmptyElement) { HasDynamicParent = false; reader.Read(); }
                    else HasDynamicParent = reader.ReadElementContentAsBoolean();
                    break;
                case "DynamicParentConfigId":
                    if (reader.IsEmptyElement) { DynamicParentConfigId = 0; reader.Read(); }
                    else DynamicParentConfigId = reader.ReadElementContentAsInt();
                    break;
                case "ProcessId":
                    if (reader.IsEmptyElement) { ProcessId = 0; reader.Read(); }
                    else ProcessId = reader.ReadElementContentAsInt();
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        /// <summary>
        /// Writes the User properties as xml elements.
        /// </summary>
        /// <param name="writer">XmlWriter used for serializing.</param>
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            if (UserName != null) { writer.WriteStartElement("UserName"); writer.WriteValue(UserName); writer.WriteEndElement(); }
            writer.WriteStartElement("NewOnChange");
            writer.WriteValue(NewOnChange);
            writer.WriteEndElement();
            if (Application != null) { writer.WriteStartElement("Application"); writer.WriteValue(Application); writer.WriteEndElement(); }
            writer.WriteStartElement("LoginType");
            writer.WriteValue(LoginType);
            writer.WriteEndElement();
            writer.WriteStartElement("HasDynamicParent");
            writer.WriteValue(HasDynamicParent);
            writer.WriteEndElement();
            writer.WriteStartElement("DynamicParentConfigId");
            writer.WriteValue(DynamicParentConfigId);
            writer.WriteEndElement();
            writer.WriteStartElement("ProcessId");
            writer.WriteValue(ProcessId);
            writer.WriteEndElement();
        }

        protected override object CreateClone()
        {
            return new User(this);
        }

        protected User(User obj)
            : base(obj)
        {
            if (obj == null) throw new System.ArgumentNullException("obj");

            UserName = obj.UserName;
            NewOnChange = obj.NewOnChange;
            Application = obj.Application;
            LoginType = obj.LoginType;
            HasDynamicParent = obj.HasDynamicParent;
            DynamicParentConfigId = obj.DynamicParentConfigId;
            ProcessId = obj.ProcessId;
        }

        #endregion Xml serializing

    }
}
