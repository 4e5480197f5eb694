// Stand-in for the CFDI stamping service: starts ServicioTimbrado and runs until stopped.
namespace JALDEDOR.TimbraCFDI.Stubs {
    using System;
    using System.Threading;

    public class Program {
        /// <summary>
        /// Argumentos opcionales: url, usuario, password y noCertificadoSAT.
        /// </summary>
        public static void Main(string[] args) {
            string[] valores = { "http://127.0.0.1:8731/", "demo", "demo", "20001000000300000001" };
            args.CopyTo(valores, 0);
            new ServicioTimbrado(valores[0], valores[1], valores[2], valores[3]).Inicia();
            Console.WriteLine("Servicio de timbrado escuchando en " + valores[0]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
