/*
 * Shows a QR code built from a session token issued by the shop server, then lets the user either
 * confirm payment to fetch an order number and register code, or scan to sign in and browse past
 * orders. Load starts tmeDelayShowCode, and each of its ticks clears mToken and calls
 * DitmeDelayShowCode, which requests a fresh token through ReadToken and redraws the code. The
 * tick also re-arms the timer for fifteen minutes. mToken is the state shared between the QR
 * refresh, the payment button and the history button. The static request helpers all swallow
 * exceptions. ReadRegisterNo returns a fixed error text on failure, while the others return an
 * empty string.
 */
using DevExpress.XtraEditors;
using Solrerex.AOT.Client.ExcelAnaysis;
using Solrerex.EvneVan.Utility;
using Solrerex.MyType.TreeExcel;
using System.Data;
using System.Net.Http;
using System.Text;

namespace Solrerex.MyType.TreeExcel
{
    public partial class frmOnlineBuyScan : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Every request URL is this base with a "wxb2/..." path appended directly, so the
        /// configured value must end with a slash.
        /// </summary>
        internal static readonly string mServer = System.Configuration.ConfigurationManager.AppSettings["ShopServer"] ?? "https://shop.example/";

        /// <summary>
        /// Read by DoBuyOK_Click when the user picks machine type 1. The local of the same name in
        /// ReadToken is a separate variable and does not touch this field.
        /// </summary>
        internal static string mMachineNo = "";
        /// <summary>
        /// Sent as the productName filter in GetOrderList and placed in the QR text path ahead of
        /// the token.
        /// </summary>
        internal static string mProductID = "ixlalor";

        internal int SelectedYear;

        /// <summary>
        /// Created on the first successful token fetch, added to groupControl1 and reused on later
        /// refreshes; it is null until then.
        /// </summary>
        DevExpress.XtraEditors.BarCodeControl mBarcodeControl = null;

        internal bool mIsCancel = true;

        /// <summary>
        /// Current session token, or empty when no valid code is shown. A timer tick clears it, and
        /// it is set again by DitmeDelayShowCode or by a history login.
        /// </summary>
        private string mToken = "";

        public frmOnlineBuyScan()
        {
            InitializeComponent();
        }

        private void frmTreeConfig_Load(object sender, EventArgs e)
        {
            // The designer sets the interval to 1 ms, so the first fetch happens almost at once
            // after Load, without blocking the form from appearing.
            this.tmeDelayShowCode.Enabled = true;
        }

