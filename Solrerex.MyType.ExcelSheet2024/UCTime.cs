/*
 * Overlays a DevExpress TimeEdit on a spreadsheet cell range and ties its time to the range's
 * first cell. Create reads the cell into the Date property, whose setter parses the text and
 * raises mIsSettingEditValue so the change is not echoed back. It then applies the cell's scaled
 * font and colours and adds the control hidden. When the user edits the time, the EditValueChanged
 * handler writes the time back to the cell as an HH:mm:ss string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraSpreadsheet;
using Solrerex.EvneVan.Utility;
using Solrerex.Common;

namespace Solrerex.MyType.ExcelSheet2024
{
    public class UCTime : BaseCellControl
    {

        // 設定數値中
        private bool mIsSettingEditValue;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.TimeEdit dateEdit1;

        internal UCTime(Control.ControlCollection Controls, UCTreeExcel2024 tbFolder
            , DevExpress.Spreadsheet.CellRange ExcelCell)
            : base(Controls, tbFolder, ExcelCell)
        {
            InitializeComponent();
            // Attached after InitializeComponent, so changes made during designer setup never
            // reach the handler.
            this.dateEdit1.EditValueChanged += new EventHandler(this.CheckEdit1_EditValueChanged);
        }

        private void CheckEdit1_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Returns for changes made through the Date setter.
                if (mIsSettingEditValue)
                {
                    return;
                }

                // Writes the Date getter's text, for example "14:30:00", not a DateTime value.
                SetFirstCellValue(mExcelCell, this.Date);

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        // 時間格式字串
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Date
        {
            get
            {
                // Always includes seconds, although the editor shows and masks only HH:mm; a time
                // of 9:05 reads as "09:05:00".
                return dateEdit1.Time.ToString("HH:mm:ss");
            }
            internal set
            {
                DateTime tTime;
                // If the text does not parse, tTime stays default(DateTime), so the editor shows
                // 00:00.
                DateTime.TryParse(value, out tTime);
                mIsSettingEditValue = true;
                this.dateEdit1.Time = tTime;
                mIsSettingEditValue = false;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal new System.Drawing.Font CheckeditFont
        {
            set
            {
                this.dateEdit1.Properties.Appearance.Font = value;
                this.dateEdit1.Properties.Appearance.Options.UseFont = true;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal new Color BackColor3
        {
            set
            {
                Color c = GetColor3(value);
                this.dateEdit1.Properties.Appearance.BackColor = c;
                this.dateEdit1.Properties.Appearance.Options.UseBackColor = true;
                this.BackColor = c;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Color ForeColor3
        {
            set
            {
                this.dateEdit1.Properties.Appearance.ForeColor = PinUICommon.GetForeColorForCellControll(value);
                this.dateEdit1.Properties.Appearance.Options.UseForeColor = true;
            }
        }

        internal override void RefreshColorAndFont()
        {
            DevExpress.Spreadsheet.CellRange tRange = mExcelCell;
            BackColor3 = tRange[0].FillColor;
            var tFnt = GetFirstCellFont();
            CheckeditFont = tFnt;
            ForeColor3 = tRange[0].Font.Color;
        }

        internal override void ExcelZoomChanged(float scale)
        {
            var tFnt = GetFirstCellFont(mExcelCell, scale);
            // Only name and size are kept, so bold or italic from the cell is dropped after a zoom
            // change.
            var tFntNew = new System.Drawing.Font(tFnt.Name, tFnt.Size);
            CheckeditFont = tFntNew;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int CheckEditWidth
        {
            set
            {
                dateEdit1.Width = value;
            }
        }

        private void UCCheckEdit_SizeChanged(object sender, EventArgs e)
        {
            try
            {

                dateEdit1.Left = 0;

                // Only position and width change, and the editor keeps its own height and is
                // centred. In a control 56 high, an editor 21 high is placed at 17.
                dateEdit1.Top = (this.Height - dateEdit1.Height) / 2;

                dateEdit1.Width = this.Width;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// <summary>
        /// Empty: the time shown follows the cell only through the Date setter.
        /// </summary>
        internal override void CellValueChanged(DevExpress.XtraSpreadsheet.SpreadsheetCellEventArgs e)
        {
        }

        internal static UCTime Create(Control.ControlCollection Controls
            , UCTreeExcel2024 tbFolder, DevExpress.Spreadsheet.CellRange ExcelCell
            )
        {
            DevExpress.XtraSpreadsheet.SpreadsheetControl sc = tbFolder.spreadsheetControl1;
            UCTime c = new(Controls, tbFolder, ExcelCell);
            c.Visible = false;

            string tCellValue = GetFirstCellValue(ExcelCell);

            // Setting Date here goes through the guarded setter, so loading the cell does not
            // write back to it.
            c.Date = tCellValue;

            // ActiveViewZoom is a percentage; at 100 the cell font size is unchanged.
            float tZoom = sc.ActiveViewZoom / 100f;
            var tFnt1 = GetFirstCellFont(ExcelCell, tZoom);
            c.CheckeditFont = tFnt1;

            c.BackColor3 = ExcelCell.FillColor;

            c.ForeColor3 = ExcelCell.Font.Color;

            // The control starts 18 by 18 and is added hidden; SizeChanged refits the editor
            // whenever it is resized.
            c.Height = 18;
            c.Width = 18;



            Controls.Add(c);
            c.BringToFront();
            c.Visible = false;

            return c;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dateEdit1 = new DevExpress.XtraEditors.TimeEdit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dateEdit1
            // 
            this.dateEdit1.Location = new System.Drawing.Point(0, 0);
            this.dateEdit1.Name = "dateEdit1";
            this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit1.Properties.DisplayFormat.FormatString = "HH:mm";
            this.dateEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEdit1.Properties.EditFormat.FormatString = "HH:mm";
            this.dateEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEdit1.Properties.Mask.EditMask = "HH:mm";
            this.dateEdit1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // 
            // UCCheckEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dateEdit1);
            this.Name = "UCCheckEdit";
            this.Size = new System.Drawing.Size(107, 56);
            this.SizeChanged += new EventHandler(this.UCCheckEdit_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
