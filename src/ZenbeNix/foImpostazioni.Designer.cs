using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenbeNix
{
    partial class foImpostazioni : Form
    {
        ZaltaRen.Settings MySettings;
        string MyServizio;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(foImpostazioni));
            this.tcImpostazioni = new System.Windows.Forms.TabControl();
            this.tpGenerali = new System.Windows.Forms.TabPage();
            this.txSD_GgConservazioneLog = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txSD_CheckServizio_FrequenzaSecondi = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tpDropbox = new System.Windows.Forms.TabPage();
            this.buTestConnDropbox = new System.Windows.Forms.Button();
            this.txDROPBOX_AppSecret = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txDROPBOX_TokenSecret = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txDROPBOX_AppKey = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tpCartelle = new System.Windows.Forms.TabPage();
            this.txPATH_CartellaImmaginiDropbox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txPATH_CartellaImmaginiLocale = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txPATH_CartellaDocumentiDropbox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txPATH_CartellaAgentiDropbox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txPATH_CartellaDocumentiLocale = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txPATH_CartellaAgentiLocale = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tpSchedulazione = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txSCHED_DocImmFrequenzaMinuti = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txSCHED_DocImmOraInizio = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txSCHED_ExportFrequenzaMinuti = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txSCHED_ExportOraInizio = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txSCHED_ImportFrequenzaMinuti = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txSCHED_ImportOraInizio = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buSalva = new System.Windows.Forms.Button();
            this.buAnnulla = new System.Windows.Forms.Button();
            this.tcImpostazioni.SuspendLayout();
            this.tpGenerali.SuspendLayout();
            this.tpDropbox.SuspendLayout();
            this.tpCartelle.SuspendLayout();
            this.tpSchedulazione.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcImpostazioni
            // 
            this.tcImpostazioni.Controls.Add(this.tpGenerali);
            this.tcImpostazioni.Controls.Add(this.tpDropbox);
            this.tcImpostazioni.Controls.Add(this.tpCartelle);
            this.tcImpostazioni.Controls.Add(this.tpSchedulazione);
            this.tcImpostazioni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcImpostazioni.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tcImpostazioni.Location = new System.Drawing.Point(0, 0);
            this.tcImpostazioni.Name = "tcImpostazioni";
            this.tcImpostazioni.SelectedIndex = 0;
            this.tcImpostazioni.Size = new System.Drawing.Size(920, 557);
            this.tcImpostazioni.TabIndex = 0;
            // 
            // tpGenerali
            // 
            this.tpGenerali.Controls.Add(this.txSD_GgConservazioneLog);
            this.tpGenerali.Controls.Add(this.label8);
            this.tpGenerali.Controls.Add(this.txSD_CheckServizio_FrequenzaSecondi);
            this.tpGenerali.Controls.Add(this.label13);
            this.tpGenerali.Location = new System.Drawing.Point(4, 27);
            this.tpGenerali.Name = "tpGenerali";
            this.tpGenerali.Size = new System.Drawing.Size(912, 526);
            this.tpGenerali.TabIndex = 3;
            this.tpGenerali.Text = "Generali";
            this.tpGenerali.UseVisualStyleBackColor = true;
            // 
            // txSD_GgConservazioneLog
            // 
            this.txSD_GgConservazioneLog.Location = new System.Drawing.Point(436, 43);
            this.txSD_GgConservazioneLog.Name = "txSD_GgConservazioneLog";
            this.txSD_GgConservazioneLog.Size = new System.Drawing.Size(59, 24);
            this.txSD_GgConservazioneLog.TabIndex = 21;
            this.txSD_GgConservazioneLog.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(4, 46);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(426, 18);
            this.label8.TabIndex = 20;
            this.label8.Text = "Giorni per cui conservare i files di log del servizio:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txSD_CheckServizio_FrequenzaSecondi
            // 
            this.txSD_CheckServizio_FrequenzaSecondi.Location = new System.Drawing.Point(436, 13);
            this.txSD_CheckServizio_FrequenzaSecondi.Name = "txSD_CheckServizio_FrequenzaSecondi";
            this.txSD_CheckServizio_FrequenzaSecondi.Size = new System.Drawing.Size(59, 24);
            this.txSD_CheckServizio_FrequenzaSecondi.TabIndex = 19;
            this.txSD_CheckServizio_FrequenzaSecondi.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(4, 16);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(426, 18);
            this.label13.TabIndex = 18;
            this.label13.Text = "Frequenza di interrogazione dello stato del servizio (secondi):";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tpDropbox
            // 
            this.tpDropbox.Controls.Add(this.buTestConnDropbox);
            this.tpDropbox.Controls.Add(this.txDROPBOX_AppSecret);
            this.tpDropbox.Controls.Add(this.label3);
            this.tpDropbox.Controls.Add(this.txDROPBOX_TokenSecret);
            this.tpDropbox.Controls.Add(this.label2);
            this.tpDropbox.Controls.Add(this.txDROPBOX_AppKey);
            this.tpDropbox.Controls.Add(this.label1);
            this.tpDropbox.Location = new System.Drawing.Point(4, 27);
            this.tpDropbox.Name = "tpDropbox";
            this.tpDropbox.Padding = new System.Windows.Forms.Padding(3);
            this.tpDropbox.Size = new System.Drawing.Size(912, 526);
            this.tpDropbox.TabIndex = 0;
            this.tpDropbox.Text = "Dropbox";
            this.tpDropbox.UseVisualStyleBackColor = true;
            // 
            // buTestConnDropbox
            // 
            this.buTestConnDropbox.Location = new System.Drawing.Point(148, 104);
            this.buTestConnDropbox.Name = "buTestConnDropbox";
            this.buTestConnDropbox.Size = new System.Drawing.Size(175, 40);
            this.buTestConnDropbox.TabIndex = 5;
            this.buTestConnDropbox.Text = "Testa Connessione";
            this.buTestConnDropbox.UseVisualStyleBackColor = true;
            this.buTestConnDropbox.Click += new System.EventHandler(this.buTestConnDropBox_Click);
            // 
            // txDROPBOX_AppSecret
            // 
            this.txDROPBOX_AppSecret.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txDROPBOX_AppSecret.Location = new System.Drawing.Point(148, 44);
            this.txDROPBOX_AppSecret.Name = "txDROPBOX_AppSecret";
            this.txDROPBOX_AppSecret.PasswordChar = '*';
            this.txDROPBOX_AppSecret.Size = new System.Drawing.Size(730, 24);
            this.txDROPBOX_AppSecret.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(134, 18);
            this.label3.TabIndex = 4;
            this.label3.Text = "App Secret:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txDROPBOX_TokenSecret
            // 
            this.txDROPBOX_TokenSecret.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txDROPBOX_TokenSecret.Location = new System.Drawing.Point(148, 74);
            this.txDROPBOX_TokenSecret.Name = "txDROPBOX_TokenSecret";
            this.txDROPBOX_TokenSecret.PasswordChar = '*';
            this.txDROPBOX_TokenSecret.Size = new System.Drawing.Size(730, 24);
            this.txDROPBOX_TokenSecret.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 77);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(134, 18);
            this.label2.TabIndex = 2;
            this.label2.Text = "Token Secret:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txDROPBOX_AppKey
            // 
            this.txDROPBOX_AppKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txDROPBOX_AppKey.Location = new System.Drawing.Point(148, 14);
            this.txDROPBOX_AppKey.Name = "txDROPBOX_AppKey";
            this.txDROPBOX_AppKey.Size = new System.Drawing.Size(730, 24);
            this.txDROPBOX_AppKey.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(134, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "App Key:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tpCartelle
            // 
            this.tpCartelle.Controls.Add(this.txPATH_CartellaImmaginiDropbox);
            this.tpCartelle.Controls.Add(this.label4);
            this.tpCartelle.Controls.Add(this.txPATH_CartellaImmaginiLocale);
            this.tpCartelle.Controls.Add(this.label10);
            this.tpCartelle.Controls.Add(this.txPATH_CartellaDocumentiDropbox);
            this.tpCartelle.Controls.Add(this.label9);
            this.tpCartelle.Controls.Add(this.txPATH_CartellaAgentiDropbox);
            this.tpCartelle.Controls.Add(this.label5);
            this.tpCartelle.Controls.Add(this.txPATH_CartellaDocumentiLocale);
            this.tpCartelle.Controls.Add(this.label6);
            this.tpCartelle.Controls.Add(this.txPATH_CartellaAgentiLocale);
            this.tpCartelle.Controls.Add(this.label7);
            this.tpCartelle.Location = new System.Drawing.Point(4, 27);
            this.tpCartelle.Name = "tpCartelle";
            this.tpCartelle.Padding = new System.Windows.Forms.Padding(3);
            this.tpCartelle.Size = new System.Drawing.Size(912, 526);
            this.tpCartelle.TabIndex = 1;
            this.tpCartelle.Text = "Cartelle";
            this.tpCartelle.UseVisualStyleBackColor = true;
            // 
            // txPATH_CartellaImmaginiDropbox
            // 
            this.txPATH_CartellaImmaginiDropbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txPATH_CartellaImmaginiDropbox.Location = new System.Drawing.Point(222, 164);
            this.txPATH_CartellaImmaginiDropbox.Name = "txPATH_CartellaImmaginiDropbox";
            this.txPATH_CartellaImmaginiDropbox.Size = new System.Drawing.Size(656, 24);
            this.txPATH_CartellaImmaginiDropbox.TabIndex = 19;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 167);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(208, 18);
            this.label4.TabIndex = 20;
            this.label4.Text = "Cartella Immagini Dropbox:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txPATH_CartellaImmaginiLocale
            // 
            this.txPATH_CartellaImmaginiLocale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txPATH_CartellaImmaginiLocale.Location = new System.Drawing.Point(222, 134);
            this.txPATH_CartellaImmaginiLocale.Name = "txPATH_CartellaImmaginiLocale";
            this.txPATH_CartellaImmaginiLocale.Size = new System.Drawing.Size(656, 24);
            this.txPATH_CartellaImmaginiLocale.TabIndex = 17;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 137);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(208, 18);
            this.label10.TabIndex = 18;
            this.label10.Text = "Cartella Immagini:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txPATH_CartellaDocumentiDropbox
            // 
            this.txPATH_CartellaDocumentiDropbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txPATH_CartellaDocumentiDropbox.Location = new System.Drawing.Point(222, 104);
            this.txPATH_CartellaDocumentiDropbox.Name = "txPATH_CartellaDocumentiDropbox";
            this.txPATH_CartellaDocumentiDropbox.Size = new System.Drawing.Size(656, 24);
            this.txPATH_CartellaDocumentiDropbox.TabIndex = 15;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 107);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(208, 18);
            this.label9.TabIndex = 16;
            this.label9.Text = "Cartella Documenti Dropbox:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txPATH_CartellaAgentiDropbox
            // 
            this.txPATH_CartellaAgentiDropbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txPATH_CartellaAgentiDropbox.Location = new System.Drawing.Point(222, 44);
            this.txPATH_CartellaAgentiDropbox.Name = "txPATH_CartellaAgentiDropbox";
            this.txPATH_CartellaAgentiDropbox.Size = new System.Drawing.Size(656, 24);
            this.txPATH_CartellaAgentiDropbox.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(208, 18);
            this.label5.TabIndex = 10;
            this.label5.Text = "Cartella Agenti Dropbox:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txPATH_CartellaDocumentiLocale
            // 
            this.txPATH_CartellaDocumentiLocale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txPATH_CartellaDocumentiLocale.Location = new System.Drawing.Point(222, 74);
            this.txPATH_CartellaDocumentiLocale.Name = "txPATH_CartellaDocumentiLocale";
            this.txPATH_CartellaDocumentiLocale.Size = new System.Drawing.Size(656, 24);
            this.txPATH_CartellaDocumentiLocale.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 77);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(208, 18);
            this.label6.TabIndex = 8;
            this.label6.Text = "Cartella Documenti:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txPATH_CartellaAgentiLocale
            // 
            this.txPATH_CartellaAgentiLocale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txPATH_CartellaAgentiLocale.Location = new System.Drawing.Point(222, 14);
            this.txPATH_CartellaAgentiLocale.Name = "txPATH_CartellaAgentiLocale";
            this.txPATH_CartellaAgentiLocale.Size = new System.Drawing.Size(656, 24);
            this.txPATH_CartellaAgentiLocale.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 17);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(208, 18);
            this.label7.TabIndex = 6;
            this.label7.Text = "Cartella Agenti:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tpSchedulazione
            // 
            this.tpSchedulazione.Controls.Add(this.groupBox3);
            this.tpSchedulazione.Controls.Add(this.groupBox2);
            this.tpSchedulazione.Controls.Add(this.groupBox1);
            this.tpSchedulazione.Location = new System.Drawing.Point(4, 27);
            this.tpSchedulazione.Name = "tpSchedulazione";
            this.tpSchedulazione.Padding = new System.Windows.Forms.Padding(3);
            this.tpSchedulazione.Size = new System.Drawing.Size(912, 526);
            this.tpSchedulazione.TabIndex = 4;
            this.tpSchedulazione.Text = "Schedulazione";
            this.tpSchedulazione.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txSCHED_DocImmFrequenzaMinuti);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.txSCHED_DocImmOraInizio);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Location = new System.Drawing.Point(6, 178);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(867, 80);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Documenti e Immagini:";
            // 
            // txSCHED_DocImmFrequenzaMinuti
            // 
            this.txSCHED_DocImmFrequenzaMinuti.Location = new System.Drawing.Point(228, 46);
            this.txSCHED_DocImmFrequenzaMinuti.Name = "txSCHED_DocImmFrequenzaMinuti";
            this.txSCHED_DocImmFrequenzaMinuti.Size = new System.Drawing.Size(59, 24);
            this.txSCHED_DocImmFrequenzaMinuti.TabIndex = 13;
            this.txSCHED_DocImmFrequenzaMinuti.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 49);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(214, 18);
            this.label16.TabIndex = 12;
            this.label16.Text = "Frequenza (minuti):";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txSCHED_DocImmOraInizio
            // 
            this.txSCHED_DocImmOraInizio.Location = new System.Drawing.Point(228, 16);
            this.txSCHED_DocImmOraInizio.Name = "txSCHED_DocImmOraInizio";
            this.txSCHED_DocImmOraInizio.Size = new System.Drawing.Size(59, 24);
            this.txSCHED_DocImmOraInizio.TabIndex = 11;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(8, 19);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(214, 18);
            this.label17.TabIndex = 10;
            this.label17.Text = "Ora inizio:";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txSCHED_ExportFrequenzaMinuti);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.txSCHED_ExportOraInizio);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Location = new System.Drawing.Point(6, 92);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(867, 80);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Export:";
            // 
            // txSCHED_ExportFrequenzaMinuti
            // 
            this.txSCHED_ExportFrequenzaMinuti.Location = new System.Drawing.Point(228, 46);
            this.txSCHED_ExportFrequenzaMinuti.Name = "txSCHED_ExportFrequenzaMinuti";
            this.txSCHED_ExportFrequenzaMinuti.Size = new System.Drawing.Size(59, 24);
            this.txSCHED_ExportFrequenzaMinuti.TabIndex = 13;
            this.txSCHED_ExportFrequenzaMinuti.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 49);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(214, 18);
            this.label14.TabIndex = 12;
            this.label14.Text = "Frequenza (minuti):";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txSCHED_ExportOraInizio
            // 
            this.txSCHED_ExportOraInizio.Location = new System.Drawing.Point(228, 16);
            this.txSCHED_ExportOraInizio.Name = "txSCHED_ExportOraInizio";
            this.txSCHED_ExportOraInizio.Size = new System.Drawing.Size(59, 24);
            this.txSCHED_ExportOraInizio.TabIndex = 11;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 19);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(214, 18);
            this.label15.TabIndex = 10;
            this.label15.Text = "Ora inizio:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txSCHED_ImportFrequenzaMinuti);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.txSCHED_ImportOraInizio);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(867, 80);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Import:";
            // 
            // txSCHED_ImportFrequenzaMinuti
            // 
            this.txSCHED_ImportFrequenzaMinuti.Location = new System.Drawing.Point(228, 46);
            this.txSCHED_ImportFrequenzaMinuti.Name = "txSCHED_ImportFrequenzaMinuti";
            this.txSCHED_ImportFrequenzaMinuti.Size = new System.Drawing.Size(59, 24);
            this.txSCHED_ImportFrequenzaMinuti.TabIndex = 13;
            this.txSCHED_ImportFrequenzaMinuti.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 49);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(214, 18);
            this.label11.TabIndex = 12;
            this.label11.Text = "Frequenza (minuti):";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txSCHED_ImportOraInizio
            // 
            this.txSCHED_ImportOraInizio.Location = new System.Drawing.Point(228, 16);
            this.txSCHED_ImportOraInizio.Name = "txSCHED_ImportOraInizio";
            this.txSCHED_ImportOraInizio.Size = new System.Drawing.Size(59, 24);
            this.txSCHED_ImportOraInizio.TabIndex = 11;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 19);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(214, 18);
            this.label12.TabIndex = 10;
            this.label12.Text = "Ora inizio:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buSalva);
            this.panel1.Controls.Add(this.buAnnulla);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 455);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(920, 102);
            this.panel1.TabIndex = 9;
            // 
            // buSalva
            // 
            this.buSalva.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buSalva.Location = new System.Drawing.Point(467, 31);
            this.buSalva.Name = "buSalva";
            this.buSalva.Size = new System.Drawing.Size(175, 40);
            this.buSalva.TabIndex = 1;
            this.buSalva.Text = "Salva";
            this.buSalva.UseVisualStyleBackColor = true;
            this.buSalva.Click += new System.EventHandler(this.buSalva_Click);
            // 
            // buAnnulla
            // 
            this.buAnnulla.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buAnnulla.Location = new System.Drawing.Point(252, 31);
            this.buAnnulla.Name = "buAnnulla";
            this.buAnnulla.Size = new System.Drawing.Size(175, 40);
            this.buAnnulla.TabIndex = 0;
            this.buAnnulla.Text = "Annulla";
            this.buAnnulla.UseVisualStyleBackColor = true;
            this.buAnnulla.Click += new System.EventHandler(this.buAnnulla_Click);
            // 
            // foImpostazioni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(920, 557);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tcImpostazioni);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "foImpostazioni";
            this.Text = "Impostazioni";
            this.Load += new System.EventHandler(this.foImpostazioni_Load);
            this.tcImpostazioni.ResumeLayout(false);
            this.tpGenerali.ResumeLayout(false);
            this.tpGenerali.PerformLayout();
            this.tpDropbox.ResumeLayout(false);
            this.tpDropbox.PerformLayout();
            this.tpCartelle.ResumeLayout(false);
            this.tpCartelle.PerformLayout();
            this.tpSchedulazione.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private TabControl tcImpostazioni;
        private TabPage tpDropbox;
        private TabPage tpCartelle;
        private TextBox txDROPBOX_AppKey;
        private Label label1;
        private TextBox txDROPBOX_AppSecret;
        private Label label3;
        private TextBox txDROPBOX_TokenSecret;
        private Label label2;
        private TextBox txPATH_CartellaAgentiDropbox;
        private Label label5;
        private TextBox txPATH_CartellaDocumentiLocale;
        private Label label6;
        private TextBox txPATH_CartellaAgentiLocale;
        private Label label7;
        private Panel panel1;
        private Button buSalva;
        private Button buAnnulla;
        private TabPage tpGenerali;
        private Button buTestConnDropbox;
        private TabPage tpSchedulazione;
        private GroupBox groupBox1;
        private TextBox txSCHED_ImportFrequenzaMinuti;
        private Label label11;
        private TextBox txSCHED_ImportOraInizio;
        private Label label12;
        private TextBox txSD_GgConservazioneLog;
        private Label label8;
        private TextBox txSD_CheckServizio_FrequenzaSecondi;
        private Label label13;
        private TextBox txPATH_CartellaDocumentiDropbox;
        private Label label9;
        private TextBox txPATH_CartellaImmaginiDropbox;
        private Label label4;
        private TextBox txPATH_CartellaImmaginiLocale;
        private Label label10;
        private GroupBox groupBox3;
        private TextBox txSCHED_DocImmFrequenzaMinuti;
        private Label label16;
        private TextBox txSCHED_DocImmOraInizio;
        private Label label17;
        private GroupBox groupBox2;
        private TextBox txSCHED_ExportFrequenzaMinuti;
        private Label label14;
        private TextBox txSCHED_ExportOraInizio;
        private Label label15;
    }
}
