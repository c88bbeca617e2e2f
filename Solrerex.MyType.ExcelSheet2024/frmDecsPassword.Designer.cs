using System;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    public class frmDecsPassword : DevExpress.XtraEditors.XtraForm
    {
        private bool mIsCancel = true;

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get
            {
                return textEdit1.Text.Trim();
            }
        }

        /// <summary>
        /// 是否取消操作
        /// </summary>
        public bool IsCancel
        {
            get
            {
                return mIsCancel;
            }
        }
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        public frmDecsPassword()
        {
            InitializeComponent();
        }
        private void frmTreeConfig_Load(object sender, EventArgs e)
        {
            timer1.Enabled = true;
        }
        private void frmDecsPassword_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    mIsCancel = true;
                    this.Hide();
                }
            }
            catch (Exception es)
            {
                Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(es);
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                mIsCancel = false;
                this.Hide();
            }
            catch (Exception es)
            {
                Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(es);
            }
        }

        private void frmDecsPassword_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    cmdSave_Click(null, null);
                }
            }
            catch (Exception es)
            {
                Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(es);
            }
        }

        private void frmDecsPassword_Activated(object sender, EventArgs e)
        {
            try
            {
                textEdit1.Focus();
                textEdit1.SelectionStart = 0;
                textEdit1.SelectAll();
            }
            catch (Exception es)
            {
                Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(es);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                this.timer1.Enabled = false;
                this.frmDecsPassword_Activated(null, null);
            }
            catch (Exception es)
            {
                Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(es);
            }
        }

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
            this.cmdSave = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdSave
            // 
            this.cmdSave.Arrow = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.None;
            this.cmdSave.BackColor = System.Drawing.Color.Transparent;
            this.cmdSave.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.cmdSave.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.cmdSave.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.cmdSave.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.cmdSave.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.cmdSave.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cmdSave.FadingSpeed = 20;
            this.cmdSave.FlatAppearance.BorderSize = 0;
            this.cmdSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdSave.Font = new System.Drawing.Font("Segoe UI", 15F);
            this.cmdSave.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdSave.GroupPos = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.Left;
            this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdSave.ImageLocation = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Top;
            this.cmdSave.ImageOffset = 2;
            this.cmdSave.IsPressed = false;
            this.cmdSave.KeepPress = false;
            this.cmdSave.Location = new System.Drawing.Point(150, 128);
            this.cmdSave.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdSave.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Radius = 4;
            this.cmdSave.ShowBase = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.Always;
            this.cmdSave.Size = new System.Drawing.Size(112, 32);
            this.cmdSave.SplitButton = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.None;
            this.cmdSave.SplitDistance = 0;
            this.cmdSave.TabIndex = 1;
            this.cmdSave.Text = "确 定";
            this.cmdSave.Title = "";
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // textEdit1
            // 
            this.textEdit1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textEdit1.Location = new System.Drawing.Point(48, 60);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Properties.Appearance.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textEdit1.Properties.Appearance.Options.UseFont = true;
            this.textEdit1.Properties.PasswordChar = '*';
            this.textEdit1.Size = new System.Drawing.Size(278, 26);
            this.textEdit1.TabIndex = 0;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("宋体", 12F);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(47, 28);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(60, 20);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = "密码：";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Location = new System.Drawing.Point(48, 90);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(278, 15);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "*如果没有设置密码，可能是文件已经损坏";
            // 
            // frmDecsPassword
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 185);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.textEdit1);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.cmdSave);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDecsPassword";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "打开“慧自树状表格文档”";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.frmDecsPassword_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDecsPassword_FormClosing);
            this.Load += new System.EventHandler(this.frmTreeConfig_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDecsPassword_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdSave;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private System.Windows.Forms.Timer timer1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
    }
}
