/*
 * Finds a certificate by subject name in the current user's or the local machine's personal store,
 * returns the first match or null, and closes the store on both paths.
 */
using System.Security.Cryptography.X509Certificates;


namespace update.Crypto
{
	internal static class CertificateHelpers
	{
	    public static X509Certificate2 FindCertificate(string subjectName, bool machineStore)
	    {
	        X509Certificate2 result;
	        var store = new X509Store(StoreName.My, machineStore ? StoreLocation.LocalMachine : StoreLocation.CurrentUser);
	        store.Open(OpenFlags.ReadOnly);
	        try
	        {
	            // Passing false keeps invalid certificates in the result, so validity has to be
	            // checked by the caller.
	            var certificates = store.Certificates.Find(X509FindType.FindBySubjectName, subjectName, false);
	            if (certificates.Count == 0)
	            {
	                return null;
	            }
	            result = certificates[0];
	        }
	        finally
	        {
	            store.Close();
	        }
	        return result;
	    }
	}
}
