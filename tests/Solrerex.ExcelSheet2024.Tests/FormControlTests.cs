using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.Spreadsheet;
using DevExpress.XtraEditors;
using Solrerex.MyType.ExcelSheet2024;
using Xunit;

namespace Solrerex.ExcelSheet2024.Tests
{
    [Collection("UI")]
    public class FormControlTests
    {
        /// <summary>
        /// Reads from whichever sheet is active at the time.
        /// </summary>
        private static CellValue Cell(Host host, string a1) => host.Sheet.ActiveWorksheet.Cells[a1].Value;

        [Fact]
        public void ChoiceControlsWriteIndexOrTextIntoTheirCell()
        {
            using (var host = new Host())
            {
                // In these tests, types 2 and 22 make multi-check controls, 3 and 23 make radio
                // groups and 10 makes a combo. The last argument makes the control write text
                // instead of a number.
                var multiRow = host.SetControl(1, "B2", 2, "a;b;c");
                var multiTextRow = host.SetControl(2, "B3", 22, "a;b;c", true);
                var radioRow = host.SetControl(3, "B4", 3, "x;y;z");
                var radioTextRow = host.SetControl(4, "B5", 23, "x;y;z", true);
                var comboRow = host.SetControl(5, "B6", 10, "p;q");
                host.ShowControls();
                var multi = host.CellControl<UCMultiCheckEdit>(multiRow);
                var multiText = host.CellControl<UCMultiCheckEdit_V>(multiTextRow);
                var radio = host.CellControl<UCRadioGroup>(radioRow);
                var radioText = host.CellControl<UCRadioGroup_V>(radioTextRow);
                var combo = host.CellControl<UCComboxEdit>(comboRow);

                var checks = Host.Field<List<CheckEdit>>(multi, "mCheckEdits");
                checks[0].Checked = true;
                checks[2].Checked = true;
                var checksText = Host.Field<List<CheckEdit>>(multiText, "mCheckEdits");
                checksText[1].Checked = true;
                checksText[2].Checked = true;
                Host.Field<RadioGroup>(radio, "RadioGroup1").SelectedIndex = 2;
                Host.Field<RadioGroup>(radioText, "RadioGroup1").SelectedIndex = 1;
                Host.Field<ComboBoxEdit>(combo, "comboBoxEdit1").SelectedIndex = 1;

                // A multi-check writes a bit mask: boxes 0 and 2 give 1 + 4 = 5. Radio and combo
                // controls write a 1-based position: index 2 gives 3 and index 1 gives 2.
                Assert.Equal(5, Cell(host, "B2").NumericValue);
                // The text multi-check joins the checked options with a full-width semicolon,
                // giving "b；c". The text radio group writes the chosen option itself.
                Assert.Equal("b；c", Cell(host, "B3").TextValue);
                Assert.Equal(3, Cell(host, "B4").NumericValue);
                Assert.Equal("y", Cell(host, "B5").TextValue);
                Assert.Equal(2, Cell(host, "B6").NumericValue);
            }
        }

        [Fact]
        public void TwentyOptionsKeepEveryCheckedOneWhenTheControlIsMade()
        {
            using (var host = new Host())
            {
                // Twenty options use bits 0 to 19. 524289 is 2^19 + 1, so the first and the
                // twentieth boxes must start checked, and the cell must keep its value.
                var multiRow = host.SetControl(1, "B2", 2, string.Join(";", Enumerable.Range(1, 20)));
                host.Sheet.ActiveWorksheet.Cells["B2"].Value = 524289;
                host.ShowControls();
                var checks = Host.Field<List<CheckEdit>>(host.CellControl<UCMultiCheckEdit>(multiRow), "mCheckEdits");

                Assert.True(checks[0].Checked);
                Assert.True(checks[19].Checked);
                Assert.Equal(524289, Cell(host, "B2").NumericValue);
            }
        }

