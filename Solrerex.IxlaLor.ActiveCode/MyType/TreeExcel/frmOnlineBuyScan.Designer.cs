namespace Solrerex.MyType.TreeExcel
{
    partial class frmOnlineBuyScan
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
            this.cmdBuyOK = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.lblPrompt2 = new DevExpress.XtraEditors.LabelControl();
            this.lblPrompt1 = new DevExpress.XtraEditors.LabelControl();
            this.cmdRetry = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.cmdShowHistory = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.tmeDelayShowCode = new System.Windows.Forms.Timer(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();

            // 
            // cmdBuyOK
            // 
            this.cmdBuyOK.Arrow = global::Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.None;
            this.cmdBuyOK.BackColor = System.Drawing.Color.Transparent;
            this.cmdBuyOK.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.cmdBuyOK.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.cmdBuyOK.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.cmdBuyOK.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.cmdBuyOK.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.cmdBuyOK.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cmdBuyOK.FadingSpeed = 20;
            this.cmdBuyOK.FlatAppearance.BorderSize = 0;
            this.cmdBuyOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdBuyOK.Font = new System.Drawing.Font("Segoe UI", 15F);
            this.cmdBuyOK.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdBuyOK.GroupPos = global::Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.None;
            this.cmdBuyOK.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.cmdBuyOK.ImageLocation = global::Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Relative;
            this.cmdBuyOK.ImageOffset = 2;
            this.cmdBuyOK.IsPressed = false;
            this.cmdBuyOK.KeepPress = false;
            this.cmdBuyOK.Location = new System.Drawing.Point(8, 475);
            this.cmdBuyOK.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdBuyOK.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdBuyOK.Name = "cmdBuyOK";
            this.cmdBuyOK.Radius = 4;
            this.cmdBuyOK.ShowBase = global::Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.On;
            this.cmdBuyOK.Size = new System.Drawing.Size(176, 32);
            this.cmdBuyOK.SplitButton = global::Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.None;
            this.cmdBuyOK.SplitDistance = 0;
            this.cmdBuyOK.TabIndex = 1;
            this.cmdBuyOK.Text = "已经支付完成";
            this.cmdBuyOK.Title = "";
            this.cmdBuyOK.UseVisualStyleBackColor = true;
            this.cmdBuyOK.Click += new System.EventHandler(this.cmdBuyOK_Click);

            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.lblPrompt2);
            this.groupControl1.Controls.Add(this.lblPrompt1);
            this.groupControl1.Controls.Add(this.cmdRetry);
            this.groupControl1.Location = new System.Drawing.Point(8, 2);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(402, 425);
            this.groupControl1.TabIndex = 26;
            this.groupControl1.Text = "在线购买注册码的二维码：";

            // 
            // lblPrompt2
            // 
            this.lblPrompt2.Appearance.Font = new System.Drawing.Font("宋体", 12F);
            this.lblPrompt2.Appearance.Options.UseFont = true;
            this.lblPrompt2.Location = new System.Drawing.Point(9, 199);
            this.lblPrompt2.Name = "lblPrompt2";
            this.lblPrompt2.Size = new System.Drawing.Size(384, 16);
            this.lblPrompt2.TabIndex = 26;
            this.lblPrompt2.Text = "（不能联网的电脑要找一台能联网的进行获取注册码）";

            // 
            // lblPrompt1
            // 
            this.lblPrompt1.Appearance.Font = new System.Drawing.Font("宋体", 14F);
            this.lblPrompt1.Appearance.Options.UseFont = true;
            this.lblPrompt1.Location = new System.Drawing.Point(48, 162);
            this.lblPrompt1.Name = "lblPrompt1";
            this.lblPrompt1.Size = new System.Drawing.Size(315, 19);
            this.lblPrompt1.TabIndex = 26;
            this.lblPrompt1.Text = "请稍候，正在尝试和服务器连接中...";

            // 
            // cmdRetry
            // 
            this.cmdRetry.Arrow = global::Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.None;
            this.cmdRetry.BackColor = System.Drawing.Color.Transparent;
            this.cmdRetry.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.cmdRetry.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.cmdRetry.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.cmdRetry.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.cmdRetry.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.cmdRetry.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cmdRetry.FadingSpeed = 20;
            this.cmdRetry.FlatAppearance.BorderSize = 0;
            this.cmdRetry.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdRetry.Font = new System.Drawing.Font("Segoe UI", 15F);
            this.cmdRetry.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdRetry.GroupPos = global::Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.None;
            this.cmdRetry.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.cmdRetry.ImageLocation = global::Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Relative;
            this.cmdRetry.ImageOffset = 2;
            this.cmdRetry.IsPressed = false;
            this.cmdRetry.KeepPress = false;
            this.cmdRetry.Location = new System.Drawing.Point(55, 243);
            this.cmdRetry.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdRetry.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdRetry.Name = "cmdRetry";
            this.cmdRetry.Radius = 4;
            this.cmdRetry.ShowBase = global::Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.On;
            this.cmdRetry.Size = new System.Drawing.Size(286, 32);
            this.cmdRetry.SplitButton = global::Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.None;
            this.cmdRetry.SplitDistance = 0;
            this.cmdRetry.TabIndex = 1;
            this.cmdRetry.Text = "重试连接服务器 ...";
            this.cmdRetry.Title = "";
            this.cmdRetry.UseVisualStyleBackColor = true;
            this.cmdRetry.Visible = false;
            this.cmdRetry.Click += new System.EventHandler(this.cmdRetry_Click);

            // 
            // cmdShowHistory
            // 
            this.cmdShowHistory.Arrow = global::Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.None;
            this.cmdShowHistory.BackColor = System.Drawing.Color.Transparent;
            this.cmdShowHistory.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.cmdShowHistory.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.cmdShowHistory.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.cmdShowHistory.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.cmdShowHistory.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.cmdShowHistory.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cmdShowHistory.FadingSpeed = 20;
            this.cmdShowHistory.FlatAppearance.BorderSize = 0;
            this.cmdShowHistory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdShowHistory.Font = new System.Drawing.Font("Segoe UI", 15F);
            this.cmdShowHistory.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdShowHistory.GroupPos = global::Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.None;
            this.cmdShowHistory.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.cmdShowHistory.ImageLocation = global::Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Relative;
            this.cmdShowHistory.ImageOffset = 2;
            this.cmdShowHistory.IsPressed = false;
            this.cmdShowHistory.KeepPress = false;
            this.cmdShowHistory.Location = new System.Drawing.Point(11, 562);
            this.cmdShowHistory.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdShowHistory.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdShowHistory.Name = "cmdShowHistory";
            this.cmdShowHistory.Radius = 4;
            this.cmdShowHistory.ShowBase = global::Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.On;
            this.cmdShowHistory.Size = new System.Drawing.Size(162, 32);
            this.cmdShowHistory.SplitButton = global::Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.None;
            this.cmdShowHistory.SplitDistance = 0;
            this.cmdShowHistory.TabIndex = 1;
            this.cmdShowHistory.Text = "查看我的订单";
            this.cmdShowHistory.Title = "";
            this.cmdShowHistory.UseVisualStyleBackColor = true;
            this.cmdShowHistory.Click += new System.EventHandler(this.cmdShowHistory_Click);

            // 
            // tmeDelayShowCode
            // 
            this.tmeDelayShowCode.Interval = 1;
            this.tmeDelayShowCode.Tick += new System.EventHandler(this.tmeDelayShowCode_Tick);

            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("宋体", 13F);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(8, 448);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(252, 18);
            this.labelControl1.TabIndex = 26;
            this.labelControl1.Text = "●用手机扫码，支付完成后点：";

            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("宋体", 13F);
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Location = new System.Drawing.Point(8, 532);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(72, 18);
            this.labelControl2.TabIndex = 26;
            this.labelControl2.Text = "●或者：";

            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = new System.Drawing.Font("宋体", 13F);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Location = new System.Drawing.Point(26, 600);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(342, 18);
            this.labelControl3.TabIndex = 26;
            this.labelControl3.Text = "";

            // 
            // frmOnlineBuyScan
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(419, 637);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.cmdShowHistory);
            this.Controls.Add(this.cmdBuyOK);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.TopMost = true;
            this.ShowInTaskbar = true;  // 必须为true，否则窗口无法在任务栏中显示

            this.Name = "frmOnlineBuyScan";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "用手机微信扫码购买 文档大师 注册码 V2025.10.07.01";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDecsPassword_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmOnlineBuyScan_FormClosed);
            this.Load += new System.EventHandler(this.frmTreeConfig_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Timer timer1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdBuyOK;
        private Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdShowHistory;
        private System.Windows.Forms.Timer tmeDelayShowCode;
        private DevExpress.XtraEditors.LabelControl lblPrompt2;
        private DevExpress.XtraEditors.LabelControl lblPrompt1;
        private Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdRetry;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
    }
}
