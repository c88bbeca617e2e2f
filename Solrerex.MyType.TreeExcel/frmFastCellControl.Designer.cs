namespace Solrerex.MyType.TreeExcel
{
    partial class frmFastCellControl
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.rgShowType = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.cmdOK = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.CmdCancel = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.cmdClearConfig = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            this.adornerUIManager1 = new DevExpress.Utils.VisualEffects.AdornerUIManager(this.components);
            this.groupControl8 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.UCColumnForCellControl1 = new UCColumnForCellControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lblCurrentRowTopic = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgShowType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.adornerUIManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Appearance.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl1.Appearance.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.memoEdit1);
            this.groupControl1.Controls.Add(this.rgShowType);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.labelControl7);
            this.groupControl1.Location = new System.Drawing.Point(8, 106);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(362, 218);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "输入组件";
            // 
            // memoEdit1
            // 
            this.memoEdit1.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.memoEdit1.Location = new System.Drawing.Point(12, 72);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Properties.Appearance.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.memoEdit1.Properties.Appearance.Options.UseFont = true;
            this.memoEdit1.Size = new System.Drawing.Size(339, 104);
            this.memoEdit1.TabIndex = 5;
            this.memoEdit1.EditValueChanged += new System.EventHandler(this.memoEdit1_EditValueChanged);
            this.memoEdit1.DoubleClick += new System.EventHandler(this.memoEdit1_DoubleClick);
            // 
            // rgShowType
            // 
            this.rgShowType.Location = new System.Drawing.Point(1, 26);
            this.rgShowType.Name = "rgShowType";
            this.rgShowType.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgShowType.Properties.Appearance.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rgShowType.Properties.Appearance.Options.UseBackColor = true;
            this.rgShowType.Properties.Appearance.Options.UseFont = true;
            this.rgShowType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgShowType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((byte)(1)), "多选一"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((byte)(2)), "多个勾选框"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((byte)(3)), "下拉框"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((byte)(4)), "树结构公式")});
            this.rgShowType.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Flow;
            this.rgShowType.Size = new System.Drawing.Size(386, 26);
            this.rgShowType.TabIndex = 3;
            this.rgShowType.SelectedIndexChanged += new System.EventHandler(this.rgShowType_SelectedIndexChanged);
            this.rgShowType.EditValue = ((byte)(1));
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Font = new System.Drawing.Font("宋体", 9F);
            this.labelControl4.Appearance.Options.UseFont = true;
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl4.Location = new System.Drawing.Point(47, 200);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(264, 12);
            this.labelControl4.TabIndex = 2;
            this.labelControl4.Text = "2. 选项的分值放在()内并放在选项的最后。例：好(5)";
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Font = new System.Drawing.Font("宋体", 9F);
            this.labelControl7.Appearance.Options.UseFont = true;
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl7.Location = new System.Drawing.Point(12, 182);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(336, 12);
            this.labelControl7.TabIndex = 2;
            this.labelControl7.Text = "说明：1. 用换行(按Enter键) 或;来区隔选择项。例：好;中;差";
            // 
            // cmdOK
            // 
            this.cmdOK.Arrow = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.None;
            this.cmdOK.BackColor = System.Drawing.Color.Transparent;
            this.cmdOK.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.cmdOK.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.cmdOK.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.cmdOK.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.cmdOK.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.cmdOK.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cmdOK.FadingSpeed = 20;
            this.cmdOK.FlatAppearance.BorderSize = 0;
            this.cmdOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdOK.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmdOK.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdOK.GroupPos = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.None;
            this.cmdOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdOK.ImageLocation = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.None;
            this.cmdOK.ImageOffset = 0;
            this.cmdOK.IsPressed = false;
            this.cmdOK.KeepPress = false;
            this.cmdOK.Location = new System.Drawing.Point(164, 339);
            this.cmdOK.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdOK.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Radius = 4;
            this.cmdOK.ShowBase = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.Yes;
            this.cmdOK.Size = new System.Drawing.Size(84, 33);
            this.cmdOK.SplitButton = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.No;
            this.cmdOK.SplitDistance = 0;
            this.cmdOK.TabIndex = 22;
            this.cmdOK.Text = "更新";
            this.cmdOK.Title = "";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // CmdCancel
            // 
            this.CmdCancel.Arrow = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.None;
            this.CmdCancel.BackColor = System.Drawing.Color.Transparent;
            this.CmdCancel.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.CmdCancel.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.CmdCancel.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.CmdCancel.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.CmdCancel.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.CmdCancel.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.CmdCancel.FadingSpeed = 20;
            this.CmdCancel.FlatAppearance.BorderSize = 0;
            this.CmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmdCancel.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CmdCancel.ForeColor = System.Drawing.Color.DarkBlue;
            this.CmdCancel.GroupPos = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.None;
            this.CmdCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmdCancel.ImageLocation = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.None;
            this.CmdCancel.ImageOffset = 0;
            this.CmdCancel.IsPressed = false;
            this.CmdCancel.KeepPress = false;
            this.CmdCancel.Location = new System.Drawing.Point(801, 581);
            this.CmdCancel.MaxImageSize = new System.Drawing.Point(0, 0);
            this.CmdCancel.MenuPos = new System.Drawing.Point(0, 0);
            this.CmdCancel.Name = "CmdCancel";
            this.CmdCancel.Radius = 4;
            this.CmdCancel.ShowBase = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.Yes;
            this.CmdCancel.Size = new System.Drawing.Size(84, 33);
            this.CmdCancel.SplitButton = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.No;
            this.CmdCancel.SplitDistance = 0;
            this.CmdCancel.TabIndex = 22;
            this.CmdCancel.Text = "取消";
            this.CmdCancel.Title = "";
            this.CmdCancel.UseVisualStyleBackColor = true;
            this.CmdCancel.Visible = false;
            this.CmdCancel.Click += new System.EventHandler(this.CmdCancel_Click);
            // 
            // cmdClearConfig
            // 
            this.cmdClearConfig.Arrow = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.None;
            this.cmdClearConfig.BackColor = System.Drawing.Color.Transparent;
            this.cmdClearConfig.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.cmdClearConfig.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.cmdClearConfig.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.cmdClearConfig.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.cmdClearConfig.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.cmdClearConfig.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.cmdClearConfig.FadingSpeed = 20;
            this.cmdClearConfig.FlatAppearance.BorderSize = 0;
            this.cmdClearConfig.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdClearConfig.Font = new System.Drawing.Font("宋体", 12.25F);
            this.cmdClearConfig.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdClearConfig.GroupPos = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.None;
            this.cmdClearConfig.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdClearConfig.ImageLocation = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Left;
            this.cmdClearConfig.ImageOffset = 2;
            this.cmdClearConfig.IsPressed = false;
            this.cmdClearConfig.KeepPress = false;
            this.cmdClearConfig.Location = new System.Drawing.Point(562, 339);
            this.cmdClearConfig.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdClearConfig.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdClearConfig.Name = "ribbonMenuButton1";
            this.cmdClearConfig.Radius = 4;
            this.cmdClearConfig.ShowBase = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.Yes;
            this.cmdClearConfig.Size = new System.Drawing.Size(154, 27);
            this.cmdClearConfig.SplitButton = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.No;
            this.cmdClearConfig.SplitDistance = 0;
            this.cmdClearConfig.TabIndex = 25;
            this.cmdClearConfig.Text = "删除输入组件";
            this.toolTipController1.SetTitle(this.cmdClearConfig, "取消过滤，恢复过滤前所显示的行");
            this.cmdClearConfig.Title = "清除上述条件的单元格控件的设置";
            this.cmdClearConfig.UseVisualStyleBackColor = true;
            this.cmdClearConfig.Click += new System.EventHandler(this.cmdClearConfig_Click);
            // 
            // groupControl8
            // 
            this.groupControl8.Location = new System.Drawing.Point(275, 806);
            this.groupControl8.Name = "groupControl8";
            this.groupControl8.Size = new System.Drawing.Size(579, 40);
            this.groupControl8.TabIndex = 23;
            this.groupControl8.Text = "条件1-列：(能且只能指定一个列)";
            // 
            // groupControl2
            // 
            this.groupControl2.Appearance.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl2.Appearance.Options.UseFont = true;
            this.groupControl2.Controls.Add(this.UCColumnForCellControl1);
            this.groupControl2.Controls.Add(this.labelControl12);
            this.groupControl2.Controls.Add(this.labelControl1);
            this.groupControl2.Controls.Add(this.lblCurrentRowTopic);
            this.groupControl2.Controls.Add(this.labelControl3);
            this.groupControl2.Location = new System.Drawing.Point(8, 1);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(719, 99);
            this.groupControl2.TabIndex = 24;
            this.groupControl2.Text = "单个单元格";
            // 
            // UCColumnForCellControl1
            // 
            this.UCColumnForCellControl1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.UCColumnForCellControl1.Location = new System.Drawing.Point(70, 61);
            this.UCColumnForCellControl1.Name = "comboBoxEdit1";
            this.UCColumnForCellControl1.Size = new System.Drawing.Size(281, 22);
            this.UCColumnForCellControl1.TabIndex = 21;
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl12.Appearance.Options.UseFont = true;
            this.labelControl12.Location = new System.Drawing.Point(36, 65);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(32, 16);
            this.labelControl12.TabIndex = 2;
            this.labelControl12.Text = "列：";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(17, 34);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(0, 14);
            this.labelControl1.TabIndex = 0;
            // 
            // lblCurrentRowTopic
            // 
            this.lblCurrentRowTopic.Appearance.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentRowTopic.Appearance.Options.UseFont = true;
            this.lblCurrentRowTopic.Location = new System.Drawing.Point(81, 36);
            this.lblCurrentRowTopic.Name = "lblCurrentRowTopic";
            this.lblCurrentRowTopic.Size = new System.Drawing.Size(64, 16);
            this.lblCurrentRowTopic.TabIndex = 2;
            this.lblCurrentRowTopic.Text = "当前行：";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Location = new System.Drawing.Point(5, 36);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(64, 16);
            this.labelControl3.TabIndex = 2;
            this.labelControl3.Text = "当前行：";
            // 
            // groupControl3
            // 
            this.groupControl3.Location = new System.Drawing.Point(376, 106);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(356, 218);
            this.groupControl3.TabIndex = 26;
            this.groupControl3.Text = "预览";
            // 
            // frmFastCellControl
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(739, 380);
            this.Controls.Add(this.groupControl3);
            this.Controls.Add(this.cmdClearConfig);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.CmdCancel);
            this.Controls.Add(this.groupControl8);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.groupControl1);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFastCellControl";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "单个单元格的输入组件设置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCellControl_FormClosing);
            this.Load += new System.EventHandler(this.frmCellControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgShowType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.adornerUIManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.RadioGroup rgShowType;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdOK;
        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton CmdCancel;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.Utils.VisualEffects.AdornerUIManager adornerUIManager1;
        private DevExpress.XtraEditors.GroupControl groupControl8;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private UCColumnForCellControl UCColumnForCellControl1;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl lblCurrentRowTopic;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdClearConfig;
        private DevExpress.XtraEditors.GroupControl groupControl3;
    }
}
