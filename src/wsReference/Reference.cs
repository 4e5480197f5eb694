/*
 * Client side of a SOAP web service with four operations, RegistraEmisor, TimbraCFDI, CancelaCFDI
 * and ObtieneCFDI. Each sends usuario and password plus one or two further strings. Each public
 * method of TimbradoSoapClient fills a request message whose body holds these strings. It sends
 * the message through the explicit TimbradoSoap implementation to the WCF channel, then unwraps
 * the body of the reply. Every reply carries its data as an ArrayOfAnyType, a list of untyped
 * objects that callers read by position. The message and body classes only shape the XML and hold
 * no logic of their own.
 */
namespace JALDEDOR.TimbraCFDI.wsReference {
    
    /// <summary>
    /// This list is the reply payload of every operation, serialized as repeated anyType elements.
    /// Its items are declared as object, so the DataContractSerializer picks each item's runtime
    /// type from its xsi:type attribute. An xsd:string item arrives as a string, an
    /// xsd:base64Binary item as a byte[], and an xsi:nil item as null. Items keep the order they
    /// had in the XML, which is why callers can rely on positions.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfAnyType", Namespace="http://localhost/", ItemName="anyType")]
    public class ArrayOfAnyType : System.Collections.Generic.List<object> {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegistraEmisorRequest {
        
