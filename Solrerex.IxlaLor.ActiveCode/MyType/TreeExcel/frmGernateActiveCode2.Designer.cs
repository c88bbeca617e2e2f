using Solrerex.Common.Controls.RibbonButtonMenu;

namespace Solrerex.MyType.TreeExcel
{
    partial class frmGernateActiveCode2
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
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.cmdGetThisMachineNo = new RibbonMenuButton();
            this.cmdPasteMachineNo = new RibbonMenuButton();
            this.ribbonMenuButton1 = new RibbonMenuButton();
            this.cmdCopyRegisterNo = new RibbonMenuButton();
            this.cmdSaveRegisterNo = new RibbonMenuButton();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.txtRegionsterNo = new DevExpress.XtraEditors.MemoEdit();
            this.txtMachineNo = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRegionsterNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMachineNo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.cmdPasteMachineNo);
            this.groupControl1.Controls.Add(this.txtMachineNo);
            this.groupControl1.Location = new System.Drawing.Point(7, 12);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(637, 224);
            this.groupControl1.TabIndex = 26;
            this.groupControl1.Text = "机器码：";
            // 
            // cmdGetThisMachineNo
            // 
            this.cmdGetThisMachineNo.Arrow = RibbonMenuButton.e_arrow.none;
            this.cmdGetThisMachineNo.BackColor = System.Drawing.Color.Transparent;
            this.cmdGetThisMachineNo.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
            this.cmdGetThisMachineNo.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
            this.cmdGetThisMachineNo.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
            this.cmdGetThisMachineNo.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
            this.cmdGetThisMachineNo.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
            this.cmdGetThisMachineNo.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
            this.cmdGetThisMachineNo.FadingSpeed = 20;
            this.cmdGetThisMachineNo.FlatAppearance.BorderSize = 0;
            this.cmdGetThisMachineNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdGetThisMachineNo.Font = new System.Drawing.Font("Segoe UI", 15F);
            this.cmdGetThisMachineNo.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdGetThisMachineNo.GroupPos = RibbonMenuButton.e_groupPos.None;
            this.cmdGetThisMachineNo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdGetThisMachineNo.ImageLocation = RibbonMenuButton.e_imagelocation.Left;
            this.cmdGetThisMachineNo.ImageOffset = 2;
            this.cmdGetThisMachineNo.IsPressed = false;
            this.cmdGetThisMachineNo.KeepPress = false;
            this.cmdGetThisMachineNo.Location = new System.Drawing.Point(664, 243);
            this.cmdGetThisMachineNo.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdGetThisMachineNo.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdGetThisMachineNo.Name = "cmdGetThisMachineNo";
            this.cmdGetThisMachineNo.Radius = 4;
            this.cmdGetThisMachineNo.ShowBase = RibbonMenuButton.e_showbase.No;
            this.cmdGetThisMachineNo.Size = new System.Drawing.Size(258, 32);
            this.cmdGetThisMachineNo.SplitButton = RibbonMenuButton.e_splitbutton.No;
            this.cmdGetThisMachineNo.SplitDistance = 0;
            this.cmdGetThisMachineNo.TabIndex = 26;
            this.cmdGetThisMachineNo.Text = "获取当前电脑的机器码";
            this.cmdGetThisMachineNo.Title = "";
            this.cmdGetThisMachineNo.UseVisualStyleBackColor = true;
            this.cmdGetThisMachineNo.Visible = false;
            this.cmdGetThisMachineNo.Click += new System.EventHandler(this.cmdGetThisMachineNo_Click);
            // 
            // cmdPasteMachineNo
            // 
            this.cmdPasteMachineNo.Arrow = RibbonMenuButton.e_arrow.none;
            this.cmdPasteMachineNo.BackColor = System.Drawing.Color.Transparent;
            this.cmdPasteMachineNo.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
            this.cmdPasteMachineNo.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
            this.cmdPasteMachineNo.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
            this.cmdPasteMachineNo.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
            this.cmdPasteMachineNo.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
            this.cmdPasteMachineNo.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
            this.cmdPasteMachineNo.FadingSpeed = 20;
            this.cmdPasteMachineNo.FlatAppearance.BorderSize = 0;
            this.cmdPasteMachineNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPasteMachineNo.Font = new System.Drawing.Font("Segoe UI", 15F);
            this.cmdPasteMachineNo.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdPasteMachineNo.GroupPos = RibbonMenuButton.e_groupPos.None;
            this.cmdPasteMachineNo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdPasteMachineNo.ImageLocation = RibbonMenuButton.e_imagelocation.Left;
            this.cmdPasteMachineNo.ImageOffset = 2;
            this.cmdPasteMachineNo.IsPressed = false;
            this.cmdPasteMachineNo.KeepPress = false;
            this.cmdPasteMachineNo.Location = new System.Drawing.Point(335, 174);
            this.cmdPasteMachineNo.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdPasteMachineNo.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdPasteMachineNo.Name = "cmdPasteMachineNo";
            this.cmdPasteMachineNo.Radius = 4;
            this.cmdPasteMachineNo.ShowBase = RibbonMenuButton.e_showbase.No;
            this.cmdPasteMachineNo.Size = new System.Drawing.Size(285, 32);
            this.cmdPasteMachineNo.SplitButton = RibbonMenuButton.e_splitbutton.No;
            this.cmdPasteMachineNo.SplitDistance = 0;
            this.cmdPasteMachineNo.TabIndex = 26;
            this.cmdPasteMachineNo.Text = "粘贴来自其它电脑的机器码";
            this.cmdPasteMachineNo.Title = "";
            this.cmdPasteMachineNo.UseVisualStyleBackColor = true;
            this.cmdPasteMachineNo.Click += new System.EventHandler(this.cmdPasteMachineNo_Click);
            // 
            // ribbonMenuButton1
            // 
            this.ribbonMenuButton1.Arrow = RibbonMenuButton.e_arrow.none;
            this.ribbonMenuButton1.BackColor = System.Drawing.Color.Transparent;
            this.ribbonMenuButton1.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
            this.ribbonMenuButton1.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
            this.ribbonMenuButton1.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
            this.ribbonMenuButton1.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
            this.ribbonMenuButton1.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
            this.ribbonMenuButton1.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
            this.ribbonMenuButton1.FadingSpeed = 20;
            this.ribbonMenuButton1.FlatAppearance.BorderSize = 0;
            this.ribbonMenuButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ribbonMenuButton1.Font = new System.Drawing.Font("Segoe UI", 15F);
            this.ribbonMenuButton1.ForeColor = System.Drawing.Color.DarkBlue;
            this.ribbonMenuButton1.GroupPos = RibbonMenuButton.e_groupPos.None;
            this.ribbonMenuButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ribbonMenuButton1.ImageLocation = RibbonMenuButton.e_imagelocation.Left;
            this.ribbonMenuButton1.ImageOffset = 2;
            this.ribbonMenuButton1.IsPressed = false;
            this.ribbonMenuButton1.KeepPress = false;
            this.ribbonMenuButton1.Location = new System.Drawing.Point(122, 258);
            this.ribbonMenuButton1.MaxImageSize = new System.Drawing.Point(0, 0);
            this.ribbonMenuButton1.MenuPos = new System.Drawing.Point(0, 0);
            this.ribbonMenuButton1.Name = "ribbonMenuButton1";
            this.ribbonMenuButton1.Radius = 4;
            this.ribbonMenuButton1.ShowBase = RibbonMenuButton.e_showbase.No;
            this.ribbonMenuButton1.Size = new System.Drawing.Size(392, 32);
            this.ribbonMenuButton1.SplitButton = RibbonMenuButton.e_splitbutton.No;
            this.ribbonMenuButton1.SplitDistance = 0;
            this.ribbonMenuButton1.TabIndex = 1;
            this.ribbonMenuButton1.Text = "生成注册码";
            this.ribbonMenuButton1.Title = "";
            this.ribbonMenuButton1.UseVisualStyleBackColor = true;
            this.ribbonMenuButton1.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // cmdCopyRegisterNo
            // 
            this.cmdCopyRegisterNo.Arrow = RibbonMenuButton.e_arrow.none;
            this.cmdCopyRegisterNo.BackColor = System.Drawing.Color.Transparent;
            this.cmdCopyRegisterNo.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
            this.cmdCopyRegisterNo.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
            this.cmdCopyRegisterNo.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
            this.cmdCopyRegisterNo.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
            this.cmdCopyRegisterNo.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
            this.cmdCopyRegisterNo.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
            this.cmdCopyRegisterNo.FadingSpeed = 20;
            this.cmdCopyRegisterNo.FlatAppearance.BorderSize = 0;
            this.cmdCopyRegisterNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdCopyRegisterNo.Font = new System.Drawing.Font("Segoe UI", 15F);
            this.cmdCopyRegisterNo.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdCopyRegisterNo.GroupPos = RibbonMenuButton.e_groupPos.None;
            this.cmdCopyRegisterNo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCopyRegisterNo.ImageLocation = RibbonMenuButton.e_imagelocation.Left;
            this.cmdCopyRegisterNo.ImageOffset = 2;
            this.cmdCopyRegisterNo.IsPressed = false;
            this.cmdCopyRegisterNo.KeepPress = false;
            this.cmdCopyRegisterNo.Location = new System.Drawing.Point(71, 156);
            this.cmdCopyRegisterNo.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdCopyRegisterNo.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdCopyRegisterNo.Name = "cmdCopyRegisterNo";
            this.cmdCopyRegisterNo.Radius = 4;
            this.cmdCopyRegisterNo.ShowBase = RibbonMenuButton.e_showbase.No;
            this.cmdCopyRegisterNo.Size = new System.Drawing.Size(165, 32);
            this.cmdCopyRegisterNo.SplitButton = RibbonMenuButton.e_splitbutton.No;
            this.cmdCopyRegisterNo.SplitDistance = 0;
            this.cmdCopyRegisterNo.TabIndex = 34;
            this.cmdCopyRegisterNo.Text = "复制注册码";
            this.cmdCopyRegisterNo.Title = "";
            this.cmdCopyRegisterNo.UseVisualStyleBackColor = true;
            this.cmdCopyRegisterNo.Click += new System.EventHandler(this.cmdCopyRegisterNo_Click);
            // 
            // cmdSaveRegisterNo
            // 
            this.cmdSaveRegisterNo.Arrow = RibbonMenuButton.e_arrow.none;
            this.cmdSaveRegisterNo.BackColor = System.Drawing.Color.Transparent;
            this.cmdSaveRegisterNo.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
            this.cmdSaveRegisterNo.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
            this.cmdSaveRegisterNo.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
            this.cmdSaveRegisterNo.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
            this.cmdSaveRegisterNo.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
            this.cmdSaveRegisterNo.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
            this.cmdSaveRegisterNo.FadingSpeed = 20;
            this.cmdSaveRegisterNo.FlatAppearance.BorderSize = 0;
            this.cmdSaveRegisterNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdSaveRegisterNo.Font = new System.Drawing.Font("Segoe UI", 15F);
            this.cmdSaveRegisterNo.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdSaveRegisterNo.GroupPos = RibbonMenuButton.e_groupPos.None;
            this.cmdSaveRegisterNo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdSaveRegisterNo.ImageLocation = RibbonMenuButton.e_imagelocation.Left;
            this.cmdSaveRegisterNo.ImageOffset = 2;
            this.cmdSaveRegisterNo.IsPressed = false;
            this.cmdSaveRegisterNo.KeepPress = false;
            this.cmdSaveRegisterNo.Location = new System.Drawing.Point(278, 156);
            this.cmdSaveRegisterNo.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdSaveRegisterNo.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdSaveRegisterNo.Name = "cmdSaveRegisterNo";
            this.cmdSaveRegisterNo.Radius = 4;
            this.cmdSaveRegisterNo.ShowBase = RibbonMenuButton.e_showbase.No;
            this.cmdSaveRegisterNo.Size = new System.Drawing.Size(317, 32);
            this.cmdSaveRegisterNo.SplitButton = RibbonMenuButton.e_splitbutton.No;
            this.cmdSaveRegisterNo.SplitDistance = 0;
            this.cmdSaveRegisterNo.TabIndex = 35;
            this.cmdSaveRegisterNo.Text = "将注册码存为文件";
            this.cmdSaveRegisterNo.Title = "";
            this.cmdSaveRegisterNo.UseVisualStyleBackColor = true;
            this.cmdSaveRegisterNo.Click += new System.EventHandler(this.cmdSaveRegisterNo_Click);
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.txtRegionsterNo);
            this.groupControl2.Controls.Add(this.cmdCopyRegisterNo);
            this.groupControl2.Controls.Add(this.cmdSaveRegisterNo);
            this.groupControl2.Location = new System.Drawing.Point(7, 314);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(634, 205);
            this.groupControl2.TabIndex = 36;
            this.groupControl2.Text = "注册码：（将注册码复制粘贴到 文档大师 的注册画面的输入框中）";
            // 
            // txtRegionsterNo
            // 
            this.txtRegionsterNo.Location = new System.Drawing.Point(12, 37);
            this.txtRegionsterNo.Name = "txtRegionsterNo";
            this.txtRegionsterNo.Size = new System.Drawing.Size(608, 107);
            this.txtRegionsterNo.TabIndex = 33;
            // 
            // txtMachineNo
            // 
            this.txtMachineNo.Location = new System.Drawing.Point(12, 32);
            this.txtMachineNo.Name = "txtMachineNo";
            this.txtMachineNo.Size = new System.Drawing.Size(608, 132);
            this.txtMachineNo.TabIndex = 23;
            // 
            // frmGernateActiveCode2
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(656, 536);
            this.Controls.Add(this.cmdGetThisMachineNo);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.ribbonMenuButton1);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGernateActiveCode2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "生成注册码";
            this.Activated += new System.EventHandler(this.frmDecsPassword_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDecsPassword_FormClosing);
            this.Load += new System.EventHandler(this.frmTreeConfig_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDecsPassword_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtRegionsterNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMachineNo.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Timer timer1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private RibbonMenuButton cmdPasteMachineNo;
        private DevExpress.XtraEditors.MemoEdit txtMachineNo;
        private RibbonMenuButton ribbonMenuButton1;
        private RibbonMenuButton cmdGetThisMachineNo;
        private RibbonMenuButton cmdCopyRegisterNo;
        private RibbonMenuButton cmdSaveRegisterNo;
        private DevExpress.XtraEditors.MemoEdit txtRegionsterNo;
        private DevExpress.XtraEditors.GroupControl groupControl2;
    }
}
