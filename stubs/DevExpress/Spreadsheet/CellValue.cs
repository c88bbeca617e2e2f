// Stand-in for DevExpress.Spreadsheet.CellValue (DevExpress is not served here): a cell's value (text, number,
// boolean, date or error); strings and numbers convert into it.
using System;
using System.Globalization;

namespace DevExpress.Spreadsheet
{
    public class CellValue
    {
        public static readonly CellValue Empty = new CellValue(null);

        private readonly object mValue;

        private CellValue(object value)
        {
            mValue = value;
        }

        internal object RawValue => mValue;

        public bool IsEmpty => mValue == null;
        public bool IsText => mValue is string;
        public bool IsNumeric => mValue is double;
        public bool IsBoolean => mValue is bool;
        public bool IsDateTime => mValue is DateTime;
        public bool IsError => mValue is CellError;

        public string TextValue => mValue as string;
        public double NumericValue => mValue is double d ? d : 0;
        public bool BooleanValue => mValue is bool b && b;
        public DateTime DateTimeValue => mValue is DateTime t ? t : DateTime.MinValue;

        internal static CellValue FromObject(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return Empty;
                case CellValue v:
                    return v;
                case string s:
                    return s.Length == 0 ? Empty : new CellValue(s);
                case bool b:
                    return new CellValue(b);
                case DateTime t:
                    return new CellValue(t);
                case CellError e:
                    return new CellValue(e);
                case IConvertible c when IsNumber(value):
                    return new CellValue(c.ToDouble(CultureInfo.InvariantCulture));
                default:
                    return new CellValue(value.ToString());
            }
        }

        internal static CellValue Error(string text)
        {
            return new CellValue(new CellError(text));
        }

        private static bool IsNumber(object value)
        {
            return value is int || value is long || value is short || value is byte || value is double
                   || value is float || value is decimal || value is uint || value is ulong || value is ushort || value is sbyte;
        }

        public static implicit operator CellValue(string value) => FromObject(value);
        public static implicit operator CellValue(int value) => FromObject(value);
        public static implicit operator CellValue(long value) => FromObject(value);
        public static implicit operator CellValue(double value) => FromObject(value);
        public static implicit operator CellValue(decimal value) => FromObject(value);
        public static implicit operator CellValue(bool value) => FromObject(value);
        public static implicit operator CellValue(DateTime value) => FromObject(value);

        public override string ToString()
        {
            switch (mValue)
            {
                case null:
                    return "";
                case double d:
                    return d.ToString(CultureInfo.InvariantCulture);
                case bool b:
                    return b ? "TRUE" : "FALSE";
                case DateTime t:
                    return t.ToString(CultureInfo.CurrentCulture);
                default:
                    return mValue.ToString();
            }
        }

        internal sealed class CellError
        {
            private readonly string mText;

            internal CellError(string text)
            {
                mText = text;
            }

            public override string ToString() => mText;
        }
    }
}
