using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;

namespace ListViewPlusLib
{
    public partial class frmLicense : System.Windows.Forms.Form
    {
        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.Label lblSelrevik;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.Label lblProductName;
        internal System.Windows.Forms.PictureBox PictureBox1;
        internal System.Windows.Forms.TextBox TextBox1;
        internal System.Windows.Forms.LinkLabel lnkAddress;
        internal System.Windows.Forms.Button cmdContinueTry;
        internal System.Windows.Forms.Button cmdGetRegKey;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            lblSelrevik = new System.Windows.Forms.Label();
            Label1 = new System.Windows.Forms.Label();
            lblProductName = new System.Windows.Forms.Label();
            PictureBox1 = new System.Windows.Forms.PictureBox();
            TextBox1 = new System.Windows.Forms.TextBox();
            lnkAddress = new System.Windows.Forms.LinkLabel();
            cmdContinueTry = new System.Windows.Forms.Button();
            cmdGetRegKey = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
            SuspendLayout();
            // 
            // lblSelrevik
            // 
            lblSelrevik.AutoSize = true;
            lblSelrevik.Font = new Font("Tahoma", 8.25F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);
            lblSelrevik.ForeColor = Color.Silver;
            lblSelrevik.Location = new Point(346, 240);
            lblSelrevik.Name = "lblSelrevik";
            lblSelrevik.Size = new System.Drawing.Size(130, 13);
            lblSelrevik.TabIndex = 46;
            lblSelrevik.Text = "A SELREVIK PRODUCT";
            // 
            // Label1
            // 
            Label1.Location = new Point(15, 51);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(457, 42);
            Label1.TabIndex = 45;
            Label1.Text = "A library for .NET developers to extend the functionality of the standard ListView control.";
            // 
            // lblProductName
            // 
            lblProductName.AutoSize = true;
            lblProductName.BackColor = Color.SlateGray;
            lblProductName.Font = new Font("Verdana", 12.0F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblProductName.ForeColor = SystemColors.ControlLightLight;
            lblProductName.Location = new Point(10, 10);
            lblProductName.Name = "lblProductName";
            lblProductName.Size = new System.Drawing.Size(199, 18);
            lblProductName.TabIndex = 44;
            lblProductName.Text = ".NET ListView Plus Lib";
            // 
            // PictureBox1
            // 
            PictureBox1.BackColor = Color.SlateGray;
            PictureBox1.Location = new Point(-1, -13);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.Size = new System.Drawing.Size(493, 49);
            PictureBox1.TabIndex = 43;
            PictureBox1.TabStop = false;
            // 
            // TextBox1
            // 
            TextBox1.Font = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            TextBox1.Location = new Point(13, 96);
            TextBox1.Multiline = true;
            TextBox1.Name = "TextBox1";
            TextBox1.Size = new System.Drawing.Size(463, 68);
            TextBox1.TabIndex = 42;
            TextBox1.Text = "https://www.vendor.example/id3-tag-editor/purchase";
            // 
            // lnkAddress
            // 
            lnkAddress.AutoSize = true;
            lnkAddress.Font = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lnkAddress.Location = new Point(10, 240);
            lnkAddress.Name = "lnkAddress";
            lnkAddress.Size = new System.Drawing.Size(187, 13);
            lnkAddress.TabIndex = 41;
            lnkAddress.TabStop = true;
            lnkAddress.Text = "https://www.vendor.example";
            lnkAddress.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(lnkAddress_LinkClicked);
            // 
            // cmdContinueTry
            // 
            cmdContinueTry.Location = new Point(13, 183);
            cmdContinueTry.Name = "cmdContinueTry";
            cmdContinueTry.Size = new System.Drawing.Size(149, 34);
            cmdContinueTry.TabIndex = 40;
            cmdContinueTry.Text = "Continue Try";
            cmdContinueTry.UseVisualStyleBackColor = true;
            cmdContinueTry.Click += new System.EventHandler(cmdContinueTry_Click);
            // 
            // cmdGetRegKey
            // 
            cmdGetRegKey.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            cmdGetRegKey.Location = new Point(165, 183);
            cmdGetRegKey.Name = "cmdGetRegKey";
            cmdGetRegKey.Size = new System.Drawing.Size(311, 34);
            cmdGetRegKey.TabIndex = 39;
            cmdGetRegKey.Text = "Order a licenese online (89$)";
            cmdGetRegKey.UseVisualStyleBackColor = true;
            cmdGetRegKey.Click += new System.EventHandler(cmdGetRegKey_Click);
            // 
            // frmLicense
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.White;
            ClientSize = new System.Drawing.Size(491, 275);
            Controls.Add(lblSelrevik);
            Controls.Add(Label1);
            Controls.Add(lblProductName);
            Controls.Add(PictureBox1);
            Controls.Add(TextBox1);
            Controls.Add(lnkAddress);
            Controls.Add(cmdContinueTry);
            Controls.Add(cmdGetRegKey);
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = "frmLicense";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "fLicense";
            this.Load += new System.EventHandler(frmLicense_Load);
            ((System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
