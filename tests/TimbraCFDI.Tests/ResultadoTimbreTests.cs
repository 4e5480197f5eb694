/*
 * Unit tests for ResultadoTimbre, fed hand-built ArrayOfAnyType replies instead of a live service.
 * They expect the success flag to follow the error number. They also check the certificate
 * numbers, seals, date and UUID read from the returned XML, empty strings when no timbre is
 * present, and the XML and image bytes written to files.
 */
namespace JALDEDOR.TimbraCFDI.Tests {
    using System.IO;
    using JALDEDOR.TimbraCFDI.wsReference;
    using Xunit;

    public class ResultadoTimbreTests {

        /// <summary>
        /// No_Certificado is expected from the Comprobante's noCertificado attribute, and the other
        /// values from the TimbreFiscalDigital attributes.
        /// </summary>
        private const string XmlTimbrado =
            "<cfdi:Comprobante xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\" version=\"3.2\" noCertificado=\"00001000000201234567\" sello=\"c2VsbG8=\">" +
            "<cfdi:Complemento><tfd:TimbreFiscalDigital xmlns:tfd=\"http://www.sat.gob.mx/TimbreFiscalDigital\" version=\"1.0\"" +
            " UUID=\"6F2A4B1C-3D5E-4F60-8A9B-0C1D2E3F4A5B\" FechaTimbrado=\"2026-12-13T10:20:30\" selloCFD=\"c2VsbG8=\"" +
            " noCertificadoSAT=\"20001000000300022323\" selloSAT=\"U0FU\" /></cfdi:Complemento></cfdi:Comprobante>";

        /// <summary>
        /// Builds the six positions the service returns: exception type, error number, description,
        /// XML, image bytes and cadena de timbre.
        /// </summary>
        private static ResultadoTimbre Resultado(string numeroError, string xml) {
            return new ResultadoTimbre(new ArrayOfAnyType { "", numeroError, "Descripcion", xml, new byte[] { 1, 2, 3 }, "||1.0||" });
        }

        [Fact]
        public void LeeElTimbreDelXml() {
            ResultadoTimbre resultado = Resultado("0", XmlTimbrado);
            Assert.True(resultado.Exitoso);
            // Same reply with error number 301 must count as failed, so Exitoso depends on the
            // number being 0.
            Assert.False(Resultado("301", XmlTimbrado).Exitoso);
            Assert.Equal("6F2A4B1C-3D5E-4F60-8A9B-0C1D2E3F4A5B", resultado.FolioUUID);
            Assert.Equal("00001000000201234567", resultado.No_Certificado);
            Assert.Equal("20001000000300022323", resultado.No_Certificado_SAT);
            Assert.Equal("2026-12-13T10:20:30", resultado.FechaCertificacion);
            Assert.Equal("c2VsbG8=", resultado.SelloCFDI);
            Assert.Equal("U0FU", resultado.SelloSAT);

            // A Comprobante without a timbre must give empty strings, not null and not an
            // exception.
            ResultadoTimbre sinTimbre = Resultado("0", "<cfdi:Comprobante xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\" />");
            Assert.Equal(string.Empty, sinTimbre.FolioUUID);
            Assert.Equal(string.Empty, sinTimbre.No_Certificado_SAT);
            Assert.Equal(string.Empty, sinTimbre.SelloSAT);
        }

        [Fact]
        public void GuardaLosArchivosConSufijo() {
            string ruta = Directory.CreateTempSubdirectory().FullName;
            ResultadoTimbre resultado = Resultado("0", XmlTimbrado);
            Assert.True(resultado.GuardaXml(ruta, "factura"));
            Assert.True(resultado.GuardaCodigoBidimensional(ruta, "factura"));
            Assert.Equal(XmlTimbrado, File.ReadAllText(Path.Combine(ruta, "factura.xml")));
            // The image bytes are expected unchanged in a file with the .jpg suffix.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(ruta, "factura.jpg")));

            // A directory that does not exist must make both writes return false instead of
            // throwing.
            string noExiste = Path.Combine(ruta, "no-existe");
            Assert.False(resultado.GuardaXml(noExiste, "factura"));
            Assert.False(resultado.GuardaCodigoBidimensional(noExiste, "factura"));
        }
    }
}
