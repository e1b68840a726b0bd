namespace update.Lib.Web.Css
{
    // contains variables used in the statemachine callbacks (at most one state-machine is allowed to run at any one time)
    internal class StateMachineContext
    {
        public int NextState { get; set; }
    }
}
