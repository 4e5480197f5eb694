namespace JALDEDOR.TimbraCFDI.wsReference {
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://localhost/", ConfigurationName = "wsReference.TimbradoSoap")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface TimbradoSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/RegistraEmisor", ReplyAction="*")]
        RegistraEmisorResponse RegistraEmisor(RegistraEmisorRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/TimbraCFDI", ReplyAction="*")]
        TimbraCFDIResponse TimbraCFDI(TimbraCFDIRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/CancelaCFDI", ReplyAction="*")]
        CancelaCFDIResponse CancelaCFDI(CancelaCFDIRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/ObtieneCFDI", ReplyAction="*")]
        ObtieneCFDIResponse ObtieneCFDI(ObtieneCFDIRequest request);
    }
}
