// Stand-in for the CFDI stamping service (the certification provider's SOAP web service), which
// cannot be had here: it answers the TimbradoSoap operations with SOAP 1.1 over HTTP.
namespace JALDEDOR.TimbraCFDI.Stubs {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading.Tasks;
    using System.Xml.Linq;
    using QRCoder;

    /// <summary>
    /// Servicio de timbrado que registra emisores, timbra, entrega y cancela CFDIs en memoria.
    /// </summary>
    public class ServicioTimbrado {

        private static readonly XNamespace ws = "http://localhost/";
        private static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
        private static readonly XNamespace xsd = "http://www.w3.org/2001/XMLSchema";
        private static readonly XNamespace cfd = "http://www.sat.gob.mx/cfd/3";
        private static readonly XNamespace tfd = "http://www.sat.gob.mx/TimbreFiscalDigital";

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _usuario;
        private readonly string _password;
        private readonly string _noCertificadoSAT;
        private readonly RSA _llave = RSA.Create(2048);
        private readonly HashSet<string> _emisores = new HashSet<string>();
        // Por UUID: el RFC del emisor y la respuesta del timbrado.
        private readonly Dictionary<string, (string Emisor, object[] Respuesta)> _timbres = new Dictionary<string, (string, object[])>();
        private readonly HashSet<string> _cancelados = new HashSet<string>();

        public ServicioTimbrado(string url, string usuario, string password, string noCertificadoSAT) {
            _listener.Prefixes.Add(url);
            _usuario = usuario;
            _password = password;
            _noCertificadoSAT = noCertificadoSAT;
        }

        public void Inicia() {
            _listener.Start();
            Task.Run(Atiende);
        }

        public void Detiene() {
            _listener.Close();
        }

        private async Task Atiende() {
            // Una petición a la vez, así los registros en memoria no necesitan candados.
            while (true) {
                HttpListenerContext contexto;
                try {
                    contexto = await _listener.GetContextAsync();
                } catch (Exception) {
                    return;
                }
                XElement operacion = XDocument.Load(contexto.Request.InputStream).Root.Element(soap + "Body").Elements().First();
                object[] resultado;
                try {
                    resultado = Opera(operacion);
                } catch (Exception ex) {
                    resultado = Falla(ex.GetType().Name, "301", ex.Message);
                }
                string nombre = operacion.Name.LocalName;
                XDocument respuesta = new XDocument(new XElement(soap + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soap", soap), new XAttribute(XNamespace.Xmlns + "xsi", xsi), new XAttribute(XNamespace.Xmlns + "xsd", xsd),
                    new XElement(soap + "Body", new XElement(ws + (nombre + "Response"), new XElement(ws + (nombre + "Result"),
                        resultado.Select(valor => new XElement(ws + "anyType",
                            valor == null ? new XAttribute(xsi + "nil", true)
                            : valor is byte[] bytes ? new object[] { new XAttribute(xsi + "type", "xsd:base64Binary"), Convert.ToBase64String(bytes) }
                            : new object[] { new XAttribute(xsi + "type", "xsd:string"), valor })))))));
                byte[] cuerpo = Encoding.UTF8.GetBytes(respuesta.ToString(SaveOptions.DisableFormatting));
                contexto.Response.ContentType = "text/xml; charset=utf-8";
                contexto.Response.OutputStream.Write(cuerpo, 0, cuerpo.Length);
                contexto.Response.Close();
            }
        }

