using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;
using ZaltaRen;
using ZaltaRen.AL;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZaltaRen.Tests
{
    /// <summary>
    /// The service as mono-service starts it: OnStart and OnStop.
    /// </summary>
    public class ServizioDiProva : Service
    {
        public void Avvia() { OnStart(new string[0]); }
        public void Ferma() { OnStop(); }
    }

    /// <summary>
    /// A temporary DROPBOX_ROOT and local folders; the settings file is put back as it was, and
    /// Log() gives what the logs gained since the test began.
    /// </summary>
    public sealed class Ambiente : IDisposable
    {
        public static readonly string FileImpostazioni = new Settings().FileName;
        public static readonly string LogDir = Path.GetPathRoot(FileImpostazioni) + @"Zalranex\ZaltaRen\Log";

        public readonly string Temp = Path.Combine(Path.GetTempPath(), "zaltaren-" + Guid.NewGuid().ToString("N"));
        public string Dropbox { get { return Path.Combine(Temp, "dropbox"); } }
        public string Locale { get { return Path.Combine(Temp, "locale"); } }

        private readonly byte[] impostazioniPrima;
        private readonly Dictionary<string, long> inizioLog = new Dictionary<string, long>();

        public Ambiente()
        {
            Directory.CreateDirectory(Dropbox);
            Directory.CreateDirectory(Locale);
            Directory.CreateDirectory(LogDir);
            Environment.SetEnvironmentVariable("DROPBOX_ROOT", Dropbox);
            impostazioniPrima = File.Exists(FileImpostazioni) ? File.ReadAllBytes(FileImpostazioni) : null;
            foreach (string pref in new[] { "", "IMP_", "EXP_", "DOC_" })
            {
                string file = FileLog(pref);
                inizioLog[pref] = File.Exists(file) ? new FileInfo(file).Length : 0;
            }
        }

        public static string FileLog(string pref, DateTime? giorno = null)
        {
            return Path.Combine(LogDir, "SD_" + pref + (giorno ?? DateTime.Today).ToString("yyyyMMdd") + ".log");
        }

        public string Log(string pref = "")
        {
            string file = FileLog(pref);
            if (!File.Exists(file)) return "";
            // Read as the window reads it, leaving the service free to write, from the byte where
            // the log ended when the test began.
            using (var lettore = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                lettore.BaseStream.Seek(Math.Min(inizioLog[pref], lettore.BaseStream.Length), SeekOrigin.Begin);
                return lettore.ReadToEnd();
            }
        }

        /// <summary>
        /// Waits for the text in the log, as the service's first runs go on after its start.
        /// </summary>
        public string Attendi(string testo, string pref = "")
        {
            for (int i = 0; i < 300 && !Log(pref).Contains(testo); i++) Thread.Sleep(100);
            return Log(pref);
        }

        public Settings Impostazioni()
        {
            return new Settings
            {
                DROPBOX_AppKey = "chiave",
                DROPBOX_AppSecret = EncryptionHelper.Encrypt("segreto123", "ZaltaRen"),
                DROPBOX_TokenSecret = EncryptionHelper.Encrypt("token-abc", "ZaltaRen"),
                PATH_CartellaAgentiLocale = Path.Combine(Locale, "agenti"),
                PATH_CartellaAgentiDropbox = "/Agenti",
                PATH_CartellaDocumentiLocale = Path.Combine(Locale, "doc"),
                PATH_CartellaDocumentiDropbox = "/Documenti",
                PATH_CartellaImmaginiLocale = Path.Combine(Locale, "img"),
                PATH_CartellaImmaginiDropbox = "/Immagini"
            };
        }

        public ServizioDiProva Avvia(Settings impostazioni)
        {
            impostazioni.Save(FileImpostazioni);
            var servizio = new ServizioDiProva();
            servizio.Avvia();
            return servizio;
        }

        /// <summary>
        /// Writes a file, making its folders, with the given last write time.
        /// </summary>
        public static string Scrivi(string file, string testo, DateTime? modificato = null)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, testo);
            if (modificato != null) File.SetLastWriteTimeUtc(file, modificato.Value);
            return file;
        }

        public void Dispose()
        {
            if (impostazioniPrima != null)
                File.WriteAllBytes(FileImpostazioni, impostazioniPrima);
            else if (File.Exists(FileImpostazioni))
                File.Delete(FileImpostazioni);
            Directory.Delete(Temp, true);
        }
    }
}
