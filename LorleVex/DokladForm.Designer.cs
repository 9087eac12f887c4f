namespace LorleVex
{
    partial class DokladForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Button backBtn;
        private System.Windows.Forms.Button insertBtn;
        private System.Windows.Forms.Button importBtn;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.TextBox mnozstviTextBox;
        private System.Windows.Forms.TextBox eanTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox umisteniTextBox;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label nazevLabel;
        private System.Windows.Forms.Label kodLabel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label maxMnozLabel;
 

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
            this.titleLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.backBtn = new System.Windows.Forms.Button();
            this.insertBtn = new System.Windows.Forms.Button();
            this.importBtn = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.umisteniTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.okBtn = new System.Windows.Forms.Button();
            this.mnozstviTextBox = new System.Windows.Forms.TextBox();
            this.eanTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.nazevLabel = new System.Windows.Forms.Label();
            this.kodLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.maxMnozLabel = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.titleLabel.BackColor = System.Drawing.Color.Black;
            this.titleLabel.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.titleLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(238, 25);
            this.titleLabel.Text = "Doklad";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.titleLabel.ParentChanged += new System.EventHandler(this.titleLabel_ParentChanged);
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.statusLabel.BackColor = System.Drawing.Color.Black;
            this.statusLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.statusLabel.Location = new System.Drawing.Point(0, 277);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(238, 18);
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.statusLabel.ParentChanged += new System.EventHandler(this.statusLabel_ParentChanged);
            // 
            // backBtn
            // 
            this.backBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.backBtn.Location = new System.Drawing.Point(3, 242);
            this.backBtn.Name = "backBtn";
            this.backBtn.Size = new System.Drawing.Size(77, 32);
            this.backBtn.TabIndex = 7;
            this.backBtn.Text = "< Zpět";
            this.backBtn.Click += new System.EventHandler(this.backBtn_Click_1);
            // 
            // insertBtn
            // 
            this.insertBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.insertBtn.Location = new System.Drawing.Point(86, 242);
            this.insertBtn.Name = "insertBtn";
            this.insertBtn.Size = new System.Drawing.Size(77, 32);
            this.insertBtn.TabIndex = 5;
            this.insertBtn.Text = "Vložit";
            this.insertBtn.Click += new System.EventHandler(this.insertBtn_Click);
            // 
            // importBtn
            // 
            this.importBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.importBtn.Location = new System.Drawing.Point(169, 242);
            this.importBtn.Name = "importBtn";
            this.importBtn.Size = new System.Drawing.Size(66, 32);
            this.importBtn.TabIndex = 6;
            this.importBtn.Text = "Import";
            this.importBtn.Click += new System.EventHandler(this.importBtn_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.umisteniTextBox);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.okBtn);
            this.panel1.Controls.Add(this.mnozstviTextBox);
            this.panel1.Controls.Add(this.eanTextBox);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.maxMnozLabel);
            this.panel1.Location = new System.Drawing.Point(3, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 107);
            // 
            // umisteniTextBox
            // 
            this.umisteniTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.umisteniTextBox.Location = new System.Drawing.Point(90, 74);
            this.umisteniTextBox.Name = "umisteniTextBox";
            this.umisteniTextBox.Size = new System.Drawing.Size(128, 26);
            this.umisteniTextBox.TabIndex = 4;
            this.umisteniTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EnterMnozstvi_KeyDown);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(10, 77);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "Umístění";
            // 
            // okBtn
            // 
            this.okBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.okBtn.Location = new System.Drawing.Point(178, 10);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(40, 26);
            this.okBtn.TabIndex = 2;
            this.okBtn.Text = "OK";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            this.okBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EnterEAN_KeyDown);
            // 
            // mnozstviTextBox
            // 
            this.mnozstviTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.mnozstviTextBox.Location = new System.Drawing.Point(90, 42);
            this.mnozstviTextBox.Name = "mnozstviTextBox";
            this.mnozstviTextBox.Size = new System.Drawing.Size(70, 26);
            this.mnozstviTextBox.TabIndex = 3;
            this.mnozstviTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EnterMnozstvi_KeyDown);
            // 
            // eanTextBox
            // 
            this.eanTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.eanTextBox.Location = new System.Drawing.Point(49, 10);
            this.eanTextBox.Name = "eanTextBox";
            this.eanTextBox.Size = new System.Drawing.Size(123, 26);
            this.eanTextBox.TabIndex = 1;
            this.eanTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EnterEAN_KeyDown);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(10, 45);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 20);
            this.label4.Text = "Množství";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(10, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.Text = "EAN";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.nazevLabel);
            this.panel2.Controls.Add(this.kodLabel);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Location = new System.Drawing.Point(3, 141);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(232, 95);
            // 
            // nazevLabel
            // 
            this.nazevLabel.BackColor = System.Drawing.Color.Transparent;
            this.nazevLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.nazevLabel.Location = new System.Drawing.Point(7, 8);
            this.nazevLabel.Name = "nazevLabel";
            this.nazevLabel.Size = new System.Drawing.Size(218, 80);
            // 
            // kodLabel
            // 
            this.kodLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.kodLabel.Location = new System.Drawing.Point(101, 17);
            this.kodLabel.Name = "kodLabel";
            this.kodLabel.Size = new System.Drawing.Size(120, 20);
            this.kodLabel.Visible = false;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(11, 17);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 20);
            this.label5.Text = "Kód:";
            this.label5.Visible = false;
            // 
            // maxMnozLabel
            // 
            this.maxMnozLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.maxMnozLabel.Location = new System.Drawing.Point(158, 45);
            this.maxMnozLabel.Name = "maxMnozLabel";
            this.maxMnozLabel.Size = new System.Drawing.Size(60, 20);
            this.maxMnozLabel.Text = "/0";
            // 
            // DokladForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.importBtn);
            this.Controls.Add(this.insertBtn);
            this.Controls.Add(this.backBtn);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "DokladForm";
            this.Text = "DokladForm";
            this.Load += new System.EventHandler(this.DokladForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESC_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
