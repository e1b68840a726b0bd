/*
 * Maps an ErrorUid, such as those in ErrorUids, to translated text.
 */
using update.Lib.Contracts;

namespace update.Launcher.Contracts
{
    public interface ITranslationProvider
    {
        string GetTranslation(ErrorUid errorUid);
    }
}
