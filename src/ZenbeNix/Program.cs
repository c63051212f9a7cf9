using System;
using System.Windows.Forms;

namespace ZenbeNix
{
    static class Program
    {
        /// <summary>
        /// Punto di ingresso dell'interfaccia di controllo del servizio
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new foInterface());
        }
    }
}