        [Fact]
        public void ValueControlsWriteIntoTheirCellAndTextOnesIntoTheRow()
        {
            using (var host = new Host())
            {
                var timeRow = host.SetControl(1, "C2", 5);
                var dateRow = host.SetControl(2, "C3", 4);
                var checkRow = host.SetControl(3, "C4", 1);
                var memoRow = host.SetControl(4, "C5", 7);
                var urlRow = host.SetControl(5, "C6", 8);
                var fileRow = host.SetControl(6, "C7", 9);
                host.ShowControls();
                var time = host.CellControl<UCTime>(timeRow);
                var date = host.CellControl<UCDate>(dateRow);
                var check = host.CellControl<UCCheckEdit>(checkRow);
                var memo = host.CellControl<UCMemoEdit>(memoRow);
                var url = host.CellControl<UCURLLink>(urlRow);
                var file = host.CellControl<UCFileLink>(fileRow);

                // Each of these controls writes text: the time as "13:45:00", the date as
                // "2024-05-06" and a checked box as "1". The memo and file controls also put the
                // value into the row's CellValue.
                Host.Field<TimeEdit>(time, "dateEdit1").Time = new DateTime(2000, 1, 1, 13, 45, 0);
                Host.Field<DateEdit>(date, "dateEdit1").EditValue = "2024-05-06";
                Host.Field<CheckEdit>(check, "checkEdit1").Checked = true;
                Host.Field<TextEdit>(memo, "mTextEdit").Text = "line 1";
                Host.Field<TextEdit>(url, "mTextEdit").Text = "https://example.org/";
                string picked = Path.GetTempFileName();
                // The OnSelectFileClicked handler supplies the file name, so no file dialog opens.
                host.Editor.OnSelectFileClicked += link => link.SelectingFileName = picked;
                ((ButtonEdit)Host.Field<TextEdit>(file, "mTextEdit")).PerformClick(null);

                Assert.Equal("13:45:00", Cell(host, "C2").TextValue);
                Assert.Equal("2024-05-06", Cell(host, "C3").TextValue);
                Assert.Equal("1", Cell(host, "C4").TextValue);
                Assert.Equal("line 1", Cell(host, "C5").TextValue);
                Assert.Equal("line 1", memoRow["CellValue"]);
                Assert.Equal("https://example.org/", Cell(host, "C6").TextValue);
                Assert.Equal(picked, Cell(host, "C7").TextValue);
                Assert.Equal(picked, fileRow["CellValue"]);
            }
        }

        [Fact]
        public void ChatGPTRoleComboOffersTheRolesSheet()
        {
            using (var host = new Host())
            {
                // Roles are read from column B below a header in row 0, with each role's text in
                // column C. UpdateDictionayWorksheet_ChatGPTRoles must run after the sheet is
                // filled.
                Worksheet roles = host.Sheet.Document.Worksheets.Add("ChatGPT角色");
                roles.Cells[0, 1].Value = "扮演角色";
                roles.Cells[1, 1].Value = "老师";
                roles.Cells[1, 2].Value = "你是一位老师";
                roles.Cells[2, 1].Value = "医生";
                roles.Cells[2, 2].Value = "你是一位医生";
                host.Config.UpdateDictionayWorksheet_ChatGPTRoles();
                var roleRow = host.SetControl(1, "D2", 31);
                host.ShowControls();
                var role = host.CellControl<UCChatGPTRoleComboxEdit>(roleRow);

                var combo = Host.Field<ComboBoxEdit>(role, "comboBoxEdit1");
                Assert.Equal(2, combo.Properties.Items.Count);
                combo.SelectedIndex = 1;
                // The cell receives the role's name, not its text.
                Assert.Equal("医生", Cell(host, "D2").TextValue);
            }
        }

        [Fact]
        public void ControlIsPlacedOverItsCellWhenTheSheetPaints()
        {
            using (var host = new Host())
            {
                // The log length is taken first so that errors logged by earlier tests don't
                // count.
                int errors = Host.ErrorLog().Length;
                var checkRow = host.SetControl(1, "C4", 1);
                host.SetControl(2, "C6", 12); // an image control puts nothing over its cell
                host.ShowControls();
                var check = host.CellControl<UCCheckEdit>(checkRow);
                host.Sheet.Refresh();
                Host.Pump();

                Assert.Equal(errors, Host.ErrorLog().Length);

                // Row 3 and column 2 are zero-based, so this is C4. The control sits at that
                // cell's corner, moved by the sheet control's own position and 2 pixels lower.
                Rectangle cell = host.Sheet.GetCellBounds(3, 2);
                Assert.True(check.Visible);
                Assert.Equal(new Point(cell.Left + host.Sheet.Left, cell.Top + host.Sheet.Top + 2), check.Location);
            }
        }
    }
}
