namespace Solrerex.MyType.ExcelSheet2024
{
    partial class UCFileLink
    {
        private void InitializeComponent()
        {
            this.Name = "UCFileLink";
            var txtFileName = (DevExpress.XtraEditors.ButtonEdit)mTextEdit;
            txtFileName.ReadOnly = true;
            txtFileName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            txtFileName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtFileName_ButtonClick);
        }
    }
}
