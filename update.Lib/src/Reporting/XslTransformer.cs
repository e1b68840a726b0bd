using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;
using update.Lib.Contracts.Reporting;
using update.Lib.Extensions;
using update.Lib.Settings;

namespace update.Lib.Reporting
{
    /// <summary>
    /// The default report transformer: applies the XSLT stylesheet named by its
    /// <see cref="XslTransformerParameters"/> to the input and writes the result to the output.
    /// Script and the document() function follow the settings update.lib/XslTransformation.
    /// </summary>
    public class XslTransformer : ITransformer
    {
        public void Transform(ITransformationRequest request)
        {
            var parameters = request.GetParameters<XslTransformerParameters>();
            if (parameters == null || string.IsNullOrEmpty(parameters.FileName))
            {
                throw new InvalidOperationException("Failed to transform report! No XSLT file name has been specified.");
            }

            var settings = GlobalSettings.XslTransformationSettings;
            var transform = new XslCompiledTransform();
            transform.Load(parameters.FileName, new XsltSettings(settings.EnableDocumentFunction, settings.EnableScript), new XmlUrlResolver());

            var arguments = new XsltArgumentList();
            if (parameters.XsltArguments != null)
            {
                foreach (var argument in parameters.XsltArguments)
                {
                    // "$name" and "name" name the same stylesheet parameter.
                    arguments.SetParam(argument.Name.TrimStart('$'), string.Empty, argument.Value);
                }
            }

            // The stylesheet's output method gives the type of what it writes.
            var method = transform.OutputSettings.OutputMethod;
            request.Output.ContentType = method == XmlOutputMethod.Html ? "text/html" : method == XmlOutputMethod.Text ? "text/plain" : "application/xml";

            using (var input = XmlReader.Create(request.Input.GetInputStream()))
            {
                var output = request.Output.GetOutputStream();
                transform.Transform(input, arguments, output);
                output.Flush();
            }
        }
    }

    /// <summary>
    /// The stylesheet file and its arguments; the element is named "Parameters" as the report's
    /// transformation parameters are.
    /// </summary>
    [XmlRoot("Parameters")]
    public class XslTransformerParameters
    {
        public string FileName { get; set; }

        public XsltArgument[] XsltArguments { get; set; }
    }

    public class XsltArgument
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Value { get; set; }
    }
}
