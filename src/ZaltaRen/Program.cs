using System.ServiceProcess;

namespace ZaltaRen
    {
    static class Program
        {
        /// <summary>
        /// Punto di ingresso del servizio
        /// </summary>
        static void Main()
            {
            ServiceBase.Run(new ServiceBase[] { new Service() });
            }
        }
    }
