using System;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using System.Collections.Generic;

namespace update.Crm.InfoAreaServices
{
    /// <summary>
    /// Pairs a link name with the fields to read from the linked info area.
    /// </summary>
    internal class ReadLinkedBusinessObject : IReadLinkedBusinessObject
    {
        #region IReadLinkedBusinessObject Members

        public string LinkName { get; set; }

        public IOutputFieldsCollection OutputFields
        {
            get { return _outputFields; }
            set { _outputFields = value; }
        }
        /// <summary>
        /// Starts non-null, so reading OutputFields before it is set returns an empty collection.
        /// </summary>
        IOutputFieldsCollection _outputFields = new OutputFieldsCollection();

        #endregion
    }

    /// <summary>
    /// The protected constructor below is needed for the dictionary to deserialize its contents.
    /// </summary>
    [Serializable]
    internal class ReadLinkedDictionary : Dictionary<string, IReadLinkedBusinessObject>, IReadLinkedDictionary
    {
        public ReadLinkedDictionary()
        {
        }

        protected ReadLinkedDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Adds a new reference to a linked info area.
        /// </summary>
        /// <param name="alias">The alias of the linked info area.</param>
        /// <param name="linkName">The linkname of the linked info area.<see cref="ILink.LinkName"/></param>
        /// <param name="fieldIds">The field ids to be read from the linked info area. <c>Null</c> to read all fields.</param>
        /// <returns>The object representing the linked info area.</returns>
        public IReadLinkedBusinessObject Add(string alias, string linkName, IEnumerable<int> fieldIds)
        {
            // A null field list is stored as an empty list. The parameter notes say null means
            // read all fields.
            OutputFieldsCollection outputFields = new OutputFieldsCollection()
            {
                fieldIds ?? new int[] {}
            };

            ReadLinkedBusinessObject linkedBusinessObject = new ReadLinkedBusinessObject()
            {
                LinkName = linkName,
                OutputFields = outputFields
            };

            // Dictionary.Add throws ArgumentException on a duplicate alias, so each alias can be
            // registered only once.
            base.Add(alias, linkedBusinessObject);

            return linkedBusinessObject;
        }

        /// <summary>
        /// Adds a new reference to a linked info area.
        /// </summary>
        /// <param name="infoAreaId">The alias of the linked info area.</param>
        /// <param name="fieldIds">The field ids to be read from the linked info area. <c>Null</c> to read all fields.</param>
        /// <returns>The object representing the linked info area.</returns>
        public IReadLinkedBusinessObject Add(string infoAreaId, IEnumerable<int> fieldIds)
        {
            // The info area ID also serves as the alias. A link ID of -1 is passed to the link
            // name format.
            return Add(infoAreaId, infoAreaId, -1, fieldIds);
        }

        /// <summary>
        /// Adds a new reference to a linked info area.
        /// </summary>
        /// <param name="infoAreaId">The alias of the linked info area.</param>
        /// <param name="linkId">The id of the link.<see cref="ILink.LinkId"/></param>
        /// <param name="fieldIds">The field ids to be read from the linked info area. <c>Null</c> to read all fields.</param>
        /// <returns>The object representing the linked info area.</returns>
        public IReadLinkedBusinessObject Add(string infoAreaId, int linkId, IEnumerable<int> fieldIds)
        {
            return Add(infoAreaId, infoAreaId, linkId, fieldIds);
        }

        /// <summary>
        /// Adds a new reference to a linked info area.
        /// </summary>
        /// <param name="alias">The alias that should be used for the linked info area. Any value but "MAIN" allowed!</param>
        /// <param name="infoAreaId">The id of linked info area.</param>
        /// <param name="linkId">The id of the link.<see cref="ILink.LinkId"/></param>
        /// <param name="fieldIds">The field ids to be read from the linked info area. <c>Null</c> to read all fields.</param>
        /// <returns>The object representing the linked info area.</returns>
        public IReadLinkedBusinessObject Add(string alias, string infoAreaId, int linkId, IEnumerable<int> fieldIds)
        {
            OutputFieldsCollection outputFields = new OutputFieldsCollection()
            {
                fieldIds ?? new int[] {}
            };

            ReadLinkedBusinessObject linkedBusinessObject = new ReadLinkedBusinessObject()
            {
                LinkName = Crm.Links.LinkTools.FormatLinkName(infoAreaId, linkId),
                OutputFields = outputFields
            };

            base.Add(alias, linkedBusinessObject);

            return linkedBusinessObject;
        }

    }
}
