namespace JALDEDOR.TimbraCFDI {
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Serialization;

    /// <summary>
    /// Clase para encapsular los métodos más comunes al trabajar con XMLs.
    /// </summary>
    public class XMLUtilerias {
        /// <summary>
        /// Obtiene un valor de un nodo de un XML.
        /// </summary>
        /// <typeparam name="T">Tipo de dato del nodo a obtener</typeparam>
        /// <param name="Ruta">Ruta del nodo.</param>
        /// <param name="doc">Objeto XMLDocumento.</param>
        /// <returns>Un valor del tipo especificado.</returns>
        /// <exception cref="System.Exception">El nodo especificado no existe el el XML.</exception>
        public static T ObtenValorDeXML<T>(string Ruta, XmlDocument doc) {
            // Only the first matching node is used; no match makes Item(0) null and throws
            // NullReferenceException.
            try {
                XmlNodeList ListaDeNodos = doc.SelectNodes(Ruta);
                // ChangeType uses the current culture, so decimals and dates in the XML's
                // invariant format can fail or be misread on a comma-decimal culture.
                return (T)Convert.ChangeType(ListaDeNodos.Item(0).InnerText, typeof(T));
            } catch (Exception) {
                // Rethrows with the original stack; the try adds no handling of its own.
                throw;
            }
        }
        /// <summary>
        /// Genera un objeto del tipo especificado en base a un XML como cadena.
        /// </summary>
        /// <typeparam name="T">Tipo de objeto a generar</typeparam>
        /// <param name="strXml">Cadena que contiene el XML a deserializar</param>
        /// <returns>
        /// Un objeto del tipo especificado con los datos de la propiedad que tengan su equivalientye en el XML
        /// </returns>
        public static T DeserializaObjeto<T>(string strXml) where T : new() {
            // The new() constraint exists only to reach GetType; for a sealed T that is the same
            // as typeof(T).
            try {
                var objInstance = new T();
                XmlSerializer oXmlSerializer = new XmlSerializer(objInstance.GetType());
                // Re-encoding as UTF-8 is right only when the XML declares UTF-8 or nothing at
                // all, because the serializer decodes the stream by its declaration.
                Byte[] xmlData = Encoding.GetEncoding("utf-8").GetBytes(strXml);
                // The stream is never disposed; a MemoryStream holds no unmanaged resource, so
                // only the array stays alive until collected.
                MemoryStream oMemoryStream = new MemoryStream(xmlData);
                return (T)oXmlSerializer.Deserialize(oMemoryStream);
            } catch (Exception) {
                throw;
            }
        }
        /// <summary>
        /// Serializas the objeto.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="t">Type of the object to be serialized.</param>
        /// <param name="ns">The namespaces</param>
        /// <returns></returns>
        /// <exception cref="System.Exception"></exception>
        public static string SerializaObjeto(Object obj, Type t, XmlSerializerNamespaces ns) {
            try {
                // Utf8StringWriter makes the declaration say utf-8 instead of the utf-16 a plain
                // StringWriter reports, although the result is still a .NET string.
                using (StringWriter textWriter = new Utf8StringWriter()) {
                    XmlSerializer serializer = new XmlSerializer(t);
                    // A null ns leaves the serializer's default xsi and xsd prefixes in place;
                    // pass an instance to control the prefixes.
                    if (ns != null) {
                        serializer.Serialize(textWriter, obj, ns);
                    } else {
                        serializer.Serialize(textWriter, obj);
                    }
                    return textWriter.ToString();
                }
            } catch (Exception) {
                throw;
            }
        }
        /// <summary>
        /// Obtiene un valor de un nodo de un XML.
        /// </summary>
        /// <typeparam name="T">El tipo de dato de retorno.</typeparam>
        /// <param name="Ruta">The ruta.</param>
        /// <param name="XMLString">String con el XML.</param>
        /// <returns>Un valor del tipo especificado.</returns>
        /// <exception cref="System.Exception">El nodo especificado no existe el el XML.</exception>
        public static T ObtenValorDeXML<T>(string Ruta, string XMLString) {
            try {
                XmlDocument doc = new XmlDocument();
                // A null resolver stops external DTDs and entities from being fetched while
                // loading.
                doc.XmlResolver = null;
                doc.LoadXml(XMLString);
                XmlNodeList ListaDeNodos = doc.SelectNodes(Ruta);
                return (T)Convert.ChangeType(ListaDeNodos.Item(0).InnerText, typeof(T));
            } catch (Exception) {
                throw;
            }
        }
        /// <summary>
        /// Convierte el arreglo de bytes en una cadena usando la codificación UTF-8
        /// </summary>
        /// <param name="characters">Arreglo de bytes que se convertirán en String en codificación UTF-8</param>
        /// <returns>Un string que representa los bytes del arreglo</returns>
        public static string UTF8ByteArrayToString(byte[] characters) {
            try {
                // A new UTF8Encoding emits no BOM and replaces invalid bytes with U+FFFD rather
                // than throwing; a null array throws.
                UTF8Encoding encoding = new UTF8Encoding();
                return encoding.GetString(characters);
            } catch (Exception) {
                throw;
            }
        }
        /// <summary>
        /// Obtiene el valor de una clave (key) dentro de un archivo de configuración especificado.
        /// </summary>
        /// <param name="rutaConfig">The ruta config.</param>
        /// <param name="key">Clave a obtener el valor.</param>
        /// <returns>String con el valor de la clave especificada.</returns>
        public static string ObtenValorDeArchivoConfig(string rutaConfig, string key) {
            try {
                XDocument document = XDocument.Load(rutaConfig);
                // The root must be "configuracion", and attribute names are case-sensitive: "key"
                // in lowercase but "Value" capitalized. Any add element missing "key" throws while
                // filtering.
                var valor = from config in document.Element("configuracion").Elements("add")
                            where config.Attribute("key").Value == key
                            select new { val = config.Attribute("Value").Value };
                // Returns the first match, so duplicate keys resolve to the earliest one; no match
                // throws ArgumentOutOfRangeException.
                return valor.ElementAt(0).val;
            } catch (Exception) {
                throw;
            }
        }
        /// <summary>
        /// Convierte un objeto XmlElement en un objeto XElement.
        /// </summary>
        /// <param name="xml">Objeto de tipo XmlElement.</param>
        /// <returns>Un objeto XElement.</returns>
        public static XElement ConvierteXmlElementXelement(XmlElement xml) {
            XmlDocument docAux = new XmlDocument();
            // Importing into a new document detaches the element from its owner, so serializing it
            // yields a standalone copy.
            docAux.AppendChild(docAux.ImportNode(xml, true));
            return XElement.Parse(docAux.InnerXml);
        }
    }

    /// <summary>
    /// Overrides only the reported encoding, which the XmlWriter uses for the declaration; the
    /// characters themselves stay UTF-16 in memory.
    /// </summary>
    public class Utf8StringWriter : StringWriter {
        /// <summary>
        /// When overridden in a derived class, returns the <see cref="T:System.Text.Encoding"></see> in which the output is written.
        /// </summary>
        /// <returns>The Encoding in which the output is written.</returns>
        public override Encoding Encoding {
            get { return Encoding.UTF8; }
        }
    }
}
