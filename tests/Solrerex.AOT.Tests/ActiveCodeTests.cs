using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Solrerex.AOT.Client.ExcelAnaysis;
using Solrerex.MyType.TreeExcel;
using Xunit;

namespace Solrerex.AOT.Tests
{
    /// <summary>The activation program's jobs, against the shop stand-in (which answers unpaid).</summary>
    [Collection("shop")]
    public class ActiveCodeTests
    {
        private readonly ShopStandIn mShop;
        /// <summary>
        /// Read the same way the program reads it, so the shop's log lines and tokens can be
        /// matched against it.
        /// </summary>
        private readonly string mMachineNo = AOTConsumer.GetMachineNo();

        public ActiveCodeTests(ShopStandIn shop)
        {
            mShop = shop;
        }

        private static Task<BarCodeControl> QrCodeShown(Form form)
        {
            // The field is private and may still be null. Either case keeps WaitFor polling, up to
            // its 20 s default.
            return Ui.WaitFor(() => Ui.Get<BarCodeControl>(form, "mBarcodeControl") is BarCodeControl qr && qr.Visible ? qr : null);
        }

        [Fact]
        public async Task StartShowsThePaymentQrCodeOnceOnly()
        {
            // a started program reaches the shop for this machine and keeps its payment form open
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Solrerex.IxlaLor.ActiveCode.exe");
            // The path is quoted so that a folder with spaces stays one argument to mono.
            using (Process program = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" MACHINE-ARG") { UseShellExecute = false }))
            {
                try
                {
                    // Allows up to 60 s for the program to start and make its first GetSessonID
                    // call for this machine.
                    Assert.True(mShop.WaitForLog(l => l.StartsWith("GET /wxb2/GetSessonID?wyz=" + mMachineNo), 60000));
                    // Still running after one second is taken to mean the payment form stayed
                    // open.
                    Assert.False(program.WaitForExit(1000));
                }
                finally
                {
                    // Killed in finally, so that a failed assert does not leave the program, and
                    // the named mutex it holds, running into the next part.
                    program.Kill();
                }
            }

