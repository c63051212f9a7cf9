/*
 * Drives the control window and the settings dialog through reflection. Private fields are read by
 * name to fill text boxes and press buttons, and private event handlers are invoked directly
 * rather than clicked. Messaggi wraps an action that opens modal windows: a polling timer collects
 * each message box's text and hands a modal settings dialog to a callback. Dialogo builds a
 * non-modal dialog over the test's own settings, whose file lives in the temporary folder, so a
 * missing file proves nothing was saved. Every test runs inside an Ambiente, which puts the shared
 * settings file back and removes the temporary folders on dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using ZaltaRen.AL;
using ZenbeNix;

namespace ZaltaRen.Tests
{
    /// <summary>
    /// The control window and the settings dialog, shown under Xvfb; message boxes are read and
    /// closed as they open.
    /// </summary>
    public class FormsTests
    {
        /// <summary>
        /// Only non-public instance members are found. A public or static field makes GetField
        /// return null, and Campo then throws NullReferenceException.
        /// </summary>
        const BindingFlags Privato = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// The name must match the form's field exactly, and the cast throws InvalidCastException
        /// if the field is of another type.
        /// </summary>
        static T Campo<T>(object form, string nome)
        {
            return (T)form.GetType().GetField(nome, Privato).GetValue(form);
        }

        /// <summary>
        /// Only Text is set. No key events are raised, so code that reacts only to keystrokes does
        /// not run.
        /// </summary>
        static void Scrivi(Form form, string casella, string testo)
        {
            Campo<TextBox>(form, casella).Text = testo;
        }

        /// <summary>
        /// Runs the action while a timer reads and closes each message box, and hands a settings
        /// dialog opened as modal to the given handler, closing it if the handler leaves it open.
        /// </summary>
        static List<string> Messaggi(Action azione, Action<foImpostazioni> dialogo = null)
        {
            // Filled from the timer's Tick, which runs on the UI thread, so the list needs no
            // locking.
            var testi = new List<string>();
            // This is the Windows Forms timer. Its Tick is raised by the message loop, so it fires
            // while azione sits in a modal loop (a message box or ShowDialog), checking every 100
            // ms.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToArray takes a snapshot because Close removes forms from OpenForms during the
                // loop. The Visible and Modal filter skips the main window and a dialog opened
                // with Show by Dialogo.
                foreach (Form aperta in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToArray())
                {
                    // The message box is recognised by its type name, and its text is read from
                    // the private field msgbox_text. Both belong to the Windows Forms
                    // implementation the tests run on.
                    if (aperta.GetType().Name == "MessageBoxForm")
                        testi.Add(aperta.GetType().GetField("msgbox_text", Privato).GetValue(aperta) as string);
                    else if (aperta is foImpostazioni && dialogo != null)
                        try { dialogo((foImpostazioni)aperta); } catch (Exception ex) { testi.Add(ex.ToString()); }
                    // Closing ends the modal loop so azione can return. A window left open would
                    // keep azione waiting for ever.
                    aperta.Close();
                }
            };
            // Started before azione, because azione blocks inside the modal loop until the window
            // is closed.
            timer.Start();
            // The finally stops the ticks even when azione throws, for instance a
            // TargetInvocationException from a reflected handler.
            try { azione(); }
            finally { timer.Dispose(); }
            // An empty list means no message box appeared. Exceptions from the dialog handler are
            // added as text, so Assert.Empty reports them too.
            return testi;
        }

        /// <summary>
        /// The settings dialog shown on the test's settings, kept in a file of the test's own.
        /// </summary>
        static foImpostazioni Dialogo(Ambiente amb, out ZaltaRen.Settings impostazioni)
        {
            impostazioni = amb.Impostazioni();
            // Redirects Save away from the shared settings file into the temporary folder, which
            // Ambiente deletes on dispose.
            impostazioni.FileName = Path.Combine(amb.Temp, "impostazioni.json");
            // The second argument is the same string the tests pass to EncryptionHelper.
            var form = new foImpostazioni(impostazioni, "ZaltaRen");
            // Show is non-modal, so the test goes on at once, and Messaggi's Modal filter leaves
            // this form alone.
            form.Show();
            return form;
        }

        [Fact]
        public void WindowLoadMakesSettingsAndShowsTodaysLog()
        {
            using (var amb = new Ambiente())
            using (var form = new foInterface())
            {
                // The settings file is removed before Show, so its presence afterwards shows that
                // loading the window wrote it.
                if (File.Exists(Ambiente.FileImpostazioni)) File.Delete(Ambiente.FileImpostazioni);
                form.Show();
                Assert.True(File.Exists(Ambiente.FileImpostazioni));
                var timer = Campo<Timer>(form, "tiMainTimer");
                Assert.True(timer.Enabled);
                Assert.Equal(3000, timer.Interval);
                // The status label must have changed from the text it starts with.
                Assert.NotEqual("Stato", Campo<ToolStripStatusLabel>(form, "slStato").Text);

                var servizio = new ServizioDiProva();
                servizio.Avvia();
                servizio.Ferma();
                // Calls the timer handler directly instead of waiting 3 s for a tick, so rtbLog
                // picks up the lines just written by start and stop.
                typeof(foInterface).GetMethod("tiMainTimer_Tick", Privato).Invoke(form, new object[] { null, EventArgs.Empty });
                // Carriage returns are stripped and the log trimmed because the file and the rich
                // text box may not agree on line endings or a trailing newline.
                Assert.Contains(amb.Log().Replace("\r", "").Trim(), form.rtbLog.Text.Replace("\r", ""));
            }
        }

        [Fact]
        public void LogLinesWrittenAtOnceWhileTheWindowReadsAreAllKept()
        {
            using (var amb = new Ambiente())
            using (var form = new foInterface())
            {
                var servizio = amb.Avvia(amb.Impostazioni());
                form.Show();
                var tick = typeof(foInterface).GetMethod("tiMainTimer_Tick", Privato);
                // Four long-running tasks each write 100 lines through WriteLog, while the UI
                // thread keeps calling the tick handler until they end, so reads of the log
                // overlap the writes.
                var scritture = Task.WhenAll(Enumerable.Range(0, 4).Select(t => Task.Factory.StartNew(() =>
                {
                    for (int i = 0; i < 100; i++) servizio.WriteLog("riga " + t + "." + i);
                }, TaskCreationOptions.LongRunning)));
                while (!scritture.IsCompleted) tick.Invoke(form, new object[] { null, EventArgs.Empty });

                scritture.Wait();
                // 4 × 100 = 400 lines must carry the " - riga " marker. A line lost or merged
                // under concurrent writing lowers the count.
                Assert.Equal(400, amb.Log().Split('\n').Count(riga => riga.Contains(" - riga ")));
            }
        }

        [Fact]
        public void DialogSaveStoresSecretsEncryptedAndTheServiceTakesThem()
        {
            using (var amb = new Ambiente())
            using (var finestra = new foInterface())
            {
                // The window and the service both read the shared settings file, so the test
                // settings are saved there first.
                amb.Impostazioni().Save(Ambiente.FileImpostazioni);
                finestra.Show();
                DateTime ora = DateTime.Now.AddMinutes(30);
                string segreto = null;
                // The toolbar handler opens the dialog modally; Messaggi hands it to the lambda,
                // which runs on a timer tick while the dialog is shown.
                var testi = Messaggi(() => typeof(foInterface).GetMethod("tsbImpostazioni_Click", Privato).Invoke(finestra, new object[] { null, EventArgs.Empty }), form =>
                {
                    // The secret is stored encrypted, but the text box must show the decrypted
                    // value.
                    segreto = Campo<TextBox>(form, "txDROPBOX_AppSecret").Text;
                    Scrivi(form, "txDROPBOX_TokenSecret", "nuovo-token");
                    // The dialog takes times written with a dot (HH.mm), while the log prints them
                    // with a colon.
                    Scrivi(form, "txSCHED_ExportOraInizio", ora.ToString("HH.mm"));
                    Campo<Button>(form, "buSalva").PerformClick();
                });

                Assert.Empty(testi);
                Assert.Equal("segreto123", segreto);
                Assert.DoesNotContain("nuovo-token", File.ReadAllText(Ambiente.FileImpostazioni));
                Assert.Equal("nuovo-token", EncryptionHelper.Decrypt(finestra.MySettings.DROPBOX_TokenSecret, "ZaltaRen"));

                new ServizioDiProva().Avvia();
                // A fresh service reads the saved file and logs the new export time. ora is 30
                // minutes ahead, so at 23:45 the expected text is "alle 00:15" with the next day's
                // date.
                Assert.Contains("Prossima Esportazione prevista alle " + ora.ToString("HH:mm") + " del " + ora.ToString("dd/MM/yy"), amb.Log());
            }
        }

        [Fact]
        public void DialogCancelSavesNothing()
        {
            ZaltaRen.Settings impostazioni;
            using (var amb = new Ambiente())
            using (var form = Dialogo(amb, out impostazioni))
            {
                Scrivi(form, "txDROPBOX_AppKey", "altra");
                // Cancel hides the dialog without saving. The settings object keeps its key, so
                // edits in the text boxes reach it only on save.
                Campo<Button>(form, "buAnnulla").PerformClick();
                Assert.False(form.Visible);
                Assert.False(File.Exists(impostazioni.FileName));
                Assert.Equal("chiave", impostazioni.DROPBOX_AppKey);
            }
        }

        [Fact]
        public void DialogSaveNamesEachWrongFieldAndSavesNothing()
        {
            ZaltaRen.Settings impostazioni;
            using (var amb = new Ambiente())
            using (var form = Dialogo(amb, out impostazioni))
            {
                // Five fields are made invalid: two empty required ones, a negative day count, a
                // non-numeric frequency and an impossible hour.
                Scrivi(form, "txDROPBOX_AppKey", "");
                Scrivi(form, "txPATH_CartellaAgentiDropbox", "");
                Scrivi(form, "txSD_GgConservazioneLog", "-1");
                Scrivi(form, "txSCHED_ImportFrequenzaMinuti", "x");
                Scrivi(form, "txSCHED_DocImmOraInizio", "25.99");
                // Single requires the errors to be gathered into one message box rather than one
                // box per field.
                string testo = Messaggi(() => Campo<Button>(form, "buSalva").PerformClick()).Single();

                // Each error is named as "[tab] label", with a reason after the dash where one
                // applies.
                Assert.Contains("[Dropbox] App Key", testo);
                Assert.Contains("[Cartelle] Cartella Agenti Dropbox", testo);
                // The App Secret field was left filled, so it must not be listed.
                Assert.DoesNotContain("App Secret", testo);
                Assert.Contains("[Generali] Giorni conservazione log - Inserire un numero positivo", testo);
                Assert.Contains("[Schedulazione] Import/Frequenza - Inserire un valore numerico", testo);
                Assert.Contains("[Schedulazione] Documenti e Immagini/Ora Inizio - Inserire un'ora valida", testo);
                // The dialog stays open and writes no file when any field is wrong.
                Assert.True(form.Visible);
                Assert.False(File.Exists(impostazioni.FileName));
            }
        }

        [Fact]
        public void TestConnectionReportsSuccess()
        {
            ZaltaRen.Settings impostazioni;
            using (var amb = new Ambiente())
            using (var form = Dialogo(amb, out impostazioni))
            {
                var pulsante = Campo<Button>(form, "buTestConnDropbox");
                // The handler is invoked with the button as sender. The remote side is the
                // DROPBOX_ROOT folder Ambiente creates, so the test expects exactly one message,
                // the success one.
                var testi = Messaggi(() => typeof(foImpostazioni).GetMethod("buTestConnDropBox_Click", Privato).Invoke(form, new object[] { pulsante, EventArgs.Empty }));
                Assert.Equal(new[] { "Connessione Dropbox RIUSCITA!" }, testi);
            }
        }

        [Fact]
        public void LogoClickShowsProductInformation()
        {
            using (var amb = new Ambiente())
            using (var form = new foInterface())
            {
                form.Show();
                var testi = Messaggi(() => typeof(foInterface).GetMethod("pbLogo_Click", Privato).Invoke(form, new object[] { null, EventArgs.Empty }));
                // Single requires the logo click to open exactly one message box.
                Assert.Contains("Interfaccia di controllo del servizio di sincronizzazione", testi.Single());
            }
        }
    }
}
