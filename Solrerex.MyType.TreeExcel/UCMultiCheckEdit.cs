/*
 * A user control that lays out one CheckEdit per item in a row and maps it to a
 * semicolon-separated cell value. Ini builds the boxes, ChangeCellValue sets their checked state
 * from a stored value, and a click on any box raises ValueChangedEvent with the joined text of the
 * state the click produces. Ini must run before ChangeCellValue, with the same item list, because
 * boxes are matched to items by index. The click handler treats every child control as a
 * CheckEdit, so only the boxes added by Ini may sit in Controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{
    [Serializable]
    public class UCMultiCheckEdit : DevExpress.XtraEditors.XtraUserControl
    {
        private System.ComponentModel.IContainer components;
        public UCMultiCheckEdit()
        {
            InitializeComponent();
        }

        private void UCMultiCheckEdit_Load(object sender, System.EventArgs e)
        {
        }


        internal event Action<object, string> ValueChangedEvent;
        /// <summary>
        /// Holds the boxes in item order so that index i matches item i in ChangeCellValue. Remove
        /// empties it on each Ini.
        /// </summary>
        private List<CheckEdit> mCheckEdits = new List<CheckEdit>();

        /// <summary>
        /// Each box is placed 1 pixel to the right of the previous one. The control is then sized
        /// to end at the last child's right edge and take its height. An empty item array leaves no
        /// children, so the size is kept.
        /// </summary>
        internal void Ini(Font font, string[] aryItems)
        {
            this.SuspendLayout();
            // Clears the previous boxes and their Click handlers so that a repeated Ini does not
            // stack old boxes or send duplicate events.
            Remove();
            int Left = 0;
            foreach (var strItem in aryItems)
            {
                CheckEdit checkEdit = GetCheckEdit(font);
                checkEdit.Text = strItem;
                checkEdit.Left = Left;
                Left = Left + checkEdit.Width + 1;
                mCheckEdits.Add(checkEdit);
                checkEdit.Visible = true;


            }

            if (this.Controls.Count > 0)
            {
                var ctrlLast = this.Controls[this.Controls.Count - 1];
                this.Width = ctrlLast.Left + ctrlLast.Width;
                this.Height = ctrlLast.Height;
            }
        }

        /// <summary>
        /// Boxes are detached and unhooked but not disposed here.
        /// </summary>
        private void Remove()
        {
            if (mCheckEdits.Count > 0)
            {
                foreach (var checkEdit in mCheckEdits)
                {
                    checkEdit.Click -= checkEdit_Click;
                    this.Controls.Remove(checkEdit);
                }
                mCheckEdits.Clear();
            }
        }


        /// <summary>
        /// An empty value unchecks every box. Items are compared exactly after trimming each part,
        /// so "A；C" with items [A, B, C] checks A and C. A box's Checked is written only when it
        /// differs from the new state.
        /// </summary>
        internal void ChangeCellValue(string CellValue, string[] aryItemContent)
        {
            string[] aryCellValue = default(string[]);
            bool IsNeed = CellValue != "";
            // The full-width semicolon is turned into the ASCII separator before splitting, so
            // both forms split the same way.
            CellValue = CellValue.Replace('；', ';');
            if (IsNeed)
            {
                aryCellValue = CellValue.Split(';');
            }

            int Count = aryItemContent.Length;
            for (int i = 0; i < Count; i++)
            {
                bool newChecked = false;
                if (IsNeed)
                {
                    foreach (var itemValue in aryCellValue)
                    {
                        if (itemValue.Trim() == aryItemContent[i])
                        {
                            newChecked = true;
                            break;
                        }
                    }

                }
                // Indexes by item position, so aryItemContent must not be longer than the box list
                // built by Ini.
                var checkEdit = mCheckEdits[i];
                if (checkEdit.Checked != newChecked)
                {
                    checkEdit.Checked = newChecked;
                }



            }
        }

        /// <summary>
        /// The box is created hidden with auto width, so its Width reflects its text and font
        /// before Ini uses it for layout. It is added to Controls here.
        /// </summary>
        private CheckEdit GetCheckEdit(Font font)
        {
            CheckEdit checkEdit = new CheckEdit();
            checkEdit.Visible = false;
            checkEdit.Font = font;
            checkEdit.Properties.AutoWidth = true;
            checkEdit.Click += new System.EventHandler(this.checkEdit_Click);


            this.Controls.Add(checkEdit);
            return checkEdit;
        }

        /// <summary>
        /// Applies the colour to every child box and then to the control itself.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public Color BackColorWyz
        {
            set
            {
                foreach (Control ctrl in this.Controls)
                {
                    ctrl.BackColor = value;
                }

                this.BackColor = value;
            }
        }


        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public Color ForeColorWyz
        {
            set
            {
                foreach (Control ctrl in this.Controls)
                {
                    ctrl.ForeColor = value;
                }

                this.ForeColor = value;
            }
        }

        /// <summary>
        /// Builds the text that the click will produce, rather than reading the state after it. The
        /// clicked box counts with its Checked inverted, and the others with their current state.
        /// With items A, B, C and only B checked, clicking A sends "A;B".
        /// </summary>
        private void checkEdit_Click(object sender, System.EventArgs e)
        {
            try
            {
                string ItemText = "";
                // The clicked box is found by its Left. Layout gives each box a distinct Left,
                // since each step adds at least 1 pixel.
                int iLeft = ((DevExpress.XtraEditors.CheckEdit)sender).Left;


                // Walks Controls in the order the boxes were added, so the joined text follows the
                // item order.
                foreach (Control ctrl in this.Controls)
                {
                    var checkEdit = (CheckEdit)ctrl;
                    bool IsChecked = false;
                    if (iLeft == checkEdit.Left)
                    {

                        IsChecked = !checkEdit.Checked;
                    }

                    else
                    {
                        IsChecked = checkEdit.Checked;
                    }
                    if (IsChecked)
                    {
                        if (ItemText == "")
                        {
                            ItemText = checkEdit.Text;
                        }
                        else
                        {
                            ItemText = ItemText + ";" + checkEdit.Text;

                        }
                    }
                }

                if (ValueChangedEvent != null)
                {
                    ValueChangedEvent(this, ItemText);
                }
            }
            catch (Exception exc)
            {
                Logger.WriteAppErrorLog(exc);
            }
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
            this.SuspendLayout();
            // 
            // UCMultiCheckEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UCMultiCheckEdit";
            this.Size = new System.Drawing.Size(328, 34);
            this.Load += new System.EventHandler(this.UCMultiCheckEdit_Load);
            this.ResumeLayout(false);
        }

        #endregion


    }
}
