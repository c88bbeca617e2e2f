using System.Windows.Forms;

namespace Solrerex.MyType.TreeExcel
{
    partial class frmColumnCaption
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
            components = new global::System.ComponentModel.Container();
            cmdSave = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            txtOldCaption = new DevExpress.XtraEditors.TextEdit();
            timer1 = new global::System.Windows.Forms.Timer(components);
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            txtNewCaption = new DevExpress.XtraEditors.TextEdit();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            textEdit3 = new DevExpress.XtraEditors.TextEdit();
            ((global::System.ComponentModel.ISupportInitialize)txtOldCaption.Properties).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)txtNewCaption.Properties).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)textEdit3.Properties).BeginInit();
            SuspendLayout();
            // 
            // cmdSave
            // 
            cmdSave.Arrow = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.None;
            cmdSave.BackColor = global::System.Drawing.Color.Transparent;
            cmdSave.ColorBase = global::System.Drawing.Color.FromArgb(186, 209, 240);
            cmdSave.ColorBaseStroke = global::System.Drawing.Color.FromArgb(152, 187, 213);
            cmdSave.ColorOn = global::System.Drawing.Color.FromArgb(255, 214, 78);
            cmdSave.ColorOnStroke = global::System.Drawing.Color.FromArgb(196, 177, 118);
            cmdSave.ColorPress = global::System.Drawing.Color.FromArgb(255, 128, 0);
            cmdSave.ColorPressStroke = global::System.Drawing.Color.FromArgb(128, 64, 0);
            cmdSave.FadingSpeed = 20;
            cmdSave.FlatAppearance.BorderSize = 0;
            cmdSave.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            cmdSave.Font = new global::System.Drawing.Font("Segoe UI", 15F);
            cmdSave.ForeColor = global::System.Drawing.Color.DarkBlue;
            cmdSave.GroupPos = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.Left;
            cmdSave.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            cmdSave.ImageLocation = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Top;
            cmdSave.ImageOffset = 2;
            cmdSave.IsPressed = false;
            cmdSave.KeepPress = false;
            cmdSave.Location = new global::System.Drawing.Point(154, 168);
            cmdSave.MaxImageSize = new global::System.Drawing.Point(0, 0);
            cmdSave.MenuPos = new global::System.Drawing.Point(0, 0);
            cmdSave.Name = "cmdSave";
            cmdSave.Radius = 4;
            cmdSave.ShowBase = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.Always;
            cmdSave.Size = new global::System.Drawing.Size(112, 32);
            cmdSave.SplitButton = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.None;
            cmdSave.SplitDistance = 0;
            cmdSave.TabIndex = 1;
            cmdSave.Text = "确 定";
            cmdSave.Title = "";
            cmdSave.UseVisualStyleBackColor = true;
            cmdSave.Click += cmdSave_Click;
            // 
            // txtOldCaption
            // 
            txtOldCaption.Location = new global::System.Drawing.Point(142, 75);
            txtOldCaption.Name = "txtOldCaption";
            txtOldCaption.Properties.Appearance.Font = new global::System.Drawing.Font("宋体", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            txtOldCaption.Properties.Appearance.Options.UseFont = true;
            txtOldCaption.Properties.ReadOnly = true;
            txtOldCaption.Size = new global::System.Drawing.Size(235, 26);
            txtOldCaption.TabIndex = 1;
            // 
            // timer1
            // 
            timer1.Tick += timer1_Tick;
            // 
            // labelControl1
            // 
            labelControl1.Appearance.Font = new global::System.Drawing.Font("宋体", 12F);
            labelControl1.Appearance.Options.UseFont = true;
            labelControl1.Location = new global::System.Drawing.Point(45, 76);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new global::System.Drawing.Size(100, 20);
            labelControl1.TabIndex = 3;
            labelControl1.Text = "旧的标题：";
            // 
            // txtNewCaption
            // 
            txtNewCaption.ImeMode = global::System.Windows.Forms.ImeMode.Hangul;
            txtNewCaption.Location = new global::System.Drawing.Point(142, 113);
            txtNewCaption.Name = "txtNewCaption";
            txtNewCaption.Properties.Appearance.Font = new global::System.Drawing.Font("宋体", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            txtNewCaption.Properties.Appearance.Options.UseFont = true;
            txtNewCaption.Size = new global::System.Drawing.Size(235, 26);
            txtNewCaption.TabIndex = 0;
            // 
            // labelControl2
            // 
            labelControl2.Appearance.Font = new global::System.Drawing.Font("宋体", 12F);
            labelControl2.Appearance.Options.UseFont = true;
            labelControl2.Location = new global::System.Drawing.Point(45, 116);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new global::System.Drawing.Size(100, 20);
            labelControl2.TabIndex = 3;
            labelControl2.Text = "新的标题：";
            // 
            // labelControl3
            // 
            labelControl3.Appearance.Font = new global::System.Drawing.Font("宋体", 12F);
            labelControl3.Appearance.Options.UseFont = true;
            labelControl3.Location = new global::System.Drawing.Point(45, 33);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new global::System.Drawing.Size(100, 20);
            labelControl3.TabIndex = 5;
            labelControl3.Text = "原始标题：";
            // 
            // textEdit3
            // 
            textEdit3.Location = new global::System.Drawing.Point(142, 32);
            textEdit3.Name = "textEdit3";
            textEdit3.Properties.Appearance.Font = new global::System.Drawing.Font("宋体", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            textEdit3.Properties.Appearance.Options.UseFont = true;
            textEdit3.Properties.ReadOnly = true;
            textEdit3.Size = new global::System.Drawing.Size(235, 26);
            textEdit3.TabIndex = 4;
            // 
            // frmColumnCaption
            // 
            Appearance.Options.UseFont = true;
            AutoScaleDimensions = new global::System.Drawing.SizeF(10F, 20F);
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new global::System.Drawing.Size(427, 218);
            Controls.Add(labelControl3);
            Controls.Add(textEdit3);
            Controls.Add(labelControl2);
            Controls.Add(labelControl1);
            Controls.Add(txtNewCaption);
            Controls.Add(txtOldCaption);
            Controls.Add(cmdSave);
            Font = new global::System.Drawing.Font("宋体", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmColumnCaption";
            ShowInTaskbar = false;
            StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "修改列的标题";
            TopMost = true;
            Activated += frmDecsPassword_Activated;
            FormClosing += frmDecsPassword_FormClosing;
            Load += frmTreeConfig_Load;
            KeyDown += frmDecsPassword_KeyDown;
            ((global::System.ComponentModel.ISupportInitialize)txtOldCaption.Properties).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)txtNewCaption.Properties).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)textEdit3.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdSave;
        private DevExpress.XtraEditors.TextEdit txtOldCaption;
        private global::System.Windows.Forms.Timer timer1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtNewCaption;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit textEdit3;
    }
}
