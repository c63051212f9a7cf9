/*
 * Lets the user edit a shared settings object through text boxes spread across four tabs. The
 * constructor keeps the settings object and the service string, then fills every box from the
 * settings. Saving validates all tabs, copies the boxes back into the settings, calls Save and
 * closes the form. The Dropbox secrets are decrypted on load and encrypted on save, with the
 * service string as the second argument each time. The test button validates only the Dropbox tab
 * and tries a connection with whatever is currently typed, without saving anything.
 */
using ZaltaRen;
using ZaltaRen.AL;
using System;
using System.Windows.Forms;

namespace ZenbeNix
{
    public partial class foImpostazioni : Form
    {
        /// <summary>
        /// The order matters here: InitializeComponent must run first because it creates the text
        /// boxes that CaricaImpostazioni writes into. The settings are loaded at construction time,
        /// not in the empty Load handler.
        /// </summary>
        public foImpostazioni(Settings Settings, string Servizio)
        {
            InitializeComponent();

            MySettings = Settings;
            MyServizio = Servizio;

            CaricaImpostazioni();
        }

        private void foImpostazioni_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Fills each box straight from MySettings. Integers are shown through ToString, the two
        /// secrets are decrypted, and start times are shown as 24-hour "HH:mm" text. For example, a
        /// stored 1900-01-01 06:30 appears as "06:30".
        /// </summary>
        void CaricaImpostazioni()
        {

            txSD_CheckServizio_FrequenzaSecondi.Text = MySettings.SD_CheckServizio_FrequenzaSecondi.ToString();
            txSD_GgConservazioneLog.Text = MySettings.SD_GgConservazioneLog.ToString();

            txDROPBOX_AppKey.Text = MySettings.DROPBOX_AppKey;
            // Decrypt is passed the same MyServizio value that SalvaImpostazioni passes to
            // Encrypt. If either call changes, the stored secrets can no longer be read back.
            txDROPBOX_AppSecret.Text = EncryptionHelper.Decrypt(MySettings.DROPBOX_AppSecret, MyServizio);
            txDROPBOX_TokenSecret.Text = EncryptionHelper.Decrypt(MySettings.DROPBOX_TokenSecret, MyServizio);

            txPATH_CartellaAgentiLocale.Text = MySettings.PATH_CartellaAgentiLocale;
            txPATH_CartellaAgentiDropbox.Text = MySettings.PATH_CartellaAgentiDropbox;
            txPATH_CartellaDocumentiLocale.Text = MySettings.PATH_CartellaDocumentiLocale;
            txPATH_CartellaDocumentiDropbox.Text = MySettings.PATH_CartellaDocumentiDropbox;
            txPATH_CartellaImmaginiLocale.Text = MySettings.PATH_CartellaImmaginiLocale;
            txPATH_CartellaImmaginiDropbox.Text = MySettings.PATH_CartellaImmaginiDropbox;

            // A null start time is shown as an empty box. On save, an empty box turns back into
            // null, so an unset time survives a load and save unchanged.
            txSCHED_ImportOraInizio.Text = (MySettings.SCHED_ImportOraInizio == null ? "" : Convert.ToDateTime(MySettings.SCHED_ImportOraInizio).ToString("HH:mm"));
            txSCHED_ImportFrequenzaMinuti.Text = MySettings.SCHED_ImportFrequenzaMinuti.ToString();
            txSCHED_ExportOraInizio.Text = (MySettings.SCHED_ExportOraInizio == null ? "" : Convert.ToDateTime(MySettings.SCHED_ExportOraInizio).ToString("HH:mm"));
            txSCHED_ExportFrequenzaMinuti.Text = MySettings.SCHED_ExportFrequenzaMinuti.ToString();
            txSCHED_DocImmOraInizio.Text = (MySettings.SCHED_DocImmOraInizio == null ? "" : Convert.ToDateTime(MySettings.SCHED_DocImmOraInizio).ToString("HH:mm"));
            txSCHED_DocImmFrequenzaMinuti.Text = MySettings.SCHED_DocImmFrequenzaMinuti.ToString();

        }

