/*
 * Reads the service URL and credentials from configuracion.xml beside the executable, sends the
 * CFDI file named by the first argument to a SOAP stamping service and prints the outcome. Before
 * stamping it tries to register the issuer's RFC taken from the XML, and any failure there is
 * ignored so stamping still runs. On success, the stamped XML and its 2D code are saved under the
 * folio UUID.
 */
namespace JALDEDOR.TimbraCFDI.Ejemplo {
    using System;
    using System.IO;
    using System.ServiceModel;
    using JALDEDOR.TimbraCFDI.wsReference;

    public class Program {
        /// <summary>
        /// Timbra el CFDI del primer argumento y guarda el XML timbrado y su código bidimensional
        /// en la carpeta del segundo (por omisión, la carpeta actual).
        /// </summary>
        public static void Main(string[] args) {
            string rutaConfig = Path.Combine(AppContext.BaseDirectory, "configuracion.xml");
            string urlTimbrado = XMLUtilerias.ObtenValorDeArchivoConfig(rutaConfig, "urlTimbrado");
            string usuario = XMLUtilerias.ObtenValorDeArchivoConfig(rutaConfig, "usuario");
            string password = XMLUtilerias.ObtenValorDeArchivoConfig(rutaConfig, "password");
            // The first argument is required: with no arguments this indexing throws before any
            // service call.
            string xmlComprobante = File.ReadAllText(args[0]);
            string carpeta = args.Length > 1 ? args[1] : Directory.GetCurrentDirectory();

            TimbradoSoapClient cliente = new TimbradoSoapClient(new BasicHttpBinding(), new EndpointAddress(urlTimbrado));
            try {
                // local-name() matches Comprobante and Emisor whatever their namespace prefix; the
                // RFC is read from the lowercase rfc attribute.
                string rfcEmisor = XMLUtilerias.ObtenValorDeXML<string>("/*[local-name()='Comprobante']/*[local-name()='Emisor']/@rfc", xmlComprobante);
                cliente.RegistraEmisor(usuario, password, rfcEmisor);
            } catch (Exception) {
                // Sin RFC del emisor no hay qué registrar; el servicio dirá por qué no timbra el archivo.
            }
            ResultadoTimbre resultado = new ResultadoTimbre(cliente.TimbraCFDI(usuario, password, xmlComprobante));
            Console.WriteLine("Exitoso: " + resultado.Exitoso);
            Console.WriteLine("NumeroError: " + resultado.NumeroError);
            Console.WriteLine("Descripcion: " + resultado.Descripcion);
            if (resultado.Exitoso) {
                Console.WriteLine("FolioUUID: " + resultado.FolioUUID);
                Console.WriteLine("FechaCertificacion: " + resultado.FechaCertificacion);
                Console.WriteLine("No_Certificado_SAT: " + resultado.No_Certificado_SAT);
                // Because && short-circuits, a failed XML save skips the 2D code save and prints
                // the failure message.
                if (resultado.GuardaXml(carpeta, resultado.FolioUUID) && resultado.GuardaCodigoBidimensional(carpeta, resultado.FolioUUID))
                    Console.WriteLine("Guardados " + resultado.FolioUUID + ".xml y .jpg en " + carpeta);
                else
                    Console.WriteLine("No se pudieron guardar los archivos en " + carpeta);
            }
        }
    }
}
