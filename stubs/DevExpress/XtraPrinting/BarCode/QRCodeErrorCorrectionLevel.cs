// Stand-in for DevExpress.XtraPrinting.BarCode.QRCodeErrorCorrectionLevel (DevExpress is not served here):
// the QR error correction levels the callers choose; the names match QRCoder's ECCLevel.
namespace DevExpress.XtraPrinting.BarCode
{
    /// <summary>
    /// Only M and Q here; DevExpress also has L and H.
    /// </summary>
    public enum QRCodeErrorCorrectionLevel
    {
        M,
        Q,
    }
}
