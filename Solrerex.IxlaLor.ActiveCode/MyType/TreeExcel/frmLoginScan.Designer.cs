namespace Solrerex.MyType.TreeExcel
{
    partial class frmLoginScan
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.lblPrompt2 = new DevExpress.XtraEditors.LabelControl();
            this.lblPrompt1 = new DevExpress.XtraEditors.LabelControl();
            this.cmdRetry = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.cmdShowHistory = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.tmeDelayShowCode = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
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
            this.groupControl1.Text = "授权查看订单列表的二维码：";
            // 
            // lblPrompt2
            // 
            this.lblPrompt2.Appearance.Font = new System.Drawing.Font("宋体", 12F);
            this.lblPrompt2.Appearance.Options.UseFont = true;
            this.lblPrompt2.Location = new System.Drawing.Point(25, 199);
            this.lblPrompt2.Name = "lblPrompt2";
            this.lblPrompt2.Size = new System.Drawing.Size(336, 16);
            this.lblPrompt2.TabIndex = 26;
            this.lblPrompt2.Text = "（不能联网的电脑要找一台能联网的进行查看）";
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
            this.cmdRetry.Arrow = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.None;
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
            this.cmdRetry.GroupPos = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.NormalButton;
            this.cmdRetry.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdRetry.ImageLocation = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Left;
            this.cmdRetry.ImageOffset = 2;
            this.cmdRetry.IsPressed = false;
            this.cmdRetry.KeepPress = false;
            this.cmdRetry.Location = new System.Drawing.Point(55, 243);
            this.cmdRetry.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdRetry.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdRetry.Name = "cmdRetry";
            this.cmdRetry.Radius = 4;
            this.cmdRetry.ShowBase = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.Show;
            this.cmdRetry.Size = new System.Drawing.Size(286, 32);
            this.cmdRetry.SplitButton = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.NoSplit;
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
            this.cmdShowHistory.Arrow = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.None;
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
            this.cmdShowHistory.GroupPos = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.NormalButton;
            this.cmdShowHistory.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdShowHistory.ImageLocation = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Left;
            this.cmdShowHistory.ImageOffset = 2;
            this.cmdShowHistory.IsPressed = false;
            this.cmdShowHistory.KeepPress = false;
            this.cmdShowHistory.Location = new System.Drawing.Point(63, 450);
            this.cmdShowHistory.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdShowHistory.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdShowHistory.Name = "cmdShowHistory";
            this.cmdShowHistory.Radius = 4;
            this.cmdShowHistory.ShowBase = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.Show;
            this.cmdShowHistory.Size = new System.Drawing.Size(274, 32);
            this.cmdShowHistory.SplitButton = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.NoSplit;
            this.cmdShowHistory.SplitDistance = 0;
            this.cmdShowHistory.TabIndex = 1;
            this.cmdShowHistory.Text = "我已经扫码授权完成";
            this.cmdShowHistory.Title = "";
            this.cmdShowHistory.UseVisualStyleBackColor = true;
            this.cmdShowHistory.Click += new System.EventHandler(this.cmdShowHistory_Click);
            // 
            // tmeDelayShowCode
            // 
            this.tmeDelayShowCode.Interval = 1;
            this.tmeDelayShowCode.Tick += new System.EventHandler(this.tmeDelayShowCode_Tick);
            // 
            // frmLoginScan
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(419, 493);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.cmdShowHistory);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLoginScan";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "用手机微信扫码，授权查看订单列表";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDecsPassword_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmLoginScan_FormClosed);
            this.Load += new System.EventHandler(this.frmTreeConfig_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer timer1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdShowHistory;
        private System.Windows.Forms.Timer tmeDelayShowCode;
        private DevExpress.XtraEditors.LabelControl lblPrompt2;
        private DevExpress.XtraEditors.LabelControl lblPrompt1;
        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdRetry;
    }
}
