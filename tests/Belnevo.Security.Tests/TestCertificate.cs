using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Belnevo.Lib.Security.Handshake.Contract;
using Belnevo.Lib.Security.Handshake.Services;

namespace Belnevo.Security.Tests
{
    // A self-signed RSA certificate made with openssl, served through the IX509StoreProvider seam.
    // Like a real store, each lookup gives a new instance.
    public static class TestCertificate
    {
        /// <summary>
        /// Static initializers run in textual order, so Pfx is set before Thumbprint calls Load.
        /// Putting Thumbprint first would make Load read a null array.
        /// </summary>
        private static readonly byte[] Pfx = Create();

        public static readonly string Thumbprint = Load().Thumbprint;

        public static X509Certificate2 Load()
        {
            // The password "test" must match the -passout value given to openssl in Create.
            return new X509Certificate2(Pfx, "test");
        }

        public static ICertificateProvider Provider
        {
            // Each access builds a new provider over a new store.
            get { return new CertificateProvider(new StoreProvider()); }
        }

        private static byte[] Create()
        {
            // A unique folder keeps concurrent runs from sharing key files. It is deleted with
            // everything in it even when openssl fails.
            string dir = Path.Combine(Path.GetTempPath(), "belnevo-security-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                Run(dir, "req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -days 1 -subj /CN=handshake-test");
                // Explicit PBE-SHA1-3DES encryption and a SHA-1 MAC choose the older PKCS#12
                // algorithms instead of openssl's defaults.
                Run(dir, "pkcs12 -export -inkey key.pem -in cert.pem -out cert.pfx -passout pass:test -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
                return File.ReadAllBytes(Path.Combine(dir, "cert.pfx"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        private static void Run(string dir, string arguments)
        {
            var info = new ProcessStartInfo("openssl", arguments) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true };
            using (var process = Process.Start(info))
            {
                // Standard error is read to the end before WaitForExit, so a full error pipe
                // cannot leave openssl blocked while the test waits for it.
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                // A failing openssl call throws with its arguments and error text, which surfaces
                // as a type initializer failure of TestCertificate.
                if (process.ExitCode != 0) throw new InvalidOperationException("openssl " + arguments + ": " + error);
            }
        }

        private class StoreProvider : IX509StoreProvider, IX509StoreProxy
        {
            public IX509StoreProxy Create(StoreName storeName, StoreLocation storeLocation)
            {
                // Any other store gives null, so only TrustedPeople on LocalMachine holds the test
                // certificate.
                return storeName == StoreName.TrustedPeople && storeLocation == StoreLocation.LocalMachine ? this : null;
            }

            public X509Certificate2Collection Certificates
            {
                get { return new X509Certificate2Collection(Load()); }
            }

            /// <summary>
            /// Opening and closing do nothing because the certificates come straight from the PFX
            /// bytes.
            /// </summary>
            public void Open(OpenFlags openFlags) { }
            public void Close() { }
        }
    }
}
