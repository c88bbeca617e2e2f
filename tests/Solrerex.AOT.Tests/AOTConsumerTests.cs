using System;
using System.Data;
using System.IO;
using System.Linq;
using Solrerex.AOT.Client.ExcelAnaysis;
using Xunit;

namespace Solrerex.AOT.Tests
{
    /// <summary>AOTConsumer calls through AOTManager.ProcessData to the native stand-in and back.</summary>
    public class AOTConsumerTests
    {
        [Fact]
        public void MachineNumberAndExePathComeFromThisMachine()
        {
            // On Linux the machine number is expected to be the content of /etc/machine-id,
            // without its trailing newline.
            Assert.Equal(File.ReadAllText("/etc/machine-id").Trim(), AOTConsumer.GetMachineNo());
            // BaseDirectory ends in a separator, so the expected path drops the trailing '/'
            // before comparing.
            Assert.Equal(Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd('/'), AOTConsumer.GetExePath());
        }

        [Fact]
        public void LicenceChecksRefuse()
        {
            // GetArgs asks CheckProduct first: refused, so no arguments are read
            Assert.Equal(("", "", 0), AOTConsumer.GetArgs(false, "document.xlsx"));
            Assert.Equal(0, AOTConsumer.GetVIPStatus().Result);
            (int result, _, int pathCode) = AOTConsumer.GetUpgradeResult("REGISTER-NO");
            // A refused upgrade gives result -1 and path code 20001. The middle value is not
            // checked.
            Assert.Equal((-1, 20001), (result, pathCode));
        }

        [Fact]
        public void DataTableMakesTheRoundTrip()
        {
            DataTable sent = AOTConsumer.DifferentSmallDataTable();
            DataTable back = AOTConsumer.GetDataTable1("DifferentSmallDataTable");

            // Columns compare by name plus type, and rows by their values joined with '|', so both
            // the order and the types must survive the round trip.
            Assert.Equal(sent.Columns.Cast<DataColumn>().Select(c => c.ColumnName + c.DataType),
                         back.Columns.Cast<DataColumn>().Select(c => c.ColumnName + c.DataType));
            Assert.Equal(sent.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)),
                         back.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }
    }
}
