namespace update.Configuration.Entities
{
    using update.Configuration.Lib;

    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;

    /// <summary>
    /// Represents a legacy form control.
    /// </summary>
    [GeneratedCode( "update.datamodel.codegenerator", "8.0" )]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("LegacyFormControl")]
    internal class LegacyFormControl : EntityBase
    {
        #region Constructors and Finalizer
        /// <summary>
        /// Initializes a new instance of the <see cref="LegacyFormControl"/> class.
        /// </summary>
        public LegacyFormControl()
        {
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the ClassName.
        /// </summary>
        public string ClassName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ControlType.
        /// </summary>
        public string ControlType
        {
            get;
            set;
        }

        #endregion

        #region Explicit Interface Properties
        /// <summary>
        /// Gets the name of the XML element this entity is serialized to.
        /// </summary>
        protected override string XmlElementName
        {
            get
            {
                return "LegacyFormControl";
            }
        }
        #endregion

        #region Explicit Interface Methods

        /// <summary>
        /// Reads a property value with the specified name from the current <see cref="T:System.Xml.XmlReader"/> element.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> to use.</param>
        /// <remarks>
        /// <b>Implementors:</b> If you override this member and handle properties manually it is not required to call the base method for them.
        /// </remarks>
        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "ClassName":
                    if (reader.IsEmptyElement)
                    {
                        this.ClassName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.ClassName = reader.ReadElementContentAsString();
                    }
                    break;

                case "ControlType":
                    if (reader.IsEmptyElement)
                    {
                        this.ControlType = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.ControlType = reader.ReadElementContentAsString();
                    }
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        /// <summary>
        /// Writes all properties of the current entity to the specified <see cref="T:System.Xml.XmlWriter"/>.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/> to use.</param>
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);

            if (this.ClassName != null)
            {
                writer.WriteStartElement("ClassName");
                writer.WriteValue(this.ClassName);
                writer.WriteEndElement();
            }

            if (this.ControlType != null)
            {
                writer.WriteStartElement("ControlType");
                writer.WriteValue(this.ControlType);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// When overridden, return a shallow copy of the the current <see cref="T:update.Lib.Contracts.ICloneable"/>.
        /// </summary>
        /// <returns>A shallow copy of the current <see cref="T:update.Lib.Contracts.ICloneable"/>.</returns>
        protected override object CreateClone()
        {
            return new LegacyFormControl(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LegacyFormControl"/> class.
        /// </summary>
        /// <param name="obj">The object to clone from.</param>
        /// <exception cref="System.ArgumentNullException">If <c>obj</c> is <c>null</c>.</exception>
        protected LegacyFormControl(LegacyFormControl obj)
 			: base(obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			this.ClassName = obj.ClassName;
			this.ControlType = obj.ControlType;
		}

        #endregion
    }
}
