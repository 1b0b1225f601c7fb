using System;
using System.ServiceModel;
using TALDETEC.LicensingService;

namespace Example
{
    /// <summary>
    /// Activates the product key given on the command line with the licence server that App.config
    /// names, and prints the server's answer or the reason of its fault.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: Example.exe <product key>");
                return 2;
            }
            UserInformation userInformation = new UserInformation
            {
                EmailAddress = "user@example.com",
                FArname = "Example User",
                Organisation = "Example Organisation",
                CountryCode = "GB"
            };
            KeyLocation keyLocation = new KeyLocation
            {
                CKL1 = ECustomKeyLocation.Local,
                HostID = 0
            };
            LicensingServiceClient client = new LicensingServiceClient();
            try
            {
                // A product key activation sends no C2V file.
                Console.WriteLine(client.ActivateFromProductKey(userInformation, keyLocation, "Example", args[0], null));
                client.Close();
                return 0;
            }
            catch (FaultException ex)
            {
                // A faulted channel throws on Close, so it is aborted.
                client.Abort();
                Console.WriteLine("The licence server answered with a fault: " + ex.Reason);
                return 1;
            }
        }
    }
}