            // a second start (the mutex held by the first) exits at once
            using (var firstHolds = new ManualResetEventSlim())
            using (var secondDone = new ManualResetEventSlim())
            {
                // A mutex must be released by the thread that owns it. This thread therefore takes
                // it and keeps it until the second start has returned.
                var first = new Thread(() =>
                {
                    var mutex = new Mutex(true, "Solrerex.IxlaLor.ActiveCode");
                    firstHolds.Set();
                    secondDone.Wait();
                    mutex.ReleaseMutex();
                });
                first.Start();
                firstHolds.Wait();
                // Cleared first, so the assert below sees only what the second start did to it.
                frmOnlineBuyScan.mMachineNo = "";
                // Main runs in this process. The named mutex is held by the thread above, so Main
                // finds it taken.
                typeof(frmOnlineBuyScan).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "SECOND-START" } });
                secondDone.Set();
                // Waits until ReleaseMutex has run, so the mutex is free for the next part.
                first.Join();
                Assert.Equal("", frmOnlineBuyScan.mMachineNo);
            }

            // the payment form shows the QR code of the token the shop gave for this machine number
            Ui.Run(async () =>
            {
                var form = new frmOnlineBuyScan();
                form.Show();
                BarCodeControl qr = await QrCodeShown(form);
                // The token is the last one the shop logged for this machine number.
                Assert.Equal("https://www.shop.example/Wxb1/ixlalor/ixlalor/" + mShop.TokenFor(mMachineNo), qr.Text);
                form.Close();
            });
        }

        [Fact]
        public void PaymentDoneWhileUnpaidShowsNotPaid()
        {
            Ui.Run(async () =>
            {
                var form = new frmOnlineBuyScan();
                form.Show();
                await QrCodeShown(form);
                // Click only queues the click, so the modal message box it opens can still be
                // found and answered here.
                Ui.Click(form, "cmdBuyOK");
                Assert.StartsWith("当前订单已经绑定电脑或没有找到成功支付的订单", await Ui.AnswerMessageBox());
                // After the refusal no activation-code form may be open.
                Assert.Empty(Application.OpenForms.OfType<frmGernateActiveCode2>());
                form.Close();
            });
        }

        [Fact]
        public void WhichComputerGivesTheChoiceAlsoOnCancel()
        {
            Ui.Run(async () =>
            {
                async Task<int> Choose(short choice, bool confirm)
                {
                    int result = 0;
                    // Posted to the message loop, so this body can keep driving the modal dialog
                    // that GetMachineType opens. result stays 0 until GetMachineType returns.
                    SynchronizationContext.Current.Post(_ => result = frmOnlineBuyScan.GetMachineType(), null);
                    frmWhichComputer dialog = await Ui.WaitForForm<frmWhichComputer>();
                    Ui.Get<RadioGroup>(dialog, "rgpCurrentType").EditValue = choice;
                    Ui.Click(dialog, "cmdBuyOK");
                    // confirm false presses Cancel on the message box.
                    Assert.StartsWith("每个订单仅限成功绑定一台电脑", await Ui.AnswerMessageBox(confirm));
                    if (!confirm)
                    {
                        Assert.True(dialog.Visible);   // not confirmed: the dialog stays until the user closes it
                        dialog.Close();
                        // Closing the dialog itself is what sets mIsCancel.
                        Assert.True(dialog.mIsCancel);
                    }
                    // A return value of 0 would make this wait time out.
                    await Ui.WaitFor(() => result != 0 ? "" : null);
                    return result;
                }

                Assert.Equal(1, await Choose(1, true));
                Assert.Equal(2, await Choose(2, true));
                // Cancelling still returns the choice made, here 2.
                Assert.Equal(2, await Choose(2, false));
            });
        }

        [Fact]
        public void GenerateActiveCodeForAnotherMachineIsRefused()
        {
            // A new folder for each run, so a file left from an earlier run cannot make
            // File.Exists true.
            string folder = Path.Combine(Path.GetTempPath(), "activecode-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Ui.Run(async () =>
            {
                var form = new frmGernateActiveCode2 { mOrderNo = "ORDER-1" };
                form.Show();
                Ui.Click(form, "ribbonMenuButton1");
                // With no machine number set, the first click only asks for one.
                Assert.Equal("输入机器码后重试。", await Ui.AnswerMessageBox());

                form.mMachineNo = "ANOTHER-MACHINE";
                Ui.Click(form, "ribbonMenuButton1");
                // The shop's UNPAID answer comes back as the error code in the second message box.
                await Ui.AnswerMessageBox();   // one order binds one computer: go on
                Assert.Equal("获取注册码失败，异常代码：UNPAID\r\n请重试或联系客服。", await Ui.AnswerMessageBox());
                Assert.Equal("", Ui.Get<MemoEdit>(form, "txtRegionsterNo").Text);

                // Set directly, because the shop never gives a registration number.
                form.mRegisterNo = "REGISTER-NO-SHOWN";
                Ui.Click(form, "cmdSaveRegisterNo");
                await Ui.ChooseFolder(folder);
                string file = Path.Combine(folder, "慧自Excel多维分析文档注册码.txt");
                // The file is written only after the folder dialog closes, so the test waits for
                // it.
                await Ui.WaitFor(() => File.Exists(file) ? file : null);
                Assert.Equal("REGISTER-NO-SHOWN", File.ReadAllText(file));
                form.Close();
            });
            Directory.Delete(folder, true);
        }

        [Fact]
        public void MyOrdersShowsTheOrderListAfterTheLoginQrCode()
        {
            var orders = new DataTable("OrderList");
            orders.Columns.Add("OrderNo");
            orders.Columns.Add("ProductName");
            orders.Rows.Add("ORDER-1", "ixlalor");
            orders.Rows.Add("ORDER-2", "ixlalor");
            // The shop answers GetOrderList with the orders of the token's machine number, so they
            // must be put in before the login QR code is confirmed.
            mShop.PutOrders(mMachineNo, orders);

            Ui.Run(async () =>
            {
                var form = new frmOnlineBuyScan();
                form.Show();
                await QrCodeShown(form);
                Ui.Click(form, "cmdShowHistory");
                frmLoginScan login = await Ui.WaitForForm<frmLoginScan>();
                BarCodeControl qr = await QrCodeShown(login);
                Assert.Equal("https://auth.example/Wxb2/AuthLogin?token=" + mShop.TokenFor(mMachineNo), qr.Text);
                // Clicking this button on the login form goes on as if the login had succeeded.
                Ui.Click(login, "cmdShowHistory");

                frmOrdersList list = await Ui.WaitForForm<frmOrdersList>();
                var view = (GridView)Ui.Get<GridControl>(list, "grdOrders").MainView;
                Assert.True(view.Columns["OrderNo"].Visible);
                // Rows are expected in the order they were put in.
                Assert.Equal(new[] { "ORDER-1", "ORDER-2" }, Enumerable.Range(0, view.RowCount).Select(i => view.GetDataRow(i)["OrderNo"]));
                list.Close();
                await Ui.WaitFor(() => form.Visible ? form : null);
                Assert.True(form.Enabled);   // the login QR code ended by hiding itself: the form behind answers again
                form.Close();
            });
        }

        [Fact]
        public void MyOrdersWithoutLoginOrOrdersShowsNoList()
        {
            // The shop is shared by the whole collection. An empty table replaces orders put in by
            // an earlier test for this machine.
            mShop.PutOrders(mMachineNo, new DataTable("OrderList"));
            Ui.Run(async () =>
            {
                // the login QR code closed by the user: no order list is asked for
                var form = new frmOnlineBuyScan();
                form.Show();
                await QrCodeShown(form);
                var history = Ui.Get<Button>(form, "cmdShowHistory");
                Ui.Click(form, "cmdShowHistory");
                frmLoginScan closed = await Ui.WaitForForm<frmLoginScan>();
                await QrCodeShown(closed);
                string token = mShop.TokenFor(mMachineNo);
                closed.Close();
                // Waits for the button to show this text again before looking at the log.
                await Ui.WaitFor(() => history.Text == "查看我的订单" ? history : null);
                // A timeout of 0 checks the log once, without waiting.
                Assert.Null(mShop.FindLog(l => l.StartsWith("GET /wxb2/GetOrderList?token=" + token), 0));
                form.Close();

                // logged in, but no orders
                form = new frmOnlineBuyScan();
                form.Show();
                await QrCodeShown(form);
                Ui.Click(form, "cmdShowHistory");
                frmLoginScan login = await Ui.WaitForForm<frmLoginScan>();
                await QrCodeShown(login);
                Ui.Click(login, "cmdShowHistory");
                // An empty order list gives this message instead of the list form.
                Assert.Equal("没有历史订单记录，请重试或联系客服。", await Ui.AnswerMessageBox());
                Assert.DoesNotContain(Application.OpenForms.OfType<frmOrdersList>(), f => f.Visible);
                form.Close();
            });
        }
    }
}
