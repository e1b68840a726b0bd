/*
 * Says which transformer to run and with which parameters element, built either from given values
 * or from an r:Transformation XML element. ReportCommand resolves ServiceId through the service
 * locator or by type, and it runs ParametersElement through template processing before each
 * transform.
 */
using System;
using System.Linq;
using System.Xml;

using update.Lib.Contracts.Reporting;
using update.Lib.Contracts.Services;

namespace update.Lib.Services.Reporting
{
    internal class ReportTransformation : IReportTransformation
    {
        public ReportTransformation(ServiceId serviceId, XmlElement parametersElement)
        {
            ServiceId = serviceId;
            ParametersElement = parametersElement;
        }

        /// <summary>
        /// A non-empty 'name' attribute wins and becomes a service id under "Transformers/"; for
        /// example, name="Csv" gives "Transformers/Csv". Only without a name is 'type' read and
        /// resolved with ActivatorTools. Only element children count, so text and comments are
        /// ignored. A single child becomes the parameters, and with no child element
        /// ParametersElement stays null, which template processing passes through as null.
        /// </summary>
        public ReportTransformation(XmlElement transformationElement)
        {
            var serviceName = transformationElement.GetAttribute("name");
            if (string.IsNullOrEmpty(serviceName) == false)
            {
                ServiceId = (ServiceId)("Transformers/" + serviceName);
            }
            else
            {
                var transformerType = transformationElement.GetAttribute("type");
                if (string.IsNullOrEmpty(transformerType))
                {
                    throw new InvalidOperationException("<r:Transformation> requires a 'type' attribute.");
                }

                ServiceId = ActivatorTools.GetType(transformerType);
            }

            var childElements = transformationElement
                .ChildNodes.Cast<XmlNode>()
                .Where(node => node.NodeType == XmlNodeType.Element)
                .Select(node => (XmlElement)node)
                .ToList();

            if (childElements.Count > 1)
            {
                throw new ArgumentException("<r:Transformation> must not have more than one child element.");
            }

            if (childElements.Count == 1)
            {
                ParametersElement = childElements[0];
            }
        }

        public ServiceId ServiceId
        {
            get; private set;
        }

        public XmlElement ParametersElement
        {
            get; private set;
        }
    }
}
