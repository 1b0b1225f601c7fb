/*
 * Each test gets a new WCF host that serves StandInLicensingService on a free loopback port, plus
 * a LicensingServiceClient pointed at it. A request through that client must come back as a
 * FaultException whose reason is the service's Refusal text. xUnit builds a new instance of the
 * class for each test, so the constructor and Dispose run around every test.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using StandInServer;
using TALDETEC.LicensingService;
using Xunit;

namespace TALDETECLicensingService.Tests
{
    /// <summary>
    /// Each of the client's four jobs, sent through LicensingServiceClient to the licence server
    /// stand-in, which refuses every request.
    /// </summary>
    public class LicensingServiceClientTests : IDisposable
    {
        /// <summary>
        /// Opened in the constructor and closed in Dispose, after the client that talks to it.
        /// </summary>
        private readonly ServiceHost host;
        private readonly LicensingServiceClient client;

        public LicensingServiceClientTests()
        {
            // Port 0 lets the system pick a free loopback port for this test's host.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The port the system gave the listener is read before Stop, which frees that port for
            // the host.
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string address = "http://127.0.0.1:" + port + "/LicensingService";
            // Program.Open adds a BasicHttpBinding endpoint at this address and opens the host, so
            // requests can be served as soon as the constructor returns.
            host = Program.Open(typeof(StandInLicensingService), typeof(ILicensingService), address);
            // The binding must match the host's BasicHttpBinding, or the two sides could not
            // exchange messages.
            client = new LicensingServiceClient(new BasicHttpBinding(), new EndpointAddress(address));
        }

        private static void AssertRefused(Action call)
        {
            // ThrowsAny also accepts types derived from FaultException, and the reason text must
            // then equal Refusal exactly.
            FaultException fault = Assert.ThrowsAny<FaultException>(call);
            Assert.Equal(StandInLicensingService.Refusal, fault.Reason.ToString());
        }

        [Fact]
        public void AcknowledgementRTFIsRefused()
        {
            AssertRefused(() => client.GetAcknowledgementRTFFromProductKey("ABCDE-12345"));
        }

        [Fact]
        public void ActivationIsRefused()
        {
            UserInformation userInformation = new UserInformation { EmailAddress = "user@example.com", FArname = "Example User", Organisation = "Example Organisation", CountryCode = "GB" };
            KeyLocation keyLocation = new KeyLocation { CKL1 = ECustomKeyLocation.Network, HostID = 7 };
            AssertRefused(() => client.ActivateFromProductKey(userInformation, keyLocation, "Tests", "ABCDE-12345", null));
        }

        [Fact]
        public void LicenceUpdateIsRefused()
        {
            AssertRefused(() => client.ProduceUpdateFromKeyID("123456789"));
        }

        [Fact]
        public void C2VAcknowledgementIsRefused()
        {
            AssertRefused(() => client.SendC2VAcknowledgement("<hasp_info/>"));
        }

        public void Dispose()
        {
            // The client is ended with Abort before the host it talks to is closed.
            client.Abort();
            host.Close();
        }
    }
}
