namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service for process continues.
	/// </summary>
	public interface IProcessContinueService: IUnitService<ProcessContinue>
	{
		///<summary>
		/// Resolves process continue object into the process ask that's continued.
		/// It's done recursively, i.e. if process ask '1' continues with 2 and 2 continues
		/// with 3, the method returns 3.
		/// </summary>
		/// <param name="unit">A ProcessContinue object, e.g. attached to a ProcessAsk in a wizard step.</param>
		/// <returns>Associated ProcessAsk object that is continued eventually.</returns>
		ProcessAsk ToProcessAsk( ProcessContinue unit );
	}
}
