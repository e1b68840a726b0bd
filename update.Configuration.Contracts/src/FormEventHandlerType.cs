namespace update.Configuration.Contracts
{
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

	[GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	[DataContractAttribute(Namespace="http://schema.update.com/crm/services")]
	public enum FormEventHandlerType
	{
		
		[EnumMember()]
		Action = 0,
		
		[EnumMember()]
		Function = 1,
		HyperLink = Action,
		JavaScript = Function,
	}
}
