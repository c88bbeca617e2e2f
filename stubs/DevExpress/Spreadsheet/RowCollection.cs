// Stand-in for the rows of a DevExpress.Spreadsheet worksheet (DevExpress is not served here): rows can be inserted
// and removed, which moves the cells and defined names below and raises the workbook's events.
namespace DevExpress.Spreadsheet
{
    public class RowCollection
    {
        private readonly Worksheet mSheet;

        internal RowCollection(Worksheet sheet)
        {
            mSheet = sheet;
        }

        public Row this[int index] => new Row(mSheet, index);

        public void Insert(int index, int count = 1)
        {
            mSheet.InsertRows(index, count);
        }

        public void Remove(int index, int count = 1)
        {
            mSheet.RemoveRows(index, count);
        }
    }
}
