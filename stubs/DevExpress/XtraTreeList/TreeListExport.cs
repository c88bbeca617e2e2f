// Part of the DevExpress.XtraTreeList.TreeList stand-in (DevExpress is not served here): the tree's export to files. The
// shown rows (expanded nodes, indented by level) and visible columns go to .xlsx (ClosedXML), text, HTML (also as .xls
// and .mht) and RTF; PDF and DOCX are not written by the stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using ClosedXML.Excel;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        private List<string[]> ExportRows()
        {
            List<TreeListColumn> columns = Columns.VisibleColumns();
            List<string[]> rows = new List<string[]> { columns.Select(c => c.GetTextCaption()).ToArray() };
            foreach (TreeListNode node in GetVisibleNodes())
            {
                rows.Add(columns.Select((c, i) => (i == 0 ? new string(' ', node.Level * 2) : "") + node.GetDisplayText(c)).ToArray());
            }
            return rows;
        }

        /// <summary>
        /// Unlike DevExpress, which carries the tree's appearance and value formats into the sheet,
        /// this stub writes only text cells, with the indented first column and a bold caption row.
        /// </summary>
        public void ExportToXlsx(string path)
        {
            using (XLWorkbook workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.Worksheets.Add("Sheet1");
                List<string[]> rows = ExportRows();
                for (int r = 0; r < rows.Count; r++)
                {
                    for (int c = 0; c < rows[r].Length; c++)
                    {
                        sheet.Cell(r + 1, c + 1).Value = rows[r][c];
                    }
                }
                sheet.Row(1).Style.Font.Bold = true;
                workbook.SaveAs(path);
            }
        }

        public void ExportToText(string path)
        {
            File.WriteAllLines(path, ExportRows().Select(r => string.Join("\t", r)), Encoding.UTF8);
        }

        public void ExportToHtml(string path)
        {
            File.WriteAllText(path, Html(), Encoding.UTF8);
        }

        /// <summary>An HTML table, which Excel opens as a sheet.</summary>
        public void ExportToXls(string path)
        {
            File.WriteAllText(path, Html(), Encoding.UTF8);
        }

        /// <summary>
        /// The options argument is ignored in this stub, unlike DevExpress, which applies
        /// MhtExportOptions; the file here is one base64-encoded HTML part every time.
        /// </summary>
        public void ExportToMht(string path, MhtExportOptions options)
        {
            string html = Convert.ToBase64String(Encoding.UTF8.GetBytes(Html()), Base64FormattingOptions.InsertLineBreaks);
            File.WriteAllText(path, "MIME-Version: 1.0\r\nContent-Type: multipart/related; boundary=\"part\"\r\n\r\n--part\r\n"
                + "Content-Type: text/html; charset=utf-8\r\nContent-Transfer-Encoding: base64\r\n\r\n" + html + "\r\n--part--\r\n", Encoding.ASCII);
        }

        public void ExportToRtf(string path)
        {
            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 ");
            foreach (string[] row in ExportRows())
            {
                rtf.Append(string.Join(@"\tab ", row.Select(RtfText))).Append(@"\par ");
            }
            File.WriteAllText(path, rtf.Append("}").ToString(), Encoding.ASCII);
        }

        public void ExportToPdf(string path)
        {
            throw new NotSupportedException("The DevExpress stand-in does not write PDF files.");
        }

        public void ExportToDocx(string path)
        {
            throw new NotSupportedException("The DevExpress stand-in does not write DOCX files.");
        }

        private string Html()
        {
            StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body><table border=\"1\">");
            List<string[]> rows = ExportRows();
            for (int r = 0; r < rows.Count; r++)
            {
                string tag = r == 0 ? "th" : "td";
                html.Append("<tr>").Append(string.Concat(rows[r].Select(v => "<" + tag + ">" + WebUtility.HtmlEncode(v) + "</" + tag + ">"))).Append("</tr>");
            }
            return html.Append("</table></body></html>").ToString();
        }

        private static string RtfText(string text)
        {
            StringBuilder s = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}')
                {
                    s.Append('\\').Append(c);
                }
                else if (c > 127)
                {
                    s.Append(@"\u").Append((short)c).Append('?');
                }
                else
                {
                    s.Append(c);
                }
            }
            return s.ToString();
        }
    }
}
