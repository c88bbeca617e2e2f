/*
 * Shows a QR code that the user scans with a phone to authorize viewing an order list, and records
 * whether they confirmed or cancelled. Loading the form enables tmeDelayShowCode at a 1 ms
 * interval, so the first tick fetches a token almost at once. Each tick clears mToken and calls
 * DitmeDelayShowCode, which resets the timer to 15 minutes, asks frmOnlineBuyScan.ReadToken for a
 * token and puts it in a QR code. A user close only hides the form, so callers can read mIsCancel
 * and mToken afterwards.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Solrerex.EvneVan.Utility;
using DevExpress.XtraPrinting.BarCode;
using System.Threading.Tasks;
using Solrerex.Common.Controls.RibbonButtonMenu;

namespace Solrerex.MyType.TreeExcel
{
    public partial class frmLoginScan : XtraForm
    {
        internal int SelectedYear = 0;
        /// <summary>
        /// Stays true unless the confirm button is clicked; closing with the window's close button
        /// sets it back to true.
        /// </summary>
        internal bool mIsCancel = true;
        internal string mToken = "";
        public frmLoginScan()
        {
            InitializeComponent();
        }

        private void frmTreeConfig_Load(object sender, EventArgs e)
        {
            tmeDelayShowCode.Enabled = true;
        }

        private void frmDecsPassword_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {

                // Only a user close is turned into a hide; other close reasons let the form close,
                // and FormClosed then stops the timer.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    mIsCancel = true;
                    Hide();
                }
            }
            catch (Exception)
            {
            }
        }

        private void FrmLoginScan_FormClosed(object sender, FormClosedEventArgs e)
        {
            tmeDelayShowCode.Enabled = false;
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {

        }

        private void cmdBuyOK_Click(object sender, EventArgs e)
        {
        }

        private void cmdShowHistory_Click(object sender, EventArgs e)
        {
            mIsCancel = false;
            Hide();
        }

        BarCodeControl mBarcodeControl = null;
        private void tmeDelayShowCode_Tick(object sender, EventArgs e)
        {
            // Clearing mToken first means a refresh that fails leaves the caller with an empty
            // token rather than the previous one; the call is not awaited, and its exceptions are
            // caught and logged inside.
            mToken = "";
            DitmeDelayShowCode();
        }

        private async Task DitmeDelayShowCode()
        {
            tmeDelayShowCode.Enabled = false;
            // Disabling before changing the interval restarts the countdown, so the code is
            // refreshed every 15 × 60 × 1000 = 900000 ms while the form is open.
            tmeDelayShowCode.Interval = 15 * 60 * 1000;
            tmeDelayShowCode.Enabled = true;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                //获取验证码
                lblPrompt1.Visible = true;
                lblPrompt2.Visible = true;
                cmdRetry.Visible = false;


                if (mBarcodeControl != null)
                    mBarcodeControl.Visible = false;
                QRCodeGenerator qrCodeGenerator = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
                qrCodeGenerator.CompactionMode = QRCodeCompactionMode.Byte;
                qrCodeGenerator.ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.Q;
                qrCodeGenerator.Version = QRCodeVersion.AutoVersion;

                string token = await frmOnlineBuyScan.ReadToken();
                // An empty token takes the path below, which stops the timer, shows an alarm and
                // reveals cmdRetry.
                if (token != "")
                {
                    mToken = token;
                    lblPrompt1.Visible = false;
                    lblPrompt2.Visible = false;
                    string mProductID = frmOnlineBuyScan.mProductID;
                    string NeedPayCode = "https://auth.example/Wxb2/AuthLogin?token=" + token;
                    BarCodeControl tmpCode;
                    // The barcode control is created once, docked to fill groupControl1, and
                    // reused on later refreshes, where only its text changes.
                    if (mBarcodeControl == null)
                    {
                        tmpCode = new BarCodeControl();
                        mBarcodeControl = tmpCode;
                        groupControl1.Controls.Add(tmpCode);
                        tmpCode.Dock = DockStyle.Fill;
                        tmpCode.Symbology = qrCodeGenerator;
                        tmpCode.AutoModule = true;
                        tmpCode.ShowText = false;
                    }
                    else
                    {
                        tmpCode = mBarcodeControl;
                    }
                    tmpCode.Text = NeedPayCode;
                    tmpCode.Visible = true;
                    return;
                }

                Cursor.Current = Cursors.Default;
                DialogForm.ShowAlarmPrompt("暂时无法同服务器连接，\r\n请稍后再试或更换一台能联网的电脑后重试。", this);
                tmeDelayShowCode.Enabled = false;
                cmdRetry.Visible = true;
                return;
            }
            catch (Exception ex)
            {

                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void cmdRetry_Click(object sender, EventArgs e)
        {
            // Going back to a 1 ms interval makes the next tick fetch a token almost at once, as
            // on load.
            tmeDelayShowCode.Enabled = false;
            tmeDelayShowCode.Interval = 1;
            tmeDelayShowCode.Enabled = true;
            tmeDelayShowCode.Enabled = true;
        }
    }
}
