// Stand-in for DevExpress.XtraPrinting.BarCode.QRCodeVersion (DevExpress is not served here): both values let the
// encoder choose the smallest QR version that holds the text.
namespace DevExpress.XtraPrinting.BarCode
{
    public enum QRCodeVersion
    {
        None,
        AutoVersion,
    }
}
