namespace TALDETEC.LicensingService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="KeyLocation", Namespace="http://pelderen.com")]
    [System.SerializableAttribute()]
    public partial class KeyLocation : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ECustomKeyLocation CKL1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int hostIDField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ECustomKeyLocation CKL1 {
            get {
                return this.CKL1Field;
            }
            set {
                this.CKL1Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int HostID {
            get {
                return this.hostIDField;
            }
            set {
                this.hostIDField = value;
            }
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="ECustomKeyLocation", Namespace="http://pelderen.com")]
    public enum ECustomKeyLocation : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Local = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Network = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Remote = 2,
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserInformation", Namespace="http://pelderen.com")]
    [System.SerializableAttribute()]
    public partial class UserInformation : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string emailAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string fArnameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string organisationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string countryCodeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string EmailAddress {
            get {
                return this.emailAddressField;
            }
            set {
                this.emailAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string FArname {
            get {
                return this.fArnameField;
            }
            set {
                this.fArnameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Organisation {
            get {
                return this.organisationField;
            }
            set {
                this.organisationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CountryCode {
            get {
                return this.countryCodeField;
            }
            set {
                this.countryCodeField = value;
            }
        }
    }
}


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="LicensingService.ILicensingService")]
public interface ILicensingService {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingService/GetAcknowledgementRTFFromProductKey", ReplyAction="http://tempuri.org/ILicensingService/GetAcknowledgementRTFFromProductKeyResponse")]
    string GetAcknowledgementRTFFromProductKey(string productKey);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingService/GetAcknowledgementRTFFromKeyID", ReplyAction="http://tempuri.org/ILicensingService/GetAcknowledgementRTFFromKeyIDResponse")]
    string GetAcknowledgementRTFFromKeyID(string keyID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingService/GetAcknowledgementRTFFromC2V", ReplyAction="http://tempuri.org/ILicensingService/GetAcknowledgementRTFFromC2VResponse")]
    string GetAcknowledgementRTFFromC2V(string c2vFile);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingService/ActivateFromProductKey", ReplyAction="http://tempuri.org/ILicensingService/ActivateFromProductKeyResponse")]
    string ActivateFromProductKey(TALDETEC.LicensingService.UserInformation UI, TALDETEC.LicensingService.KeyLocation KL, string activatorSignature, string productKey, string c2vFile);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingService/ActivateFromC2V", ReplyAction="http://tempuri.org/ILicensingService/ActivateFromC2VResponse")]
    string ActivateFromC2V(TALDETEC.LicensingService.UserInformation UI, TALDETEC.LicensingService.KeyLocation KL, string activatorSignature, string c2vFile);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingService/ProduceUpdateFromKeyID", ReplyAction="http://tempuri.org/ILicensingService/ProduceUpdateFromKeyIDResponse")]
    string ProduceUpdateFromKeyID(string keyID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingService/ProduceUpdateFromC2V", ReplyAction="http://tempuri.org/ILicensingService/ProduceUpdateFromC2VResponse")]
    string ProduceUpdateFromC2V(string c2vFile);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensingService/SendC2VAcknowledgement", ReplyAction="http://tempuri.org/ILicensingService/SendC2VAcknowledgementResponse")]
    void SendC2VAcknowledgement(string c2vFile);
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public partial class LicensingServiceClient : System.ServiceModel.ClientBase<ILicensingService>, ILicensingService {
    
    public LicensingServiceClient() {
    }
    
    public LicensingServiceClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public LicensingServiceClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public LicensingServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public LicensingServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public string GetAcknowledgementRTFFromProductKey(string productKey) {
        return base.Channel.GetAcknowledgementRTFFromProductKey(productKey);
    }
    
    public string GetAcknowledgementRTFFromKeyID(string keyID) {
        return base.Channel.GetAcknowledgementRTFFromKeyID(keyID);
    }
    
    public string GetAcknowledgementRTFFromC2V(string c2vFile) {
        return base.Channel.GetAcknowledgementRTFFromC2V(c2vFile);
    }
    
    public string ActivateFromProductKey(TALDETEC.LicensingService.UserInformation UI, TALDETEC.LicensingService.KeyLocation KL, string activatorSignature, string productKey, string c2vFile) {
        return base.Channel.ActivateFromProductKey(UI, KL, activatorSignature, productKey, c2vFile);
    }
    
    public string ActivateFromC2V(TALDETEC.LicensingService.UserInformation UI, TALDETEC.LicensingService.KeyLocation KL, string activatorSignature, string c2vFile) {
        return base.Channel.ActivateFromC2V(UI, KL, activatorSignature, c2vFile);
    }
    
    public string ProduceUpdateFromKeyID(string keyID) {
        return base.Channel.ProduceUpdateFromKeyID(keyID);
    }
    
    public string ProduceUpdateFromC2V(string c2vFile) {
        return base.Channel.ProduceUpdateFromC2V(c2vFile);
    }
    
    public void SendC2VAcknowledgement(string c2vFile) {
        base.Channel.SendC2VAcknowledgement(c2vFile);
    }
}
