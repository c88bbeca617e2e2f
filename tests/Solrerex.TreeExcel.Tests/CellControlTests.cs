using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Solrerex.MyType.TreeExcel;
using Xunit;

namespace Solrerex.TreeExcel.Tests
{
    /// <summary>Each cell control shows its control over a tree cell and writes the chosen value into the node.</summary>
    public class CellControlTests
    {
        [Fact]
        public void CheckEdit_ClickChecksTheCell()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                host.Use(new CheckEditCellControl(host.Document, host.Document.Controls, host.Tree), "ColA");
                UCCheckEdit check = host.Show<UCCheckEdit>(host.Children[1], "ColA");
                Assert.False(check.Checked);
                Ui.Click(Ui.Field<CheckEdit>(check, "checkEdit1"));
                // A checked cell is stored as "1".
                Assert.Equal("1", host.Children[1]["ColA"]);
                // Shown again after a repaint, the control reflects the stored value, not only its
                // own state.
                Assert.True(host.Show<UCCheckEdit>(host.Children[1], "ColA").Checked);
            });
        }

        [Fact]
        public void MultiCheckEdit_WritesTheCheckedItems()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                MultiCheckEditCellControl cellControl = new MultiCheckEditCellControl(host.Document, host.Document.Controls, host.Tree);
                // Items are separated by ";".
                cellControl.ChangeItemContent(2, "甲;乙;丙");
                host.Use(cellControl, "ColA");
                host.Children[0]["ColA"] = "乙";
                UCMultiCheckEdit edit = host.Show<UCMultiCheckEdit>(host.Children[0], "ColA");
                CheckEdit[] boxes = edit.Controls.OfType<CheckEdit>().ToArray();
                // The stored "乙" checks only the second box, in item order.
                Assert.Equal(new[] { false, true, false }, boxes.Select(b => b.Checked));
                Ui.Click(boxes[2]);
                // The checked items are stored in item order, joined by ";".
                Assert.Equal("乙;丙", host.Children[0]["ColA"]);
            });
        }

        [Fact]
        public void RadioGroup_WritesTheChosenItem()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                RadioGroupCellControl cellControl = new RadioGroupCellControl(host.Document, host.Document.Controls, host.Tree);
                // The leading space and the trailing ";" must not make extra items: exactly three
                // result. The stored "中" below shows the space is trimmed.
                cellControl.ChangeItemContent(2, "高; 中;低;");
                host.Use(cellControl, "ColB");
                RadioGroup group = host.Show<RadioGroup>(host.Children[2], "ColB");
                Assert.Equal(3, group.Properties.Items.Count);
                group.Controls.OfType<RadioButton>().ElementAt(1).PerformClick();
                Assert.Equal("中", host.Children[2]["ColB"]);
            });
        }

        [Fact]
        public void ComboBox_WritesTheChosenItem()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                ComboBoxEditCellControl cellControl = new ComboBoxEditCellControl(host.Document, host.Document.Controls, host.Tree);
                cellControl.ChangeItemContent(2, "红;绿;蓝");
                host.Use(cellControl, "ColA");
                host.Parent["ColA"] = "绿";
                ComboBoxEdit combo = host.Show<ComboBoxEdit>(host.Parent, "ColA");
                // The editor shows the cell text as stored. Choosing an item then writes it with
                // the indent, as the next check shows.
                Assert.Equal("绿", combo.EditValue);
                combo.SelectedIndex = 2;
                Assert.Equal("  蓝", host.Parent["ColA"]); // the items are indented by the cell control
            });
        }

        [Fact]
        public void MonthCalendar_OnTheFocusedCell_WritesTheSelectedDate()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                // In on-click mode the calendar is drawn only on the focused node, so the node is
                // focused before Show.
                host.Use(new MonthCalendarCellControl(host.Document, host.Document.Controls, host.Tree), "ColC", onClick: true);
                host.Children[0]["ColC"] = "2024-03-05";
                host.Tree.FocusedNode = host.Children[0];
                MonthCalendar calendar = host.Show<MonthCalendar>(host.Children[0], "ColC");
                // The cell text in yyyy-MM-dd form is read into the selection.
                Assert.Equal(new DateTime(2024, 3, 5), calendar.SelectionStart);
                calendar.SetDate(new DateTime(2024, 4, 1));
                // SetDate alone does not raise DateSelected. Calling the protected OnDateSelected
                // by reflection acts as the user's click on a day.
                typeof(MonthCalendar).GetMethod("OnDateSelected", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(calendar, new object[] { new DateRangeEventArgs(calendar.SelectionStart, calendar.SelectionEnd) });
                // The date is written back as yyyy-MM-dd, and the calendar hides once a date is
                // chosen.
                Assert.Equal("2024-04-01", host.Children[0]["ColC"]);
                Assert.False(calendar.Visible);
            });
        }

        [Fact]
        public void URLLink_EditWritesTheAddressAndTitle()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                host.Use(new URLLinkCellControl(host.Document, host.Document.Controls, host.Tree), "ColA");
                UCURLLink link = host.Show<UCURLLink>(host.Children[0], "ColA");
                // The edit button opens frmInputURL modally. The handler fills it in and accepts
                // it, so the click can return.
                Ui.WithDialogs(() => Ui.Click(Ui.Field<Control>(link, "cmdEdit")), form =>
                {
                    Assert.IsType<frmInputURL>(form);
                    Ui.Field<TextEdit>(form, "txtURL").Text = "http://127.0.0.1/doc";
                    Ui.Field<TextEdit>(form, "txtTitle").Text = "说明";
                    ((Form)form).AcceptButton.PerformClick();
                });
                // Address and title share one cell, joined by UCURLLink.URLCAPTIONSPIN.
                Assert.Equal("http://127.0.0.1/doc" + UCURLLink.URLCAPTIONSPIN + "说明", host.Children[0]["ColA"]);
            });
        }

        [Fact]
        public void FileLink_TheHostsChosenFileIsSavedRelativeToTheDocument()
        {
            Solrerex.Data.QUAVABEX.LTAnalysis.DecsDocFileManager document = Solrerex.Foundation.Tests.Documents.NewLT();
            // The file lies inside the document's folder, so its stored path can be relative.
            string file = Path.Combine(document.DecsFilePath, "附件", "a.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "x");
            Ui.Run(() =>
            {
                Host host = new Host(document);
                // The host's OnSelectFileClicked handler chooses the file, so no file dialog
                // opens.
                host.Document.OnSelectFileClicked += fileLink => fileLink.SelectingFileName = file;
                host.Use(new FileLinkCellControl(host.Document, host.Document.Controls, host.Tree), "ColB");
                UCFileLink link = host.Show<UCFileLink>(host.Children[1], "ColB");
                Ui.Click(Ui.Field<Control>(link, "cmdEdit"));
                // Only the path below DecsFilePath is stored.
                Assert.Equal(Path.Combine("附件", "a.txt"), host.Children[1]["ColB"]);
                // Shown again, the control has a file and must show its file-type picture.
                link = host.Show<UCFileLink>(host.Children[1], "ColB");
                Assert.True(Ui.Field<PictureEdit>(link, "picFileType").Visible);
            });
            document.Close(false);
        }

        [Fact]
        public void Formula_SumsTheChildRowsIntoTheCell()
        {
            Ui.Run(() =>
            {
                Host host = new Host();
                FormulaCellControl cellControl = new FormulaCellControl(host.Document, host.Document.Controls, host.Tree);
                // sum (CalcType 1) of the first-level children (RowType 1) of column B
                cellControl.ChangeItemContent(2, "{\"Priority\":1,\"CalcType\":1,\"RowType\":1,\"CalcColmun\":" + host.Column("ColB").AbsoluteIndex + "}", false);
                cellControl.IniCellControlData(host.Column("ColC").AbsoluteIndex, 1);
                cellControl.RefreshFomula();
                // "60" is 10 + 20 + 30, the ColB values the host gives the three children.
                Assert.Equal("60", host.Parent["ColC"]);
            });
        }
    }
}