        /// <summary>
        /// IsWrapped false puts only this member in the SOAP body, as one element named after the
        /// operation (here RegistraEmisor) whose children are the body's fields. Every request and
        /// response class below repeats this pattern with its own element name.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RegistraEmisor", Namespace="http://localhost/", Order=0)]
        public RegistraEmisorRequestBody Body;
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class RegistraEmisorRequestBody {
        
        /// <summary>
        /// EmitDefaultValue false leaves a null argument out of the message instead of sending a
        /// nil element. Order fixes usuario, password, rfcEmisor as the sequence of child elements,
        /// and reading expects that same sequence.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string usuario;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string password;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string rfcEmisor;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegistraEmisorResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RegistraEmisorResponse", Namespace="http://localhost/", Order=0)]
        public RegistraEmisorResponseBody Body;
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class RegistraEmisorResponseBody {
        
        /// <summary>
        /// If the reply has no RegistraEmisorResult element, the field stays null and
        /// RegistraEmisor returns null rather than an empty list.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ArrayOfAnyType RegistraEmisorResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class TimbraCFDIRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="TimbraCFDI", Namespace="http://localhost/", Order=0)]
        public TimbraCFDIRequestBody Body;
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class TimbraCFDIRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string usuario;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string password;
        
        /// <summary>
        /// The whole comprobante travels as a string, so its markup is escaped as text inside the
        /// TimbraCFDI element rather than nested as XML.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string xmlComprobante;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class TimbraCFDIResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="TimbraCFDIResponse", Namespace="http://localhost/", Order=0)]
        public TimbraCFDIResponseBody Body;
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class TimbraCFDIResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ArrayOfAnyType TimbraCFDIResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CancelaCFDIRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CancelaCFDI", Namespace="http://localhost/", Order=0)]
        public CancelaCFDIRequestBody Body;
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class CancelaCFDIRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string usuario;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string password;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string rfcEmisor;
        
        /// <summary>
        /// uuid comes fourth, after rfcEmisor; CancelaCFDI is the only request shown with four
        /// fields.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string uuid;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CancelaCFDIResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CancelaCFDIResponse", Namespace="http://localhost/", Order=0)]
        public CancelaCFDIResponseBody Body;
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class CancelaCFDIResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ArrayOfAnyType CancelaCFDIResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ObtieneCFDIRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ObtieneCFDI", Namespace="http://localhost/", Order=0)]
        public ObtieneCFDIRequestBody Body;
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class ObtieneCFDIRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string usuario;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string password;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string uuid;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ObtieneCFDIResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ObtieneCFDIResponse", Namespace="http://localhost/", Order=0)]
        public ObtieneCFDIResponseBody Body;
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class ObtieneCFDIResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ArrayOfAnyType ObtieneCFDIResult;
    }
    
    public partial class TimbradoSoapClient : System.ServiceModel.ClientBase<TimbradoSoap>, TimbradoSoap {
        
        /// <summary>
        /// The caller supplies both the binding and the endpoint address; the tests pass a
        /// BasicHttpBinding and the address of a local listener.
        /// </summary>
        public TimbradoSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Explicit implementation of the contract, and the one place this request reaches
        /// base.Channel, the proxy that serializes it and sends it. Being explicit, this
        /// message-level overload stays hidden from users of TimbradoSoapClient, who see only the
        /// string overload below.
        /// </summary>
        RegistraEmisorResponse TimbradoSoap.RegistraEmisor(RegistraEmisorRequest request) {
            return base.Channel.RegistraEmisor(request);
        }
        
        /// <summary>
        /// Builds the message from plain strings: RegistraEmisor("demo", "demo", "AAA010101AAA")
        /// yields a body with those values in usuario, password and rfcEmisor. The call blocks
        /// until the reply arrives, and WCF faults or communication errors surface as exceptions.
        /// </summary>
        public ArrayOfAnyType RegistraEmisor(string usuario, string password, string rfcEmisor) {
            RegistraEmisorRequest inValue = new RegistraEmisorRequest();
            inValue.Body = new RegistraEmisorRequestBody();
            inValue.Body.usuario = usuario;
            inValue.Body.password = password;
            inValue.Body.rfcEmisor = rfcEmisor;
            // The message overload is reachable only through the interface, hence the cast of this
            // to TimbradoSoap.
            RegistraEmisorResponse retVal = ((TimbradoSoap)(this)).RegistraEmisor(inValue);
            // Returns the list exactly as deserialized, without any check of its length or
            // content.
            return retVal.Body.RegistraEmisorResult;
        }
        
        TimbraCFDIResponse TimbradoSoap.TimbraCFDI(TimbraCFDIRequest request) {
            return base.Channel.TimbraCFDI(request);
        }
        
        /// <summary>
        /// Same pattern as RegistraEmisor, with the comprobante XML as the third string.
        /// </summary>
        public ArrayOfAnyType TimbraCFDI(string usuario, string password, string xmlComprobante) {
            TimbraCFDIRequest inValue = new TimbraCFDIRequest();
            inValue.Body = new TimbraCFDIRequestBody();
            inValue.Body.usuario = usuario;
            inValue.Body.password = password;
            inValue.Body.xmlComprobante = xmlComprobante;
            TimbraCFDIResponse retVal = ((TimbradoSoap)(this)).TimbraCFDI(inValue);
            return retVal.Body.TimbraCFDIResult;
        }
        
        CancelaCFDIResponse TimbradoSoap.CancelaCFDI(CancelaCFDIRequest request) {
            return base.Channel.CancelaCFDI(request);
        }
        
        /// <summary>
        /// Same pattern, with four strings; rfcEmisor and uuid together identify what is cancelled.
        /// </summary>
        public ArrayOfAnyType CancelaCFDI(string usuario, string password, string rfcEmisor, string uuid) {
            CancelaCFDIRequest inValue = new CancelaCFDIRequest();
            inValue.Body = new CancelaCFDIRequestBody();
            inValue.Body.usuario = usuario;
            inValue.Body.password = password;
            inValue.Body.rfcEmisor = rfcEmisor;
            inValue.Body.uuid = uuid;
            CancelaCFDIResponse retVal = ((TimbradoSoap)(this)).CancelaCFDI(inValue);
            return retVal.Body.CancelaCFDIResult;
        }
        
        ObtieneCFDIResponse TimbradoSoap.ObtieneCFDI(ObtieneCFDIRequest request) {
            return base.Channel.ObtieneCFDI(request);
        }
        
        /// <summary>
        /// Same pattern as RegistraEmisor, with uuid in place of rfcEmisor.
        /// </summary>
        public ArrayOfAnyType ObtieneCFDI(string usuario, string password, string uuid) {
            ObtieneCFDIRequest inValue = new ObtieneCFDIRequest();
            inValue.Body = new ObtieneCFDIRequestBody();
            inValue.Body.usuario = usuario;
            inValue.Body.password = password;
            inValue.Body.uuid = uuid;
            ObtieneCFDIResponse retVal = ((TimbradoSoap)(this)).ObtieneCFDI(inValue);
            return retVal.Body.ObtieneCFDIResult;
        }
    }
}
