/*
 * A user control wrapping one read-only CheckEdit that stays centred in the control. It forwards
 * the editor's clicks as onCheckEditClicked. Because the editor is read-only, a click does not
 * toggle it here. The owner reacts to the event and sets Checked, which only code in this assembly
 * can set.
 */
using System;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using System.Drawing;

namespace Solrerex.MyType.TreeExcel
{
    public class UCCheckEdit : DevExpress.XtraEditors.XtraUserControl
    {
        public UCCheckEdit()
        {
            InitializeComponent();
            // Auto-sizing is turned off so the widths set through CheckEditWidth and the designer
            // stay in place for the centring below.
            this.checkEdit1.AutoSizeInLayoutControl = false;
            checkEdit1.Properties.AutoWidth = false;
            checkEdit1.Properties.AutoHeight = false;
            checkEdit1.Click += new System.EventHandler(this.CheckEdit1_Click);
        }

        /// <summary>
        /// Passes this control rather than the inner editor, so handlers can tell which instance of
        /// the wrapper raised the event.
        /// </summary>
        private void CheckEdit1_Click(object sender, System.EventArgs e)
        {
            if (onCheckEditClicked != null)
            {
                onCheckEditClicked(this);
            }
        }

        private System.ComponentModel.IContainer components;
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool Checked
        {
            get
            {
                return checkEdit1.Checked;
            }
            internal set
            {
                checkEdit1.Checked = value;
            }
        }
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        internal Font CheckeditFont
        {
            set
            {
                checkEdit1.Properties.Appearance.Font = value;
                checkEdit1.Properties.Appearance.Options.UseFont = true;
            }
        }
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        internal int CheckEditWidth
        {
            set
            {
                this.checkEdit1.Width = value;
            }
        }
        /// <summary>
        /// Centring uses integer division. At the designer size of 107x56 with a 100x21 editor,
        /// Left = (107-100)/2 = 3 and Top = (56-21)/2 = 17. This runs only when the control itself
        /// resizes, so setting CheckEditWidth alone does not recentre the editor.
        /// </summary>
        private void UCCheckEdit_SizeChanged(object sender, System.EventArgs e)
        {
            checkEdit1.Left = (this.Width - checkEdit1.Width) / 2;
            checkEdit1.Top = (this.Height - checkEdit1.Height) / 2;
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point(0, 15);
            this.checkEdit1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "";
            this.checkEdit1.Properties.ReadOnly = true;
            this.checkEdit1.Size = new System.Drawing.Size(100, 21);
            this.checkEdit1.TabIndex = 1;
            // 
            // UCCheckEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkEdit1);
            this.Name = "UCCheckEdit";
            this.Size = new System.Drawing.Size(107, 56);
            this.SizeChanged += new System.EventHandler(this.UCCheckEdit_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        internal event Action<UCCheckEdit> onCheckEditClicked;
    }
}
