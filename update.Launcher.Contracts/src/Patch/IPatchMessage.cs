/*
 * Patch message: editable text and display target, plus a read-only owner.
 */
namespace update.Launcher.Contracts.Patch
{
    public interface IPatchMessage
    {
        string Text { get; set; }
        
        PatchMessageTarget Target { get; set; }

        string Owner { get; }
    }
}
