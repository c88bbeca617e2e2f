/*
 * Shows a drop-down for choosing the column a formula refers to and returns the choice as an
 * absolute column index. IniColumnsData builds the items for a given list type and keeps that type
 * for the AbsoluteIndex setter, which clamps its input according to the type before selecting.
 * IniColumnsData must run before any selection by code. Type 1 lists only the letters A to R. Type
 * 2 adds a blank entry and three topic entries, and any higher type adds the blank entry and one
 * topic entry. A user choice stores its index and raises OnColumnChanged, while a selection by
 * code sets mIsLoading so the handler stays silent. Entering or double-clicking the editor opens
 * the popup after a 100 ms timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Solrerex.EvneVan.Utility;
using DevExpress.XtraTreeList.Columns;

namespace Solrerex.MyType.TreeExcel
{

    public class UCColumnForFormula : UserControl
    {

        /// <summary>
        /// Maps a combo item index to its key: the blank entry, "Topic1" to "Topic3", or a column
        /// letter.
        /// </summary>
        private Dictionary<Int32, String> aryItems_Index_Caption_1;
        private Dictionary<String, Int32> aryItems_Caption_Index_1;
        /// <summary>
        /// Maps an absolute index to a combo item index: 0 for the blank entry, 1 to 3 for
        /// whichever topic entries exist, then each letter's computed index.
        /// </summary>
        private Dictionary<Int32, Int32> aryItems_ColumnIndex_ComboxIndex_1;
        /// <summary>
        /// Maps a combo item index to its absolute index. This is the reverse map the change
        /// handler reads.
        /// </summary>
        private Dictionary<Int32, Int32> aryItems_ComboxIndex_ColumnIndex_1;

        /// <summary>
        /// The list type passed to IniColumnsData. It decides which special entries exist and which
        /// clamp the AbsoluteIndex setter applies.
        /// </summary>
        private Byte mColumnListType;
        private Boolean mIsLoading;
        private IContainer components;
        private ComboBoxEdit comboBoxEdit1;
        private Timer tmrDelayShowPopup;

        /// <summary>
        /// Raised with this control and the absolute index, only after a selection the user makes.
        /// </summary>
        internal event Action<UCColumnForFormula, Int32> OnColumnChanged;

        public UCColumnForFormula()
        {
            InitializeComponent();
        }

        internal void IniColumnsData(TreeListColumnCollection FolderColumns, Byte ColumnListType)
        {

            try
            {
                mColumnListType = ColumnListType;
                aryItems_Index_Caption_1 = new Dictionary<Int32, String>();
                aryItems_Caption_Index_1 = new Dictionary<String, Int32>();
                aryItems_ColumnIndex_ComboxIndex_1 = new Dictionary<int, Int32>();
                aryItems_ComboxIndex_ColumnIndex_1 = new Dictionary<int, Int32>();
                // These locals refer to the same dictionary objects as the fields, so every Add
                // below fills the fields.
                Dictionary<Int32, String> aryItems_Index_Caption = aryItems_Index_Caption_1;
                Dictionary<String, Int32> aryItems_Caption_Index = aryItems_Caption_Index_1;
                Dictionary<Int32, Int32> aryItems_ColumnIndex_ComboxIndex = aryItems_ColumnIndex_ComboxIndex_1;
                Dictionary<int, Int32> aryItems_ComboxIndex_ColumnIndex = aryItems_ComboxIndex_ColumnIndex_1;




                Int32 iCurIndex;
                DevExpress.XtraEditors.Controls.ComboBoxItemCollection comboBoxListItems = comboBoxEdit1.Properties.Items;
                comboBoxListItems.Clear();
                comboBoxListItems.Clear();

                // Types above 1 start with a blank item mapped to absolute index 0, which
                // therefore becomes item 0.
                if (ColumnListType > 1)
                {

                    String strValue = "";
                    String keyNoValue = "";
                    iCurIndex = comboBoxListItems.Add(strValue);
                    aryItems_Index_Caption.Add(iCurIndex, keyNoValue);
                    aryItems_Caption_Index.Add(keyNoValue, iCurIndex);
                    aryItems_ColumnIndex_ComboxIndex.Add(0, iCurIndex);
                    aryItems_ComboxIndex_ColumnIndex.Add(iCurIndex, 0);
                }

                String strDisplay;
                String key;
                // Only type 2 adds these two topic entries, as items 1 and 2 with absolute indexes
                // 1 and 2.
                if (ColumnListType == 2)
                {
                    strDisplay = "主题列选取";
                    key = "Topic1";
                    iCurIndex = comboBoxListItems.Add(strDisplay);
                    aryItems_Index_Caption.Add(iCurIndex, key);
                    aryItems_Caption_Index.Add(key, iCurIndex);
                    aryItems_ColumnIndex_ComboxIndex.Add(1, iCurIndex);
                    aryItems_ComboxIndex_ColumnIndex.Add(iCurIndex, 1);

                    strDisplay = "主题列未选取";
                    key = "Topic2";
                    iCurIndex = comboBoxListItems.Add(strDisplay);
                    aryItems_Index_Caption.Add(iCurIndex, key);
                    aryItems_Caption_Index.Add(key, iCurIndex);
                    aryItems_ColumnIndex_ComboxIndex.Add(2, iCurIndex);
                    aryItems_ComboxIndex_ColumnIndex.Add(iCurIndex, 2);
                }

                // Every type above 1 gets this topic entry with absolute index 3. It is item 3
                // under type 2 and item 1 under type 3.
                if (ColumnListType > 1)
                {
                    strDisplay = "主题列：分值放在()中";
                    key = "Topic3";
                    iCurIndex = comboBoxListItems.Add(strDisplay);
                    aryItems_Index_Caption.Add(iCurIndex, key);
                    aryItems_Caption_Index.Add(key, iCurIndex);
                    aryItems_ColumnIndex_ComboxIndex.Add(3, iCurIndex);
                    aryItems_ComboxIndex_ColumnIndex.Add(iCurIndex, 3);
                }

                Int32 columnAbsoluteIndex;

                // Codes 65 to 82 are 'A' to 'R'. The 18 letters follow the special entries, so 'A'
                // is item 0 for type 1, item 4 for type 2 and item 2 for type 3. A letter's
                // absolute index is its offset from 'A' plus UCDecsDocument.ColumnAAbsoluteIndex.
                // Dictionary.Add throws if that index equals one the special entries already used,
                // and the catch logs it.
                for (Int32 i = 65; i <= 82; i++)
                {
                    Char c = (char)i;
                    String cString = c.ToString();
                    key = cString;
                    columnAbsoluteIndex = (char.Parse(key) - 65) + UCDecsDocument.ColumnAAbsoluteIndex;
                    // FolderColumns must hold every computed index. Otherwise the exception is
                    // logged and the list ends at the failing letter.
                    String cOrginalCaption = FolderColumns[columnAbsoluteIndex].Caption;
                    // Only a caption that differs from the letter is appended, for example E：Name
                    // for a column E captioned Name.
                    if (cOrginalCaption != cString)
                    {
                        strDisplay = cString + "：" + cOrginalCaption;
                    }
                    else
                    {
                        strDisplay = cString;
                    }
                    iCurIndex = comboBoxListItems.Add(strDisplay);
                    aryItems_Index_Caption.Add(iCurIndex, key);
                    aryItems_Caption_Index.Add(key, iCurIndex);
                    aryItems_ColumnIndex_ComboxIndex.Add(columnAbsoluteIndex, iCurIndex);
                    aryItems_ComboxIndex_ColumnIndex.Add(iCurIndex, columnAbsoluteIndex);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Selects the item with the given key, either a letter or "Topic1" to "Topic3". The flag
        /// keeps the change handler from running, so mAbsoluteIndex stays as it was and no event
        /// fires. A key the current list type did not build throws, and the error is logged.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal String ColumnOriginalCation
        {
            set
            {
                try
                {
                    mIsLoading = true;
                    Int32 iCurIndex = aryItems_Caption_Index_1[value];
                    comboBoxEdit1.SelectedIndex = iCurIndex;
                }
                catch (Exception ex)
                {
                    Logger.WriteAppErrorLog(ex);
                }
                finally
                {
                    mIsLoading = false;
                }
            }
        }

        /// <summary>
        /// Absolute index of the current choice. It is -1 until set and is returned without
        /// clamping.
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

                    // The clamp depends on mColumnListType. Type 1 limits the value to 6 through
                    // 23, a span of 18 values, as many as the letter items. Types 2 and 3 limit it
                    // to 0 through 23 and turn 4 or 5 into 3. Any other type passes the value
                    // unchanged. For example, type 2 with an input of 5 stores 3 and selects the
                    // topic entry at item 3.
                    switch (mColumnListType)
                    {
                        case 1:
                            if (value < 6)
                            {
                                value = 6;
                            }
                            if (value > 23)
                            {
                                value = 23;
                            }
                            break;
                        case 2:
                            if (value < 0)
                            {
                                value = 0;
                            }
                            if (value > 23)
                            {
                                value = 23;
                            }
                            else if (value > 3 && value < 6)
                            {
                                value = 3;
                            }
                            break;
                        case 3:
                            if (value < 0)
                            {
                                value = 0;
                            }
                            if (value > 23)
                            {
                                value = 23;
                            }
                            else if (value > 3 && value < 6)
                            {
                                value = 3;
                            }
                            break;
                    }

                    // The value is stored before the lookup, so a value that passes the clamp but
                    // has no item under the current type stays stored. The failed lookup is logged
                    // and the selection is unchanged.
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
                    // Sets the flag to false rather than restoring a saved prior value.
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
                // When nothing is selected, the control falls back to item 0: the blank entry for
                // types above 1, or the letter A for type 1.
                if (iCurSelectedIndex < 0)
                {
                    comboBoxEdit1.SelectedIndex = 0;
                    return;
                }

                // Goes from item index to key, back to the same item index, and then to the
                // absolute index. Under type 2, item 1 gives "Topic1", then 1, then absolute index
                // 1.
                String sKey = aryItems_Index_Caption_1[iCurSelectedIndex];
                Int32 iColumnListIndex = aryItems_Caption_Index_1[sKey];
                Int32 iColumnIndex = aryItems_ComboxIndex_ColumnIndex_1[iColumnListIndex];
                mAbsoluteIndex = iColumnIndex;
                // The event is raised only when a handler is attached.
                if (OnColumnChanged != null)
                {
                    OnColumnChanged(this, iColumnIndex);
                }

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Returns the displayed text, which is empty when the blank entry is selected.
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

                // Starts the 100 ms timer, whose tick opens the popup.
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
                // Stopping the timer before ShowPopup makes it fire once per Enter or DoubleClick.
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
