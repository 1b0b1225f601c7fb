// Host of the stand-ins for the servers that the two parts talk to and that can't be had here:
// the licence server (StandInLicensingService) and the notification web service
// (StandInNotificationService). Both use WCF's BasicHttpBinding at the addresses given on the
// command line, which should be on 127.0.0.1.
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;

namespace StandInServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Usage: StandInServer.exe <licence server address> <notification service address>");
                return 2;
            }
            Open(typeof(StandInLicensingService), typeof(ILicensingService), args[0]);
            Console.WriteLine("Licence server stand-in at " + args[0]);
            Open(typeof(StandInNotificationService), typeof(NotificationManager.NotificationService.INotificationService), args[1]);
            Console.WriteLine("Notification service replacement at " + args[1]);
            // Serves until the process is stopped.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public static ServiceHost Open(Type serviceType, Type contractType, string address)
        {
            ServiceHost host = new ServiceHost(serviceType, new Uri(address));
            host.AddServiceEndpoint(contractType, new BasicHttpBinding(), String.Empty);
            // Without the exception detail, Mono sends the client a generic internal error in
            // place of the fault's reason.
            host.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
            host.Open();
            return host;
        }
    }
}