        private object[] Opera(XElement operacion) {
            Func<string, string> valor = nombre => (string)operacion.Element(ws + nombre) ?? string.Empty;
            if (valor("usuario") != _usuario || valor("password") != _password)
                return Falla("ErrorAutenticacion", "100", "Usuario o contraseña incorrectos");
            switch (operacion.Name.LocalName) {
                case "RegistraEmisor":
                    if (valor("rfcEmisor").Length == 0)
                        return Falla("ErrorValidacion", "101", "El RFC del emisor está vacío");
                    _emisores.Add(valor("rfcEmisor"));
                    return Exito("Emisor registrado");
                case "TimbraCFDI":
                    return Timbra(XDocument.Parse(valor("xmlComprobante")));
                case "ObtieneCFDI":
                    if (!_timbres.TryGetValue(valor("uuid"), out var timbrado))
                        return Falla("ErrorConsulta", "602", "No existe un CFDI con ese UUID");
                    return timbrado.Respuesta;
                case "CancelaCFDI":
                    if (!_timbres.TryGetValue(valor("uuid"), out var timbre) || timbre.Emisor != valor("rfcEmisor"))
                        return Falla("ErrorCancelacion", "602", "El emisor no tiene un CFDI con ese UUID");
                    if (!_cancelados.Add(valor("uuid")))
                        return Falla("ErrorCancelacion", "603", "El CFDI ya estaba cancelado");
                    return Exito("CFDI cancelado");
                default:
                    return Falla("ErrorOperacion", "900", "Operación desconocida");
            }
        }

        private object[] Timbra(XDocument comprobante) {
            XElement raiz = comprobante.Root;
            if (raiz.Name != cfd + "Comprobante")
                return Falla("ErrorValidacion", "301", "El XML no es un Comprobante CFDI");
            if (raiz.Descendants(tfd + "TimbreFiscalDigital").Any())
                return Falla("ErrorValidacion", "307", "El CFDI ya contiene un timbre");
            string rfcEmisor = (string)raiz.Element(cfd + "Emisor")?.Attribute("rfc");
            if (rfcEmisor == null || !_emisores.Contains(rfcEmisor))
                return Falla("ErrorValidacion", "303", "El emisor no está registrado");

            string uuid = Guid.NewGuid().ToString().ToUpper();
            string fecha = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            string selloCFD = (string)raiz.Attribute("sello");
            string cadenaTimbre = "||1.0|" + uuid + "|" + fecha + "|" + selloCFD + "|" + _noCertificadoSAT + "||";
            byte[] firma = _llave.SignData(Encoding.UTF8.GetBytes(cadenaTimbre), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            XElement complemento = raiz.Element(cfd + "Complemento");
            if (complemento == null) {
                complemento = new XElement(cfd + "Complemento");
                raiz.Add(complemento);
            }
            complemento.Add(new XElement(tfd + "TimbreFiscalDigital", new XAttribute(XNamespace.Xmlns + "tfd", tfd),
                new XAttribute("version", "1.0"), new XAttribute("UUID", uuid), new XAttribute("FechaTimbrado", fecha),
                new XAttribute("selloCFD", selloCFD), new XAttribute("noCertificadoSAT", _noCertificadoSAT),
                new XAttribute("selloSAT", Convert.ToBase64String(firma))));

            string qr = "?re=" + rfcEmisor + "&rr=" + (string)raiz.Element(cfd + "Receptor")?.Attribute("rfc")
                + "&tt=" + ((decimal)raiz.Attribute("total")).ToString("0000000000.000000", CultureInfo.InvariantCulture) + "&id=" + uuid;
            byte[] codigoBidimensional = PngByteQRCodeHelper.GetQRCode(qr, QRCodeGenerator.ECCLevel.M, 5);
            object[] respuesta = { string.Empty, "0", "CFDI timbrado", comprobante.ToString(SaveOptions.DisableFormatting), codigoBidimensional, cadenaTimbre };
            _timbres[uuid] = (rfcEmisor, respuesta);
            return respuesta;
        }

        private static object[] Exito(string descripcion) {
            return Falla(string.Empty, "0", descripcion);
        }

        // Respuesta sin XML, código bidimensional ni cadena de timbre.
        private static object[] Falla(string tipoExcepcion, string numeroError, string descripcion) {
            return new object[] { tipoExcepcion, numeroError, descripcion, string.Empty, null, string.Empty };
        }
    }
}
