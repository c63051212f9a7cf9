namespace ZenbeNix
{
    partial class foInterface
    {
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(foInterface));
            this.paTop = new System.Windows.Forms.Panel();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsbStartStop = new System.Windows.Forms.ToolStripButton();
            this.tsbImpostazioni = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbLog = new System.Windows.Forms.ToolStripButton();
            this.tsbTicket = new System.Windows.Forms.ToolStripButton();
            this.tsbManuale = new System.Windows.Forms.ToolStripButton();
            this.tsbAggiorna = new System.Windows.Forms.ToolStripButton();
            this.rtbLog = new System.Windows.Forms.RichTextBox();
            this.tiMainTimer = new System.Windows.Forms.Timer(this.components);
            this.ssMain = new System.Windows.Forms.StatusStrip();
            this.pbMain = new System.Windows.Forms.ToolStripProgressBar();
            this.slProgress = new System.Windows.Forms.ToolStripStatusLabel();
            this.slStato = new System.Windows.Forms.ToolStripStatusLabel();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.paTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.tsMain.SuspendLayout();
            this.ssMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // paTop
            // 
            this.paTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.paTop.Controls.Add(this.pbLogo);
            this.paTop.Controls.Add(this.tsMain);
            this.paTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.paTop.Location = new System.Drawing.Point(0, 0);
            this.paTop.Name = "paTop";
            this.paTop.Size = new System.Drawing.Size(959, 250);
            this.paTop.TabIndex = 6;
            // 
            // pbLogo
            // 
            this.pbLogo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbLogo.Image = global::ZenbeNix.Properties.Resources.logo_orizzontale;
            this.pbLogo.Location = new System.Drawing.Point(0, 0);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(959, 123);
            this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbLogo.TabIndex = 9;
            this.pbLogo.TabStop = false;
            this.pbLogo.Click += new System.EventHandler(this.pbLogo_Click);
            // 
            // tsMain
            // 
            this.tsMain.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tsMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsMain.ImageScalingSize = new System.Drawing.Size(76, 76);
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbStartStop,
            this.tsbImpostazioni,
            this.toolStripSeparator1,
            this.tsbLog,
            this.tsbTicket,
            this.tsbManuale,
            this.tsbAggiorna});
            this.tsMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tsMain.Location = new System.Drawing.Point(0, 127);
            this.tsMain.Name = "tsMain";
            this.tsMain.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.tsMain.Size = new System.Drawing.Size(959, 123);
            this.tsMain.TabIndex = 10;
            this.tsMain.Text = "tsMain";
            // 
            // tsbStartStop
            // 
            this.tsbStartStop.AutoSize = false;
            this.tsbStartStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsbStartStop.Image = global::ZenbeNix.Properties.Resources.start;
            this.tsbStartStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbStartStop.Name = "tsbStartStop";
            this.tsbStartStop.Size = new System.Drawing.Size(120, 120);
            this.tsbStartStop.Text = "Start/Stop";
            this.tsbStartStop.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsbStartStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbStartStop.Click += new System.EventHandler(this.tsbStartStop_Click);
            // 
            // tsbImpostazioni
            // 
            this.tsbImpostazioni.AutoSize = false;
            this.tsbImpostazioni.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsbImpostazioni.Image = global::ZenbeNix.Properties.Resources.impostazioni;
            this.tsbImpostazioni.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbImpostazioni.Name = "tsbImpostazioni";
            this.tsbImpostazioni.Size = new System.Drawing.Size(120, 120);
            this.tsbImpostazioni.Text = "Impostazioni";
            this.tsbImpostazioni.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsbImpostazioni.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbImpostazioni.Click += new System.EventHandler(this.tsbImpostazioni_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 123);
            // 
            // tsbLog
            // 
            this.tsbLog.AutoSize = false;
            this.tsbLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsbLog.Image = global::ZenbeNix.Properties.Resources.log;
            this.tsbLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLog.Name = "tsbLog";
            this.tsbLog.Size = new System.Drawing.Size(120, 120);
            this.tsbLog.Text = "Visualizza Log";
            this.tsbLog.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsbLog.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbLog.ToolTipText = "Visualizza un file di Log";
            this.tsbLog.Click += new System.EventHandler(this.tsbLog_Click);
            // 
            // tsbTicket
            // 
            this.tsbTicket.AutoSize = false;
            this.tsbTicket.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsbTicket.Image = global::ZenbeNix.Properties.Resources.ticket;
            this.tsbTicket.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTicket.Name = "tsbTicket";
            this.tsbTicket.Size = new System.Drawing.Size(120, 120);
            this.tsbTicket.Text = "Apri un ticket";
            this.tsbTicket.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsbTicket.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbTicket.ToolTipText = "Apri un ticket per l\'assistenza";
            this.tsbTicket.Click += new System.EventHandler(this.tsbTicket_Click);
            // 
            // tsbManuale
            // 
            this.tsbManuale.AutoSize = false;
            this.tsbManuale.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsbManuale.Image = global::ZenbeNix.Properties.Resources.manuale;
            this.tsbManuale.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbManuale.Name = "tsbManuale";
            this.tsbManuale.Size = new System.Drawing.Size(120, 120);
            this.tsbManuale.Text = "Manuale";
            this.tsbManuale.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsbManuale.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbManuale.ToolTipText = "Consultazione del manuale";
            this.tsbManuale.Click += new System.EventHandler(this.tsbManuale_Click);
            // 
            // tsbAggiorna
            // 
            this.tsbAggiorna.AutoSize = false;
            this.tsbAggiorna.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsbAggiorna.Image = global::ZenbeNix.Properties.Resources.upgrade;
            this.tsbAggiorna.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAggiorna.Name = "tsbAggiorna";
            this.tsbAggiorna.Size = new System.Drawing.Size(120, 120);
            this.tsbAggiorna.Text = "Aggiorna";
            this.tsbAggiorna.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsbAggiorna.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbAggiorna.ToolTipText = "Aggiorna il software";
            // 
            // rtbLog
            // 
            this.rtbLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbLog.Location = new System.Drawing.Point(0, 250);
            this.rtbLog.Name = "rtbLog";
            this.rtbLog.Size = new System.Drawing.Size(959, 280);
            this.rtbLog.TabIndex = 7;
            this.rtbLog.Text = "";
            // 
            // tiMainTimer
            // 
            this.tiMainTimer.Interval = 1000;
            this.tiMainTimer.Tick += new System.EventHandler(this.tiMainTimer_Tick);
            // 
            // ssMain
            // 
            this.ssMain.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ssMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pbMain,
            this.slProgress,
            this.slStato});
            this.ssMain.Location = new System.Drawing.Point(0, 533);
            this.ssMain.Name = "ssMain";
            this.ssMain.Size = new System.Drawing.Size(959, 22);
            this.ssMain.TabIndex = 10;
            // 
            // pbMain
            // 
            this.pbMain.AutoSize = false;
            this.pbMain.Name = "pbMain";
            this.pbMain.Size = new System.Drawing.Size(100, 16);
            this.pbMain.Visible = false;
            // 
            // slProgress
            // 
            this.slProgress.Name = "slProgress";
            this.slProgress.Size = new System.Drawing.Size(844, 17);
            this.slProgress.Spring = true;
            // 
            // slStato
            // 
            this.slStato.AutoSize = false;
            this.slStato.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.slStato.Name = "slStato";
            this.slStato.Size = new System.Drawing.Size(100, 17);
            this.slStato.Text = "Stato";
            this.slStato.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // foInterface
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(959, 555);
            this.Controls.Add(this.ssMain);
            this.Controls.Add(this.rtbLog);
            this.Controls.Add(this.paTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "foInterface";
            this.Text = "Sync Dropbox";
            this.Load += new System.EventHandler(this.foInterface_Load);
            this.paTop.ResumeLayout(false);
            this.paTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.ssMain.ResumeLayout(false);
            this.ssMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Panel paTop;
        private System.Windows.Forms.PictureBox pbLogo;
        /// <summary>
        /// Log su file
        /// </summary>
        public System.Windows.Forms.RichTextBox rtbLog;
        private System.Windows.Forms.Timer tiMainTimer;
        private System.Windows.Forms.StatusStrip ssMain;
        private System.Windows.Forms.ToolStripProgressBar pbMain;
        private System.Windows.Forms.ToolStripStatusLabel slProgress;
        private System.Windows.Forms.ToolStripStatusLabel slStato;
        /// <summary>
        /// Barra dei pulsanti
        /// </summary>
        public System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton tsbStartStop;
        private System.Windows.Forms.ToolStripButton tsbImpostazioni;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripButton tsbLog;
        public System.Windows.Forms.ToolStripButton tsbTicket;
        public System.Windows.Forms.ToolStripButton tsbManuale;
        public System.Windows.Forms.ToolStripButton tsbAggiorna;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
