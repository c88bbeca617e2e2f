/*
 * The entry point sets the log folder and the configuration folder to the application's base
 * directory, then runs a web host that can also run as a Windows service. Setting
 * SystemConfig.FileFolder reads System.ini, so the token key is loaded before the hub can take
 * requests.
 */
using System;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Hosting.WindowsServices;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Net;

namespace ChatSample
{
    public class Program
    {
        public static void Main(string[] args)
        {
            string exeFilePath;

            if (WindowsServiceHelpers.IsWindowsService())
                exeFilePath = AppContext.BaseDirectory;
            else
                exeFilePath = AppDomain.CurrentDomain.BaseDirectory;

            Solrerex.Common.Log.CommonLog.SavePath = exeFilePath;
            SystemConfig.FileFolder = exeFilePath;

            try
            {
                // An exception from building or running the host is logged, and Main then returns.
                CreateHostBuilder(args).Build().Run();
            }
            catch (Exception e)
            {
                Solrerex.Common.Log.CommonLog.WriteAppErrorLog(e);
            }
        }

        public static IHostBuilder CreateHostBuilder(string[] args) =>
                    Host.CreateDefaultBuilder(args)
                        .UseWindowsService()
                        .ConfigureWebHostDefaults(webBuilder => {                            
                            // Kestrel listens on port 9474 on all IPv4 interfaces.
                            webBuilder.ConfigureKestrel(so => { so.Listen(IPAddress.Any, 9474); });
                            webBuilder.UseStartup<Startup>(); });
    }
}
