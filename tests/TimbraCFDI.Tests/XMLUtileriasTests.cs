/*
 * Unit tests for XMLUtilerias. They cover XPath lookups on an XmlDocument or a raw string, and XML
 * serialization of an enumeration value. They also check reading a keyed value from a config-style
 * file, and conversions from XmlElement to XElement and from UTF-8 bytes to string.
 */
namespace JALDEDOR.TimbraCFDI.Tests {
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using Xunit;

    public class XMLUtileriasTests {

        private const string Xml = "<Comprobante><Emisor rfc=\"AAA010101AAA\">Emisor SA</Emisor></Comprobante>";

        [Fact]
        public void ObtieneValoresDeXml() {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Xml);
            // An XPath ending in @rfc selects the attribute. The next call passes an element path
            // on the raw string and expects the element's text.
            Assert.Equal("AAA010101AAA", XMLUtilerias.ObtenValorDeXML<string>("/Comprobante/Emisor/@rfc", doc));
            Assert.Equal("Emisor SA", XMLUtilerias.ObtenValorDeXML<string>("/Comprobante/Emisor", Xml));
        }

        [Fact]
        public void SerializaYDeserializaUnaEnumeracion() {
            // The third argument is null, and the output is expected to declare utf-8 and to read
            // back as the same value.
            string xml = XMLUtilerias.SerializaObjeto(ComprobanteTipoDeComprobante.egreso, typeof(ComprobanteTipoDeComprobante), null);
            Assert.Contains("utf-8", xml);
            Assert.Equal(ComprobanteTipoDeComprobante.egreso, XMLUtilerias.DeserializaObjeto<ComprobanteTipoDeComprobante>(xml));
        }

        [Fact]
        public void ObtieneValorDeArchivoConfig() {
            string rutaConfig = Path.GetTempFileName();
            // The value attribute is spelled Value with a capital V, and lookup goes by the key
            // attribute.
            File.WriteAllText(rutaConfig, "<configuracion><add key=\"usuario\" Value=\"demo\" /><add key=\"password\" Value=\"secreto\" /></configuracion>");
            Assert.Equal("secreto", XMLUtilerias.ObtenValorDeArchivoConfig(rutaConfig, "password"));
        }

        [Fact]
        public void ConvierteXmlElementYBytes() {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Xml);
            XElement emisor = XMLUtilerias.ConvierteXmlElementXelement((XmlElement)doc.DocumentElement.FirstChild);
            Assert.Equal("AAA010101AAA", (string)emisor.Attribute("rfc"));
            // ñ takes two bytes in UTF-8, so this round trip passes only if the bytes are decoded
            // as UTF-8.
            Assert.Equal("año", XMLUtilerias.UTF8ByteArrayToString(Encoding.UTF8.GetBytes("año")));
        }
    }
}
