using Solrerex.AOT.Client.ExcelAnaysis;
using Solrerex.MyType.TreeExcel;

namespace Solrerex.IxlaLor.ActiveCode
{

    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            //创建互斥体
            string mutexname = "Solrerex.IxlaLor.ActiveCode";
            // Only the first instance gets the mutex; a second one fails the zero-timeout wait
            // below and exits without showing a form.
            Mutex mut = new Mutex(true, mutexname);
            bool isOwner = false;
            try
            {
                if (mut.WaitOne(TimeSpan.Zero, true))
                {
                    isOwner = true;
                    // 获取命令行参数
                    string[] commandArgs = args;

                    bool noArgs = (commandArgs == null);
                    string extraArgs = "";
                    if (!noArgs && commandArgs.Length > 0)
                    {
                        // Only the first argument is used, as the machine number for the buy form.
                        frmOnlineBuyScan.mMachineNo = commandArgs[0];
                    }

                    AOTConsumer.GetArgs(noArgs, extraArgs);

                    ApplicationConfiguration.Initialize();//初始化应用程序的默认配置，也是winform独有的
                    System.Windows.Forms.Application.Run(new frmOnlineBuyScan());
                    //结束进程
                    System.Diagnostics.Process.GetCurrentProcess().Kill();

                }

            }
            finally
            {
                // Released only by the process that acquired it; ReleaseMutex from a non-owner
                // throws.
                if (isOwner)
                {
                    mut.ReleaseMutex();
                }
            }
        }
    }
    internal static class ApplicationConfiguration
    {
        /// <summary> 
        /// Initializes the application default configuration.
        /// </summary> 
        public static void Initialize()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            //System.Windows.Forms.Application.SetHighDpiMode(HighDpiMode.SystemAware); // .NET Core 3+ only, not on net48
        }
    }
}
