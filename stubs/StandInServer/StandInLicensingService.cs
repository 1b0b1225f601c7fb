// Stand-in for the licence server behind ILicensingService. It always refuses: it makes no key,
// no acknowledgement and no update, and grants nothing.
using System.ServiceModel;
using TALDETEC.LicensingService;

namespace StandInServer
{
    public class StandInLicensingService : ILicensingService
    {
        public const string Refusal = "The licence server refused the request.";

        public string GetAcknowledgementRTFFromProductKey(string productKey)
        {
            throw new FaultException(Refusal);
        }

        public string GetAcknowledgementRTFFromKeyID(string keyID)
        {
            throw new FaultException(Refusal);
        }

        public string GetAcknowledgementRTFFromC2V(string c2vFile)
        {
            throw new FaultException(Refusal);
        }

        public string ActivateFromProductKey(UserInformation UI, KeyLocation KL, string activatorSignature, string productKey, string c2vFile)
        {
            throw new FaultException(Refusal);
        }

        public string ActivateFromC2V(UserInformation UI, KeyLocation KL, string activatorSignature, string c2vFile)
        {
            throw new FaultException(Refusal);
        }

        public string ProduceUpdateFromKeyID(string keyID)
        {
            throw new FaultException(Refusal);
        }

        public string ProduceUpdateFromC2V(string c2vFile)
        {
            throw new FaultException(Refusal);
        }

        public void SendC2VAcknowledgement(string c2vFile)
        {
            throw new FaultException(Refusal);
        }
    }
}
