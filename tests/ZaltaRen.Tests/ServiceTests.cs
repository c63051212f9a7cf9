/*
 * Starts the service through ServizioDiProva inside an Ambiente and judges it by the logs it
 * writes: the general daily log and the IMP_, EXP_ and DOC_ ones for import, export and the sync
 * of documents and images. Settings are saved to the shared settings file before each start, and
 * remote folders live under the temporary DROPBOX_ROOT. Setting a task's frequency to 60 minutes
 * turns it on; its first run follows the start, and Attendi polls the log for up to 30 s (300 ×
 * 100 ms) for the completion text. Log and Attendi read only what the logs gained since the
 * Ambiente was made, so earlier runs of the day do not match.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace ZaltaRen.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void StartWritesDefaultSettingsAndStopIsLogged()
        {
            using (var amb = new Ambiente())
            {
                // With no settings file, start must write one with defaults, under which no task
                // is scheduled.
                if (File.Exists(Ambiente.FileImpostazioni)) File.Delete(Ambiente.FileImpostazioni);
                var servizio = new ServizioDiProva();
                servizio.Avvia();
                servizio.Ferma();

                Assert.True(File.Exists(Ambiente.FileImpostazioni));
                string log = amb.Log();
                Assert.Contains("Servizio ZaltaRen AVVIATO", log);
                Assert.Contains("Nessuna Importazione prevista", log);
                Assert.Contains("Nessuna Esportazione prevista", log);
                Assert.Contains("Nessuna Sincronizzazione Documenti e Immagini prevista", log);
                // EndsWith after Trim makes the stop line the last one written.
                Assert.EndsWith("Servizio ZaltaRen TERMINATO", log.Trim());
            }
        }

        [Fact]
        public void ImportDownloadsOldestFirstAndDeletesFromDropbox()
        {
            using (var amb = new Ambiente())
            {
                string export = Path.Combine(amb.Dropbox, "Agenti", "A1", "EXPORT");
                // a.xml is stamped now and b.xml an hour earlier, so b.xml is the older file and
                // must be downloaded first.
                Ambiente.Scrivi(Path.Combine(export, "a.xml"), "nuovo", DateTime.UtcNow);
                Ambiente.Scrivi(Path.Combine(export, "b.xml"), "vecchio", DateTime.UtcNow.AddHours(-1));
                // A file in a subfolder of EXPORT is imported as well, keeping its relative path.
                Ambiente.Scrivi(Path.Combine(export, "ANAGRAFE", "c.xml"), "clienti");
                var imp = amb.Impostazioni();
                imp.SCHED_ImportFrequenzaMinuti = 60;
                // The local agents folder must exist beforehand; the next test shows a missing one
                // ends the import with errors.
                Directory.CreateDirectory(imp.PATH_CartellaAgentiLocale);

                amb.Avvia(imp);
                amb.Attendi("Importazione COMPLETATA");

                string locale = Path.Combine(imp.PATH_CartellaAgentiLocale, "A1", "EXPORT");
                Assert.Equal("nuovo", File.ReadAllText(Path.Combine(locale, "a.xml")));
                Assert.Equal("clienti", File.ReadAllText(Path.Combine(locale, "ANAGRAFE", "c.xml")));
                // After download every remote file is deleted, subfolders' files included.
                Assert.Empty(Directory.GetFiles(export, "*", SearchOption.AllDirectories));
                string log = amb.Log("IMP_");
                // "vecchio" is 7 bytes, hence dimensione=7 B, and its line must come before
                // a.xml's.
                Assert.True(log.IndexOf("DOWNLOAD ESEGUITO File /Agenti/A1/EXPORT/b.xml dimensione=7 B") < log.IndexOf("DOWNLOAD ESEGUITO File /Agenti/A1/EXPORT/a.xml"));
                Assert.Contains("ELIMINAZIONE ESEGUITA File /Agenti/A1/EXPORT/ANAGRAFE/c.xml", log);
                // Carriage returns are stripped so the "\n" check passes with either line ending,
                // and it shows COMPLETATA ends its line with no error suffix.
                Assert.Contains("Importazione COMPLETATA\n", amb.Log().Replace("\r", ""));
            }
        }

        [Fact]
        public void ImportCreatesMissingDropboxAgentsFolderAndLogsMissingLocalFolder()
        {
            using (var amb = new Ambiente())
            {
                var imp = amb.Impostazioni();
                imp.SCHED_ImportFrequenzaMinuti = 60;
                Directory.CreateDirectory(imp.PATH_CartellaAgentiLocale);
                amb.Avvia(imp);
                amb.Attendi("Importazione COMPLETATA");
                // No Agenti folder exists remotely at first; import creates it and logs the
                // creation.
                Assert.True(Directory.Exists(Path.Combine(amb.Dropbox, "Agenti")));
                Assert.Contains("CREATA Cartella Agenti Dropbox /Agenti", amb.Log("IMP_"));

                Directory.Delete(imp.PATH_CartellaAgentiLocale);
                amb.Avvia(imp);
                // The log since the test began already holds the first run's COMPLETATA, so the
                // wait is for the longer error text, or it would return at once.
                amb.Attendi("Importazione COMPLETATA CON ERRORI");
                Assert.Contains("Cartella Agenti " + imp.PATH_CartellaAgentiLocale + " non esistente o non accessibile", amb.Log("IMP_"));
                Assert.Contains("Importazione COMPLETATA CON ERRORI: Controllare il file di log", amb.Log());
            }
        }

        [Fact]
        public void ImportReadsEveryPageOfTheAgentsAndTheirFolders()
        {
            using (var amb = new Ambiente())
            {
                string agenti = Path.Combine(amb.Dropbox, "Agenti");
                // 2000 agent folders surround Z1, and Z1 holds 2000 subfolders of its own, so
                // x.xml is reached only if both listings are read past their first page.
                for (int i = 0; i < 2000; i++) Directory.CreateDirectory(Path.Combine(agenti, "A" + i.ToString("0000")));
                for (int i = 0; i < 2000; i++) Directory.CreateDirectory(Path.Combine(agenti, "Z1", "A" + i.ToString("0000")));
                Ambiente.Scrivi(Path.Combine(agenti, "Z1", "EXPORT", "x.xml"), "x");
                var imp = amb.Impostazioni();
                imp.SCHED_ImportFrequenzaMinuti = 60;
                Directory.CreateDirectory(imp.PATH_CartellaAgentiLocale);

                amb.Avvia(imp);
                amb.Attendi("Importazione COMPLETATA");

                Assert.Equal("x", File.ReadAllText(Path.Combine(imp.PATH_CartellaAgentiLocale, "Z1", "EXPORT", "x.xml")));
            }
        }

        [Fact]
        public void ExportUploadsImportFolderAndDeletesLocally()
        {
            using (var amb = new Ambiente())
            {
                var imp = amb.Impostazioni();
                imp.SCHED_ExportFrequenzaMinuti = 60;
                // Only the IMPORT folder of an agent is uploaded; "abc" is 3 bytes, hence
                // dimensione=3 B.
                string file = Ambiente.Scrivi(Path.Combine(imp.PATH_CartellaAgentiLocale, "A2", "IMPORT", "listino.xml"), "abc");
                // A3 has no IMPORT folder, and export must not create one remotely.
                Directory.CreateDirectory(Path.Combine(imp.PATH_CartellaAgentiLocale, "A3"));

                amb.Avvia(imp);
                amb.Attendi("Esportazione COMPLETATA");

                // After upload the local file is deleted.
                Assert.False(File.Exists(file));
                Assert.Equal("abc", File.ReadAllText(Path.Combine(amb.Dropbox, "Agenti", "A2", "IMPORT", "listino.xml")));
                Assert.False(Directory.Exists(Path.Combine(amb.Dropbox, "Agenti", "A3", "IMPORT")));
                string log = amb.Log("EXP_");
                Assert.Contains("dimensione=3 B", log);
                Assert.Contains("Esportazione COMPLETATA\n", log.Replace("\r", ""));
            }
        }

        [Fact]
        public void SyncMirrorsDocumentsAndImagesIntoDropbox()
        {
            using (var amb = new Ambiente())
            {
                var imp = amb.Impostazioni();
                imp.SCHED_DocImmFrequenzaMinuti = 60;
                Ambiente.Scrivi(Path.Combine(imp.PATH_CartellaDocumentiLocale, "nuovo.pdf"), "nuovo");
                // cambiato.pdf differs from its remote copy and must overwrite it; uguale.pdf
                // matches and must be left alone, without any log line.
                Ambiente.Scrivi(Path.Combine(imp.PATH_CartellaDocumentiLocale, "cambiato.pdf"), "dopo");
                Ambiente.Scrivi(Path.Combine(imp.PATH_CartellaDocumentiLocale, "uguale.pdf"), "uguale");
                Ambiente.Scrivi(Path.Combine(imp.PATH_CartellaImmaginiLocale, "p.jpg"), "img");
                string remoto = Path.Combine(amb.Dropbox, "Documenti");
                Ambiente.Scrivi(Path.Combine(remoto, "cambiato.pdf"), "prima");
                Ambiente.Scrivi(Path.Combine(remoto, "uguale.pdf"), "uguale");
                // tolto.pdf exists only remotely and must be deleted, as the remote side mirrors
                // the local one.
                Ambiente.Scrivi(Path.Combine(remoto, "tolto.pdf"), "tolto");
                // The remote Immagini folder is made beforehand; p.jpg must still be uploaded into
                // it.
                Directory.CreateDirectory(Path.Combine(amb.Dropbox, "Immagini"));

                amb.Avvia(imp);
                amb.Attendi("Sincronizzazione Documenti e Immagini COMPLETATA");

                string[] remoti = Array.ConvertAll(Directory.GetFiles(remoto), Path.GetFileName);
                Array.Sort(remoti);
                Assert.Equal(new[] { "cambiato.pdf", "nuovo.pdf", "uguale.pdf" }, remoti);
                Assert.Equal("dopo", File.ReadAllText(Path.Combine(remoto, "cambiato.pdf")));
                Assert.True(File.Exists(Path.Combine(amb.Dropbox, "Immagini", "p.jpg")));
                string log = amb.Log("DOC_");
                Assert.DoesNotContain("uguale.pdf", log);
                Assert.Contains("ELIMINAZIONE ESEGUITA File /Documenti/tolto.pdf", log);
                Assert.Contains("Sincronizzazione Documenti e Immagini COMPLETATA\n", amb.Log().Replace("\r", ""));
            }
        }

        [Fact]
        public void ExportKeepsARemoteFolderThatStandsWhereAFileGoes()
        {
            using (var amb = new Ambiente())
            {
                var imp = amb.Impostazioni();
                imp.SCHED_ExportFrequenzaMinuti = 60;
                string file = Ambiente.Scrivi(Path.Combine(imp.PATH_CartellaAgentiLocale, "A2", "IMPORT", "listino.xml"), "abc");
                // A remote folder named listino.xml stands where the file would go, with a file
                // inside it.
                string dentro = Ambiente.Scrivi(Path.Combine(amb.Dropbox, "Agenti", "A2", "IMPORT", "listino.xml", "dati.txt"), "dati");

                amb.Avvia(imp);
                // Waits on the EXP_ log, since the error text is checked there.
                string log = amb.Attendi("Esportazione COMPLETATA", "EXP_");

                // The upload fails without removing the folder or its content, and the local file
                // is kept for a later run.
                Assert.Equal("dati", File.ReadAllText(dentro));
                Assert.True(File.Exists(file));
                Assert.Contains("UPLOAD FALLITO File", log);
                Assert.Contains("Esportazione COMPLETATA CON ERRORI", log);
            }
        }

        [Fact]
        public void SyncKeepsRemoteFoldersReadsEveryPageAndTakesARelativeFolder()
        {
            using (var amb = new Ambiente())
            {
                string cartellaPrima = Environment.CurrentDirectory;
                try
                {
                    // The current directory is process-wide: setting it to amb.Locale makes the
                    // relative "doc" resolve to amb.Locale\doc, and the finally restores it for
                    // later tests.
                    Environment.CurrentDirectory = amb.Locale;
                    var imp = amb.Impostazioni();
                    imp.SCHED_DocImmFrequenzaMinuti = 60;
                    imp.PATH_CartellaDocumentiLocale = "doc";
                    Ambiente.Scrivi(Path.Combine(amb.Locale, "doc", "uguale.pdf"), "uguale");
                    string remoto = Path.Combine(amb.Dropbox, "Documenti");
                    // 2000 remote subfolders push the top-level files past the first listing page.
                    for (int i = 0; i < 2000; i++) Directory.CreateDirectory(Path.Combine(remoto, "c" + i.ToString("0000")));
                    // A file inside a remote subfolder has no local counterpart, yet must survive,
                    // as must the subfolders themselves.
                    string archiviato = Ambiente.Scrivi(Path.Combine(remoto, "c0000", "2020.pdf"), "vecchio");
                    string tolto = Ambiente.Scrivi(Path.Combine(remoto, "tolto.pdf"), "tolto");
                    string uguale = Ambiente.Scrivi(Path.Combine(remoto, "uguale.pdf"), "uguale");

                    amb.Avvia(imp);
                    string log = amb.Attendi("Sincronizzazione Documenti e Immagini COMPLETATA", "DOC_");

                    Assert.True(File.Exists(archiviato));
                    Assert.Equal(2000, Directory.GetDirectories(remoto).Length);
                    // tolto.pdf sits at the top level with no local copy and is deleted;
                    // uguale.pdf matches and is neither changed nor logged.
                    Assert.False(File.Exists(tolto));
                    Assert.True(File.Exists(uguale));
                    Assert.DoesNotContain("uguale.pdf", log);
                }
                finally
                {
                    Environment.CurrentDirectory = cartellaPrima;
                }
            }
        }

        [Fact]
        public void ScheduleTakesTheEarlierTimeAndSkipsARunStillGoing()
        {
            using (var amb = new Ambiente())
            {
                var imp = amb.Impostazioni();
                imp.SCHED_ImportFrequenzaMinuti = 60;
                // The daily start is 30 minutes ahead and the frequency 60 minutes, so the daily
                // time comes first. At 10:00 the frequency gives 11:00 and the daily start 10:30,
                // and 10:30 is logged.
                DateTime giornaliera = DateTime.Now.AddMinutes(30);
                // Only the hour and minute of giornaliera are copied; the seconds are zero.
                imp.SCHED_ImportOraInizio = new DateTime(1900, 1, 1, giornaliera.Hour, giornaliera.Minute, 0);
                var servizio = amb.Avvia(imp);
                amb.Attendi("Importazione COMPLETATA");
                Assert.Contains("Prossima Importazione prevista alle " + giornaliera.ToString("HH:mm") + " del " + giornaliera.ToString("dd/MM/yy"), amb.Log());

                // Marks an import as running through the private flag, so the next scheduled call
                // must be skipped and logged instead of started.
                typeof(Service).GetField("boImportazioneInCorso", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(servizio, true);
                typeof(Service).GetMethod("Importazione", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(servizio, new object[] { "F" });
                Assert.Contains("Importazione SCHEDULATA NON AVVIATA", amb.Log());
            }
        }

        [Fact]
        public void StartDeletesOperationLogsOlderThanTheKeptDays()
        {
            using (var amb = new Ambiente())
            {
                // Writes an IMP_ log dated 40 days ago and a DOC_ log dated 5 days ago into the
                // shared log folder. With retention left at its default, start removes the older
                // and keeps the newer.
                string vecchio = Ambiente.Scrivi(Ambiente.FileLog("IMP_", DateTime.Today.AddDays(-40)), "x");
                string recente = Ambiente.Scrivi(Ambiente.FileLog("DOC_", DateTime.Today.AddDays(-5)), "x");
                try
                {
                    amb.Avvia(amb.Impostazioni());
                    Assert.False(File.Exists(vecchio));
                    Assert.True(File.Exists(recente));
                }
                finally
                {
                    // The recent file lies outside Temp, which is all Ambiente deletes, so it is
                    // removed here.
                    File.Delete(recente);
                }
            }
        }
    }
}
