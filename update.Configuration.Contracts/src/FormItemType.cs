namespace update.Configuration.Contracts
{

	using System.CodeDom.Compiler;
	using System.Runtime.Serialization;
	
	[GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	[DataContractAttribute(Namespace="http://schema.update.com/crm/services")]
	public enum FormItemType
	{
		
		[EnumMember()]
		Widget = 0,
		
		[EnumMember()]
		Component = 1,
		None = Widget,
		Visual = Widget,
	}
}
