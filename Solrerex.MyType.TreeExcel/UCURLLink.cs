/*
 * Implements a hyperlink cell editor for a tree grid, plus a pool that lays these editors over
 * drawn cells. A cell stores a string of the form url{wyz*}caption. The URLAndCation setter splits
 * that string into the hyperlink's target and caption. The edit button opens frmInputURL, builds a
 * new combined string, applies it and raises ValueChangedEvent; URLLinkCellControl then writes
 * that string back into the node's cell. Opening a link either raises OnURLClicked, which reaches
 * the document's OpenURL, or lets the editor open it itself. The pool expects Reset, then one
 * CustomDrawNodeCell per drawn cell, then HideAfterShow; Remove detaches everything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Solrerex.EvneVan.Utility;
using Solrerex.MyType.TreeExcel.Properties;
using DevExpress.XtraEditors.Controls;
using Solrerex.Common.Controls.RibbonButtonMenu;
namespace Solrerex.MyType.TreeExcel
{
    public class UCURLLink : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Suffix marker on a stored URL. A non-PURL link ending with it is opened by the editor
        /// itself instead of being passed to OnURLClicked, after the suffix is stripped.
        /// </summary>
        private const string NotUseAB = "?NotUseAB";
        /// <summary>
        /// Raised with this control and the new combined url{wyz*}caption string after the dialog
        /// is confirmed with OK.
        /// </summary>
        internal event Action<object, string > ValueChangedEvent;
        /// <summary>
        /// Raised with the link text when opening the link is taken over by the owner;
        /// URLLinkCellControl forwards it to OpenURL.
        /// </summary>
        internal event Action<string> OnURLClicked;
        /// <summary>
        /// HleURL_OpenLink reads DocumentType from this, so it must be assigned before a link can
        /// be opened.
        /// </summary>
        protected internal UCDecsDocument mUCDecsDocument;
        /// <summary>
        /// Defers the edit dialog by one tick so that it opens after the click on the empty link
        /// has finished being processed.
        /// </summary>
        private Timer tmrDelayShowFileName;
        private bool mIsLoaded;
        private IContainer components;
        private OpenFileDialog openFileDialog1;
        private RibbonMenuButton cmdEdit;
        private DevExpress.XtraEditors.HyperLinkEdit hleURL;
        public UCURLLink()
        {
            InitializeComponent();
            this.tmrDelayShowFileName = new Timer();
            this.tmrDelayShowFileName.Interval = 1;
            this.tmrDelayShowFileName.Tick += tmrDelayShowFileName_Tick; 
            // The hyperlink sits behind the edit button, so the button stays clickable where the
            // two overlap.
            this.hleURL.SendToBack();
            this.cmdEdit.BringToFront();
            this.Resize += UCURLLink_Resize;
            hleURL.Click += HleURL_Click;
            hleURL.OpenLink += HleURL_OpenLink;
        }

        /// <summary>
        /// Full-width question marks are first replaced by ASCII ones. For PURL documents,
        /// "a?NotUseAB" becomes "a" and is always handed to OnURLClicked. For other types, a value
        /// ending in the marker (case-insensitive) has the marker removed and is left to the editor
        /// to open (Handled false). Any other value is handed over unmodified from EditValue.
        /// </summary>
        private void HleURL_OpenLink(object sender, OpenLinkEventArgs e)
        {
            try
            {
                // A null EditValue throws here; the exception is caught and logged, and the link
                // is not opened.
                string FilePath = hleURL.EditValue.ToString();
                if (FilePath != "")
                {
                    if (mUCDecsDocument.DocumentType == DocumentTypeEnum.PURL)
                    {
                        e.Handled = true;
                        FilePath = FilePath.Replace("？", "?").Replace(NotUseAB, "");
                        if (OnURLClicked != null)
                        {
                            OnURLClicked.Invoke(FilePath);
                        }
                    }
                    else
                    {

                        FilePath = FilePath.Replace("？", "?");
                        if (!FilePath.EndsWith(NotUseAB, StringComparison.InvariantCultureIgnoreCase))
                        {
                            e.Handled = true;
                            if (OnURLClicked != null)
                            {
                                OnURLClicked.Invoke(hleURL.EditValue.ToString());
                            }
                        }
                        else
                        {
                            e.EditValue = FilePath.Replace(NotUseAB, "");
                            e.Handled = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Clicking an empty link only starts the timer. The tick repeats the emptiness check and
        /// then shows the edit dialog.
        /// </summary>
        private void HleURL_Click(object sender, EventArgs e)
        {
            try
            {
                if (hleURL.EditValue.ToString() == "")
                {
                    this.tmrDelayShowFileName.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        private void tmrDelayShowFileName_Tick(object sender, EventArgs e)
        {
            // The timer is disabled before anything else. WinForms timers keep ticking during a
            // modal dialog's message loop, so otherwise further dialogs could be opened.
            this.tmrDelayShowFileName.Enabled = false;
            try
            {
                if (hleURL.EditValue.ToString() == "")
                {
                    // cmdEdit_Click ignores its arguments, so passing nulls is harmless here.
                    this.cmdEdit_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        /// <summary>
        /// Pins the button 2 px from the right edge, centres it vertically, and fills the rest with
        /// the link. With a 486×52 control and a 24×24 button: Left 460, link width 455, Top 14.
        /// </summary>
        private void UCURLLink_Resize(object sender, EventArgs e)
        {
            try
            {
                cmdEdit.Left = this.Width - cmdEdit.Width - 2;
                hleURL.Width = cmdEdit.Left - 5;
                cmdEdit.Top = (this.Height - cmdEdit.Height) / 2;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        private void UCURLLink_Load(object sender, EventArgs e)
        {
            this.mIsLoaded = true;
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string URLAndCation
        {
            get 
            { 
                // Returns only the URL part; the caption is not included, so the result differs
                // from the combined string the setter accepts.
                return this.hleURL.EditValue.ToString();
            }
            internal set
            {
                try
                {
                    string[] vList = value.Split(new string[] { URLCAPTIONSPIN }, StringSplitOptions.None);
                    if (vList.Length >= 2)
                    {
                        hleURL.EditValue = vList[0];
                        if (vList[1] == "")
                        {
                            hleURL.Properties.Caption = vList[0];
                            HideHLEURL();
                        }
                        else
                        {
                            hleURL.Properties.Caption = vList[1];
                        }
                        // Runs for both caption branches, so whenever two parts exist the link
                        // ends up visible.
                        if (!hleURL.Visible)
                        {
                            hleURL.Visible = true;
                        }
                        // Restores the z-order after the visibility change, matching the
                        // constructor.
                        this.hleURL.SendToBack();
                        this.cmdEdit.BringToFront();
                    }
                    else
                    {
                        hleURL.EditValue = "";
                        HideHLEURL();
                    }

                }
                catch (Exception ex)
                {
                    Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
                }
            }
        }

        private void HideHLEURL()
        {
            hleURL.Visible = false;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Font CheckeditFont
        {
            set
            {
                // The font only applies because UseFont is set to true on the next line.
                hleURL.Properties.Appearance.Font = value;
                hleURL.Properties.Appearance.Options.UseFont = true;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int CheckEditWidth
        {
            set
            {
                // Resizing the whole control triggers UCURLLink_Resize, which lays out the button
                // and link again.
                this.Width = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Font EditorFont
        {
            set
            {
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BackColorWyz
        {
            set
            {

            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color ForeColorWyz
        {
            set
            {

            }
        }
        internal void ChangeCellValue(string CellValue)
        {
        }
        /// <summary>
        /// Reverses the order of the backslash-separated segments, for example "C:\a\b.txt" →
        /// "b.txt\a\C:". An empty leading segment in the result is skipped by the emptiness check,
        /// so no separator is added for it.
        /// </summary>
        private string ReverseFileName(string selectedPath)
        {
            string result = "";
            string[] PathList = selectedPath.Split('\\');
            for (int i = PathList.Length - 1; i >= 0; i--)
            {
                if (result == "")
                {
                    result = PathList[i];
                }
                else
                {
                    result += "\\" + PathList[i];
                }
            }
            return result;
        }
        /// <summary>
        /// Separator between URL and caption in stored cell values; the setter splits on it and the
        /// edit dialog joins with it.
        /// </summary>
        internal const string URLCAPTIONSPIN = "{wyz*}";
        private void txtFileName_Enter(object sender, EventArgs e)
        {
            
        }
        private void cmdEdit_Click(object sender, EventArgs e)
        {
            ShowDialogManager showManager = new ShowDialogManager (this);
            try
            {
                frmInputURL frm = new frmInputURL(); 
                if (hleURL.EditValue != null)
                {
                    frm.URL = hleURL.EditValue.ToString();
                }
                showManager.ShowDialog(frm);
                frm.ShowDialog();
                showManager.Close ();
                if(frm.mIsOKInput)
                {
                    string SaveValue;
                    if(frm.mURL != "")
                    {
                        SaveValue = frm.mURL + URLCAPTIONSPIN + frm.mTitle;
                    }
                    else
                    {
                        SaveValue = URLCAPTIONSPIN;
                    }
                    // The new value is applied and reported only when a listener is attached;
                    // without one, the shown value is left unchanged.
                    if (this.ValueChangedEvent != null)
                    {
                        this.URLAndCation = SaveValue;
                        this.ValueChangedEvent(this, SaveValue);
                    }
                }
                frm.Close();
                PinUICommon.CheckShowForm(this);
            }
            catch (Exception ex)
            {
                Solrerex.EvneVan.Utility.Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                showManager.Close();
            }
            return;
        }

        /// <summary>
        /// Requires six ancestor levels; a shorter chain throws on a null Parent. Toggling TopMost
        /// around Show brings the form to the front without leaving it topmost.
        /// </summary>
        private void ShowCurrentForm()
        {
            Form currForm = this.Parent.Parent.Parent.Parent.Parent.Parent as Form;
            if (currForm != null)
            {
                currForm.TopMost = true;
                currForm.Show();
                currForm.TopMost = false;
            }
        }
        #region
        private void picFileType_Click(object sender, EventArgs e)
        {
        }
        #endregion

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
            this.openFileDialog1 = new OpenFileDialog();
            this.hleURL = new DevExpress.XtraEditors.HyperLinkEdit();
            this.cmdEdit = new RibbonMenuButton();
            ((ISupportInitialize)(this.hleURL.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // hleURL
            // 
            this.hleURL.EditValue = "";
            this.hleURL.Location = new Point(0, 0);
            this.hleURL.Margin = new Padding(4, 5, 4, 5);
            this.hleURL.Name = "hleURL";
            this.hleURL.Properties.BorderStyle = BorderStyles.Default;
            this.hleURL.Properties.ContextImageOptions.SvgImageSize = new Size(16, 16);
            this.hleURL.Size = new Size(399, 28);
            this.hleURL.TabIndex = 7;
            this.hleURL.Properties.Appearance.BackColor = Color.White;
            this.hleURL.Properties.Appearance.BackColor2 = Color.White;
            this.hleURL.Properties.Appearance.Options.UseBackColor = true;
            // 
            // cmdEdit
            // 
            this.cmdEdit.Arrow = RibbonMenuButton.e_arrow.none;
            this.cmdEdit.BackColor = Color.Transparent;
            this.cmdEdit.ColorBase = Color.FromArgb(186, 209, 240);
            this.cmdEdit.ColorBaseStroke = Color.FromArgb(152, 187, 213);
            this.cmdEdit.ColorOn = Color.FromArgb(255, 214, 78);
            this.cmdEdit.ColorOnStroke = Color.FromArgb(196, 177, 118);
            this.cmdEdit.ColorPress = Color.FromArgb(255, 128, 0);
            this.cmdEdit.ColorPressStroke = Color.FromArgb(128, 64, 0);
            this.cmdEdit.FadingSpeed = 20;
            this.cmdEdit.FlatAppearance.BorderSize = 0;
            this.cmdEdit.FlatStyle = FlatStyle.Flat;
            this.cmdEdit.Font = new Font("Segoe UI", 14F);
            this.cmdEdit.ForeColor = Color.DarkBlue;
            this.cmdEdit.GroupPos = RibbonMenuButton.e_groupPos.None;
            this.cmdEdit.Image = Resources.Hyperlink;
            this.cmdEdit.ImageLocation = RibbonMenuButton.e_imagelocation.Left;
            this.cmdEdit.ImageOffset = 0;
            this.cmdEdit.IsPressed = false;
            this.cmdEdit.KeepPress = false;
            this.cmdEdit.Location = new Point(425, 13);
            this.cmdEdit.Margin = new Padding(4, 5, 4, 5);
            this.cmdEdit.MaxImageSize = new Point(0, 0);
            this.cmdEdit.MenuPos = new Point(0, 0);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.Radius = 4;
            this.cmdEdit.ShowBase = RibbonMenuButton.e_showbase.No;
            this.cmdEdit.Size = new Size(24, 24);
            this.cmdEdit.SplitButton = RibbonMenuButton.e_splitbutton.No;
            this.cmdEdit.SplitDistance = 0;
            this.cmdEdit.TabIndex = 6;
            this.cmdEdit.Title = "";
            this.cmdEdit.UseVisualStyleBackColor = true;
            this.cmdEdit.Click += new EventHandler(this.cmdEdit_Click);
            // 
            // UCURLLink
            // 
            this.AutoScaleDimensions = new SizeF(10F, 22F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.hleURL);
            this.Controls.Add(this.cmdEdit);
            this.BackColor = Color.White;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "UCURLLink";
            this.Size = new Size(486, 52);
            this.Load += new EventHandler(this.UCURLLink_Load);
            ((ISupportInitialize)(this.hleURL.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }

    /// <summary>
    /// Keeps a growing pool of UCURLLink overlays and reuses them across paint passes.
    /// mCurrentUnUsedControlIndex marks the last one handed out in the current pass.
    /// </summary>
    internal class URLLinkCellControl : BaseCellControl
    {
        /// <summary>
        /// Height of the first pooled control, captured when the pool grows.
        /// </summary>
        private int mCheckEditHeight;

        private const int CheckEditWidth = 15;

        private List<UCURLLink> mCheckEdits = new List<UCURLLink>();

        internal URLLinkCellControl(UCDecsDocument form, Control.ControlCollection Controls, DevExpress.XtraTreeList.TreeList tbFolder)
            : base(form, Controls, tbFolder)
        {
        }

        ~URLLinkCellControl()
        {
        }

        /// <summary>
        /// Creates hidden editors, wires their events and font, and adds them both to the form and
        /// to the pool. A count of zero on an empty pool makes the mCheckEdits[0] read throw.
        /// Sending the tree list to the back keeps the overlays above it; layout is suspended
        /// during the batch.
        /// </summary>
        private void AddControls(int VisibleNodesCount)
        {
            mUCDecsDocument.SuspendLayout();
            for (int i = 0; i < VisibleNodesCount; i++)
            {
                UCURLLink checkedit = new UCURLLink();
                checkedit.Visible = false;
                checkedit.CheckEditWidth = CheckEditWidth;
                checkedit.ValueChangedEvent += CheckEdit_ValueChangedEvent;
                checkedit.CheckeditFont = mUCDecsDocument.mTreeExcelConfig.TreeRowFont;
                checkedit.OnURLClicked += CheckEdit_OnURLClicked;
                checkedit.mUCDecsDocument = mUCDecsDocument;
                mFormControls.Add(checkedit);
                mCheckEdits.Add(checkedit);
                checkedit.BackColor = Color.White;
            }
            mCurrentControlsCount += VisibleNodesCount;
            mCheckEditHeight = mCheckEdits[0].Height;
            mFolder.SendToBack();
            mUCDecsDocument.ResumeLayout();
        }

        private void CheckEdit_OnURLClicked(string obj)
        {
            mUCDecsDocument.OpenURL(obj);
        }

        /// <summary>
        /// Tag holds the CellControl set during drawing, which maps the editor to its node and
        /// column. An editor that has never been drawn has a null Tag, and its change is ignored.
        /// </summary>
        private void CheckEdit_ValueChangedEvent(object sender, string Value)
        {
            try
            {
                object IsSingle = ((UCURLLink)sender).Tag;
                if (IsSingle != null)
                {
                    CellControl cellControl = (CellControl)IsSingle;
                    cellControl.Node[cellControl.Column] = Value;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        protected internal override void ChangeItemContent(int NodeType, string ItemContent)
        {
        }

        protected internal override Control CustomDrawNodeCellForClick(DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
        {
            return null;
        }

        /// <summary>
        /// Hands out the next pooled editor for the drawn cell and grows the pool when it runs out.
        /// Bounds are tree-relative, so they are offset by FolderLeft/FolderTop; bounds (30,40)
        /// with offsets 5 and 10 give Left 35, Top 50. Each property is written only when it
        /// differs, to avoid needless relayout.
        /// </summary>
        protected internal override Control CustomDrawNodeCell(DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode eNode = e.Node;
            mCurrentUnUsedControlIndex++;
            // After Reset the index is -1, so the first cell takes index 0; with an empty pool, 0
            // >= 0 triggers growth.
            if (mCurrentUnUsedControlIndex >= mCurrentControlsCount)
            {
                //添加控件
                int AddCount = GetAddCount();
                AddControls(AddCount);
            }
            UCURLLink Current = mCheckEdits[mCurrentUnUsedControlIndex];
            object tagThis = Current.Tag;
            CellControl cellControl = null;
            if (tagThis != null)
            {
                cellControl = (CellControl)tagThis;
            }
            //设置大小 位置
            Rectangle bounds = e.Bounds;
            int height = bounds.Height;
            int width = bounds.Width;
            int x = bounds.Left;
            int y = bounds.Top + FolderTop;
            if (y != Current.Top)
            {
                Current.Top = y;
            }
            int num = x + FolderLeft;
            if (Current.Left != num)
            {
                Current.Left = num;
            }
            if (Current.Width != width)
            {
                Current.Width = width;
            }
            if (Current.Height != height)
            {
                Current.Height = height;
            }
            if (cellControl == null)
            {
                cellControl = new CellControl();
                Current.Tag = cellControl;
            }
            if (cellControl.Node != eNode)
            {
                cellControl.Node = eNode;
            }
            if (cellControl.Column != e.Column)
            {
                cellControl.Column = e.Column;
            }
            object obj = eNode[e.Column];
            string str = Convert.ToString(obj);
            // The getter returns only the URL, so this differs for any value containing the
            // separator, and the setter runs on every draw of such a cell.
            if (Current.URLAndCation != str)
            {
                Current.URLAndCation = str;
            }
            SetControlColor(Current, eNode);
            return Current;
        }

        internal static void SetControlColor(UCURLLink checkEdit, DevExpress.XtraTreeList.Nodes.TreeListNode eNode)
        {
        }

        /// <summary>
        /// Must run before each paint pass so that handing out restarts at the first pooled editor.
        /// </summary>
        protected internal override void Reset()
        {
            mCurrentUnUsedControlIndex = -1;
        }

        /// <summary>
        /// Hides the editors not used in this pass. With 10 pooled and the index at 5, editors 6
        /// through 9 are hidden.
        /// </summary>
        protected internal override void HideAfterShow()
        {
            for (int i = mCurrentUnUsedControlIndex + 1; i < mCurrentControlsCount; i++)
            {
                if (mCheckEdits[i].Visible)
                {
                    mCheckEdits[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Clears the cell mappings, detaches the change handler and removes the editors from the
        /// form. Both counters are reset, so the next draw rebuilds the pool from scratch.
        /// </summary>
        protected internal override void Remove()
        {
            if (mCheckEdits.Count > 0)
            {
                foreach (UCURLLink Url in mCheckEdits)
                {
                    Url.Tag = null;
                    Url.ValueChangedEvent -= CheckEdit_ValueChangedEvent;
                    mFormControls.Remove(Url);
                }
                mCheckEdits.Clear();
                mCurrentControlsCount = 0;
            }
            mCurrentUnUsedControlIndex = -1;
        }
    }
}