        private void frmDecsPassword_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void FrmOnlineBuyScan_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops the timer so no further refresh runs against a form that has already closed.
            tmeDelayShowCode.Enabled = false;
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
        }

        private void cmdBuyOK_Click(object sender, EventArgs e)
        {
            // DoBuyOK_Click is async void and is not awaited. A second click cannot start another
            // run because the button stays disabled until its finally block.
            DoBuyOK_Click();
        }

        private async void DoBuyOK_Click()
        {
            try
            {
                // TopMost is turned off before every prompt or child form so this window does not
                // cover them.
                this.TopMost = false;
                cmdBuyOK.Enabled = false;
                cmdBuyOK.Text = "正在尝试获取注册码 ...";
                cmdBuyOK.ForeColor = Color.Gray;
                cmdBuyOK.Refresh();
                // Takes a snapshot of the token, because a timer tick during the awaits below can
                // reset mToken to empty.
                string Token = mToken;
                if (Token != "")
                {
                    // ReadOrderNo returns "" both on network failure and when the server has no
                    // paid order, so both cases end in the prompt at 395.
                    string orderNo = await ReadOrderNo(Token);
                    if (orderNo != "")
                    {
                        string mRegisterNo = "";
                        this.TopMost = false;
                        // Stays empty unless choice 1 is made, and is passed on as empty to
                        // frmGernateActiveCode2 for any other choice.
                        string mMachineNo = "";//要用户重新提供
                        // Opens a modal dialog; only the return value 1 is handled here.
                        int iwhat = frmOnlineBuyScan.GetMachineType();
                        if (iwhat == 1)
                        {
                            mMachineNo = frmOnlineBuyScan.mMachineNo;
                            //如果只是本机添加一台，用机器码得到注册码后填入注册码栏很容易
                            mRegisterNo = await frmOnlineBuyScan.ReadRegisterNo(orderNo, mMachineNo);
                            // Length above 10 is the success test. An empty reply fails it, and so
                            // does ReadRegisterNo's 10-character fallback text, which is then
                            // shown as the error code.
                            if (mRegisterNo.Length > 10)
                            {
                                //验证通过后把新的注册码贴在剪贴版，让用户只要直接粘贴就行，方便简单不容易错。
                                //准备复制注册码到剪贴板，让用户从剪贴版粘贴，确保不出错。
                                try
                                {

                                    // A clipboard failure is only logged; the flow still goes on
                                    // to open frmGernateActiveCode2 with the code.
                                    Clipboard.SetText(mRegisterNo);
                                }
                                catch (Exception ex)
                                {
                                    // 记录异常日志或进行其他处理
                                    Logger.WriteAppErrorLog(ex);
                                }
                            }
                            else
                            {
                                // The error text is shown, but mRegisterNo is cleared, so
                                // frmGernateActiveCode2 still opens with an empty register code.
                                string errorCode = mRegisterNo;
                                mRegisterNo = "";
                                this.TopMost = false;
                                DialogForm.ShowAlarmPrompt("获取注册码失败，异常代码：" + errorCode + "\r\n请重试或联系客服。", this);
                            }
                        }




                        this.TopMost = false;
                        // This form is hidden while the modal child form is open and shown again
                        // once that form closes.
                        this.Hide();
                        new frmGernateActiveCode2 { mOrderNo = orderNo, mRegisterNo = mRegisterNo, mMachineNo = mMachineNo }.ShowDialog();
                        this.Show();
                    }
                    else
                    {
                        this.TopMost = false;
                        DialogForm.ShowAlarmPrompt("当前订单已经绑定电脑或没有找到成功支付的订单，\r\n请确认支付成功后再试或选择查看订单历史。", this);
                    }
                }
                else
                {
                    this.TopMost = false;
                    DialogForm.ShowAlarmPrompt("出错。请选择查看订单历史。", this);
                }

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                cmdBuyOK.Enabled = true;
                cmdBuyOK.Text = "已经支付完成";
                cmdBuyOK.ForeColor = Color.DarkBlue;
                cmdBuyOK.Refresh();
            }
        }

        internal static int GetMachineType()
        {
            // Returns frmWhichComputer.MachineType as read after its modal dialog closes.
            frmWhichComputer fr = new frmWhichComputer();
            fr.ShowDialog();  //选择是用当前机器码还是提供机器码
            int iwhat = fr.MachineType;
            fr.Close();
            return iwhat;
        }

        private async void cmdShowHistory_Click(object sender, EventArgs e)
        {
            try
            {
                this.TopMost = false;
                cmdShowHistory.Enabled = false;
                cmdShowHistory.Text = "正在获取订单 ...";
                cmdShowHistory.ForeColor = Color.Gray;
                cmdShowHistory.Refresh();

                string Token = "";
                this.TopMost = false;
                frmLoginScan fr = new frmLoginScan();
                fr.ShowDialog();
                // Token stays empty when the login is cancelled or returns nothing, which skips
                // the order fetch below.
                if (fr.mIsCancel == false)
                {
                    Token = fr.mToken;//得到微信标记userid

                    if (Token == "")
                    {
                        this.TopMost = false;
                        DialogForm.ShowAlarmPrompt("请重试。\r\n需要用手机微信扫码得到授权才能查看历史订单。", this);
                    }
                    else
                    {
                        // This login token is replaced soon after, because the cmdRetry_Click call
                        // at 489 triggers a tick that clears mToken and fetches a new session
                        // token.
                        mToken = Token;
                    }
                }

                if (Token != "")
                {
                    string result = await GetOrderList(Token);
                    // GetOrderList returns "" on any failure; a non-empty body is parsed as XML
                    // into a DataTable.
                    if (result != null && result != "")
                    {
                        DataTable mdt = new DataTable();
                        using (MemoryStream mMemoryStream = new MemoryStream(Encoding.UTF8.GetBytes(result)))
                        {
                            mdt.ReadXml(mMemoryStream);
                        }
                        // A body that parses but holds no rows gets its own message, distinct from
                        // a failed request.
                        if (mdt.Rows.Count > 0)
                        {


                            this.TopMost = false;
                            this.Hide();
                            new frmOrdersList { mdtOrderList = mdt, }.ShowDialog();
                            this.Show();

                        }
                        else
                        {
                            this.TopMost = false;
                            DialogForm.ShowAlarmPrompt("没有历史订单记录，请重试或联系客服。", this);
                        }
                    }
                    else
                    {
                        this.TopMost = false;
                        DialogForm.ShowAlarmPrompt("获取订单数据出错，请重试或联系客服。", this);
                    }
                }

                // Runs on every path through the try block, restarting the QR refresh with a 1 ms
                // tick so a fresh code is shown after the history flow.
                cmdRetry_Click(null, null);

            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                cmdShowHistory.Enabled = true;
                cmdShowHistory.Text = "查看我的订单";
                cmdShowHistory.ForeColor = Color.DarkBlue;
                cmdShowHistory.Refresh();
            }
        }

        private void tmeDelayShowCode_Tick(object sender, EventArgs e)
        {
            // Clearing the token before the fetch means a payment click during the refresh reaches
            // the "出错" prompt instead of using an expired token.
            mToken = "";
            DitmeDelayShowCode();
        }

        /// <summary>
        /// Called from the tick handler without being awaited, so any exception inside stays within
        /// its own catch.
        /// </summary>
        internal async Task DitmeDelayShowCode()
        {
            this.tmeDelayShowCode.Enabled = false;
            // The interval is set before the await. Toggling Enabled restarts the countdown, so
            // the next automatic refresh comes 900000 ms (15 minutes) after this one starts.
            this.tmeDelayShowCode.Interval = 900000;//15分钟有效期
            this.tmeDelayShowCode.Enabled = true;

            this.TopMost = true;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The waiting labels are shown and the old code is hidden while the request is in
                // flight.
                this.lblPrompt1.Visible = true;
                this.lblPrompt2.Visible = true;
                this.cmdRetry.Visible = false;
                if (this.mBarcodeControl != null)
                {
                    this.mBarcodeControl.Visible = false;
                }
                DevExpress.XtraPrinting.BarCode.QRCodeGenerator qrCodeGenerator = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
                qrCodeGenerator.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
                qrCodeGenerator.ErrorCorrectionLevel = DevExpress.XtraPrinting.BarCode.QRCodeErrorCorrectionLevel.M;
                qrCodeGenerator.Version = DevExpress.XtraPrinting.BarCode.QRCodeVersion.None;
                // An empty result covers every failure in ReadToken, including a non-success HTTP
                // status.
                string Token = await ReadToken();
                if (Token != "")
                {
                    this.mToken = Token;
                    this.lblPrompt1.Visible = false;
                    this.lblPrompt2.Visible = false;

                    string mProductType = mProductID;
                    // Each new token yields different QR text, so a scan of an expired code refers
                    // to an old session.
                    string mm = "https://www.shop.example/Wxb1/ixlalor/" + mProductType + "/" + Token;
                    // The barcode control is built once and reused; only its Text changes on later
                    // refreshes.
                    if (this.mBarcodeControl == null)
                    {
                        this.mBarcodeControl = new DevExpress.XtraEditors.BarCodeControl();
                        this.groupControl1.Controls.Add(this.mBarcodeControl);
                        this.mBarcodeControl.Dock = System.Windows.Forms.DockStyle.Fill;
                        this.mBarcodeControl.Symbology = qrCodeGenerator;
                        this.mBarcodeControl.AutoModule = true;
                        this.mBarcodeControl.ShowText = false;
                    }
                    this.mBarcodeControl.Text = mm;
                    this.mBarcodeControl.Visible = true;
                }
                else
                {
                    Cursor.Current = Cursors.Default;
                    this.TopMost = false;
                    DialogForm.ShowAlarmPrompt("暂时无法同服务器连接，\r\n请稍后再试或更换一台能联网的电脑后重试。", this);
                    // Automatic refresh stops after a failed fetch, and only cmdRetry, now
                    // visible, starts it again.
                    this.tmeDelayShowCode.Enabled = false;
                    this.cmdRetry.Visible = true;
                }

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

        /// <summary>
        /// Sends the machine number from AOTConsumer.GetMachineNo and returns the raw response body
        /// as the token, or "" if any exception occurs.
        /// </summary>
        internal static async Task<string> ReadToken()
        {
            string result = "";
            try
            {
                string mMachineNo = AOTConsumer.GetMachineNo();
                HttpClient httpClient = new HttpClient();
                string apiUrl = mServer + "wxb2/GetSessonID?wyz=" + Uri.EscapeDataString(mMachineNo);
                HttpResponseMessage response = await httpClient.GetAsync(apiUrl);
                response.EnsureSuccessStatusCode();
                // 设置超时时间为10秒
                var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10));
                result = await response.Content.ReadAsStringAsync();
            }
            catch (Exception)
            {

            }

            return result;
        }

        /// <summary>
        /// Same request pattern as ReadToken. The body is the order number, and any exception
        /// yields "".
        /// </summary>
        internal static async Task<string> ReadOrderNo(string token)
        {
            string result = "";
            try
            {
                HttpClient httpClient = new HttpClient();
                string apiUrl = mServer + "wxb2/GetOrderNo?token=" + Uri.EscapeDataString(token);
                HttpResponseMessage response = await httpClient.GetAsync(apiUrl);
                response.EnsureSuccessStatusCode();
                // 设置超时时间为10秒
                var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10));
                result = await response.Content.ReadAsStringAsync();
            }
            catch (Exception)
            {

            }

            return result;
        }

        /// <summary>
        /// Unlike the other helpers, a failure returns a fixed message rather than "", and
        /// DoBuyOK_Click reports it as the error code.
        /// </summary>
        internal static async Task<string> ReadRegisterNo(string orderNo, string machineNo)
        {

            string result = "";
            try
            {
                HttpClient httpClient = new HttpClient();
                string mQiyu = mServer;
                string apiUrl = mQiyu + "wxb2/GetRegisterNo?orderno=" + Uri.EscapeDataString(orderNo) + "&machineNo=" + Uri.EscapeDataString(machineNo);
                HttpResponseMessage response = await httpClient.GetAsync(apiUrl);
                response.EnsureSuccessStatusCode();
                // 设置超时时间为10秒
                var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10));
                result = await response.Content.ReadAsStringAsync();
            }
            catch (Exception)
            {
                result = "网络异常或服务未就位";
            }

            return result;
        }

        /// <summary>
        /// The body is expected to be XML in a form DataTable.ReadXml accepts, filtered by the
        /// token and mProductID.
        /// </summary>
        internal static async Task<string> GetOrderList(string token)
        {
            string result = "";
            string mProductType = mProductID;
            try
            {
                HttpClient httpClient = new HttpClient();
                string mQiyu = mServer;
                string apiUrl = mQiyu + "wxb2/GetOrderList?token=" + Uri.EscapeDataString(token) + "&productName=" + Uri.EscapeDataString(mProductType);
                HttpResponseMessage response = await httpClient.GetAsync(apiUrl);
                response.EnsureSuccessStatusCode();
                // 设置超时时间为10秒
                var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10));
                result = await response.Content.ReadAsStringAsync();
            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Also called directly by cmdShowHistory_Click with null arguments. Disabling and
        /// re-enabling with a 1 ms interval makes the next tick, and so a new token fetch, happen
        /// almost at once.
        /// </summary>
        private void cmdRetry_Click(object sender, EventArgs e)
        {
            try
            {
                this.TopMost = false;
                this.tmeDelayShowCode.Enabled = false;
                this.tmeDelayShowCode.Interval = 1;
                this.tmeDelayShowCode.Enabled = true;
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
    }
}
