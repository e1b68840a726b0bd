namespace update.Configuration.Entities
{
    using update.Configuration.Lib;

    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;

    /// <summary>
    /// Represents a legacy form parameter.
    /// </summary>
    [GeneratedCode( "update.datamodel.codegenerator", "8.0" )]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("LegacyFormParameter")]
    internal class LegacyFormParameter : EntityBase
    {
        #region Constructors and Finalizer
        /// <summary>
        /// Initializes a new instance of the <see cref="LegacyFormParameter"/> class.
        /// </summary>
        public LegacyFormParameter()
        {
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the GenericControlId.
        /// </summary>
        public int GenericControlId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Label.
        /// </summary>
        public string Label
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the DataType.
        /// </summary>
        public string DataType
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
                return "LegacyFormParameter";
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
                case "GenericControlId":
                    if (reader.IsEmptyElement)
                    {
                        this.GenericControlId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.GenericControlId = reader.ReadElementContentAsInt();
                    }
                    break;

                case "Label":
                    if (reader.IsEmptyElement)
                    {
                        this.Label = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.Label = reader.ReadElementContentAsString();
                    }
                    break;

                case "Description":
                    if (reader.IsEmptyElement)
                    {
                        this.Description = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.Description = reader.ReadElementContentAsString();
                    }
                    break;

                case "DataType":
                    if (reader.IsEmptyElement)
                    {
                        this.DataType = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.DataType = reader.ReadElementContentAsString();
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

            writer.WriteStartElement("GenericControlId");
            writer.WriteValue(this.GenericControlId);
            writer.WriteEndElement();

            if (this.Label != null)
            {
                writer.WriteStartElement("Label");
                writer.WriteValue(this.Label);
                writer.WriteEndElement();
            }

            if (this.Description != null)
            {
                writer.WriteStartElement("Description");
                writer.WriteValue(this.Description);
                writer.WriteEndElement();
            }

            if (this.DataType != null)
            {
                writer.WriteStartElement("DataType");
                writer.WriteValue(this.DataType);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// When overridden, return a shallow copy of the the current <see cref="T:update.Lib.Contracts.ICloneable"/>.
        /// </summary>
        /// <returns>A shallow copy of the current <see cref="T:update.Lib.Contracts.ICloneable"/>.</returns>
        protected override object CreateClone()
        {
            return new LegacyFormParameter(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LegacyFormParameter"/> class.
        /// </summary>
        /// <param name="obj">The object to clone from.</param>
        /// <exception cref="System.ArgumentNullException">If <c>obj</c> is <c>null</c>.</exception>
        protected LegacyFormParameter(LegacyFormParameter obj)
 			: base(obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			this.GenericControlId = obj.GenericControlId;
			this.Label = obj.Label;
			this.Description = obj.Description;
			this.DataType = obj.DataType;
		}

        #endregion
    }
}
