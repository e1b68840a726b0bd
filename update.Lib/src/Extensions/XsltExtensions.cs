/*
 * Sets an XSLT parameter, replacing any existing one with the same name and namespace, because
 * XsltArgumentList.AddParam throws on a duplicate.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Xsl;

namespace update.Lib.Extensions
{
	public static class XsltExtensions
	{
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Param")]
		public static void SetParam(this XsltArgumentList list, string name, string namespaceUri, object parameter)
		{
			if (list.GetParam(name, namespaceUri) != null)
			{
				list.RemoveParam(name, namespaceUri);
			}
			list.AddParam(name, namespaceUri, parameter);
		}
	}
}
