/*
 * A cell editor that shows a linked file or folder as an icon plus a name, with a button for
 * choosing a new target. Choosing works as a handshake: OnSelectFileClicked lets the owner fill
 * SelectingFileName and mIsCancelSelectFile, and ValueChangedEvent then reports an existing path.
 * ChangeCellValue loads a saved cell value, shows its name and picks an icon by resolving the path
 * against the document's DecsFilePath. Double-clicking the name or clicking the icon opens the
 * target through Utility.GetAutoSeachFile. When that search relocated the file, the new path is
 * reported through ValueChangedEvent as well.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Solrerex.CATD.Utility;
using Solrerex.EvneVan.Utility;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Nodes;


namespace Solrerex.MyType.TreeExcel
{
    public class UCFileLink : XtraUserControl

    {
        private UCDecsDocument mUCDecsDocument;
        
        
        /// <summary>
        /// A one-millisecond WinForms timer. Its tick runs from the message loop after the current
        /// click handler has returned, which defers the selection flow started from
        /// TxtFileName_Click.
        /// </summary>
        private System.Windows.Forms.Timer tmrDelayShowFileName;
        /// <summary>
        /// The OnSelectFileClicked handler sets this to cancel the selection.
        /// txtFileName_ButtonClick reads it right after raising that event.
        /// </summary>
        public bool mIsCancelSelectFile;
        private bool mIsOpening;

        private FileInformationForCellValue mFileInformationForCellValue1;

        private bool mIsRevered;
        private bool mIsLoaded;
        private bool mIsEntered;

        /// <summary>
        /// The document argument supplies mDecsDocFileManager.DecsFilePath, the base for relative
        /// names in ChangeCellValue and OpenFile1, so it must be set before either is used.
        /// </summary>
        public UCFileLink(UCDecsDocument UCDecsDocument1)
        {
            mUCDecsDocument = UCDecsDocument1;
            InitializeComponent();
            HideHLEURL();
            this.Resize += UCFileLink_Resize;
            tmrDelayShowFileName = new System.Windows.Forms.Timer();
            tmrDelayShowFileName.Interval = 1;
            tmrDelayShowFileName.Tick += tmrDelayShowFileName_Tick;
            this.cmdEdit.Visible = true;
        }

        /// <summary>
        /// Shows the name box and hides the icon, then reapplies the layout. The layout still
        /// reserves the icon's width while it is hidden.
        /// </summary>
        private void HideHLEURL()
        {
            txtFileName.Visible = true;
            picFileType.Visible = false;
            UCFileLink_Resize(null, null);
        }

        /// <summary>
        /// At the designer sizes (control 486, icon 43, button 24): the icon sits at -4, the name
        /// at -4+43-3 = 36, the button at 486-24-2 = 460, and the name width is 460-36-5 = 419.
        /// </summary>
        private void UCFileLink_Resize(object sender, System.EventArgs e)
        {
            try
            {
                picFileType.Left = -4;


                txtFileName.Left = picFileType.Left + picFileType.Width - 3;
                cmdEdit.Left = this.Width - cmdEdit.Width - 2;
                txtFileName.Width = cmdEdit.Left - txtFileName.Left - 5;
            }
            catch (Exception exc)
            {
                Logger.WriteAppErrorLog(exc);
            }
        }

        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        internal Font EditorFont
        {
            set
            {
                txtFileName.Properties.Appearance.Font = value;
            }
        }
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        internal Color BackColorWyz
        {
            set
            {
                txtFileName.BackColor = value;
                this.BackColor = value;
            }
        }
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        internal Color ForeColorWyz
        {
            set
            {
                txtFileName.ForeColor = value;
                this.ForeColor = value;
            }
        }

        internal event Action<object, string> ValueChangedEvent;
        internal event Action<UCFileLink> OnSelectFileClicked;

        /// <summary>
        /// Write-only. The OnSelectFileClicked handler is expected to set it before
        /// txtFileName_ButtonClick reads it.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public string SelectingFileName
        {
            set
            {
                mSelectingFileName = value;
            }
        }

        /// <summary>
        /// Stopping the timer first keeps a pending tick from starting a second selection.
        /// </summary>
        private void txtFileName_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                tmrDelayShowFileName.Enabled = false;

                // This is raised without a null check. With no subscriber it throws, the catch
                // logs it, and no file is chosen, so the owner must subscribe before the button is
                // used.
                OnSelectFileClicked(this);

                if (!mIsCancelSelectFile)
                {
                    // A directory is accepted as well as a file. Any other path shows the
                    // not-found prompt with the path appended, and nothing is reported.
                    if (File.Exists(mSelectingFileName) || Directory.Exists(mSelectingFileName))
                    {
                        ChangeFileLink(mSelectingFileName);
                    }
                    else
                    {
                        DialogForm.ShowPrompt("没有找到文件，请确认后重试。" + "\r\n" + mSelectingFileName, this);
                    }
                }
            }
            catch (System.Exception exc)
            {
                Logger.WriteAppErrorLog(exc);
            }
            finally
            {
                mIsOpening = false;
                mLastOpentime = DateTime.Now;
            }
        }

        private string mSelectingFileName = "";

        /// <summary>
        /// The only place ValueChangedEvent is raised. It passes the path as given, with no
        /// conversion to a relative path.
        /// </summary>
        private void ChangeFileLink(string fileName)
        {
            if (ValueChangedEvent != null)
            {
                ValueChangedEvent(this, fileName);
            }


        }

        /// <summary>
        /// The cell value is parsed by Utility.GetFileNameFromCellValue2, and the result is kept
        /// for OpenFile1.
        /// </summary>
        internal void ChangeCellValue(string SavedCellValue)
        {
            var FileInformationForCellValue1 = Solrerex.CATD.Utility.Utility.GetFileNameFromCellValue2(SavedCellValue);

            mFileInformationForCellValue1 = FileInformationForCellValue1;

            var FileNameText = mFileInformationForCellValue1.FileName;

            // The box shows the text returned by PinFile.ShowRevereFileName, but the icon lookup
            // below uses the raw FileName.
            ShowFileNameText(FileNameText, true);

            txtFileName.Visible = true;

            if (FileNameText != "")
            {




                // Path.Combine returns FileNameText unchanged when it is rooted. Otherwise it is
                // taken relative to DecsFilePath, and GetFullPath resolves "..", so "D:\docs" with
                // "..\a.txt" gives "D:\a.txt".
                var Filepath = Path.GetFullPath(Path.Combine(mUCDecsDocument.mDecsDocFileManager.DecsFilePath, FileNameText));



                // An existing file gets its cached type icon and a folder gets the "folder" entry.
                // A path that exists as neither gets the fixed ActualSizeHS resource, so the icon
                // stays visible in every case with a non-empty name.
                if (System.IO.File.Exists(Filepath))
                {
                    picFileType.Image = FileImageManager.GetFileImage(Filepath);
                    picFileType.Visible = true;
                }
                else if (Directory.Exists(Filepath))
                {
                    picFileType.Image = FileImageManager.GetFileImageWithKey("folder");
                    picFileType.Visible = true;
                }
                else
                {
                    picFileType.Image = Solrerex.MyType.TreeExcel.Properties.Resources.ActualSizeHS;
                    picFileType.Visible = true;
                }
            }
            else
            {
                picFileType.Image = null;
                picFileType.Visible = false;
            }
            mIsLoaded = true;
        }


        /// <summary>
        /// Clicking an empty box starts the deferred selection. The Enabled check keeps repeated
        /// clicks from restarting a timer that is already pending.
        /// </summary>
        private void TxtFileName_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (txtFileName.Text.Trim() == "" && !tmrDelayShowFileName.Enabled)
                {
                    tmrDelayShowFileName.Enabled = true;
                }
            }
            catch (Exception exc)
            {
                Logger.WriteAppErrorLog(exc);
            }
        }

        private void txtFileName_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                if (txtFileName.Text.Trim() != "")
                {
                    OpenFile1();
                }
            }
            catch (Exception exc)
            {
                Logger.WriteAppErrorLog(exc);
            }
        }

        /// <summary>
        /// The timer is disabled before anything else so it fires once per start. The text is
        /// checked again because it may have been filled before the tick.
        /// </summary>
        private void tmrDelayShowFileName_Tick(object sender, System.EventArgs e)
        {
            tmrDelayShowFileName.Enabled = false;
            try
            {
                if (txtFileName.Text.Trim() == "")
                {
                    cmdEdit_Click(null, null);
                }
            }
            catch (Exception exc)
            {
                Logger.WriteAppErrorLog(exc);
            }
        }
        private System.DateTime mLastOpentime = DateTime.Now;

        private void txtFileName_Enter(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Only the reversed text is shown. mIsRevered records whether reversal was applied.
        /// </summary>
        private void ShowFileNameText(string v, bool IsNeedRevered)
        {
            if (IsNeedRevered)
            {
                v = PinFile.ShowRevereFileName(v);
            }
            mIsRevered = IsNeedRevered;
            txtFileName.Text = v;
            cmdEdit.Visible = true;


        }

        private void TxtFileName_LostFocus(object sender, System.EventArgs e)
        {

        }

        private void cmdEdit_Click(object sender, System.EventArgs e)
        {
            txtFileName_ButtonClick(null, null);
        }

        private void picFileType_Click(object sender, System.EventArgs e)
        {
            OpenFile1();
        }

        /// <summary>
        /// Uses the information saved by the last ChangeCellValue call and the document's base
        /// path, so it acts on the stored link rather than the text in the box.
        /// </summary>
        private void OpenFile1()
        {
            try
            {
                var fileInformationForCellValue1 = mFileInformationForCellValue1;

                var DecsFileLocation = mUCDecsDocument.mDecsDocFileManager.DecsFilePath;



                var FinedSearchFileInformation1 = Solrerex.CATD.Utility.Utility.GetAutoSeachFile(fileInformationForCellValue1, DecsFileLocation);

                var currentFileName1 = FinedSearchFileInformation1.SearchedFileName;

                if (FinedSearchFileInformation1.IsFined)
                {
                    if (File.Exists(currentFileName1))
                    {
                        Explorer.Open(currentFileName1);
                    }
                    else if (Directory.Exists(currentFileName1))
                    {
                        Explorer.Open(currentFileName1);
                    }
                    else
                    {
                        DialogForm.ShowPrompt("没有找到文件，请确认后重试。" + "\r\n" + currentFileName1, this);
                    }

                    // When the search had to locate the file, the found path is reported through
                    // ValueChangedEvent, even if it then failed the existence checks above.
                    if (FinedSearchFileInformation1.IsAutoSearch)
                    {
                        ChangeFileLink(currentFileName1);
                    }

                }


                else
                {

                    DialogForm.ShowPrompt("没有找到文件，请确认后重试。" + "\r\n" + currentFileName1, this);
                }


            }
            catch (System.Exception exc)
            {
                Logger.WriteAppErrorLog(exc);
            }
        }

        private void OpenFile12()
        {
        }

        /// <summary>
        /// Returns true when the path exists as either a file or a directory.
        /// </summary>
        private bool IsFinedFileName(string currentFileName2)
        {

            var currentFileName1 = currentFileName2;
            bool finded = false;
            if (File.Exists(currentFileName1))
            {
                finded = true;
            }
            else if (Directory.Exists(currentFileName1))
            {
                finded = true;
            }
            return finded;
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
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.picFileType = new DevExpress.XtraEditors.PictureEdit();
            this.txtFileName = new DevExpress.XtraEditors.ButtonEdit();
            this.cmdEdit = new Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton();
            ((System.ComponentModel.ISupportInitialize)(this.picFileType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // picFileType
            // 
            this.picFileType.Cursor = System.Windows.Forms.Cursors.Default;
            this.picFileType.EditValue = Solrerex.MyType.TreeExcel.Properties.Resources.baidu1;
            this.picFileType.Location = new System.Drawing.Point(0, 0);
            this.picFileType.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.picFileType.Name = "picFileType";
            this.picFileType.Properties.AllowScrollViaMouseDrag = true;
            this.picFileType.Properties.Appearance.Options.UseTextOptions = true;
            this.picFileType.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.picFileType.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.picFileType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picFileType.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picFileType.Properties.ZoomingOperationMode = DevExpress.XtraEditors.Repository.ZoomingOperationMode.MouseWheel;
            this.picFileType.Size = new System.Drawing.Size(43, 37);
            this.picFileType.TabIndex = 5;
            this.picFileType.Click += new System.EventHandler(this.picFileType_Click);
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(3, 0);
            this.txtFileName.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 13F);
            this.txtFileName.Properties.Appearance.Options.UseFont = true;
            this.txtFileName.Properties.AutoHeight = false;
            this.txtFileName.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.txtFileName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtFileName.Size = new System.Drawing.Size(400, 40);
            this.txtFileName.TabIndex = 4;
            this.txtFileName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtFileName_ButtonClick);
            this.txtFileName.Enter += new System.EventHandler(this.txtFileName_Enter);
            this.txtFileName.Click += new System.EventHandler(this.TxtFileName_Click);
            this.txtFileName.LostFocus += new System.EventHandler(this.TxtFileName_LostFocus);
            this.txtFileName.DoubleClick += new System.EventHandler(this.txtFileName_DoubleClick);
            // 
            // cmdEdit
            // 
            this.cmdEdit.Arrow = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_arrow.None;
            this.cmdEdit.BackColor = System.Drawing.Color.Transparent;
            this.cmdEdit.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
            this.cmdEdit.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
            this.cmdEdit.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
            this.cmdEdit.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
            this.cmdEdit.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
            this.cmdEdit.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
            this.cmdEdit.FadingSpeed = 20;
            this.cmdEdit.FlatAppearance.BorderSize = 0;
            this.cmdEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdEdit.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.cmdEdit.ForeColor = System.Drawing.Color.DarkBlue;
            this.cmdEdit.GroupPos = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_groupPos.None;
            this.cmdEdit.Image = Solrerex.MyType.TreeExcel.Properties.Resources.ModelEditor_Action_Open_Object;
            this.cmdEdit.ImageLocation = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_imagelocation.Left;
            this.cmdEdit.ImageOffset = 0;
            this.cmdEdit.IsPressed = false;
            this.cmdEdit.KeepPress = false;
            this.cmdEdit.Location = new System.Drawing.Point(427, 3);
            this.cmdEdit.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmdEdit.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cmdEdit.MenuPos = new System.Drawing.Point(0, 0);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.Radius = 4;
            this.cmdEdit.ShowBase = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_showbase.No;
            this.cmdEdit.Size = new System.Drawing.Size(24, 24);
            this.cmdEdit.SplitButton = Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton.e_splitbutton.No;
            this.cmdEdit.SplitDistance = 0;
            this.cmdEdit.TabIndex = 6;
            this.cmdEdit.Title = "";
            this.cmdEdit.UseVisualStyleBackColor = true;
            this.cmdEdit.Click += new System.EventHandler(this.cmdEdit_Click);
            // 
            // UCFileLink
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdEdit);
            this.Controls.Add(this.picFileType);
            this.Controls.Add(this.txtFileName);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UCFileLink2";
            this.Size = new System.Drawing.Size(486, 52);
            ((System.ComponentModel.ISupportInitialize)(this.picFileType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private DevExpress.XtraEditors.PictureEdit picFileType;
        private DevExpress.XtraEditors.ButtonEdit txtFileName;
        private Solrerex.Common.Controls.RibbonButtonMenu.RibbonMenuButton cmdEdit;
    }
}
