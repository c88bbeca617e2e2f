// Stand-in for the columns of a DevExpress.Spreadsheet worksheet (DevExpress is not served here): columns can be
// inserted and removed, which moves the cells and defined names to the right and raises the workbook's events.
namespace DevExpress.Spreadsheet
{
    public class ColumnCollection
    {
        private readonly Worksheet mSheet;

        internal ColumnCollection(Worksheet sheet)
        {
            mSheet = sheet;
        }

        public Column this[int index] => new Column(mSheet, index);

        public void Insert(int index, int count = 1)
        {
            mSheet.InsertColumns(index, count);
        }

        public void Remove(int index, int count = 1)
        {
            mSheet.RemoveColumns(index, count);
        }
    }
}
