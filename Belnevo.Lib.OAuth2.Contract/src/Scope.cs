/*
 * Holds one scope name as a settable property, without validation.
 */
namespace Belnevo.Lib.OAuth2.Contract
{
    public class Scope
    {
        public string Name { get; set; }
    }
}
