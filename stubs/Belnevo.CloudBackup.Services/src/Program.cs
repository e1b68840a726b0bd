// Runs the stand-ins of the cloud backup services on 127.0.0.1:
//   mono Belnevo.CloudBackup.Services.exe [port=14567] [serial...]
// agent at http://127.0.0.1:{port}/backups (all roles), auth at /AuthService/, on-demand at /OnDemandService/.
using System;
using System.Linq;
using Belnevo.CloudBackup.Agent.Core.Model;

namespace Belnevo.CloudBackup.Services
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 14567;
            var baseUri = "http://127.0.0.1:" + port + "/";
            var agent = Hosting.Serve(new BackupAgentService(Enum.GetValues(typeof(BackupType)).Cast<BackupType>(), CryptographicAlgorithm.AES, ""), baseUri + "backups");
            var auth = new AuthService(baseUri + "AuthService/", TimeSpan.FromHours(1));
            for (var i = 1; i < args.Length; i++) auth.AddCustomer(args[i], i, true);
            var onDemand = Hosting.Serve(new OnDemandService(auth, "10.0", "11.0"), baseUri + "OnDemandService/");
            Console.WriteLine("Serving on " + baseUri + "; press Enter to stop.");
            Console.ReadLine();
        }
    }
}
