namespace Solrerex.MyType.TreeExcel
{
    partial class frmWhichComputer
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
            cmdBuyOK = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            groupControl2 = new DevExpress.XtraEditors.GroupControl();
            rgpCurrentType = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)groupControl2).BeginInit();
            groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)rgpCurrentType.Properties).BeginInit();
            SuspendLayout();
            // 
            // cmdBuyOK
            // 
            cmdBuyOK.Arrow = Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.None;
            cmdBuyOK.BackColor = Color.Transparent;
            cmdBuyOK.ColorBase = Color.FromArgb(186, 209, 240);
            cmdBuyOK.ColorBaseStroke = Color.FromArgb(152, 187, 213);
            cmdBuyOK.ColorOn = Color.FromArgb(255, 214, 78);
            cmdBuyOK.ColorOnStroke = Color.FromArgb(196, 177, 118);
            cmdBuyOK.ColorPress = Color.FromArgb(255, 128, 0);
            cmdBuyOK.ColorPressStroke = Color.FromArgb(128, 64, 0);
            cmdBuyOK.FadingSpeed = 20;
            cmdBuyOK.FlatAppearance.BorderSize = 0;
            cmdBuyOK.FlatStyle = FlatStyle.Flat;
            cmdBuyOK.Font = new Font("Segoe UI", 15F);
            cmdBuyOK.ForeColor = Color.DarkBlue;
            cmdBuyOK.GroupPos = Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.None;
            cmdBuyOK.ImageAlign = ContentAlignment.MiddleLeft;
            cmdBuyOK.ImageLocation = Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Default;
            cmdBuyOK.ImageOffset = 2;
            cmdBuyOK.IsPressed = false;
            cmdBuyOK.KeepPress = false;
            cmdBuyOK.Location = new Point(62, 197);
            cmdBuyOK.MaxImageSize = new Point(0, 0);
            cmdBuyOK.MenuPos = new Point(0, 0);
            cmdBuyOK.Name = "cmdBuyOK";
            cmdBuyOK.Radius = 4;
            cmdBuyOK.ShowBase = Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.Gradiant;
            cmdBuyOK.Size = new Size(286, 32);
            cmdBuyOK.SplitButton = Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.None;
            cmdBuyOK.SplitDistance = 0;
            cmdBuyOK.TabIndex = 1;
            cmdBuyOK.Text = "确定";
            cmdBuyOK.Title = "";
            cmdBuyOK.UseVisualStyleBackColor = true;
            cmdBuyOK.Click += cmdBuyOK_Click;
            // 
            // groupControl2
            // 
            groupControl2.Controls.Add(rgpCurrentType);
            groupControl2.Location = new Point(15, 12);
            groupControl2.Name = "groupControl2";
            groupControl2.Size = new Size(372, 157);
            groupControl2.TabIndex = 26;
            groupControl2.Text = "在哪台电脑上使用注册码";
            // 
            // rgpCurrentType
            // 
            rgpCurrentType.EditValue = (short)1;
            rgpCurrentType.Location = new Point(6, 32);
            rgpCurrentType.Margin = new Padding(2);
            rgpCurrentType.Name = "rgpCurrentType";
            rgpCurrentType.Properties.Appearance.BackColor = Color.Transparent;
            rgpCurrentType.Properties.Appearance.Font = new Font("Tahoma", 12F);
            rgpCurrentType.Properties.Appearance.Options.UseBackColor = true;
            rgpCurrentType.Properties.Appearance.Options.UseFont = true;
            rgpCurrentType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            rgpCurrentType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem((short)1, "当前电脑"), new DevExpress.XtraEditors.Controls.RadioGroupItem((short)2, "其它电脑") });
            rgpCurrentType.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Column;
            rgpCurrentType.Size = new Size(263, 92);
            rgpCurrentType.TabIndex = 29;
            // 
            // frmWhichComputer
            // 
            Appearance.Options.UseFont = true;
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(403, 248);
            ControlBox = false;
            Controls.Add(groupControl2);
            Controls.Add(cmdBuyOK);
            Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmWhichComputer";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "选择注册码要用在哪台电脑";
            FormClosing += frmDecsPassword_FormClosing;
            Load += frmTreeConfig_Load;
            ((System.ComponentModel.ISupportInitialize)groupControl2).EndInit();
            groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)rgpCurrentType.Properties).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdBuyOK;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.RadioGroup rgpCurrentType;
    }
}
