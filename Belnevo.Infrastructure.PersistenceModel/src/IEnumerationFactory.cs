namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// Lets callers that hold only this interface get a typed enumeration member back.
    /// </summary>
    public interface IEnumerationFactory
    {
        /// <summary>
        /// Creates an instance of an enumeration type.
        /// </summary>
        /// <typeparam name="EnumerationType">The enumeration type to cast as.</typeparam>
        EnumerationType CreateEnumeration<EnumerationType>() where EnumerationType : Enumeration;
    }
}
