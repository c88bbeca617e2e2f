using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Solrerex.Common.Controls.RibbonButtonMenu;
using System.Drawing;
using System.Windows.Forms;

namespace Solrerex.MyType.TreeExcel
{
    partial class frmYearPlan {
        private System.ComponentModel.IContainer components;
        private RibbonMenuButton cmdOK;
        private System.Windows.Forms.Timer timer1;
        private RadioGroup radioGroup4;
        private GroupControl groupControl1;
        private LabelControl labelControl12;
        private ComboBoxEdit comboBoxEdit1;
        private CheckBox checkBox1;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.cmdOK = new RibbonMenuButton();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupControl1 = new GroupControl();
            this.checkBox1 = new CheckBox();
            this.labelControl12 = new LabelControl();
            this.comboBoxEdit1 = new ComboBoxEdit();
            this.radioGroup4 = new RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup4.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            this.cmdOK.Arrow = RibbonMenuButton.e_arrow.None;
            this.cmdOK.BackColor = Color.Transparent;
            this.cmdOK.ColorBase = Color.FromArgb(186, 209, 240);
            this.cmdOK.ColorBaseStroke = Color.FromArgb(152, 187, 213);
            this.cmdOK.ColorOn = Color.FromArgb(255, 214, 78);
            this.cmdOK.ColorOnStroke = Color.FromArgb(196, 177, 118);
            this.cmdOK.ColorPress = Color.FromArgb(255, 128, 0);
            this.cmdOK.ColorPressStroke = Color.FromArgb(128, 64, 0);
            this.cmdOK.FadingSpeed = 20;
            this.cmdOK.FlatAppearance.BorderSize = 0;
            this.cmdOK.FlatStyle = FlatStyle.Flat;
            this.cmdOK.Font = new Font("Segoe UI", 15F);
            this.cmdOK.ForeColor = Color.DarkBlue;
            this.cmdOK.GroupPos = RibbonMenuButton.e_groupPos.None;
            this.cmdOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.cmdOK.ImageLocation = RibbonMenuButton.e_imagelocation.Left;
            this.cmdOK.ImageOffset = 2;
            this.cmdOK.IsPressed = false;
            this.cmdOK.KeepPress = false;
            this.cmdOK.Location = new Point(184, 246);
            this.cmdOK.MaxImageSize = new Point(0, 0);
            this.cmdOK.MenuPos = new Point(0, 0);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Radius = 4;
            this.cmdOK.ShowBase = RibbonMenuButton.e_showbase.No;
            this.cmdOK.Size = new Size(112, 32);
            this.cmdOK.SplitButton = RibbonMenuButton.e_splitbutton.No;
            this.cmdOK.SplitDistance = 0;
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "确 定";
            this.cmdOK.Title = "";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.checkBox1);
            this.groupControl1.Controls.Add(this.labelControl12);
            this.groupControl1.Controls.Add(this.comboBoxEdit1);
            this.groupControl1.Controls.Add(this.radioGroup4);
            this.groupControl1.Location = new Point(29, 12);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(398, 214);
            this.groupControl1.TabIndex = 26;
            this.groupControl1.Text = "年的第一个日历星期";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = CheckState.Checked;
            this.checkBox1.Font = new Font("宋体", 11F);
            this.checkBox1.Location = new Point(24, 176);
            this.checkBox1.Margin = new Padding(2, 3, 2, 3);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(116, 19);
            this.checkBox1.TabIndex = 27;
            this.checkBox1.Text = "按月划分周数";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelControl12.Appearance.Options.UseFont = true;
            this.labelControl12.Location = new Point(15, 40);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new Size(48, 16);
            this.labelControl12.TabIndex = 27;
            this.labelControl12.Text = "年份：";
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.ImeMode = ImeMode.Disable;
            this.comboBoxEdit1.Location = new Point(69, 37);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Appearance.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxEdit1.Properties.Appearance.Options.UseFont = true;
            this.comboBoxEdit1.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.comboBoxEdit1.Size = new Size(103, 22);
            this.comboBoxEdit1.TabIndex = 28;
            // 
            // radioGroup4
            // 
            this.radioGroup4.EditValue = ((byte)(1));
            this.radioGroup4.Location = new Point(15, 78);
            this.radioGroup4.Name = "radioGroup4";
            this.radioGroup4.Properties.Appearance.BackColor = Color.Transparent;
            this.radioGroup4.Properties.Appearance.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.radioGroup4.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroup4.Properties.Appearance.Options.UseFont = true;
            this.radioGroup4.Properties.BorderStyle = BorderStyles.NoBorder;
            this.radioGroup4.Properties.Items.AddRange(new RadioGroupItem[] {
            new RadioGroupItem(((byte)(1)), "第一个星期四"),
            new RadioGroupItem(((byte)(2)), "第一个满4天的周"),
            new RadioGroupItem(((byte)(3)), "第一个全周")});
            this.radioGroup4.Properties.ItemsLayout = RadioGroupItemsLayout.Column;
            this.radioGroup4.Properties.ItemVertAlignment = RadioItemVertAlignment.Top;
            this.radioGroup4.Size = new Size(207, 92);
            this.radioGroup4.TabIndex = 25;
            // 
            // frmYearPlan
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(457, 290);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.cmdOK);
            this.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmYearPlan";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "按周数生成年度计划";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.frmDecsPassword_FormClosing);
            this.Load += new System.EventHandler(this.frmTreeConfig_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup4.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
