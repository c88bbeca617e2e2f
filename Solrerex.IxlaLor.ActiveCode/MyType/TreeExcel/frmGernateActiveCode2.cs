/*
 * Lets a user paste a machine code, fetch a registration code from frmOnlineBuyScan.ReadRegisterNo
 * for the order in mOrderNo, then copy that code to the clipboard or save it as a text file and
 * open its folder in Explorer. The caller fills mOrderNo, and optionally mMachineNo or
 * mRegisterNo, before showing the form. The generate handler locks its own button while the
 * request runs and restores it in every case.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using Solrerex.EvneVan.Utility;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Solrerex.MyType.TreeExcel
{
    public partial class frmGernateActiveCode2 : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Sent with the machine code on each generate click; it stays empty unless the caller sets
        /// it.
        /// </summary>
        internal string mOrderNo = "";

        public frmGernateActiveCode2()
        {
            InitializeComponent();
        }

        private void comboBoxEdit1_EditValueChanged(object sender, EventArgs e)
        {
        }

        private void frmTreeConfig_Load(object sender, EventArgs e)
        {
        }

        private void frmDecsPassword_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Write-only; hidden from designer serialization so the designer never writes a value for
        /// it into InitializeComponent.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string mRegisterNo { set { txtRegionsterNo.Text = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string mMachineNo { set { txtMachineNo.Text = value; } }

        /// <summary>
        /// An async void handler: exceptions after the await are caught here and logged, never
        /// raised to the caller.
        /// </summary>
        private async void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                String machineNo = txtMachineNo.Text.Trim();
                if (machineNo != "")
                {
                    if (DialogForm.Confirm("每个订单仅限成功绑定一台电脑，且该绑定操作不可撤销或更改。\r\n确认是否继续？", null))
                    {
                        // The button is disabled and greyed before the await so a second click
                        // cannot start a parallel request; Refresh repaints it before the await
                        // yields.
                        ribbonMenuButton1.Enabled = false;
                        ribbonMenuButton1.Text = "正在尝试获取注册码 ...";
                        ribbonMenuButton1.ForeColor = Color.Gray;
                        ribbonMenuButton1.Refresh();

                        var register = await frmOnlineBuyScan.ReadRegisterNo(mOrderNo, machineNo);
                        // A reply longer than 10 characters counts as a registration code; a
                        // shorter one, e.g. 5 characters, is shown to the user as the failure
                        // code.
                        if (register.Length > 10)
                        {
                            txtRegionsterNo.Text = register;
                            // Null sender and args are enough because that handler reads neither.
                            cmdCopyRegisterNo_Click(null, null);   //自动复制到剪贴板
                        }
                        else
                        {
                            DialogForm.ShowAlarmPrompt("获取注册码失败，异常代码：" + register + "\r\n请重试或联系客服。", this);
                        }
                    }
                }
                else
                {
                    DialogForm.ShowAlarmPrompt("输入机器码后重试。", this);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
            finally
            {
                // Also runs when the machine code is empty, the user declines the confirmation or
                // an exception is logged, so the button is reset on every path.
                ribbonMenuButton1.Enabled = true;
                ribbonMenuButton1.Text = "生成注册码";
                ribbonMenuButton1.ForeColor = Color.DarkBlue;
                ribbonMenuButton1.Refresh();
            }
        }

        private void frmDecsPassword_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void frmDecsPassword_Activated(object sender, EventArgs e)
        {
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // Switches itself off on the first tick, so each enabling gives at most one tick.
                timer1.Enabled = false;
            }
            catch (Exception)
            {
            }
        }

        private void cmdCopyMachineNo_Click(object sender, EventArgs e)
        {
        }

        private void cmdPasteRegisterNo_Click(object sender, EventArgs e)
        {
        }

        private void cmdFree_Click(object sender, EventArgs e)
        {
        }

        private void cmdExitApp_Click(object sender, EventArgs e)
        {
        }

        private void cmdPasteMachineNo_Click(object sender, EventArgs e)
        {
            try
            {
                // Replaces the box's text rather than appending; clipboard errors are logged, not
                // shown.
                txtMachineNo.Text = Clipboard.GetText();
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void cmdGetThisMachineNo_Click(object sender, EventArgs e)
        {
        }

        private void cmdCopyRegisterNo_Click(object sender, EventArgs e)
        {
            try
            {
                // Clipboard.SetText throws on an empty string, so copying an empty code ends in
                // the catch and is only logged.
                Clipboard.SetText(txtRegionsterNo.Text.Trim());
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        private void cmdSaveRegisterNo_Click(object sender, EventArgs e)
        {
            try
            {
                String fileContent = txtRegionsterNo.Text.Trim();
                if (fileContent != "")
                {
                    FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                    // The dialog result is not read; on cancel SelectedPath stays empty and the
                    // check below skips the write.
                    folderBrowserDialog.ShowDialog();
                    String folder = folderBrowserDialog.SelectedPath;

                    if (folder != "")
                    {
                        // WriteAllText overwrites any earlier file of this name in the chosen
                        // folder.
                        File.WriteAllText(Path.Combine(folder, "慧自Excel多维分析文档注册码.txt"), fileContent);
                        ProcessStartExploer(folder);
                    }

                }
                else
                {
                    DialogForm.ShowAlarmPrompt("注册码不能为空。请先尝试“获取注册码...”", this);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        internal static void ProcessStartExploer(String arg)
        {
            // The path is quoted so a folder name with spaces reaches Explorer as one argument.
            System.Diagnostics.Process.Start("Explorer.exe", "\"" + arg + "\"");
        }
    }
}
