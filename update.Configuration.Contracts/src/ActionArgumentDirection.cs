/*
 * Argument direction, Out (zero) or In; the other names are aliases.
 */
namespace update.Configuration.Contracts
{
	public enum ActionArgumentDirection
	{
		Out,
		In,
		@out = Out,
		Input = In, Default = In, Named = In,
	}
}
