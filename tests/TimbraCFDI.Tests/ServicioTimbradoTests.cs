/*
 * End-to-end tests that drive the TimbradoSoapClient proxy against an in-process ServicioTimbrado
 * over HTTP on loopback. xUnit builds a new instance for each test, so each test gets a fresh
 * service with empty records, and xUnit calls Dispose afterwards. An emisor registered in one test
 * is therefore unknown in the next. Each test checks a success path and the error replies for bad
 * XML, wrong credentials, and repeated or foreign requests.
 */
namespace JALDEDOR.TimbraCFDI.Tests {
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.ServiceModel;
    using JALDEDOR.TimbraCFDI.Stubs;
    using JALDEDOR.TimbraCFDI.wsReference;
    using Xunit;

    public class ServicioTimbradoTests : IDisposable {

        /// <summary>
        /// The Emisor rfc must be registered before stamping succeeds, and total and the Receptor
        /// rfc feed the QR text built by the service.
        /// </summary>
        private const string Comprobante =
            "<cfdi:Comprobante xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\" version=\"3.2\" sello=\"c2VsbG8=\" total=\"116.00\">" +
            "<cfdi:Emisor rfc=\"AAA010101AAA\" /><cfdi:Receptor rfc=\"XAXX010101000\" /></cfdi:Comprobante>";

        private readonly ServicioTimbrado _servicio;
        private readonly TimbradoSoapClient _cliente;

        public ServicioTimbradoTests() {
            // Port 0 makes the operating system choose a free port. The listener is stopped right
            // away so the service's HttpListener can use that port.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)libre.LocalEndpoint).Port + "/";
            libre.Stop();
            _servicio = new ServicioTimbrado(url, "demo", "demo", "20001000000300000001");
            _servicio.Inicia();
            _cliente = new TimbradoSoapClient(new BasicHttpBinding(), new EndpointAddress(url));
        }

        public void Dispose() {
            _servicio.Detiene();
        }

        private ResultadoTimbre Timbra(string xml) {
            return new ResultadoTimbre(_cliente.TimbraCFDI("demo", "demo", xml));
        }

        /// <summary>
        /// Registers the same RFC that appears in Comprobante's Emisor, which is what lets the
        /// following TimbraCFDI succeed.
        /// </summary>
        private ResultadoTimbre RegistraYTimbra() {
            Assert.True(new ResultadoTimbre(_cliente.RegistraEmisor("demo", "demo", "AAA010101AAA")).Exitoso);
            return Timbra(Comprobante);
        }

        [Fact]
        public void TimbraUnCfdi() {
            // Before registration the service answers 303 (emisor not registered), so this first
            // attempt must fail.
            Assert.False(Timbra(Comprobante).Exitoso);
            ResultadoTimbre resultado = RegistraYTimbra();
            Assert.True(resultado.Exitoso);
            Assert.True(Guid.TryParse(resultado.FolioUUID, out _));
            Assert.Equal("c2VsbG8=", resultado.SelloCFDI);
            Assert.Contains(resultado.FolioUUID, resultado.CadenaTimbre);
            // A PNG file starts with byte 0x89 followed by ASCII PNG. This check shows the
            // base64Binary item arrived as the QR image bytes.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, resultado.CodigoBidimensional.Take(4));

            // Truncated XML makes XDocument.Parse throw inside the service, which turns any
            // exception into error 301.
            Assert.Equal("301", Timbra("<cfdi:Comprobante").NumeroError);
            // The returned XML already holds a TimbreFiscalDigital, which the service rejects with
            // 307.
            Assert.Equal("307", Timbra(resultado.Xml).NumeroError);
            // A wrong password gets error 100 before the operation is even looked at.
            Assert.False(new ResultadoTimbre(_cliente.TimbraCFDI("demo", "otro", Comprobante)).Exitoso);
        }

        [Fact]
        public void ObtieneUnCfdiTimbrado() {
            ResultadoTimbre timbrado = RegistraYTimbra();
            ResultadoTimbre obtenido = new ResultadoTimbre(_cliente.ObtieneCFDI("demo", "demo", timbrado.FolioUUID));
            Assert.True(obtenido.Exitoso);
            Assert.Equal(timbrado.Xml, obtenido.Xml);
            Assert.False(new ResultadoTimbre(_cliente.ObtieneCFDI("demo", "demo", Guid.NewGuid().ToString())).Exitoso);
        }

        [Fact]
        public void CancelaUnCfdiUnaSolaVez() {
            string uuid = RegistraYTimbra().FolioUUID;
            // The UUID was stamped for AAA010101AAA, so a cancel request naming another RFC gets
            // 602.
            Assert.False(new ResultadoTimbre(_cliente.CancelaCFDI("demo", "demo", "BBB010101BBB", uuid)).Exitoso);
            Assert.True(new ResultadoTimbre(_cliente.CancelaCFDI("demo", "demo", "AAA010101AAA", uuid)).Exitoso);
            // The second cancel gets 603 because the UUID is already in the service's cancelled
            // set.
            Assert.False(new ResultadoTimbre(_cliente.CancelaCFDI("demo", "demo", "AAA010101AAA", uuid)).Exitoso);
        }
    }
}
