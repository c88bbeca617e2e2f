/*
 * A user control, 167 by 27, showing one label at offset (5, 4); the label starts with its
 * designer text, and HolderCellControl changes it only through Holder.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// 负责人
    /// </summary>
    public class UCHolder : DevExpress.XtraEditors.XtraUserControl
    {
        private IContainer components = null;
        private Label label1;

        public UCHolder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only: an empty string is ignored, so the label keeps its designer text or a
        /// previous value.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string Holder
        {
            set
            {
                if (value != "")
                {
                    label1.Text = value;
                }
            }
        }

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
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "负责人";
            // 
            // UCHolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Name = "UCHolder";
            this.Size = new System.Drawing.Size(167, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
