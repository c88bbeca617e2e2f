// Stand-in for DevExpress.XtraPrinting.BarCode.QRCodeGenerator (DevExpress is not served here): the QR symbology
// settings of a BarCodeControl; the encoding itself is handed on to the QRCoder package.
namespace DevExpress.XtraPrinting.BarCode
{
    public class QRCodeGenerator
    {
        public QRCodeCompactionMode CompactionMode { get; set; }
        public QRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; set; }
        public QRCodeVersion Version { get; set; }

        internal QRCoder.QRCodeData Encode(string text)
        {
            QRCoder.QRCodeGenerator.ECCLevel level = ErrorCorrectionLevel == QRCodeErrorCorrectionLevel.Q
                ? QRCoder.QRCodeGenerator.ECCLevel.Q
                : QRCoder.QRCodeGenerator.ECCLevel.M;
            return QRCoder.QRCodeGenerator.GenerateQrCode(text, level, forceUtf8: true);
        }
    }
}
