using System;
using System.Drawing;

namespace Solrerex.MyType.ExcelSheet2024
{
    partial class UCTextCellControl
    {
        private void InitializeComponent()
        {
            this.SuspendLayout();
            mTextEdit.Location = new Point(0, 0);
            mTextEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Controls.Add(mTextEdit);
            this.Size = new Size(107, 56);
            this.SizeChanged += new EventHandler(this.UCTextCellControl_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
