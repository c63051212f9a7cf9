/*
 * Windows Forms control panel for the Windows service named in stNomeServizio. On load it works
 * out the log folder, then reads the JSON settings or writes the default ones to disk, and starts
 * a timer from the configured check frequency. Each tick shows the service state in the status bar
 * and toolbar, and copies today's log file into rtbLog. The toolbar handlers start or stop the
 * service, open the settings dialog (restarting a running service when settings it uses have
 * changed), open a log file or a link, and the logo click shows assembly information. MySettings
 * and stLogPath are set in foInterface_Load and read by every later handler, so Load must run
 * before them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.ServiceProcess;
using ZaltaRen;

using Microsoft.Win32;
using nucs.JsonSettings;

namespace ZenbeNix
{
    /// <summary>
    /// Interfaccia di controllo del servizio di sincronizzazione
    /// </summary>
    public partial class foInterface : Form
    {
        /// <summary>
        /// Replaced by a new object loaded from disk on Load and after each settings dialog, so
        /// references to the old object taken elsewhere go stale.
        /// </summary>
        public Settings MySettings;
        private const string PREFLOGFILE = "SD_";
        /// <summary>
        /// Used both as the name passed to ServiceController and as a folder name in the log path.
        /// </summary>
        public string stNomeServizio = "ZaltaRen";
        private string stLogPath;
        private string stLogFileName;
        
        public foInterface()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Aggiorna lo stato del servizio in base al suo funzionamento
        /// </summary>
        private void foInterface_Load(object sender, EventArgs e)
        {
            // Runs before the settings are read, because the service state does not depend on
            // them.
            AggiornaStatoServizio();
            // The log folder sits on the root of the drive holding the running executable, under a
            // folder named after the service.
            stLogPath = Path.GetPathRoot(Assembly.GetEntryAssembly().Location) + @"Zalranex\" + stNomeServizio + @"\Log";
            // Does nothing if the folder already exists, so repeated launches are harmless.
            Directory.CreateDirectory(stLogPath);
            // File name is the SD_ prefix, the eight-digit year, month and day, and .log; the tick
            // handler rebuilds it so the view moves to the new file after midnight.
            stLogFileName = Path.Combine(stLogPath, PREFLOGFILE + DateTime.Now.ToString("yyyyMMdd") + ".log");
            MySettings = new Settings();
            // A fresh Settings only supplies FileName and defaults; on first run those defaults
            // are written out, so later Load calls in Impostazioni find a file.
            if (!File.Exists(MySettings.FileName))
            {
                MySettings.Save(MySettings.FileName);
            }
            else
            {
                MySettings = JsonSettings.Load<Settings>(MySettings.FileName);
            }

            tiMainTimer.Enabled = false;
            // A value of zero or less leaves the timer off, so the state is refreshed only on load
            // and after Start/Stop or settings changes.
            if (MySettings.SD_CheckServizio_FrequenzaSecondi > 0)
            {
                // Seconds to milliseconds: the default of 3 gives an interval of 3000.
                tiMainTimer.Interval = MySettings.SD_CheckServizio_FrequenzaSecondi * 1000;
                tiMainTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Maps the service state onto the status label and the Start/Stop button; only Running,
        /// Stopped and Paused leave the button enabled, all pending or unknown states disable it.
        /// </summary>
        private void AggiornaStatoServizio()
        {
            ServiceController sc = new ServiceController(stNomeServizio);
            try
            {
                switch (sc.Status)
                {
                    case ServiceControllerStatus.Running:
                        slStato.Text = "Attivo";
                        slStato.BackColor = System.Drawing.Color.Green;
                        tsbStartStop.Text = "Arresta";
                        tsbStartStop.Image = ZenbeNix.Properties.Resources.stop;
                        tsbStartStop.Enabled = true;
                        break;
                    case ServiceControllerStatus.Stopped:
                        slStato.Text = "Non Attivo";
                        slStato.BackColor = System.Drawing.Color.Red;
                        tsbStartStop.Text = "Avvia";
                        tsbStartStop.Image = ZenbeNix.Properties.Resources.start;
                        tsbStartStop.Enabled = true;
                        break;
                    case ServiceControllerStatus.Paused:
                        slStato.Text = "In Pausa";
                        slStato.BackColor = System.Drawing.Color.Red;
                        tsbStartStop.Text = "Avvia";
                        tsbStartStop.Image = ZenbeNix.Properties.Resources.start;
                        tsbStartStop.Enabled = true;
                        break;
                    case ServiceControllerStatus.StopPending:
                        slStato.Text = "In Arresto...";
                        slStato.BackColor = System.Drawing.Color.Orange;
                        tsbStartStop.Text = "Attendi";
                        tsbStartStop.Image = ZenbeNix.Properties.Resources.stop;
                        tsbStartStop.Enabled = false;
                        break;
                    case ServiceControllerStatus.StartPending:
                        slStato.Text = "In Avvio...";
                        slStato.BackColor = System.Drawing.Color.Orange;
                        tsbStartStop.Text = "Attendi";
                        tsbStartStop.Image = ZenbeNix.Properties.Resources.start;
                        tsbStartStop.Enabled = false;
                        break;
                    default:
                        slStato.Text = "Non Disponibile...";
                        slStato.BackColor = System.Drawing.Color.Orange;
                        tsbStartStop.Text = "Attendi";
                        tsbStartStop.Image = ZenbeNix.Properties.Resources.start;
                        tsbStartStop.Enabled = false;
                        break;
                }

            }
            catch
            {
                slStato.Text = "Non Installato...";
                slStato.BackColor = System.Drawing.Color.Violet;
                tsbStartStop.Text = "Attendi";
                tsbStartStop.Image = ZenbeNix.Properties.Resources.start;
                tsbStartStop.Enabled = false;
            }
            finally
            {
                sc.Dispose();
            }
        }

        /// <summary>
        /// Evento di timer per l'aggiornamento dello stato e dei messaggi di log
        /// </summary>
        /// <param name="sender">Mittente dell'evento</param>
        /// <param name="e">Parametri evento</param>
        private void tiMainTimer_Tick(object sender, EventArgs e)
        {
            AggiornaStatoServizio();
            //Aggiorna il Log se concesso
            try
            {
                // Rebuilt every tick rather than reusing the name from Load, so a day change
                // switches files.
                stLogFileName = Path.Combine(stLogPath, PREFLOGFILE + DateTime.Now.ToString("yyyyMMdd") + ".log");
                if (File.Exists(stLogFileName))
                {
                    // Letto lasciando al servizio la scrittura del log
                    using (StreamReader r = new StreamReader(new FileStream(stLogFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    {
                        rtbLog.Text = r.ReadToEnd();
                    }
                    // Puts the caret at the end of the text; Math.Max keeps the index at 0 when
                    // the file is empty.
                    rtbLog.Select(Math.Max(rtbLog.Text.Length - 1, 0), 0);
                }
            }
            catch { }
        }

        /// <summary>
        /// Issues Stop or Start without waiting; the refresh right after usually shows a pending
        /// state, and later ticks show the final one.
        /// </summary>
        private void tsbStartStop_Click(object sender, EventArgs e)
        {
            ServiceController sc = new ServiceController(stNomeServizio);
            try
            {
                switch (sc.Status)
                {
                    case ServiceControllerStatus.Running:
                        sc.Stop();
                        break;
                    case ServiceControllerStatus.Stopped:
                        sc.Start();
                        break;
                    case ServiceControllerStatus.Paused:
                        sc.Start();
                        break;
                    // Pending states end up here; the button is already disabled for them, but the
                    // state may have changed since the last refresh.
                    default:
                        MessageBox.Show("Attendere il completamento dell'operazione in corso sul servizio");
                        break;
                }
                AggiornaStatoServizio();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Evento per il click sull'impostazione
        /// </summary>
        /// <param name="sender">Mittente dell'evento</param>
        /// <param name="e">Parametri evento</param>
        private void tsbImpostazioni_Click(object sender, EventArgs e)
        {
            Impostazioni(sender, e);
        }

        /// <summary>
        /// Visualizza la maschera delle impostazioni
        /// </summary>
        /// <param name="sender">Oggetto mittente dell'evento</param>
        /// <param name="e">Parametri dell'evento</param>
        private void Impostazioni(Object sender, System.EventArgs e)
        {
            // Snapshot read from disk, not from MySettings, so the comparison below sees only what
            // the dialog actually saved to the file.
            Settings oldSettings = JsonSettings.Load<Settings>(MySettings.FileName);
            foImpostazioni Impostazioni = new foImpostazioni(MySettings,stNomeServizio);
            Impostazioni.ShowDialog();
            Impostazioni.Dispose();
            // Reloads whatever the dialog saved; if nothing was saved this equals the snapshot and
            // no restart follows.
            MySettings = JsonSettings.Load<Settings>(MySettings.FileName);

            if (CambiateImpostazioniServizio(oldSettings, MySettings))
            {
                //Riavvia il servizio se attivo
                ServiceController sc = new ServiceController(stNomeServizio);
                // Stays false when Status cannot be read, so a missing service produces no
                // message.
                bool boRiavvio = false;
                try
                {
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        boRiavvio = true;
                        MessageBox.Show("Il servizio verrà riavviato con le nuove impostazioni");
                        sc.Stop();
                        // Blocks the UI thread until the service reports Stopped, because Start on
                        // a service that is still stopping would throw.
                        sc.WaitForStatus(ServiceControllerStatus.Stopped);
                        sc.Start();
                    }
                }
                catch (Exception ex)
                {
                    if (boRiavvio) MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// True when any Dropbox credential, local or Dropbox folder, or schedule field differs;
        /// SD_ fields and the links are not compared, so changing them never restarts the service.
        /// Nullable times compare as equal only when both are null or both hold the same value.
        /// </summary>
        private bool CambiateImpostazioniServizio(Settings oldSettings, Settings newSettings)
        {
            if (oldSettings.DROPBOX_AppKey != newSettings.DROPBOX_AppKey ||
                 oldSettings.DROPBOX_AppSecret != newSettings.DROPBOX_AppSecret ||
                 oldSettings.DROPBOX_TokenSecret != newSettings.DROPBOX_TokenSecret ||
                 oldSettings.PATH_CartellaAgentiLocale != newSettings.PATH_CartellaAgentiLocale ||
                 oldSettings.PATH_CartellaAgentiDropbox != newSettings.PATH_CartellaAgentiDropbox ||
                 oldSettings.PATH_CartellaDocumentiLocale != newSettings.PATH_CartellaDocumentiLocale ||
                 oldSettings.PATH_CartellaDocumentiDropbox != newSettings.PATH_CartellaDocumentiDropbox ||
                 oldSettings.PATH_CartellaImmaginiLocale != newSettings.PATH_CartellaImmaginiLocale ||
                 oldSettings.PATH_CartellaImmaginiDropbox != newSettings.PATH_CartellaImmaginiDropbox ||
                 oldSettings.SCHED_ImportOraInizio != newSettings.SCHED_ImportOraInizio ||
                 oldSettings.SCHED_ImportFrequenzaMinuti != newSettings.SCHED_ImportFrequenzaMinuti ||
                 oldSettings.SCHED_ExportOraInizio != newSettings.SCHED_ExportOraInizio ||
                 oldSettings.SCHED_ExportFrequenzaMinuti != newSettings.SCHED_ExportFrequenzaMinuti ||
                 oldSettings.SCHED_DocImmOraInizio != newSettings.SCHED_DocImmOraInizio ||
                 oldSettings.SCHED_DocImmFrequenzaMinuti != newSettings.SCHED_DocImmFrequenzaMinuti)
            {
                return true;
            }
            else return false;
        }

        private void tsbTicket_Click(object sender, EventArgs e)
        {
            ShowUrl(MySettings.LinkTicket);
        }

        /// <summary>
        /// Apre un collegamento
        /// </summary>
        public static void ShowUrl(string stLink)
        {
            // Only a non-empty string reaches Process.Start, which hands it to the shell to open
            // with the associated program.
            if (stLink != "")
            {
                Process.Start(stLink);
            }
        }

        private void tsbManuale_Click(object sender, EventArgs e)
        {
            ShowUrl(MySettings.LinkManuale);
        }


        private void tsbLog_Click(object sender, EventArgs e)
        {
            string stFileName = "";

            // Clears the name left from a previous use so the dialog opens without a preselected
            // file.
            openFileDialog1.FileName = "";
            // Set filter options and filter index.
            openFileDialog1.Filter = "log files (*.log)|*.log";
            openFileDialog1.InitialDirectory = stLogPath;
            // Restores the process's current directory after the dialog closes, so relative paths
            // elsewhere are unaffected.
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Multiselect = false;
            openFileDialog1.CheckFileExists = true;

            // Call the ShowDialog method to show the dialog box.
            var result = openFileDialog1.ShowDialog();

            if (result == DialogResult.OK)
            {
                try
                {
                    // Open the selected file to read.
                    stFileName = openFileDialog1.FileName;
                    // Opens the chosen log with the program the shell associates with .log files
                    // rather than in rtbLog.
                    Process.Start(stFileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Errore nell'apertura del file " + stFileName + ": " + ex.Message);
                }
            }   // Result = OK

        }

        private void pbLogo_Click(object sender, EventArgs e)
        {
            ShowInfo();
        }

        private void ShowInfo()
        {
            MessageBox.Show(Application.ProductName + " rel. " + Application.ProductVersion + "\r\n" +
                GetDescription() + "\r\n" + GetCopyright(), Application.ProductName,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private string GetCopyright()
        {
            // Scans the attributes of this executable and returns the first exact
            // AssemblyCopyrightAttribute, or an empty string if none is present.
            foreach (object attr in Assembly.GetExecutingAssembly().GetCustomAttributes(false))
            {
                if (attr.GetType() == typeof(AssemblyCopyrightAttribute))
                {
                    return ((AssemblyCopyrightAttribute) attr).Copyright;
                }
            }
            return string.Empty;
        }

        private string GetDescription()
        {
            // Same scan as GetCopyright, for AssemblyDescriptionAttribute.
            foreach (object attr in Assembly.GetExecutingAssembly().GetCustomAttributes(false))
            {
                if (attr.GetType() == typeof(AssemblyDescriptionAttribute))
                {
                    return ((AssemblyDescriptionAttribute) attr).Description;
                }
            }
            return string.Empty;
        }
    }
}