        /// <summary>
        /// Writes nothing unless ImpostazioniValide passes for every tab. If validation fails, the
        /// form stays open with the user's edits and MySettings is left untouched.
        /// </summary>
        void SalvaImpostazioni()
        {
            // Validation must come before the Convert.ToInt32 calls below. It rejects text that is
            // not numeric, and it fills empty frequency and log-days boxes with defaults, so the
            // conversions never see an empty string.
            if (ImpostazioniValide())
            {
                MySettings.SD_CheckServizio_FrequenzaSecondi = Convert.ToInt32(txSD_CheckServizio_FrequenzaSecondi.Text);
                MySettings.SD_GgConservazioneLog = Convert.ToInt32(txSD_GgConservazioneLog.Text);


                MySettings.DROPBOX_AppKey = txDROPBOX_AppKey.Text;
                // The boxes hold plain text, and only the encrypted form is stored in the
                // settings.
                MySettings.DROPBOX_AppSecret = EncryptionHelper.Encrypt(txDROPBOX_AppSecret.Text, MyServizio);
                MySettings.DROPBOX_TokenSecret = EncryptionHelper.Encrypt(txDROPBOX_TokenSecret.Text, MyServizio);

                MySettings.PATH_CartellaAgentiLocale = txPATH_CartellaAgentiLocale.Text;
                MySettings.PATH_CartellaAgentiDropbox = txPATH_CartellaAgentiDropbox.Text;
                MySettings.PATH_CartellaDocumentiLocale = txPATH_CartellaDocumentiLocale.Text;
                MySettings.PATH_CartellaDocumentiDropbox = txPATH_CartellaDocumentiDropbox.Text;
                MySettings.PATH_CartellaImmaginiLocale = txPATH_CartellaImmaginiLocale.Text;
                MySettings.PATH_CartellaImmaginiDropbox = txPATH_CartellaImmaginiDropbox.Text;

                // A time such as "6.30" becomes "01/01/1900 6:30:00". The dot is swapped for a
                // colon and seconds are appended before Convert.ToDateTime parses it with the
                // current culture. ImpostazioniValide builds the identical string, so anything
                // that passed validation parses here too.
                if (txSCHED_ImportOraInizio.Text != "")
                    MySettings.SCHED_ImportOraInizio = Convert.ToDateTime("01/01/1900 " + txSCHED_ImportOraInizio.Text.Replace(".", ":") + ":00");
                else
                    MySettings.SCHED_ImportOraInizio = null;
                MySettings.SCHED_ImportFrequenzaMinuti = Convert.ToInt32(txSCHED_ImportFrequenzaMinuti.Text);
                if (txSCHED_ExportOraInizio.Text != "")
                    MySettings.SCHED_ExportOraInizio = Convert.ToDateTime("01/01/1900 " + txSCHED_ExportOraInizio.Text.Replace(".", ":") + ":00");
                else
                    MySettings.SCHED_ExportOraInizio = null;
                MySettings.SCHED_ExportFrequenzaMinuti = Convert.ToInt32(txSCHED_ExportFrequenzaMinuti.Text);
                if (txSCHED_DocImmOraInizio.Text != "")
                    MySettings.SCHED_DocImmOraInizio = Convert.ToDateTime("01/01/1900 " + txSCHED_DocImmOraInizio.Text.Replace(".", ":") + ":00");
                else
                    MySettings.SCHED_DocImmOraInizio = null;
                MySettings.SCHED_DocImmFrequenzaMinuti = Convert.ToInt32(txSCHED_DocImmFrequenzaMinuti.Text);

                // The form closes only after Save returns. If Save throws, the form stays open.
                MySettings.Save();

                this.Close();
            }
        }
        /// <summary>
        /// An empty stTab checks every tab; a tab name such as "Dropbox" checks only that tab.
        /// Missing required values go into stErrori and unparseable or negative values go into
        /// stErroriLogici, each entry starting with a newline and a bracketed tab name. As a side
        /// effect, empty numeric boxes are overwritten with defaults.
        /// </summary>
        bool ImpostazioniValide(string stTab = "")
        {
            string stErrori = "";
            string stErroriLogici = "";

            #region Tab Generali

            if (stTab == "" || stTab == "Generali")
            {
                // An empty box is not an error: it is set to "3" so that the save can convert it.
                if (txSD_CheckServizio_FrequenzaSecondi.Text != "")
                {
                    try
                    {
                        // Only negative numbers are rejected, so zero is accepted. Non-numeric or
                        // out-of-range text makes Convert.ToInt32 throw, and the catch records
                        // that as an invalid value.
                        if (Convert.ToInt32(txSD_CheckServizio_FrequenzaSecondi.Text) < 0)
                            stErroriLogici += "\r\n[Generali] Frequenza - Inserire un numero positivo";
                    }
                    catch
                    {
                        stErroriLogici += "\r\n[Generali] Frequenza - Inserire un valore numerico";
                    }
                }
                else
                    txSD_CheckServizio_FrequenzaSecondi.Text = "3";
                // An empty log-retention box defaults to "31".
                if (txSD_GgConservazioneLog.Text != "")
                {
                    try
                    {
                        if (Convert.ToInt32(txSD_GgConservazioneLog.Text) < 0)
                            stErroriLogici += "\r\n[Generali] Giorni conservazione log - Inserire un numero positivo";
                    }
                    catch
                    {
                        stErroriLogici += "\r\n[Generali] Giorni conservazione log - Inserire un valore numerico";
                    }
                }
                else
                    txSD_GgConservazioneLog.Text = "31";
            }

            #endregion Tab Generali

            #region Tab Dropbox

            if (stTab == "" || stTab == "Dropbox")
            {
                // All three Dropbox values are required. The check is for the empty string only,
                // so a box holding just spaces counts as filled.
                if (txDROPBOX_AppKey.Text == "")
                    stErrori += "\r\n[Dropbox] App Key";
                if (txDROPBOX_AppSecret.Text == "")
                    stErrori += "\r\n[Dropbox] App Secret";
                if (txDROPBOX_TokenSecret.Text == "")
                    stErrori += "\r\n[Dropbox] Token Secret";
            }

            #endregion Tab Dropbox

            #region Tab Cartelle

            if (stTab == "" || stTab == "Cartelle")
            {

                // Only the two agent folders are required. The document and image folders may be
                // left empty and are saved as empty strings.
                if (txPATH_CartellaAgentiLocale.Text == "")
                    stErrori += "\r\n[Cartelle] Cartella Agenti";
                if (txPATH_CartellaAgentiDropbox.Text == "")
                    stErrori += "\r\n[Cartelle] Cartella Agenti Dropbox";
            }
            #endregion Tab Cartelle

            #region Tab Schedulazione

            if (stTab == "" || stTab == "Schedulazione")
            {
                // An empty frequency defaults to "0" for all three schedules.
                if (txSCHED_ImportFrequenzaMinuti.Text != "")
                {
                    try
                    {
                        if (Convert.ToInt32(txSCHED_ImportFrequenzaMinuti.Text) < 0)
                            stErroriLogici += "\r\n[Schedulazione] Import/Frequenza - Inserire un numero positivo";
                    }
                    catch
                    {
                        stErroriLogici += "\r\n[Schedulazione] Import/Frequenza - Inserire un valore numerico";
                    }
                }
                else
                    txSCHED_ImportFrequenzaMinuti.Text = "0";
                // A start time is optional, since empty means null. The parsed value is thrown
                // away; only whether the parse throws matters.
                if (txSCHED_ImportOraInizio.Text != "")
                {
                    try
                    {
                        Convert.ToDateTime("01/01/1900 " + txSCHED_ImportOraInizio.Text.Replace(".", ":") + ":00");
                    }
                    catch
                    {
                        stErroriLogici += "\r\n[Schedulazione] Import/Ora Inizio - Inserire un'ora valida";
                    }
                }
                if (txSCHED_ExportFrequenzaMinuti.Text != "")
                {
                    try
                    {
                        if (Convert.ToInt32(txSCHED_ExportFrequenzaMinuti.Text) < 0)
                            stErroriLogici += "\r\n[Schedulazione] Export/Frequenza - Inserire un numero positivo";
                    }
                    catch
                    {
                        stErroriLogici += "\r\n[Schedulazione] Export/Frequenza - Inserire un valore numerico";
                    }
                }
                else
                    txSCHED_ExportFrequenzaMinuti.Text = "0";
                if (txSCHED_ExportOraInizio.Text != "")
                {
                    try
                    {
                        Convert.ToDateTime("01/01/1900 " + txSCHED_ExportOraInizio.Text.Replace(".", ":") + ":00");
                    }
                    catch
                    {
                        stErroriLogici += "\r\n[Schedulazione] Export/Ora Inizio - Inserire un'ora valida";
                    }
                }
                if (txSCHED_DocImmFrequenzaMinuti.Text != "")
                {
                    try
                    {
                        if (Convert.ToInt32(txSCHED_DocImmFrequenzaMinuti.Text) < 0)
                            stErroriLogici += "\r\n[Schedulazione] Documenti e Immagini/Frequenza - Inserire un numero positivo";
                    }
                    catch
                    {
                        stErroriLogici += "\r\n[Schedulazione] Documenti e Immagini/Frequenza - Inserire un valore numerico";
                    }
                }
                else
                    txSCHED_DocImmFrequenzaMinuti.Text = "0";
                if (txSCHED_DocImmOraInizio.Text != "")
                {
                    try
                    {
                        Convert.ToDateTime("01/01/1900 " + txSCHED_DocImmOraInizio.Text.Replace(".", ":") + ":00");
                    }
                    catch
                    {
                        stErroriLogici += "\r\n[Schedulazione] Documenti e Immagini/Ora Inizio - Inserire un'ora valida";
                    }
                }
            }

            #endregion Tab Schedulazione

            #region Visuallizzazione Errori

            // Both lists are shown in one warning box, each under its own heading. For example, a
            // missing App Key plus a log-days value of "abc" yields the required heading with
            // "[Dropbox] App Key", followed by the invalid heading with "[Generali] Giorni
            // conservazione log".
            if (stErrori != "" || stErroriLogici != "")
            {
                if (stErrori != "")
                    stErrori = "I seguenti valori sono obbligatori:" + stErrori + "\r\n";
                if (stErroriLogici != "")
                    stErroriLogici = "I seguenti valori non sono validi:" + stErroriLogici + "\r\n";
                MessageBox.Show(stErrori + stErroriLogici, "Controllo Impostazioni", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            #endregion Visuallizzazione Errori

            return true;
        }

        private void buSalva_Click(object sender, EventArgs e)
        {
            SalvaImpostazioni();
        }

        /// <summary>
        /// Closes without touching MySettings, so unsaved edits in the boxes are discarded.
        /// </summary>
        private void buAnnulla_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only the Dropbox tab is validated, so errors or defaults on the other tabs do not block
        /// the test. The connection uses the typed values, including the plain-text secrets, and
        /// nothing is saved.
        /// </summary>
        private void buTestConnDropBox_Click(object sender, EventArgs e)
        {
            if (ImpostazioniValide("Dropbox"))
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    DropBox MyDropBox = new DropBox(txDROPBOX_AppKey.Text, txDROPBOX_AppSecret.Text, txDROPBOX_TokenSecret.Text);
                    // A false result and a thrown exception both report failure. Only the
                    // exception path adds its message to the text shown.
                    var TestConnection = MyDropBox.Connect();

                    if (TestConnection)
                    {
                        Cursor.Current = Cursors.Default;
                        // The sender is the test button, so its caption becomes the title of the
                        // message box.
                        MessageBox.Show("Connessione Dropbox RIUSCITA!", ((Button)sender).Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show("Connessione a Dropbox FALLITA!", ((Button)sender).Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Connessione a Dropbox FALLITA! " + ex.Message, ((Button)sender).Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
