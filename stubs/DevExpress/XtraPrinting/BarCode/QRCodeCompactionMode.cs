// Stand-in for DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode (DevExpress is not served here).
namespace DevExpress.XtraPrinting.BarCode
{
    /// <summary>
    /// Only Byte here; DevExpress also has Numeric and AlphaNumeric.
    /// </summary>
    public enum QRCodeCompactionMode
    {
        Byte,
    }
}
