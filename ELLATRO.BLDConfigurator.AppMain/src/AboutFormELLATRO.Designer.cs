namespace ELLATRO.BLDConfigurator.AppMain
{
    partial class AboutFormELLATRO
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
            this.VersionTextLabel = new System.Windows.Forms.Label();
            this.HQPicture = new System.Windows.Forms.PictureBox();
            this.TechPicture = new System.Windows.Forms.PictureBox();
            this.Site = new System.Windows.Forms.Label();
            this.TechPhone = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.HQPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TechPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // VersionTextLabel
            // 
            this.VersionTextLabel.AutoSize = true;
            this.VersionTextLabel.BackColor = System.Drawing.Color.Transparent;
            this.VersionTextLabel.Font = new System.Drawing.Font("PMingLiu", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VersionTextLabel.ForeColor = System.Drawing.Color.White;
            this.VersionTextLabel.Location = new System.Drawing.Point(34, 142);
            this.VersionTextLabel.Name = "VersionTextLabel";
            this.VersionTextLabel.Size = new System.Drawing.Size(76, 14);
            this.VersionTextLabel.TabIndex = 1;
            this.VersionTextLabel.Text = "V Version";
            // 
            // HQPicture
            // 
            this.HQPicture.BackColor = System.Drawing.Color.Transparent;
            this.HQPicture.Image = global::ELLATRO.BLDConfigurator.AppMain.Properties.Resources.Home;
            this.HQPicture.Location = new System.Drawing.Point(12, 236);
            this.HQPicture.Name = "HQPicture";
            this.HQPicture.Size = new System.Drawing.Size(32, 32);
            this.HQPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.HQPicture.TabIndex = 15;
            this.HQPicture.TabStop = false;
            // 
            // TechPicture
            // 
            this.TechPicture.BackColor = System.Drawing.Color.Transparent;
            this.TechPicture.Image = global::ELLATRO.BLDConfigurator.AppMain.Properties.Resources.Phone;
            this.TechPicture.Location = new System.Drawing.Point(12, 198);
            this.TechPicture.Name = "TechPicture";
            this.TechPicture.Size = new System.Drawing.Size(32, 32);
            this.TechPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.TechPicture.TabIndex = 14;
            this.TechPicture.TabStop = false;
            // 
            // Site
            // 
            this.Site.AutoSize = true;
            this.Site.BackColor = System.Drawing.Color.Transparent;
            this.Site.Font = new System.Drawing.Font("PMingLiu", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Site.ForeColor = System.Drawing.Color.White;
            this.Site.Location = new System.Drawing.Point(50, 206);
            this.Site.Name = "Site";
            this.Site.Size = new System.Drawing.Size(163, 19);
            this.Site.TabIndex = 13;
            this.Site.Text = "ELLATRO\' Automation A/S";
            // 
            // TechPhone
            // 
            this.TechPhone.AutoSize = true;
            this.TechPhone.BackColor = System.Drawing.Color.Transparent;
            this.TechPhone.Font = new System.Drawing.Font("PMingLiu", 12F, System.Drawing.FontStyle.Bold);
            this.TechPhone.ForeColor = System.Drawing.Color.White;
            this.TechPhone.Location = new System.Drawing.Point(50, 242);
            this.TechPhone.Name = "TechPhone";
            this.TechPhone.Size = new System.Drawing.Size(170, 19);
            this.TechPhone.TabIndex = 12;
            this.TechPhone.Text = "BLD Configurator V";
            // 
            // AboutFormELLATRO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::ELLATRO.BLDConfigurator.AppMain.Properties.Resources.ELLATROAbout;
            this.ClientSize = new System.Drawing.Size(479, 280);
            this.Controls.Add(this.HQPicture);
            this.Controls.Add(this.TechPicture);
            this.Controls.Add(this.Site);
            this.Controls.Add(this.TechPhone);
            this.Controls.Add(this.VersionTextLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AboutFormELLATRO";
            this.Text = "AboutForm";
            this.Load += new System.EventHandler(this.AboutForm_Load);
            this.Click += new System.EventHandler(this.AboutFormX_Click);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AboutForm_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.HQPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TechPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label VersionTextLabel;
        private System.Windows.Forms.PictureBox HQPicture;
        private System.Windows.Forms.PictureBox TechPicture;
        private System.Windows.Forms.Label Site;
        private System.Windows.Forms.Label TechPhone;
    }
}
