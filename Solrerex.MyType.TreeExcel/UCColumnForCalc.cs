/*
 * Shows a drop-down for choosing the column a calculation refers to: two fixed entries followed by
 * the lettered columns A to R, each shown with its tree-list caption when that differs from the
 * letter. IniColumnsData fills the list and three lookup dictionaries. It must run before
 * AbsoluteIndex is set, because the setter reads those dictionaries. The AbsoluteIndex setter and
 * a user's selection both write the same stored absolute index, and mIsLoading keeps a selection
 * made by code from running the change handler. Entering or double-clicking the editor starts a
 * 100 ms one-shot timer that opens the popup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using DevExpress.XtraTreeList.Columns;

using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.TreeExcel
{

    public class UCColumnForCalc : UserControl
    {

        /// <summary>
        /// Maps a combo item index to its key: "FormulaColumn", "TopicColumn" or a single column
        /// letter. The change handler tells letter items apart by a key length of 1.
        /// </summary>
        private Dictionary<Int32, String> aryItems_Index_Caption_1;
        /// <summary>
        /// Reverse of the item-to-key map, from key to combo item index, built in the same loop.
        /// </summary>
        private Dictionary<String, Int32> aryItems_Caption_Index_1;
        /// <summary>
        /// Maps an absolute column index to its combo item index: 1 for the formula entry, 3 for
        /// the topic entry and each letter's computed index. The AbsoluteIndex setter selects
        /// through this map.
        /// </summary>
        private Dictionary<Int32, Int32> aryItems_ColumnIndex_ComboxIndex_1;

        /// <summary>
        /// True while code changes the selection, so comboBoxEdit1_EditValueChanged and the popup
        /// handlers return at once.
        /// </summary>
        private Boolean mIsLoading;
        private IContainer components;
        private ComboBoxEdit comboBoxEdit1;
        private Timer tmrDelayShowPopup;

        public UCColumnForCalc()
        {
            InitializeComponent();
        }

        internal void IniColumnsData(TreeListColumnCollection FolderColumns)
        {

            // Saves the current flag so the finally block restores it instead of clearing it,
            // which keeps an enclosing loading scope intact.
            Boolean IsLoading = mIsLoading;
            try
            {
                mIsLoading = true;
                // Each call creates fresh dictionaries and clears the combo items below, so
                // calling again replaces the entries rather than adding duplicate keys.
                aryItems_Index_Caption_1 = new Dictionary<Int32, String>();
                aryItems_Caption_Index_1 = new Dictionary<String, Int32>();
                aryItems_ColumnIndex_ComboxIndex_1 = new Dictionary<int, Int32>();

                Int32 iCurIndex;

                DevExpress.XtraEditors.Controls.ComboBoxItemCollection comboBoxListItems = comboBoxEdit1.Properties.Items;
                comboBoxListItems.Clear();
                comboBoxListItems.Clear();

                String strValue;
                String key;
                strValue = "公式所在列";
                key = "FormulaColumn";
                // Add returns the new item's position, so on the cleared list this entry is item 0
                // and the topic entry is item 1. The change handler relies on those two positions.
                iCurIndex = comboBoxListItems.Add(strValue);
                aryItems_Index_Caption_1.Add(iCurIndex, key);
                aryItems_Caption_Index_1.Add(key, iCurIndex);
                aryItems_ColumnIndex_ComboxIndex_1.Add(1, iCurIndex);

                strValue = "主题列：内容为数字或将分值放在()中并放在最后";
                key = "TopicColumn";
                iCurIndex = comboBoxListItems.Add(strValue);
                aryItems_Index_Caption_1.Add(iCurIndex, key);
                aryItems_Caption_Index_1.Add(key, iCurIndex);
                aryItems_ColumnIndex_ComboxIndex_1.Add(3, iCurIndex);

                Int32 columnAbsoluteIndex;

                // Char codes 65 to 82 are 'A' to 'R', which gives 18 letter items at combo
                // positions 2 to 19. A letter's absolute index is its offset from 'A' plus
                // UCDecsDocument.ColumnAAbsoluteIndex, so 'C' becomes 2 plus that base.
                for (Int32 i = 65; i <= 82; i++)
                {
                    Char c = (char)i;
                    String cString = c.ToString();
                    key = cString;
                    columnAbsoluteIndex = (char.Parse(key) - 65) + UCDecsDocument.ColumnAAbsoluteIndex;
                    // FolderColumns must hold a column at every computed index. An out-of-range
                    // index throws, the catch logs it, and the list stays filled only up to the
                    // failing letter.
                    String cOrginalCaption = FolderColumns[columnAbsoluteIndex].Caption;
                    // A caption equal to the letter shows just the letter, and any other caption
                    // is appended, so a column B captioned Score displays as B：Score.
                    if (cOrginalCaption != cString)
                    {
                        strValue = cString + "：" + cOrginalCaption;
                    }
                    else
                    {
                        strValue = cString;
                    }
                    iCurIndex = comboBoxListItems.Add(strValue);
                    aryItems_Index_Caption_1.Add(iCurIndex, key);
                    aryItems_Caption_Index_1.Add(key, iCurIndex);
                    aryItems_ColumnIndex_ComboxIndex_1.Add(columnAbsoluteIndex, iCurIndex);
                }

                // This runs while mIsLoading is true, so the change handler ignores it and
                // mAbsoluteIndex keeps its earlier value, which is -1 before any set.
                comboBoxEdit1.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                mIsLoading = IsLoading;
            }
        }

        /// <summary>
        /// Absolute column index of the current choice: 1 for the formula entry, 3 for the topic
        /// entry, otherwise a letter's computed index. It stays -1 until code or the user sets it.
        /// </summary>
        private Int32 mAbsoluteIndex = -1;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Int32 AbsoluteIndex
        {
            get
            {
                return mAbsoluteIndex;
            }
            set
            {

                try
                {
                    mIsLoading = true;

                    // Normalises the input to a value that has an item. Values below 1, exactly 2
                    // or above 23 all become 1, and 4 or 5 become 3. Values from 6 to 23 pass
                    // unchanged and must equal some letter's computed index.
                    if (value < 1)
                    {
                        value = 1;
                    }
                    if (value == 2)
                    {
                        value = 1;
                    }
                    if (value > 23)
                    {
                        value = 1;
                    }
                    else if (value > 3 && value < 6)
                    {
                        value = 3;
                    }

                    // The value is stored before the lookup. A value with no matching item is
                    // still kept, while the lookup throws, the catch logs it and the selection
                    // stays as it was.
                    mAbsoluteIndex = value;

                    Int32 iCurIndex = aryItems_ColumnIndex_ComboxIndex_1[value];
                    comboBoxEdit1.SelectedIndex = iCurIndex;
                }
                catch (Exception ex)
                {
                    Logger.WriteAppErrorLog(ex);
                }
                finally
                {
                    // Sets the flag to false rather than restoring a saved value.
                    mIsLoading = false;
                }
            }
        }

        private void comboBoxEdit1_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (mIsLoading) { return; }

                Int32 iCurSelectedIndex = comboBoxEdit1.SelectedIndex;

                // Items from position 2 on are letters. Their key is turned back into an absolute
                // index with the same formula IniColumnsData used.
                if (iCurSelectedIndex >= 2)
                {
                    String sKey = aryItems_Index_Caption_1[iCurSelectedIndex];
                    if (sKey.Length == 1)
                    {
                        mAbsoluteIndex = (char.Parse((String)sKey) - 65) + UCDecsDocument.ColumnAAbsoluteIndex;
                    }
                }
                else if (iCurSelectedIndex < 0)
                {
                    // When nothing is selected (index -1), the control falls back to the first
                    // item.
                    comboBoxEdit1.SelectedIndex = 0;
                    return;
                }
                else
                {
                    // Position 1 is the topic entry with absolute index 3, and position 0 is the
                    // formula entry with absolute index 1, matching the values the setter accepts.
                    if (iCurSelectedIndex == 1)
                    {
                        mAbsoluteIndex = 3;
                    }
                    else
                    {
                        mAbsoluteIndex = 1;
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Returns the displayed item text, which for a letter can include the caption suffix, not
        /// only the key.
        /// </summary>
        internal String GetText()
        {
            return comboBoxEdit1.Text;
        }

        private void ComboBoxEdit1_Enter(object sender, EventArgs e)
        {
            try
            {
                if (mIsLoading) { return; }
                // Starts the delay timer, and its first tick about 100 ms later opens the popup.
                tmrDelayShowPopup.Enabled = true;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void tmrDelayShowPopup_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer is disabled before ShowPopup, so it fires once per Enter or
                // DoubleClick.
                tmrDelayShowPopup.Enabled = false;
                comboBoxEdit1.ShowPopup();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void ComboBoxEdit1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (mIsLoading) { return; }
                tmrDelayShowPopup.Enabled = true;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Disposing the components container also disposes the timer, which was created inside it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrDelayShowPopup = new System.Windows.Forms.Timer(this.components);
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tmrDelayShowPopup
            // 
            this.tmrDelayShowPopup.Interval = 100;
            this.tmrDelayShowPopup.Tick += new System.EventHandler(this.tmrDelayShowPopup_Tick);
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxEdit1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.comboBoxEdit1.Location = new System.Drawing.Point(0, 0);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Appearance.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxEdit1.Properties.Appearance.Options.UseFont = true;
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Size = new System.Drawing.Size(348, 22);
            this.comboBoxEdit1.TabIndex = 22;
            this.comboBoxEdit1.EditValueChanged += new System.EventHandler(this.comboBoxEdit1_EditValueChanged);
            this.comboBoxEdit1.Enter += new System.EventHandler(this.ComboBoxEdit1_Enter);
            this.comboBoxEdit1.DoubleClick += new System.EventHandler(this.ComboBoxEdit1_DoubleClick);
            // 
            // UCColumnForFormula
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxEdit1);
            this.Name = "UCColumnForFormula";
            this.Size = new System.Drawing.Size(348, 23);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }

}
