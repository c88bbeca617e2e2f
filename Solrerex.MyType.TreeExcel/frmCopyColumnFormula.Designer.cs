using System.ComponentModel;
using DevExpress.XtraEditors;
using Solrerex.Common.Controls.RibbonButtonMenu;

namespace Solrerex.MyType.TreeExcel;

partial class frmCopyColumnFormula
{
    private IContainer components;
    private RibbonMenuButton cmdSave;
    private LabelControl labelControl12;
    private GroupControl groupControl1;
    private UCColumnForCellControl UCColumnForCellControl2;
    private UCColumnForCellControl UCColumnForCellControl1;
    private LabelControl labelControl1;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        cmdSave = new RibbonMenuButton();
        labelControl12 = new LabelControl();
        groupControl1 = new GroupControl();
        UCColumnForCellControl2 = new UCColumnForCellControl();
        UCColumnForCellControl1 = new UCColumnForCellControl();
        labelControl1 = new LabelControl();
        ((ISupportInitialize)groupControl1).BeginInit();
        groupControl1.SuspendLayout();
        SuspendLayout();
        // 
        // cmdSave
        // 
        cmdSave.Arrow = RibbonMenuButton.e_arrow.ToRight;
        cmdSave.BackColor = Color.Transparent;
        cmdSave.ColorBase = Color.FromArgb(186, 209, 240);
        cmdSave.ColorBaseStroke = Color.FromArgb(152, 187, 213);
        cmdSave.ColorOn = Color.FromArgb(255, 214, 78);
        cmdSave.ColorOnStroke = Color.FromArgb(196, 177, 118);
        cmdSave.ColorPress = Color.FromArgb(255, 128, 0);
        cmdSave.ColorPressStroke = Color.FromArgb(128, 64, 0);
        cmdSave.FadingSpeed = 20;
        cmdSave.FlatAppearance.BorderSize = 0;
        cmdSave.FlatStyle = FlatStyle.Flat;
        cmdSave.Font = new Font("Segoe UI", 15F);
        cmdSave.ForeColor = Color.DarkBlue;
        cmdSave.GroupPos = RibbonMenuButton.e_groupPos.None;
        cmdSave.ImageAlign = ContentAlignment.MiddleLeft;
        cmdSave.ImageLocation = RibbonMenuButton.e_imagelocation.Left;
        cmdSave.ImageOffset = 2;
        cmdSave.IsPressed = false;
        cmdSave.KeepPress = false;
        cmdSave.Location = new Point(121, 153);
        cmdSave.MaxImageSize = new Point(0, 0);
        cmdSave.MenuPos = new Point(0, 0);
        cmdSave.Name = "cmdSave";
        cmdSave.Radius = 4;
        cmdSave.ShowBase = RibbonMenuButton.e_showbase.No;
        cmdSave.Size = new Size(112, 32);
        cmdSave.SplitButton = RibbonMenuButton.e_splitbutton.No;
        cmdSave.SplitDistance = 0;
        cmdSave.TabIndex = 1;
        cmdSave.Text = "确 定";
        cmdSave.Title = "";
        cmdSave.UseVisualStyleBackColor = true;
        cmdSave.Click += cmdSave_Click;
        // 
        // labelControl12
        // 
        labelControl12.Appearance.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
        labelControl12.Appearance.Options.UseFont = true;
        labelControl12.Location = new Point(25, 41);
        labelControl12.Name = "labelControl12";
        labelControl12.Size = new Size(80, 16);
        labelControl12.TabIndex = 22;
        labelControl12.Text = "从哪一列：";
        // 
        // groupControl1
        // 
        groupControl1.Controls.Add(UCColumnForCellControl2);
        groupControl1.Controls.Add(UCColumnForCellControl1);
        groupControl1.Controls.Add(labelControl1);
        groupControl1.Controls.Add(labelControl12);
        groupControl1.Location = new Point(12, 4);
        groupControl1.Name = "groupControl1";
        groupControl1.Size = new Size(361, 128);
        groupControl1.TabIndex = 26;
        // 
        // UCColumnForCellControl2
        // 
        UCColumnForCellControl2.Location = new Point(120, 78);
        UCColumnForCellControl2.Name = "ucColumnForCalc2";
        UCColumnForCellControl2.Size = new Size(219, 27);
        UCColumnForCellControl2.TabIndex = 23;
        // 
        // UCColumnForCellControl1
        // 
        UCColumnForCellControl1.Location = new Point(120, 36);
        UCColumnForCellControl1.Name = "ucColumnForCalc1";
        UCColumnForCellControl1.Size = new Size(219, 23);
        UCColumnForCellControl1.TabIndex = 23;
        // 
        // labelControl1
        // 
        labelControl1.Appearance.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
        labelControl1.Appearance.Options.UseFont = true;
        labelControl1.Location = new Point(9, 78);
        labelControl1.Name = "labelControl1";
        labelControl1.Size = new Size(96, 16);
        labelControl1.TabIndex = 22;
        labelControl1.Text = "复制到此列：";
        // 
        // frmCopyColumnFormula
        // 
        Appearance.Options.UseFont = true;
        AutoScaleDimensions = new SizeF(8F, 16F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(384, 194);
        Controls.Add(groupControl1);
        Controls.Add(cmdSave);
        Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        KeyPreview = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmCopyColumnFormula";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "列的单元格公式复制";
        TopMost = true;
        FormClosing += frmDecsPassword_FormClosing;
        Load += frmTreeConfig_Load;
        KeyDown += frmDecsPassword_KeyDown;
        ((ISupportInitialize)groupControl1).EndInit();
        groupControl1.ResumeLayout(false);
        groupControl1.PerformLayout();
        ResumeLayout(false);
    }
}
