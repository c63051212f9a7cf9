using System;
using System.IO;
using System.Reflection;
using nucs.JsonSettings;

namespace ZaltaRen
{
    /// <summary>
    /// Definisce le impostazioni dell'applicazione
    /// </summary>
    public class Settings : JsonSettings
    {
        #region Parametri Servizio

        /// <summary>
        /// Percorso dove salvare le impostazioni Json
        /// </summary>
        public override string FileName { get; set; } = Path.GetPathRoot(Assembly.GetEntryAssembly().Location) + @"Zalranex\ZaltaRen\ZaltaRen.Settings.json";
        /// <summary>
        /// Frequenza in secondi del controllo dello stato del servizio
        /// </summary>
        public int SD_CheckServizio_FrequenzaSecondi { get; set; } = 3;
        /// <summary>
        /// Tempo in giorni dei file di log
        /// </summary>
        public int SD_GgConservazioneLog { get; set; } = 31;


        #endregion

        #region Parametri Dropbox
        /// <summary>
        /// Dropbox AppKey
        /// </summary>
        public string DROPBOX_AppKey { get; set; } = "";
        /// <summary>
        /// Dropbox AppSecret
        /// </summary>
        public string DROPBOX_AppSecret { get; set; } = "";
        /// <summary>
        /// Dropbox TokenSecret
        /// </summary>
        public string DROPBOX_TokenSecret { get; set; } = "";        

        /// <summary>
        /// Percorso dove salvare gli xml degli Agenti in locale
        /// </summary>
        public string PATH_CartellaAgentiLocale { get; set; } = "";

        /// <summary>
        /// Nome della cartella sul dropbox dov'è l'xml
        /// degli agenti
        /// </summary>
        public string PATH_CartellaAgentiDropbox { get; set; } = "";

        /// <summary>
        /// Percorso dove salvare gli xml dei Documenti in locale
        /// </summary>
        public string PATH_CartellaDocumentiLocale { get; set; } = "";

        /// <summary>
        /// Nome della cartella sul dropbox dov'è l'xml
        /// dei documenti
        /// </summary>
        public string PATH_CartellaDocumentiDropbox { get; set; } = "";

        /// <summary>
        /// Percorso dove salvare le immagini dei prodotti in locale
        /// </summary>
        public string PATH_CartellaImmaginiLocale { get; set; } = "";

        /// <summary>
        /// Nome della cartella sul dropbox dove sono
        /// le immagini
        /// </summary>
        public string PATH_CartellaImmaginiDropbox { get; set; } = "";
        #endregion

        #region Parametri Schedulazioni
        /// <summary>
        /// Ora Inizio Import
        /// </summary>
        public DateTime? SCHED_ImportOraInizio { get; set; }
        /// <summary>
        /// Frequenza Import Minuti
        /// </summary>
        public int SCHED_ImportFrequenzaMinuti { get; set; }
        /// <summary>
        /// Ora Inizio Export
        /// </summary>
        public DateTime? SCHED_ExportOraInizio { get; set; }
        /// <summary>
        /// Frequenza Export Minuti
        /// </summary>
        public int SCHED_ExportFrequenzaMinuti { get; set; }
        /// <summary>
        /// Ora Inizio Import Documenti e Immagini
        /// </summary>
        public DateTime? SCHED_DocImmOraInizio { get; set; }
        /// <summary>
        /// Frequenza Import Documenti e Immagini Minuti
        /// </summary>
        public int SCHED_DocImmFrequenzaMinuti { get; set; }
        #endregion

        /// <summary>
        /// Link del Manule
        /// </summary>
        public string LinkManuale = "https://www.vendor.example/";

        /// <summary>
        /// Link del Ticket
        /// </summary>
        public string LinkTicket = "https://www.vendor.example/ticket/";
    }
}
