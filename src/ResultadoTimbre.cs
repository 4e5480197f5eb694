namespace JALDEDOR.TimbraCFDI {
    using System;
    using System.IO;
    using System.Text;
    using System.Xml.Linq;
    using JALDEDOR.TimbraCFDI.wsReference;

    /// <summary>
    /// Wraps the six-element reply of the stamping service; every field is filled once in the
    /// constructor and never changed, so each getter returns what the service sent.
    /// </summary>
    public class ResultadoTimbre {

        private string _tipoExcepcion;
        private string _numeroError;
        private string _descripcion;
        private string _xml;
        private byte[] _codigoBidimensional;
        private string _cadenaTimbre;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultadoTimbre" /> class.
        /// </summary>
        /// <param name="resultados"></param>
        public ResultadoTimbre(ArrayOfAnyType resultados) {
            // Positions are fixed: 0 exception type, 1 error number, 2 description, 3 stamped XML,
            // 4 image bytes, 5 stamp string. A reply with fewer than six items throws here, and a
            // null item throws on ToString.
            _tipoExcepcion = resultados[0].ToString();
            _numeroError = resultados[1].ToString();
            _descripcion = resultados[2].ToString();
            _xml = resultados[3].ToString();
            // A direct cast, so item 4 must already be a byte array; anything else throws
            // InvalidCastException, while a null passes through and leaves the image empty.
            _codigoBidimensional = (byte[])resultados[4];
            _cadenaTimbre = resultados[5].ToString();
        }
        /// <summary>
        /// Gets the tipo excepcion.
        /// </summary>
        /// <value>
        /// The tipo excepcion.
        /// </value>
        public string TipoExcepcion {
            get { return _tipoExcepcion; }
        }
        /// <summary>
        /// Gets the numero error.
        /// </summary>
        /// <value>
        /// The numero error.
        /// </value>
        public string NumeroError {
            get { return _numeroError; }
        }
        /// <summary>
        /// Gets the descripcion.
        /// </summary>
        /// <value>
        /// The descripcion.
        /// </value>
        public string Descripcion {
            get { return _descripcion; }
        }
        /// <summary>
        /// Gets the XML.
        /// </summary>
        /// <value>
        /// The XML.
        /// </value>
        public string Xml {
            get { return _xml; }
        }
        /// <summary>
        /// Gets the codigo bidimensional.
        /// </summary>
        /// <value>
        /// The codigo bidimensional.
        /// </value>
        public byte[] CodigoBidimensional {
            get { return _codigoBidimensional; }
        }
        /// <summary>
        /// Gets the cadena timbre.
        /// </summary>
        /// <value>
        /// The cadena timbre.
        /// </value>
        public string CadenaTimbre {
            get { return _cadenaTimbre; }
        }
        /// <summary>
        /// Gets a value indicating whether [exitoso].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [exitoso]; otherwise, <c>false</c>.
        /// </value>
        public bool Exitoso {
            // Success is exactly the text "0"; "00", " 0" or an empty string all count as failure.
            // Throws if the error number was null.
            get { return _numeroError.Equals("0"); }
        }
        /// <summary>
        /// Guarda the XML.
        /// </summary>
        /// <param name="ruta">The ruta.</param>
        /// <param name="nombreArchivo">The nombre archivo.</param>
        /// <returns></returns>
        public bool GuardaXml(string ruta, string nombreArchivo) {
            try {
                // The check is case-sensitive, so "factura.XML" becomes "factura.XML.xml".
                if (!nombreArchivo.EndsWith(".xml"))
                    nombreArchivo += ".xml";
                // Writes UTF-8 without a byte-order mark, because GetBytes emits none; if the XML
                // declares another encoding, the file contradicts its own declaration.
                File.WriteAllBytes(Path.Combine(ruta, nombreArchivo), Encoding.UTF8.GetBytes(Xml));
                return true;
            } catch {
                return false;
            }
        }
        /// <summary>
        /// Guarda the codigo bidimensional.
        /// </summary>
        /// <param name="ruta">The ruta.</param>
        /// <param name="nombreArchivo">The nombre archivo.</param>
        /// <returns></returns>
        public bool GuardaCodigoBidimensional(string ruta, string nombreArchivo) {
            try {
                // Same case-sensitive suffix rule as for the XML file; the bytes are written as
                // received, whatever their real image format.
                if (!nombreArchivo.EndsWith(".jpg"))
                    nombreArchivo += ".jpg";
                File.WriteAllBytes(Path.Combine(ruta, nombreArchivo), _codigoBidimensional);
                return true;
            } catch {
                return false;
            }
        }
        /// <summary>
        /// Gets the Folio UUID del XML Timbrado
        /// </summary>
        /// <value>
        /// The folio UUID.
        /// </value>
        public string FolioUUID {
            // Each call parses the whole XML again; read the value once when it is needed
            // repeatedly.
            get {
                try {
                    XNamespace cfd = "http://www.sat.gob.mx/cfd/3";
                    XNamespace tfd = "http://www.sat.gob.mx/TimbreFiscalDigital";
                    XDocument xDoc = XDocument.Parse(_xml);
                    // Expects Comprobante, then Complemento, then TimbreFiscalDigital, each in its
                    // own namespace. A missing element causes a NullReferenceException, which is
                    // caught and returned as an empty string.
                    XElement xElem = xDoc.Element(cfd + "Comprobante").Element(cfd + "Complemento").Element(tfd + "TimbreFiscalDigital");
                    // Casting a missing attribute to string gives null, not empty, so callers can
                    // get either null or an empty string on a miss.
                    return (string)xElem.Attribute("UUID");
                } catch (Exception) {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Gets the No_ Certificado del XML Timbrado.
        /// </summary>
        /// <value>
        /// The no_ certificado.
        /// </value>
        public string No_Certificado {
            // Reads the issuer's certificate number from the root element, not from the stamp, so
            // it can differ from No_Certificado_SAT.
            get {
                try {
                    XNamespace cfd = "http://www.sat.gob.mx/cfd/3";
                    XDocument xDoc = XDocument.Parse(_xml);
                    XElement xElem = xDoc.Element(cfd + "Comprobante");
                    return (string)xElem.Attribute("noCertificado");
                } catch (Exception) {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Gets the No_ Certificado_ SAT del XML Timbrado.
        /// </summary>
        /// <value>
        /// The no_ certificado_ sat.
        /// </value>
        public string No_Certificado_SAT {
            get {
                try {
                    XNamespace cfd = "http://www.sat.gob.mx/cfd/3";
                    XNamespace tfd = "http://www.sat.gob.mx/TimbreFiscalDigital";
                    XDocument xDoc = XDocument.Parse(_xml);
                    XElement xElem = xDoc.Element(cfd + "Comprobante").Element(cfd + "Complemento").Element(tfd + "TimbreFiscalDigital");
                    return (string)xElem.Attribute("noCertificadoSAT");
                } catch (Exception) {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Gets the Fecha Certificacion del XML Timbrado.
        /// </summary>
        /// <value>
        /// The fecha certificacion.
        /// </value>
        public string FechaCertificacion {
            get {
                try {
                    XNamespace cfd = "http://www.sat.gob.mx/cfd/3";
                    XNamespace tfd = "http://www.sat.gob.mx/TimbreFiscalDigital";
                    XDocument xDoc = XDocument.Parse(_xml);
                    XElement xElem = xDoc.Element(cfd + "Comprobante").Element(cfd + "Complemento").Element(tfd + "TimbreFiscalDigital");
                    // Returns the raw attribute text; it is not parsed into a DateTime.
                    return (string)xElem.Attribute("FechaTimbrado");
                } catch (Exception) {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Gets the SelloCFDI del XML Timbrado.
        /// </summary>
        /// <value>
        /// The SelloCFDI.
        /// </value>
        public string SelloCFDI {
            get {
                try {
                    XNamespace cfd = "http://www.sat.gob.mx/cfd/3";
                    XNamespace tfd = "http://www.sat.gob.mx/TimbreFiscalDigital";
                    XDocument xDoc = XDocument.Parse(_xml);
                    XElement xElem = xDoc.Element(cfd + "Comprobante").Element(cfd + "Complemento").Element(tfd + "TimbreFiscalDigital");
                    // The attribute name begins with lowercase "sello"; XML names are
                    // case-sensitive, so the exact spelling matters.
                    return (string)xElem.Attribute("selloCFD");
                } catch (Exception) {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Gets the SelloSAT del XML Timbrado.
        /// </summary>
        /// <value>
        /// The SelloSAT.
        /// </value>
        public string SelloSAT {
            get {
                try {
                    XNamespace cfd = "http://www.sat.gob.mx/cfd/3";
                    XNamespace tfd = "http://www.sat.gob.mx/TimbreFiscalDigital";
                    XDocument xDoc = XDocument.Parse(_xml);
                    XElement xElem = xDoc.Element(cfd + "Comprobante").Element(cfd + "Complemento").Element(tfd + "TimbreFiscalDigital");
                    return (string)xElem.Attribute("selloSAT");
                } catch (Exception) {
                    return string.Empty;
                }
            }
        }
    }
}
