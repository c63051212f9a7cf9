/*
 * Windows service that moves files between local folders and Dropbox on timers. Importing
 * downloads each remote agent's EXPORT and EXPORT/ANAGRAFE files and deletes them remotely;
 * exporting uploads each local agent's IMPORT files and deletes them locally; a third job syncs
 * the documents and images folders. Each job has a repeating timer set from its frequency in
 * minutes and a per-minute timer that runs it when the clock matches a daily start time. A per-job
 * in-progress flag, taken under oLock, keeps runs of one job from overlapping. After each run
 * CheckProssimaAttivita works out and logs the next expected run.
 */
using ZaltaRen.AL;
using nucs.JsonSettings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Timers;

namespace ZaltaRen
    {
    public class Service : ServiceBase
        {
        // CostantI
        private const string stNomeServizio = "ZaltaRen";

        /// <summary>
        /// Common prefix of the log file names; EliminaOldLog picks the files to purge by it.
        /// </summary>
        private const string PREFLOGFILE = "SD_";

        /// <summary>
        /// Job prefixes go after SD_, so the import log is SD_IMP_ followed by yyyyMMdd. Each job
        /// prefix is four characters, which EliminaOldLog relies on when it checks name lengths.
        /// </summary>
        private const string PREFLOGFILEIMP = "IMP_";

        private const string PREFLOGFILEEXP = "EXP_";

        private const string PREFLOGFILEDOC = "DOC_";

        /// <summary>
        /// Loaded in OnStart; the handlers read scheduling times, folder paths and Dropbox
        /// credentials from it on each run.
        /// </summary>
        public Settings MySettings;

        /// <summary>
        /// Set in OnStart to Zalranex\ZaltaRen\Log on the root of the drive holding the executable.
        /// WriteLog builds its paths from it, so it must be set before the first log line.
        /// </summary>
        private string stLogPath;   // Percorso del file di log

        // Timers
        private Timer tiImportFreq;   // Intev Timer Importazione

        /// <summary>
        /// Ticks every minute; its handler runs the import only in the minute that matches
        /// SCHED_ImportOraInizio.
        /// </summary>
        private Timer tiImportOraGiorno;   // Ora Giorno Timer Importazione

        private Timer tiExportFreq;   // Intev Timer Esportazione

        /// <summary>
        /// Same per-minute check as the import one, against SCHED_ExportOraInizio.
        /// </summary>
        private Timer tiExportOraGiorno;    // Ora Giorno Timer Esportazione

        private Timer tiDocImmFreq;    // Intev Timer Sync Doc e Imm

        /// <summary>
        /// Same per-minute check, against SCHED_DocImmOraInizio.
        /// </summary>
        private Timer tiDocImmOraGiorno;    // Ora Giorno Timer Doc e Imm

        // Flag di controllo esecuzioni contemporaneee importazioni, esportazioni e sincronizzazioni
        private bool boImportazioneInCorso;

        private bool boEsportazioneInCorso;

        private bool boSyncDocImmInCorso;

        // Serializza le scritture sui log e il controllo dei flag tra i thread dei timer
        private readonly object oLock = new object();

        // Timestamp ultime importazioni ed esportazioni
        private DateTime dtLastImportFreq;

        /// <summary>
        /// Start time of the last frequency-driven run of each job. CheckProssimaAttivita adds the
        /// frequency to it to predict the next run, and keeps it unchanged when a daily or startup
        /// call reports.
        /// </summary>
        private DateTime dtLastExportFreq;

        private DateTime dtLastDocImmFreq;

        // Timestamp della prossima attività prevista per controllo visualizzazione evento attività
        private DateTime dtNextImport;
        /// <summary>
        /// Last next-run time reported for each job; a new prediction is logged only when it
        /// differs from this value.
        /// </summary>
        private DateTime dtNextExport;
        private DateTime dtNextDocImm;

        private IContainer components;


        public Service()
            {
            InitializeComponent();
            }

        /// <summary>
        /// Order matters here: the log folder must exist before the first WriteLog, and the
        /// settings must be loaded before any timer reads them.
        /// </summary>
        protected override void OnStart(string[] args)
            {
            stLogPath = Path.GetPathRoot(Assembly.GetEntryAssembly().Location) + @"Zalranex\" + stNomeServizio + @"\Log";
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(stLogPath);

            WriteLog("Servizio " + stNomeServizio + " AVVIATO");

            // On the first start a settings file is written with default values; on later starts
            // the saved file is loaded instead.
            MySettings = new Settings();
            if (!File.Exists(MySettings.FileName))
                {
                MySettings.Save(MySettings.FileName);
                }
            else
                MySettings = JsonSettings.Load<Settings>(MySettings.FileName);

            // Old logs are purged only here, once per service start.
            EliminaOldLog();

            // Each job's flag is cleared before its frequency timer is set up, because that setup
            // starts a first run right away.
            boImportazioneInCorso = false;
            SetTimerImportByFrequenza();
            SetTimerImportByOraInizio();
            // N marks a call not tied to a run. CheckProssimaAttivita then uses the stored
            // frequency base, which the frequency setup just set to now when a frequency is
            // configured.
            CheckProssimaAttivita(DateTime.Now, PREFLOGFILEIMP, "N");

            boEsportazioneInCorso = false;
            SetTimerExportByFrequenza();
            SetTimerExportByOraInizio();
            CheckProssimaAttivita(DateTime.Now, PREFLOGFILEEXP, "N");

            boSyncDocImmInCorso = false;
            SetTimerDocImmByFrequenza();
            SetTimerDocImmByOraInizio();
            CheckProssimaAttivita(DateTime.Now, PREFLOGFILEDOC, "N");
            }


        #region GESTIONE TIMER DOC/IMM

        /// <summary>
        /// Creates the daily-time timer. With no start time configured it stays stopped, so the
        /// daily trigger for this job is off.
        /// </summary>
        private void SetTimerDocImmByOraInizio()
            {
            tiDocImmOraGiorno = new Timer();
            tiDocImmOraGiorno.Elapsed += new ElapsedEventHandler(tiDocImmOraGiorno_Elapsed);
            tiDocImmOraGiorno.Enabled = false;
            if (MySettings.SCHED_DocImmOraInizio != null)
                {
                // Polls once a minute instead of waiting until the start time; the handler
                // compares the current hour and minute with the setting.
                tiDocImmOraGiorno.Interval = 60000;
                tiDocImmOraGiorno.Enabled = true;
                tiDocImmOraGiorno.Start();
                }
            else
                {
                tiDocImmOraGiorno.Stop();
                }
            }

        /// <summary>
        /// Evento Timer Documenti e Immagini
        /// </summary>
        private void tiDocImmOraGiorno_Elapsed(object sender, ElapsedEventArgs e)
            {
            if (MySettings.SCHED_DocImmOraInizio != null)
                {
                DateTime dtNow = DateTime.Now;
                // Matches on hour and minute only. With a start time of 14:30, the tick that falls
                // within 14:30 runs the job; the date and seconds are ignored.
                if (dtNow.Hour == Convert.ToDateTime(MySettings.SCHED_DocImmOraInizio).Hour)
                    {
                    if (dtNow.Minute == Convert.ToDateTime(MySettings.SCHED_DocImmOraInizio).Minute)
                        {
                        // O tells CheckProssimaAttivita that the run came from the daily time, so
                        // the frequency base time is left as it was.
                        SyncDocumentiImmagini("O");
                        }
                    }
                }
            }

        private void SetTimerDocImmByFrequenza()
            {
            tiDocImmFreq = new Timer();
            tiDocImmFreq.Elapsed += new ElapsedEventHandler(tiDocImmFreq_Elapsed);
            tiDocImmFreq.Enabled = false;
            if (MySettings.SCHED_DocImmFrequenzaMinuti > 0)
                {
                // Converts minutes to milliseconds: 15 minutes gives 900000.
                tiDocImmFreq.Interval = MySettings.SCHED_DocImmFrequenzaMinuti * 60000;
                tiDocImmFreq.Enabled = true;
                WriteLog(string.Format("Timer Sincronizzazione Documenti e Immagini ATTIVATO con frequenza di {0} minuti", MySettings.SCHED_DocImmFrequenzaMinuti));
                tiDocImmFreq.Start();
                // La prima esecuzione parte subito, senza trattenere l'avvio del servizio
                dtLastDocImmFreq = DateTime.Now;
                // The first run starts on a thread-pool task. The timer's own first tick comes one
                // full interval later.
                System.Threading.Tasks.Task.Run(() => tiDocImmFreq_Elapsed(null, null));
                }
            else
                {
                tiDocImmFreq.Stop();
                }
            }

        /// <summary>
        /// Evento Timer
        /// </summary>
        private void tiDocImmFreq_Elapsed(object sender, ElapsedEventArgs e)
            {
            // F marks a frequency run, so its start time becomes the base for the next predicted
            // run.
            SyncDocumentiImmagini("F");
            }

        /// <summary>
        /// Syncs the local documents and images folders with their Dropbox folders over one
        /// connection. Each folder is skipped when it doesn't exist locally, and nothing connects
        /// when neither exists. Failures are counted rather than thrown, so the run still reaches
        /// its completion lines and the next-run check.
        /// </summary>
        private void SyncDocumentiImmagini(string stTimer)
            {
            DateTime dtNowOperazione = DateTime.Now;
            int iErrori = 0;

            // Path of today's job log. It is quoted in the service log when the run ends with
            // errors.
            string stFileLog = Path.Combine(stLogPath, $"{PREFLOGFILE}{PREFLOGFILEDOC}{DateTime.Today.ToString("yyyyMMdd")}.log");
            string stMsgErrori = " CON ERRORI: Controllare il file di log " + stFileLog;

            bool boInCorso;
            // Reads and sets the flag in one step under the lock. Of two handlers firing together,
            // only one sees false and runs.
            lock (oLock)
                {
                boInCorso = boSyncDocImmInCorso;
                boSyncDocImmInCorso = true;
                }

            if (!boInCorso)
                {
                WriteLog("Sincronizzazione Documenti e Immagini AVVIATA");
                // The start is written both to the service log and to the job's own log.
                WriteLog("Sincronizzazione Documenti e Immagini AVVIATA", PREFLOGFILEDOC);

                try
                    {
                    // Controllo la presenza delle cartelle documenti e immagini
                    if (Directory.Exists(MySettings.PATH_CartellaDocumentiLocale) || Directory.Exists(MySettings.PATH_CartellaImmaginiLocale))
                        {
                        // The secrets are kept encrypted in the settings and decrypted here, with
                        // the service name as the key text.
                        DropBox myDropBox = new DropBox(MySettings.DROPBOX_AppKey,
                                                        EncryptionHelper.Decrypt(MySettings.DROPBOX_AppSecret, stNomeServizio),
                                                        EncryptionHelper.Decrypt(MySettings.DROPBOX_TokenSecret, stNomeServizio));
                        // All Dropbox work depends on Connect returning true; a failed connect
                        // counts one error.
                        if (myDropBox.Connect())
                            {
                            // Sincronizzo la cartella documenti
                            if (Directory.Exists(MySettings.PATH_CartellaDocumentiLocale))
                                {
                                WriteLog("Sincronizzazione Documenti AVVIATA", PREFLOGFILEDOC);

                                List<string> stOperazioni = new List<string>();
                                bool boError = false;

                                // Results come back by reference: the flag reports whether
                                // anything failed, and the list collects one message per
                                // operation, logged below in order.
                                myDropBox.SyncDirectoryWithDropbox(MySettings.PATH_CartellaDocumentiLocale, MySettings.PATH_CartellaDocumentiDropbox, ref boError, ref stOperazioni);

                                // Each folder adds at most one error to the count, however many of
                                // its operations failed.
                                if (boError)
                                    iErrori++;
                                foreach (string stOperazione in stOperazioni)
                                    {
                                    WriteLog(stOperazione, PREFLOGFILEDOC);
                                    }
                                WriteLog("Sincronizzazione Documenti COMPLETATA" + (boError ? " CON ERRORI" : ""), PREFLOGFILEDOC);
                                }

                            // Sincronizzo la cartella immagini
                            if (Directory.Exists(MySettings.PATH_CartellaImmaginiLocale))
                                {
                                WriteLog("Sincronizzazione Immagini AVVIATA", PREFLOGFILEDOC);

                                List<string> stOperazioni = new List<string>();
                                bool boError = false;

                                // Same steps as the documents folder, with the images paths.
                                myDropBox.SyncDirectoryWithDropbox(MySettings.PATH_CartellaImmaginiLocale, MySettings.PATH_CartellaImmaginiDropbox, ref boError, ref stOperazioni);

                                if (boError)
                                    iErrori++;
                                foreach (string stOperazione in stOperazioni)
                                    {
                                    WriteLog(stOperazione, PREFLOGFILEDOC);
                                    }
                                WriteLog("Sincronizzazione Immagini COMPLETATA" + (boError ? " CON ERRORI" : ""), PREFLOGFILEDOC);
                                }
                            }
                        else
                            {
                            iErrori++;
                            // Only the last three characters of each decrypted secret go into the
                            // log.
                            WriteLog("Connessione a Dropbox FALLITA: AppKey=" + MySettings.DROPBOX_AppKey +
                                     ", AppSecret=*" + EncryptionHelper.Decrypt(MySettings.DROPBOX_AppSecret, stNomeServizio).Substring(EncryptionHelper.Decrypt(MySettings.DROPBOX_AppSecret, stNomeServizio).Length - 3, 3) +
                                     ", TokenSecret=*" + EncryptionHelper.Decrypt(MySettings.DROPBOX_TokenSecret, stNomeServizio).Substring(EncryptionHelper.Decrypt(MySettings.DROPBOX_TokenSecret, stNomeServizio).Length - 3, 3), PREFLOGFILEDOC);
                            }
                        }
                    }
                catch (Exception ex)
                    {
                    // An unexpected exception ends the run early, but it is counted and the
                    // completion lines are still written.
                    iErrori++;
                    WriteLog("Errore durante la sincronizzazione di Documenti e Immagini: " + ex.Message, PREFLOGFILEDOC);
                    }

                // Cleared before the next-run check so that CheckProssimaAttivita sees the job as
                // idle and logs the next time.
                boSyncDocImmInCorso = false;
                WriteLog("Sincronizzazione Documenti e Immagini COMPLETATA" + (iErrori > 0 ? " CON ERRORI" : ""), PREFLOGFILEDOC);

                // The job log gets a short result; the service log also names the job log file
                // when there were errors.
                WriteLog("Sincronizzazione Documenti e Immagini COMPLETATA" + (iErrori > 0 ? stMsgErrori : ""));
                }
            else
                WriteLog("Sincronizzazione Documenti e Immagini SCHEDULATA NON AVVIATA perchè è ancora in corso la sincronizzazione precedente", PREFLOGFILEDOC);

            // Runs even when the run was skipped. In that case the flag is still set by the
            // running job, so no prediction is logged, but an F call still moves the frequency
            // base to this tick's time.
            CheckProssimaAttivita(dtNowOperazione, PREFLOGFILEDOC, stTimer);
            }

        #endregion

        #region GESTIONE PROSSIMA ATTIVITA' E TIMER IMPO/EXPO

        /// <summary>
        /// Predicts a job's next run from two candidates and takes the earlier one: the last
        /// frequency run plus the frequency, and the next occurrence of the daily start time.
        /// stTipo picks the job by its log prefix. stTimer F stores dtSincEseguita as the new
        /// frequency base, while O and N reuse the stored base.
        /// </summary>
        private void CheckProssimaAttivita(DateTime dtSincEseguita, string stTipo, string stTimer)
            {
            string stDataPrevista = "";
            bool boPrevista = false;
            DateTime dtPrevista = new DateTime();
            DateTime dtLastExec = new DateTime();
            DateTime dtNextExec = new DateTime();

            DateTime dtProssimaPrevista = new DateTime();

            int iIntervalloMinuti = 0;
            DateTime? dtOraInizio = null;
            string stDescrizioneEvento = "";

            bool boOperazioneInCorso = false;
            switch (stTipo)
                {
                case PREFLOGFILEIMP:
                    iIntervalloMinuti = MySettings.SCHED_ImportFrequenzaMinuti;
                    dtOraInizio = MySettings.SCHED_ImportOraInizio;
                    stDescrizioneEvento = "Importazione";
                    boOperazioneInCorso = boImportazioneInCorso;
                    // Only a frequency run resets the base. A daily run at 08:00 does not push the
                    // next frequency run back.
                    if (stTimer == "F")
                        {
                        dtLastExec = dtSincEseguita;
                        dtLastImportFreq = dtSincEseguita;
                        }
                    else
                        dtLastExec = dtLastImportFreq;
                    // The previously reported next time, compared below so the same prediction is
                    // not logged twice.
                    dtNextExec = this.dtNextImport;
                    break;

                case PREFLOGFILEEXP:
                    iIntervalloMinuti = MySettings.SCHED_ExportFrequenzaMinuti;
                    dtOraInizio = MySettings.SCHED_ExportOraInizio;
                    stDescrizioneEvento = "Esportazione";
                    boOperazioneInCorso = boEsportazioneInCorso;
                    if (stTimer == "F")
                        {
                        dtLastExec = dtSincEseguita;
                        dtLastExportFreq = dtSincEseguita;
                        }
                    else
                        dtLastExec = dtLastExportFreq;
                    dtNextExec = this.dtNextExport;
                    break;

                case PREFLOGFILEDOC:
                    iIntervalloMinuti = MySettings.SCHED_DocImmFrequenzaMinuti;
                    dtOraInizio = MySettings.SCHED_DocImmOraInizio;
                    stDescrizioneEvento = "Sincronizzazione Documenti e Immagini";
                    boOperazioneInCorso = boSyncDocImmInCorso;
                    if (stTimer == "F")
                        {
                        dtLastExec = dtSincEseguita;
                        dtLastDocImmFreq = dtSincEseguita;
                        }
                    else
                        dtLastExec = dtLastDocImmFreq;
                    dtNextExec = this.dtNextDocImm;
                    break;
                }

            // A frequency of 0 or less means no frequency candidate.
            if (iIntervalloMinuti > 0)
                {
                boPrevista = true;
                // Example: a last frequency run at 10:00 with a 30-minute frequency gives 10:30.
                dtPrevista = dtLastExec.AddMinutes(iIntervalloMinuti);
                }

            bool boOrarioGiornaliero = false;
            DateTime dtOrarioGiornaliero = new DateTime();
            if (dtOraInizio != null)
                {
                boOrarioGiornaliero = true;
                // A daily time still ahead today is used today, otherwise tomorrow. At 10:05 with
                // a start time of 08:00 the candidate is tomorrow at 08:00; exactly at the start
                // time it is also tomorrow.
                if (DateTime.Now.TimeOfDay < Convert.ToDateTime(dtOraInizio).TimeOfDay)
                    dtOrarioGiornaliero = DateTime.Now.Date.Add(Convert.ToDateTime(dtOraInizio).TimeOfDay);
                else
                    dtOrarioGiornaliero = DateTime.Now.Date.AddDays(1).Add(Convert.ToDateTime(dtOraInizio).TimeOfDay);
                }

            if (boPrevista)
                {
                if (boOrarioGiornaliero)
                    {
                    // The earlier candidate wins. With 10:30 today and 08:00 tomorrow, 10:30 is
                    // reported; on a tie the daily time is used.
                    if (dtPrevista < dtOrarioGiornaliero)
                        {
                        dtProssimaPrevista = dtPrevista;
                        // Shown as HH:mm followed by "del" and dd/MM/yy, for example "10:30 del"
                        // and the day.
                        stDataPrevista = dtPrevista.ToString("HH:mm") + " del " + dtPrevista.ToString("dd/MM/yy");
                        }
                    else
                        {
                        dtProssimaPrevista = dtOrarioGiornaliero;
                        stDataPrevista = dtOrarioGiornaliero.ToString("HH:mm") + " del " + dtOrarioGiornaliero.ToString("dd/MM/yy");
                        }
                    }
                else
                    {
                    dtProssimaPrevista = dtPrevista;
                    stDataPrevista = dtPrevista.ToString("HH:mm") + " del " + dtPrevista.ToString("dd/MM/yy");
                    }
                }
            else if (boOrarioGiornaliero)
                {
                dtProssimaPrevista = dtOrarioGiornaliero;
                stDataPrevista = dtOrarioGiornaliero.ToString("HH:mm") + " del " + dtOrarioGiornaliero.ToString("dd/MM/yy");
                }

            // While the job is running nothing is logged; the run's own call, made after it clears
            // the flag, reports instead.
            if (!boOperazioneInCorso)
                {
                if (stDataPrevista != "")
                    {
                    // Only a changed prediction is stored and logged, so calls that reach the same
                    // time add no new line.
                    if (dtProssimaPrevista != dtNextExec)
                        {
                        switch (stTipo)
                            {
                            case PREFLOGFILEIMP:
                                dtNextImport = dtProssimaPrevista;
                                break;
                            case PREFLOGFILEEXP:
                                dtNextExport = dtProssimaPrevista;
                                break;
                            case PREFLOGFILEDOC:
                                dtNextDocImm = dtProssimaPrevista;
                                break;
                            }
                        WriteLog("Prossima " + stDescrizioneEvento + " prevista alle " + stDataPrevista);
                        }
                    }
                else
                    WriteLog("Nessuna " + stDescrizioneEvento + " prevista");
                }
            }

        /// <summary>
        /// A frequency of 0 or less leaves the import timer stopped, and no first run is started.
        /// </summary>
        private void SetTimerImportByFrequenza()
            {
            tiImportFreq = new Timer();
            tiImportFreq.Elapsed += new ElapsedEventHandler(tiImportFreq_Elapsed);
            tiImportFreq.Enabled = false;
            if (MySettings.SCHED_ImportFrequenzaMinuti > 0)
                {
                tiImportFreq.Interval = MySettings.SCHED_ImportFrequenzaMinuti * 60000;
                tiImportFreq.Enabled = true;
                // The activation is written only to the service log.
                WriteLog(string.Format("Timer Importazione ATTIVATO con frequenza di {0} minuti", MySettings.SCHED_ImportFrequenzaMinuti));
                tiImportFreq.Start();
                // La prima esecuzione parte subito, senza trattenere l'avvio del servizio
                dtLastImportFreq = DateTime.Now;
                System.Threading.Tasks.Task.Run(() => tiImportFreq_Elapsed(null, null));
                }
            else
                {
                tiImportFreq.Stop();
                }
            }

        /// <summary>
        /// Same pattern as the documents timer: the per-minute poll runs only when a daily import
        /// time is set.
        /// </summary>
        private void SetTimerImportByOraInizio()
            {
            tiImportOraGiorno = new Timer();
            tiImportOraGiorno.Elapsed += new ElapsedEventHandler(tiImportOraGiorno_Elapsed);
            tiImportOraGiorno.Enabled = false;
            if (MySettings.SCHED_ImportOraInizio != null)
                {
                tiImportOraGiorno.Interval = 60000;
                tiImportOraGiorno.Enabled = true;
                tiImportOraGiorno.Start();
                }
            else
                {
                tiImportOraGiorno.Stop();
                }
            }

        /// <summary>
        /// Evento Timer
        /// </summary>
        private void tiImportOraGiorno_Elapsed(object sender, ElapsedEventArgs e)
            {
            // The setting is checked again on each tick before the hour and minute comparison.
            if (MySettings.SCHED_ImportOraInizio != null)
                {
                DateTime dtNow = DateTime.Now;
                if (dtNow.Hour == Convert.ToDateTime(MySettings.SCHED_ImportOraInizio).Hour)
                    {
                    if (dtNow.Minute == Convert.ToDateTime(MySettings.SCHED_ImportOraInizio).Minute)
                        {
                        Importazione("O");
                        }
                    }
                }
            }

        /// <summary>
        /// Same pattern as the import timer, using the export frequency.
        /// </summary>
        private void SetTimerExportByFrequenza()
            {
            tiExportFreq = new Timer();
            tiExportFreq.Elapsed += new ElapsedEventHandler(tiExportFreq_Elapsed);
            tiExportFreq.Enabled = false;
            if (MySettings.SCHED_ExportFrequenzaMinuti > 0)
                {
                tiExportFreq.Interval = MySettings.SCHED_ExportFrequenzaMinuti * 60000;
                tiExportFreq.Enabled = true;
                WriteLog(string.Format("Timer Esportazione ATTIVATO con frequenza di {0} minuti", MySettings.SCHED_ExportFrequenzaMinuti));
                tiExportFreq.Start();
                // La prima esecuzione parte subito, senza trattenere l'avvio del servizio
                dtLastExportFreq = DateTime.Now;
                System.Threading.Tasks.Task.Run(() => tiExportFreq_Elapsed(null, null));
                }
            else
                {
                tiExportFreq.Stop();
                }
            }

        /// <summary>
        /// Same pattern as the import timer, using the daily export time.
        /// </summary>
        private void SetTimerExportByOraInizio()
            {
            tiExportOraGiorno = new Timer();
            tiExportOraGiorno.Elapsed += new ElapsedEventHandler(tiExportOraGiorno_Elapsed);
            tiExportOraGiorno.Enabled = false;
            if (MySettings.SCHED_ExportOraInizio != null)
                {
                tiExportOraGiorno.Interval = 60000;
                tiExportOraGiorno.Enabled = true;
                tiExportOraGiorno.Start();
                }
            else
                {
                tiExportOraGiorno.Stop();
                }
            }

        /// <summary>
        /// Evento Timer
        /// </summary>
        private void tiExportOraGiorno_Elapsed(object sender, ElapsedEventArgs e)
            {
            if (MySettings.SCHED_ExportOraInizio != null)
                {
                DateTime dtNow = DateTime.Now;
                if (dtNow.Hour == Convert.ToDateTime(MySettings.SCHED_ExportOraInizio).Hour)
                    {
                    if (dtNow.Minute == Convert.ToDateTime(MySettings.SCHED_ExportOraInizio).Minute)
                        {
                        Esportazione("O");
                        }
                    }
                }
            }

        /// <summary>
        /// For each agent folder found under the Dropbox agents folder, downloads the files of its
        /// EXPORT subfolder and then of EXPORT/ANAGRAFE into the matching local folders, deleting
        /// each remote file after it downloads. Local agent, EXPORT and ANAGRAFE folders are
        /// created as needed. The local agents root itself must already exist.
        /// </summary>
        private void Importazione(string stTimer)
            {
            DateTime dtNowOperazione = DateTime.Now;
            int iErrori = 0;

            string stFileLog = Path.Combine(stLogPath, $"{PREFLOGFILE}{PREFLOGFILEIMP}{DateTime.Today.ToString("yyyyMMdd")}.log");
            string stMsgErrori = " CON ERRORI: Controllare il file di log " + stFileLog;

            bool boInCorso;
            lock (oLock)
                {
                boInCorso = boImportazioneInCorso;
                boImportazioneInCorso = true;
                }

            // A run that finds the flag already set only logs that it was skipped and goes on to
            // the next-run check.
            if (!boInCorso)
                {
                WriteLog("Importazione AVVIATA");
                WriteLog("Importazione AVVIATA", PREFLOGFILEIMP);

                try
                    {
                    // Controllo la presenza della cartella Agenti
                    if (Directory.Exists(MySettings.PATH_CartellaAgentiLocale))
                        {
                        DropBox myDropBox = new DropBox(MySettings.DROPBOX_AppKey,
                                                        EncryptionHelper.Decrypt(MySettings.DROPBOX_AppSecret, stNomeServizio),
                                                        EncryptionHelper.Decrypt(MySettings.DROPBOX_TokenSecret, stNomeServizio));
                        if (myDropBox.Connect())
                            {
                            // A successful connection is logged too, with the same three-character
                            // tails of the secrets.
                            WriteLog("Connessione Dropbox RIUSCITA: AppKey=" + MySettings.DROPBOX_AppKey +
                                     ", AppSecret=*" + EncryptionHelper.Decrypt(MySettings.DROPBOX_AppSecret, stNomeServizio).Substring(EncryptionHelper.Decrypt(MySettings.DROPBOX_AppSecret, stNomeServizio).Length - 3, 3) +
                                     ", TokenSecret=*" + EncryptionHelper.Decrypt(MySettings.DROPBOX_TokenSecret, stNomeServizio).Substring(EncryptionHelper.Decrypt(MySettings.DROPBOX_TokenSecret, stNomeServizio).Length - 3, 3), PREFLOGFILEIMP);
                            bool boProsegui = true;
                            try
                                {
                                // Creating the remote agents root is a separate step. If it
                                // throws, the run counts one error and reads no agents.
                                if (!myDropBox.CartellaExist(MySettings.PATH_CartellaAgentiDropbox))
                                    {
                                    WriteLog("Cartella Agenti Dropbox " + MySettings.PATH_CartellaAgentiDropbox + " non esistente", PREFLOGFILEIMP);
                                    myDropBox.CartellaCreate(MySettings.PATH_CartellaAgentiDropbox);
                                    WriteLog("CREATA Cartella Agenti Dropbox " + MySettings.PATH_CartellaAgentiDropbox, PREFLOGFILEIMP);
                                    }
                                }
                            catch (Exception ex)
                                {
                                iErrori++;
                                boProsegui = false;
                                WriteLog("Impossibile creare la Cartella Agenti Dropbox " + MySettings.PATH_CartellaAgentiDropbox + ": " + ex.Message, PREFLOGFILEIMP);
                                }
                            if (boProsegui)
                                {
                                // Richiamo la lista delle cartelle Agenti remote Dropbox
                                List<string> RemoteListAgenti = myDropBox.GetRemoteListFolders(MySettings.PATH_CartellaAgentiDropbox);
                                // Agent names come from the remote side, so an agent exists
                                // locally only after its first import creates the folder.
                                foreach (string stAgente in RemoteListAgenti)
                                    {
                                    // Controllo la presenza della cartella Export di ogni cartella Agenti
                                    string stAgenteFolderDB = Path.Combine(MySettings.PATH_CartellaAgentiDropbox, stAgente);
                                    string stAgenteFolderLoc = Path.Combine(MySettings.PATH_CartellaAgentiLocale, stAgente);
                                    // Path.Combine joins with backslashes on Windows, so remote
                                    // paths are switched to forward slashes before Dropbox calls
                                    // and log lines.
                                    WriteLog("Rilevata Cartella Dropbox " + stAgenteFolderDB.Replace('\\', '/'), PREFLOGFILEIMP);
                                    if (!Directory.Exists(stAgenteFolderLoc))
                                        {
                                        Directory.CreateDirectory(stAgenteFolderLoc);
                                        WriteLog("CREATA Cartella Locale " + stAgenteFolderLoc, PREFLOGFILEIMP);
                                        }
                                    string stExportFolderDB = Path.Combine(stAgenteFolderDB, "EXPORT");
                                    string stExportFolderLoc = Path.Combine(stAgenteFolderLoc, "EXPORT");
                                    // Without a remote EXPORT subfolder the agent is skipped.
                                    // ANAGRAFE sits inside EXPORT, so it is not checked either.
                                    if (myDropBox.SubFolderExists(stAgenteFolderDB.Replace('\\', '/'), "EXPORT"))
                                        {
                                        if (!Directory.Exists(stExportFolderLoc))
                                            {
                                            Directory.CreateDirectory(stExportFolderLoc);
                                            WriteLog("CREATA Cartella Locale " + stExportFolderLoc, PREFLOGFILEIMP);
                                            }

                                        // Eseguo il download dei file dalla cartella Export remota Dropbox e li elimino
                                        iErrori += DownloadFilesAndDeleteByFolder(myDropBox, stExportFolderDB, stExportFolderLoc);

                                        // Controllo la presenza della cartella Anagrafe di ogni cartella Agenti
                                        string stAnagrafeFolderDB = Path.Combine(stExportFolderDB, "ANAGRAFE");
                                        string stAnagrafeFolderLoc = Path.Combine(stExportFolderLoc, "ANAGRAFE");
                                        // ANAGRAFE is downloaded after the EXPORT files of the
                                        // same agent.
                                        if (myDropBox.SubFolderExists(stExportFolderDB.Replace('\\', '/'), "ANAGRAFE"))
                                            {
                                            if (!Directory.Exists(stAnagrafeFolderLoc))
                                                {
                                                Directory.CreateDirectory(stAnagrafeFolderLoc);
                                                WriteLog("CREATA Cartella Locale " + stAnagrafeFolderLoc, PREFLOGFILEIMP);
                                                }

                                            // Eseguo il download dei file dalla cartella Anagrafe remota Dropbox e li elimino
                                            iErrori += DownloadFilesAndDeleteByFolder(myDropBox, stAnagrafeFolderDB, stAnagrafeFolderLoc);
                                            }
                                        }
                                    }
                                }
                            }
                        else
                            {
                            // A failed connection counts one error, and no agent is processed.
                            iErrori++;
                            WriteLog("Connessione a Dropbox FALLITA: AppKey=" + MySettings.DROPBOX_AppKey +
                                     ", AppSecret=*" + EncryptionHelper.Decrypt(MySettings.DROPBOX_AppSecret, stNomeServizio).Substring(EncryptionHelper.Decrypt(MySettings.DROPBOX_AppSecret, stNomeServizio).Length - 3, 3) +
                                     ", TokenSecret=*" + EncryptionHelper.Decrypt(MySettings.DROPBOX_TokenSecret, stNomeServizio).Substring(EncryptionHelper.Decrypt(MySettings.DROPBOX_TokenSecret, stNomeServizio).Length - 3, 3), PREFLOGFILEIMP);
                            }
                        }
                    else
                        {
                        // A missing local agents root counts one error, and the run ends without
                        // connecting.
                        iErrori++;
                        WriteLog("Errore durante l'importazione: Cartella Agenti " + MySettings.PATH_CartellaAgentiLocale + " non esistente o non accessibile", PREFLOGFILEIMP);
                        }
                    }
                catch (Exception ex)
                    {
                    // Exceptions from listing or from folder checks end the whole run here,
                    // including the agents not yet processed.
                    iErrori++;
                    WriteLog("Errore durante l'importazione: " + ex.Message, PREFLOGFILEIMP);
                    }

                boImportazioneInCorso = false;
                WriteLog("Importazione COMPLETATA" + (iErrori > 0 ? " CON ERRORI" : ""), PREFLOGFILEIMP);

                WriteLog("Importazione COMPLETATA" + (iErrori > 0 ? stMsgErrori : ""));
                }
            else
                WriteLog("Importazione SCHEDULATA NON AVVIATA perchè è ancora in corso l'importazione precedente");

            CheckProssimaAttivita(dtNowOperazione, PREFLOGFILEIMP, stTimer);
            }

        /// <summary>
        /// Returns the number of failures among the downloads and deletions in one remote folder. A
        /// file whose download fails stays on Dropbox, so the next run lists it again.
        /// </summary>
        private int DownloadFilesAndDeleteByFolder(DropBox DropBoxApi, string stCartellaDropbox, string stCartellaLocale)
            {
            int iErrori = 0;

            // Files are processed in order of server modification time, oldest first.
            foreach (REMOTE_FILES myRemoteFile in DropBoxApi.GetRemoteListFiles(stCartellaDropbox.Replace('\\', '/')).OrderBy(d => d.ServerModified))
                {
                bool boError = false;
                string stMsgErrore = "";
                string stVersione = "";

                // Both paths get forward slashes; the local one still works because Windows file
                // calls accept either separator.
                string stFileDB = Path.Combine(stCartellaDropbox, myRemoteFile.Nome).Replace('\\', '/');
                string stFileLoc = Path.Combine(stCartellaLocale, myRemoteFile.Nome).Replace('\\', '/');

                DropBoxApi.DownloadFile(stFileDB, stFileLoc, out boError, out stMsgErrore, out stVersione);
                if (boError)
                    {
                    iErrori++;
                    // The size comes from REMOTE_FILES.Size, which formats Bytes in steps of 1024.
                    WriteLog("DOWNLOAD FALLITO File " + stFileDB + " dimensione=" + myRemoteFile.Size + ": " + stMsgErrore, PREFLOGFILEIMP);
                    }
                else
                    {
                    WriteLog("DOWNLOAD ESEGUITO File " + stFileDB + " dimensione=" + myRemoteFile.Size, PREFLOGFILEIMP);

                    // The remote file is deleted only after a successful download, so a failed
                    // download leaves it in place.
                    DropBoxApi.DeleteRemoteFile(stFileDB, out boError, out stMsgErrore);
                    if (boError)
                        {
                        iErrori++;
                        WriteLog("ELIMINAZIONE FALLITA File " + stFileDB + ": " + stMsgErrore, PREFLOGFILEIMP);
                        }
                    else
                        {
                        WriteLog("ELIMINAZIONE ESEGUITA File " + stFileDB, PREFLOGFILEIMP);
                        }
                    }
                }

            return iErrori;
            }

        /// <summary>
        /// Evento Timer Importazioni
        /// </summary>
        private void tiImportFreq_Elapsed(object sender, EventArgs e)
            {
            Importazione("F");
            }

        /// <summary>
        /// For each local agent folder, uploads the files of its IMPORT subfolder to that agent's
        /// IMPORT folder on Dropbox, deleting each local file after it uploads. Missing remote
        /// agent and IMPORT folders are created; if creating one throws, that agent is skipped and
        /// one error is counted.
        /// </summary>
        private void Esportazione(string stTimer)
            {
            DateTime dtNowOperazione = DateTime.Now;
            int iErrori = 0;

            string stFileLog = Path.Combine(stLogPath, $"{PREFLOGFILE}{PREFLOGFILEEXP}{DateTime.Today.ToString("yyyyMMdd")}.log");
            string stMsgErrori = " CON ERRORI: Controllare il file di log " + stFileLog;

            bool boInCorso;
            lock (oLock)
                {
                boInCorso = boEsportazioneInCorso;
                boEsportazioneInCorso = true;
                }

            if (!boInCorso)
                {
                // As with import, the start goes to both the service log and the job log.
                WriteLog("Esportazione AVVIATA");
                WriteLog("Esportazione AVVIATA", PREFLOGFILEEXP);

                try
                    {
                    // Controllo la presenza della cartella Agenti
                    if (Directory.Exists(MySettings.PATH_CartellaAgentiLocale))
                        {
                        DropBox myDropBox = new DropBox(MySettings.DROPBOX_AppKey,
                                                        EncryptionHelper.Decrypt(MySettings.DROPBOX_AppSecret, stNomeServizio),
                                                        EncryptionHelper.Decrypt(MySettings.DROPBOX_TokenSecret, stNomeServizio));
                        if (myDropBox.Connect())
                            {
                            WriteLog("Connessione Dropbox RIUSCITA: AppKey=" + MySettings.DROPBOX_AppKey +
                                     ", AppSecret=*" + EncryptionHelper.Decrypt(MySettings.DROPBOX_AppSecret, stNomeServizio).Substring(EncryptionHelper.Decrypt(MySettings.DROPBOX_AppSecret, stNomeServizio).Length - 3, 3) +
                                     ", TokenSecret=*" + EncryptionHelper.Decrypt(MySettings.DROPBOX_TokenSecret, stNomeServizio).Substring(EncryptionHelper.Decrypt(MySettings.DROPBOX_TokenSecret, stNomeServizio).Length - 3, 3), PREFLOGFILEEXP);
                            bool boProsegui = true;
                            try
                                {
                                if (!myDropBox.CartellaExist(MySettings.PATH_CartellaAgentiDropbox))
                                    {
                                    WriteLog("Cartella Agenti Dropbox " + MySettings.PATH_CartellaAgentiDropbox + " non esistente", PREFLOGFILEEXP);
                                    myDropBox.CartellaCreate(MySettings.PATH_CartellaAgentiDropbox);
                                    WriteLog("CREATA Cartella Agenti Dropbox " + MySettings.PATH_CartellaAgentiDropbox, PREFLOGFILEEXP);
                                    }
                                }
                            catch (Exception ex)
                                {
                                iErrori++;
                                boProsegui = false;
                                WriteLog("Errore durante l'esportazione: Impossibile creare la Cartella Agenti Dropbox " + MySettings.PATH_CartellaAgentiDropbox + ": " + ex.Message, PREFLOGFILEEXP);
                                }
                            if (boProsegui)
                                {
                                // Richiamo la lista delle cartelle Agenti locali
                                string[] LocalListAgenti = Directory.GetDirectories(MySettings.PATH_CartellaAgentiLocale);
                                // Agents come from the local folders here, the reverse of import,
                                // so a new local agent folder gets its Dropbox folders on its
                                // first export.
                                foreach (string stAgenteFolderPath in LocalListAgenti)
                                    {
                                    // GetDirectories returns full paths; only the last segment is
                                    // used as the agent name.
                                    string stAgente = Path.GetFileName(stAgenteFolderPath);
                                    // Controllo la presenza della cartella Export di ogni cartella Agenti
                                    string stAgenteFolderDB = Path.Combine(MySettings.PATH_CartellaAgentiDropbox, stAgente).Replace('\\', '/');
                                    string stAgenteFolderLoc = Path.Combine(MySettings.PATH_CartellaAgentiLocale, stAgente);
                                    WriteLog("Rilevata Cartella Locale " + stAgente, PREFLOGFILEEXP);
                                    try
                                        {
                                        // Asks whether the agents root holds a subfolder named
                                        // after the agent.
                                        if (!myDropBox.SubFolderExists(MySettings.PATH_CartellaAgentiDropbox, stAgente))
                                            {
                                            WriteLog("Cartella Dropbox " + stAgenteFolderDB + " non esistente", PREFLOGFILEEXP);
                                            myDropBox.CartellaCreate(stAgenteFolderDB);
                                            WriteLog("CREATA Cartella Dropbox " + stAgenteFolderDB, PREFLOGFILEEXP);
                                            }
                                        // boProsegui is set again for each agent, so one failed
                                        // agent does not stop the others.
                                        boProsegui = true;
                                        }
                                    catch (Exception ex)
                                        {
                                        iErrori++;
                                        boProsegui = false;
                                        WriteLog("Errore durante l'esportazione: Impossibile creare la Cartella Dropbox " + stAgenteFolderDB + ": " + ex.Message, PREFLOGFILEEXP);
                                        }
                                    if (boProsegui)
                                        {
                                        string stImportFolderDB = Path.Combine(stAgenteFolderDB, "IMPORT").Replace('\\', '/');
                                        string stImportFolderLoc = Path.Combine(stAgenteFolderLoc, "IMPORT");
                                        // Agents without a local IMPORT folder are skipped, and no
                                        // remote IMPORT folder is created for them.
                                        if (Directory.Exists(stImportFolderLoc))
                                            {
                                            try
                                                {
                                                if (!myDropBox.SubFolderExists(stAgenteFolderDB, "IMPORT"))
                                                    {
                                                    WriteLog("Cartella Dropbox " + stImportFolderDB + " non esistente", PREFLOGFILEEXP);
                                                    myDropBox.CartellaCreate(stImportFolderDB);
                                                    WriteLog("CREATA Cartella Dropbox " + stImportFolderDB, PREFLOGFILEEXP);
                                                    }
                                                boProsegui = true;
                                                }
                                            catch (Exception ex)
                                                {
                                                iErrori++;
                                                boProsegui = false;
                                                WriteLog("Errore durante l'esportazione: Impossibile creare la Cartella Dropbox " + stImportFolderDB + ": " + ex.Message, PREFLOGFILEEXP);
                                                }
                                            if (boProsegui)
                                                {
                                                // Eseguo l'upload dei file dalla cartella locale Agente e li elimino
                                                iErrori += UploadFilesAndDeleteByFolder(myDropBox, stImportFolderLoc, stImportFolderDB);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        else
                            {
                            // A failed connection counts one error, and no agent is processed.
                            iErrori++;
                            WriteLog("Connessione a Dropbox FALLITA: AppSecret=*" + EncryptionHelper.Decrypt(MySettings.DROPBOX_AppSecret, stNomeServizio).Substring(EncryptionHelper.Decrypt(MySettings.DROPBOX_AppSecret, stNomeServizio).Length - 3, 3) +
                                     ", TokenSecret=*" + EncryptionHelper.Decrypt(MySettings.DROPBOX_TokenSecret, stNomeServizio).Substring(EncryptionHelper.Decrypt(MySettings.DROPBOX_TokenSecret, stNomeServizio).Length - 3, 3), PREFLOGFILEEXP);
                            }
                        }
                    }
                catch (Exception ex)
                    {
                    iErrori++;
                    WriteLog("Errore durante l'esportazione: " + ex.Message, PREFLOGFILEEXP);
                    }
                // Cleared before the next-run check, as in the other jobs.
                boEsportazioneInCorso = false;
                WriteLog("Esportazione COMPLETATA" + (iErrori > 0 ? " CON ERRORI" : ""), PREFLOGFILEEXP);

                WriteLog("Esportazione COMPLETATA" + (iErrori > 0 ? stMsgErrori : ""));
                }
            else
                WriteLog("Esportazione SCHEDULATA NON AVVIATA perchè è ancora in corso l'esportazione precedente", PREFLOGFILEEXP);

            // Also runs after a skipped export, with the same effect on the frequency base as for
            // import.
            CheckProssimaAttivita(dtNowOperazione, PREFLOGFILEEXP, stTimer);
            }

        /// <summary>
        /// Returns the number of failed uploads and local deletions. Only files directly in the
        /// folder are sent, in order of last write time, oldest first.
        /// </summary>
        private int UploadFilesAndDeleteByFolder(DropBox DropBoxApi, string stCartellaLocale, string stCartellaDropbox)
            {
            int iErrori = 0;

            DirectoryInfo dir = new DirectoryInfo(stCartellaLocale);
            foreach (FileInfo myLocalFile in dir.GetFiles().OrderBy(d => d.LastWriteTime))
                {
                bool boError = false;
                string stMsgErrore = "";

                // The remote name is the local file name placed in the remote IMPORT folder.
                string stFileDB = Path.Combine(stCartellaDropbox, myLocalFile.Name).Replace('\\', '/');
                string stFileLoc = Path.Combine(stCartellaLocale, myLocalFile.Name).Replace('\\', '/');

                // A file whose upload fails stays local and is picked up again on the next run.
                DropBoxApi.UploadFile(stFileDB, stFileLoc, out boError, out stMsgErrore);
                if (boError)
                    {
                    iErrori++;
                    // Paths are shown with backslashes again in the log, and the size is formatted
                    // from the local file length.
                    WriteLog("UPLOAD FALLITO File " + stFileLoc.Replace('/', '\\') + " dimensione=" + DataConversion.GetSizeFileString(myLocalFile.Length) + ": " + stMsgErrore, PREFLOGFILEEXP);
                    }
                else
                    {
                    WriteLog("UPLOAD ESEGUITO File " + stFileLoc.Replace('/', '\\') + " dimensione=" + DataConversion.GetSizeFileString(myLocalFile.Length), PREFLOGFILEEXP);
                    try
                        {
                        // The local file is deleted only after a successful upload. If deletion
                        // fails, the file stays and would be uploaded again on the next run.
                        File.Delete(stFileLoc);
                        WriteLog("ELIMINAZIONE ESEGUITA File " + stFileLoc.Replace('/', '\\'), PREFLOGFILEEXP);
                        }
                    catch (Exception ex)
                        {
                        iErrori++;
                        WriteLog("ELIMINAZIONE FALLITA File " + stFileLoc.Replace('/', '\\') + ": " + ex.Message, PREFLOGFILEEXP);
                        }
                    }
                }

            return iErrori;
            }

        /// <summary>
        /// Evento Timer Esportazioni
        /// </summary>
        private void tiExportFreq_Elapsed(object sender, ElapsedEventArgs e)
            {
            Esportazione("F");
            }

        #endregion

        /// <summary>
        /// Elimina i log più vecchi di SD_GgConservazioneLog giorni
        /// </summary>
        private void EliminaOldLog()
            {
            // A retention of 0 or less keeps all logs.
            if (MySettings.SD_GgConservazioneLog > 0)
                {
                // The SD_*.log pattern covers both the service log and the job logs in the log
                // folder.
                string[] stFiles = Directory.GetFiles(stLogPath, $"{PREFLOGFILE}*.log");
                foreach (string stAbsFile in stFiles)
                    {
                    string stFile = Path.GetFileNameWithoutExtension(stAbsFile);
                    // Accepts SD_ plus eight digits (the service log) or SD_ plus a four-character
                    // job prefix plus eight digits; other names are skipped.
                    if (stFile.Length == PREFLOGFILE.Length + 12 || stFile.Length == PREFLOGFILE.Length + 8)
                        {
                        try
                            {
                            // The last eight characters are read as the date. Names that don't
                            // parse fall into the empty catch and are kept.
                            DateTime dtFileDate = DateTime.ParseExact(stFile.Substring(stFile.Length - 8, 8), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                            TimeSpan ts = DateTime.Now.Subtract(dtFileDate);
                            double ggTrascorsi = ts.TotalDays;
                            // Age is counted from midnight of the file's date. With a 7-day
                            // retention, a file dated 7 days back is about 7.4 days old at 10:00,
                            // so it is deleted.
                            if (ggTrascorsi > MySettings.SD_GgConservazioneLog)
                                File.Delete(stAbsFile);
                            }
                        catch { }
                        }
                    }
                }
            }

        /// <summary>
        /// Scrive sul file di log
        /// </summary>
        public void WriteLog(string stLogLine, string stPrefOperazione = "")
            {
            // An empty prefix writes to the service log, SD_ plus the date; a job prefix writes to
            // that job's file, for example SD_EXP_ plus the date.
            string stFileLog = Path.Combine(stLogPath, PREFLOGFILE + stPrefOperazione + DateTime.Today.ToString("yyyyMMdd") + ".log");
            // The timestamp uses the current culture's default date and time format.
            string stRiga = DateTime.Now.ToString() + " - " + stLogLine;

            // Takes the same lock as the in-progress flags, so lines from concurrent timer threads
            // are written one at a time. Each call opens, appends to and closes the file.
            lock (oLock)
                {
                // Aperto lasciando la lettura alla finestra di controllo
                using (StreamWriter w = new StreamWriter(new FileStream(stFileLog, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)))
                    {
                    w.WriteLine(stRiga);
                    }
                }
            }

        /// <summary>
        /// Expects the timers created in OnStart. Disabling them stops further ticks but does not
        /// wait for a run already under way; the stop line is written straight after.
        /// </summary>
        protected override void OnStop()
            {
            // Mi assicuro che i timer risultino disabilitati
            if (tiImportFreq.Enabled) tiImportFreq.Enabled = false;
            if (tiImportOraGiorno.Enabled) tiImportOraGiorno.Enabled = false;
            if (tiExportFreq.Enabled) tiExportFreq.Enabled = false;
            if (tiExportOraGiorno.Enabled) tiExportOraGiorno.Enabled = false;
            if (tiDocImmFreq.Enabled) tiDocImmFreq.Enabled = false;
            if (tiDocImmOraGiorno.Enabled) tiDocImmOraGiorno.Enabled = false;

            WriteLog("Servizio " + stNomeServizio + " TERMINATO");
            }

        /// <summary>
        /// Disposes the container created in InitializeComponent, then runs the base service
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
            components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
            }

        #endregion
        }
    }
