namespace JALDEDOR.TimbraCFDI {
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "http://www.sat.gob.mx/cfd/3")]
    public enum ComprobanteTipoDeComprobante {
        /// <remarks/>
        ingreso,

        /// <remarks/>
        egreso,

        /// <remarks/>
        traslado,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "http://www.sat.gob.mx/cfd/3")]
    public enum ComprobanteImpuestosTrasladoImpuesto {
        /// <remarks/>
        IVA,

        /// <remarks/>
        IEPS,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "http://www.sat.gob.mx/cfd/3")]
    public enum ComprobanteImpuestosRetencionImpuesto {
        /// <remarks/>
        ISR,

        /// <remarks/>
        IVA,
    }

    public enum TipoDeComprobante {
        NONE,
        FA,
        NC,
        NO,
        RH,
        AR,
        CP,
        RD,
        RP,
        ND
    }
}
