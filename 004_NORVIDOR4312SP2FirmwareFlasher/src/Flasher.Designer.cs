namespace NORVIDOR_4312SP_2.__Firmware_Flasher
{
   partial class Flasher
   {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Flasher));
         this.Progress = new System.Windows.Forms.ProgressBar();
         this.btnUpdate = new System.Windows.Forms.Button();
         this.btnClose = new System.Windows.Forms.Button();
         this.Status = new System.Windows.Forms.Label();
         this.Progress_Label = new System.Windows.Forms.Label();
         this.Flasher_Label = new System.Windows.Forms.Label();
         this.SuspendLayout();
         // 
         // Progress
         // 
         this.Progress.Location = new System.Drawing.Point(159, 166);
         this.Progress.Name = "Progress";
         this.Progress.Size = new System.Drawing.Size(237, 17);
         this.Progress.TabIndex = 6;
         // 
         // btnUpdate
         // 
         this.btnUpdate.BackColor = System.Drawing.SystemColors.ButtonFace;
         this.btnUpdate.Enabled = false;
         this.btnUpdate.ForeColor = System.Drawing.Color.Black;
         this.btnUpdate.Location = new System.Drawing.Point(159, 189);
         this.btnUpdate.Name = "btnUpdate";
         this.btnUpdate.Size = new System.Drawing.Size(75, 22);
         this.btnUpdate.TabIndex = 7;
         this.btnUpdate.Text = "Update";
         this.btnUpdate.UseVisualStyleBackColor = false;
         this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
         // 
         // btnClose
         // 
         this.btnClose.BackColor = System.Drawing.SystemColors.ButtonFace;
         this.btnClose.ForeColor = System.Drawing.Color.Black;
         this.btnClose.Location = new System.Drawing.Point(245, 189);
         this.btnClose.Name = "btnClose";
         this.btnClose.Size = new System.Drawing.Size(75, 22);
         this.btnClose.TabIndex = 8;
         this.btnClose.Text = "Close";
         this.btnClose.UseVisualStyleBackColor = false;
         this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
         // 
         // Status
         // 
         this.Status.BackColor = System.Drawing.Color.Transparent;
         this.Status.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.Status.ForeColor = System.Drawing.Color.Black;
         this.Status.Location = new System.Drawing.Point(12, 6);
         this.Status.Name = "Status";
         this.Status.Size = new System.Drawing.Size(454, 22);
         this.Status.TabIndex = 10;
         this.Status.Text = "NORVIDOR 4300 Flash Update Application";
         this.Status.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // Progress_Label
         // 
         this.Progress_Label.BackColor = System.Drawing.Color.Transparent;
         this.Progress_Label.ForeColor = System.Drawing.Color.Black;
         this.Progress_Label.Location = new System.Drawing.Point(102, 167);
         this.Progress_Label.Name = "Progress_Label";
         this.Progress_Label.Size = new System.Drawing.Size(55, 16);
         this.Progress_Label.TabIndex = 14;
         this.Progress_Label.Text = "Progress:";
         this.Progress_Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
         // 
         // Flasher_Label
         // 
         this.Flasher_Label.BackColor = System.Drawing.Color.Transparent;
         this.Flasher_Label.Location = new System.Drawing.Point(14, 33);
         this.Flasher_Label.Name = "Flasher_Label";
         this.Flasher_Label.Size = new System.Drawing.Size(451, 128);
         this.Flasher_Label.TabIndex = 15;
         // 
         // Flasher
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(479, 225);
         this.ControlBox = false;
         this.Controls.Add(this.Flasher_Label);
         this.Controls.Add(this.Progress_Label);
         this.Controls.Add(this.Status);
         this.Controls.Add(this.btnClose);
         this.Controls.Add(this.btnUpdate);
         this.Controls.Add(this.Progress);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "Flasher";
         this.Text = "NORVIDOR 4312SP 2.5 Firmware Flasher";
         this.Load += new System.EventHandler(this.Flasher_Load);
         this.ResumeLayout(false);
      }

      private System.Windows.Forms.Button btnClose;
      private System.Windows.Forms.Button btnUpdate;
      private System.Windows.Forms.ProgressBar Progress;
      private System.Windows.Forms.Label Progress_Label;
      private System.Windows.Forms.Label Flasher_Label;
      private System.Windows.Forms.Label Status;
   }
}
