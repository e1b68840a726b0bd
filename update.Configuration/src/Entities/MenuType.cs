namespace update.Configuration.Entities
{
    #region Using Directives

    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;

    #endregion

    /// <summary>
    /// The MenuType entity as defined by the XmlEntityAttribute.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("MenuType")]
    internal class MenuType : EntityBase
    {
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public MenuType()
        {
        }
        #endregion

        #region Public properties
        public string Description { get; set; }
        
        public bool Visible { get; set; }
        
        public string MenuGroup { get; set; }
        
        public int GroupOrder { get; set; }
        #endregion

        #region Overridden methods
        protected override string XmlElementName
        {
            get { return "MenuType"; }
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "Description":
                    if (reader.IsEmptyElement)
                    {
                        Description = string.Empty;
                        reader.Read();
                    }
                    else		
                    {
                        Description = reader.ReadElementContentAsString();
                    }
                    break;
                
                case "Visible":
                    if (reader.IsEmptyElement)
                    {
                        Visible = false;
                        reader.Read();
                    }
                    else		
                    {
                        Visible = reader.ReadElementContentAsBoolean();
                    }
                    break;
                
                case "MenuGroup":
                    if (reader.IsEmptyElement)
                    {
                        MenuGroup = string.Empty;
                        reader.Read();
                    }
                    else		
                    {
                        MenuGroup = reader.ReadElementContentAsString();
                    }
                    break;
                
                case "GroupOrder":
                    if (reader.IsEmptyElement)
                    {
                        GroupOrder = 0;
                        reader.Read();
                    }
                    else		
                    {
                        GroupOrder = reader.ReadElementContentAsInt();
                    }
                    break;
                
                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);

            if (Description != null)
            {
                writer.WriteStartElement("Description");
                writer.WriteValue(Description);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("Visible");
            writer.WriteValue(Visible);
            writer.WriteEndElement();

            if (MenuGroup != null)
            {
                writer.WriteStartElement("MenuGroup");
                writer.WriteValue(MenuGroup);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("GroupOrder");
            writer.WriteValue(GroupOrder);
            writer.WriteEndElement();
        }

        protected override object CreateClone()
        {
            return new MenuType(this);
        }
        #endregion

        #region Protected constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>		
        /// <param name="obj">The original object.</param>
        protected MenuType(MenuType obj)
            : base(obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            Description = obj.Description;
            Visible = obj.Visible;
            MenuGroup = obj.MenuGroup;
            GroupOrder = obj.GroupOrder;
        }
        #endregion
    }
}
