/*
 * Holds one cell's set of conditional colour rules and turns it into values that are ready to
 * compare. GetTreeFormula deserializes the JSON-visible properties: WhereCells and four string
 * arrays whose entries match by index. System.Text.Json with default options binds only public
 * properties, so the public fields stay empty until BefreCalcFomula_ShowCondiction fills them.
 * That method must run before the computed fields are read. It splits each rule value into a
 * decimal or a string, resolves both colours through GetColor, and sets
 * mIsHaveShowCondictionConfig.
 */
using Solrerex.EvneVan.Utility;
using System;
using System.Drawing;
using System.Text.Json;

namespace Solrerex.MyType.ExcelSheet2024
{
    public class CellCondictionColor
    {
        /// <summary>
        /// Chooses which cells are painted when a rule matches; the evaluating control treats 2 as
        /// the host cell's whole row, 3 as its whole column, and any other value as the host cell
        /// itself.
        /// </summary>
        public byte WhereCells { get; set; }

        /// <summary>
        /// One comparison operator per rule; the evaluating control recognises =, &gt;, &lt;, ≥ and
        /// ≤ for numeric rules, and index i of every aryShowCondiction_ array belongs to the same
        /// rule.
        /// </summary>
        public string[] aryShowCondiction_Compare { get; set; }
        public string[] aryShowCondiction_Value { get; set; }
        public string[] aryShowCondiction_FontColor { get; set; }
        public string[] aryShowCondiction_BackColor { get; set; }

        /// <summary>
        /// Rewritten by BefreCalcFomula_ShowCondiction, so any value that came from JSON is
        /// replaced.
        /// </summary>
        public bool[] aryShowCondiction_Value_IsNumber { get; set; }

        /// <summary>
        /// True once at least one rule has both a value and an operator; while it is false, rule
        /// evaluation is skipped entirely.
        /// </summary>
        public bool mIsHaveShowCondictionConfig;
        /// <summary>
        /// Comparison text for non-numeric rules; it is empty for numeric rules and null for
        /// skipped slots.
        /// </summary>
        public string[] aryShowCondiction_Value_String_FromCalc;

        public decimal[] aryShowCondiction_Value_Decimal_FromCalc;

        public Color[] aryShowCondiction_FontColor_Calc;

        public Color[] aryShowCondiction_BackColor_Calc;

        /// <summary>
        /// Returns null for an empty string, or when deserialization throws (the serializer also
        /// rejects a null json); the error is logged, not raised.
        /// </summary>
        internal static CellCondictionColor GetTreeFormula(string json)
        {
            CellCondictionColor treeFormulaRowBase1 = null;
            if (json != "")
            {
                try
                {
                    treeFormulaRowBase1 = JsonSerializer.Deserialize<CellCondictionColor>(json);
                }
                catch (Exception ex)
                {
                    Logger.WriteAppErrorLog(ex);
                }
            }
            return treeFormulaRowBase1;
        }

        /// <summary>
        /// The loop length comes from aryShowCondiction_Value, so the operator and both colour
        /// arrays must be at least as long. Results are built in locals and stored only after the
        /// loop, so on any exception the error is logged and the previous computed fields and flag
        /// stay as they were.
        /// </summary>
        internal void BefreCalcFomula_ShowCondiction()
        {
            try
            {
                string[] compares = aryShowCondiction_Compare;
                string[] values = aryShowCondiction_Value;
                string[] FontColors = aryShowCondiction_FontColor;
                string[] BackColors = aryShowCondiction_BackColor;
                int ShowCondictionLen = values.Length;
                string[] calcs = new string[ShowCondictionLen];
                decimal[] dCalc = new decimal[ShowCondictionLen];
                bool[] IsNumbers = new bool[ShowCondictionLen];
                Color[] Colors = new Color[ShowCondictionLen];
                Color[] BColors = new Color[ShowCondictionLen];

                string value1;
                string value2;
                decimal dValue1;
                bool IsNumber;
                bool mIsHaveShowCondictionConfig1 = false;
                for (int i = 0; i < ShowCondictionLen; i++)
                {
                    value1 = values[i];
                    value2 = compares[i];
                    // A rule with an empty value or an empty operator is skipped, and its slots
                    // keep their default values.
                    if (value1 != "" && value2 != "")
                    {
                        if (!mIsHaveShowCondictionConfig1)
                            mIsHaveShowCondictionConfig1 = true;

                        IsNumber = GetIsNumeral(value1);
                        IsNumbers[i] = IsNumber;

                        if (IsNumber)
                        {
                            dValue1 = GetDecimalValue(value1);
                            dCalc[i] = dValue1;
                            calcs[i] = "";
                        }
                        else
                        {
                            calcs[i] = value1;
                        }
                        // The font colour falls back to black and the background to transparent
                        // when the text does not have three parts.
                        Colors[i] = CellCondictionColor.GetColor(FontColors[i], Color.Black);
                        BColors[i] = CellCondictionColor.GetColor(BackColors[i], Color.Transparent);
                    }
                }
                mIsHaveShowCondictionConfig = mIsHaveShowCondictionConfig1;
                aryShowCondiction_Value_String_FromCalc = calcs;
                aryShowCondiction_Value_Decimal_FromCalc = dCalc;
                aryShowCondiction_Value_IsNumber = IsNumbers;
                aryShowCondiction_FontColor_Calc = Colors;
                aryShowCondiction_BackColor_Calc = BColors;
            }
            catch (Exception exception)
            {
                Logger.WriteAppErrorLog(exception);
            }
        }

        /// <summary>
        /// Exactly three comma-separated parts are converted and passed in order as red, green and
        /// blue to Color.FromArgb, so "255,0,0" gives red. Any other part count, a null string,
        /// non-integer parts or values outside 0–255 all end in DefaultColor.
        /// </summary>
        public static Color GetColor(string rowFontColor, Color DefaultColor)
        {
            try
            {
                string[] strLstColor = rowFontColor.Split(',');
                if (strLstColor.Length == 3)
                {
                    int R = Convert.ToInt32(strLstColor[0]);
                    int B = Convert.ToInt32(strLstColor[1]);
                    int G = Convert.ToInt32(strLstColor[2]);
                    Color cColor = Color.FromArgb(R, B, G);
                    return cColor;
                }
                else
                {
                    return DefaultColor;
                }
            }
            catch (Exception)
            {
            }
            return DefaultColor;
        }

        public static bool GetIsNumeral(string input)
        {
            decimal dValue;
            bool isNumber;
            isNumber = decimal.TryParse(input, out dValue);
            return isNumber;
        }

        /// <summary>
        /// A trailing percent sign is stripped and the number is divided by 100, so "12.5%" gives
        /// 0.125; text that does not parse yields 0.
        /// </summary>
        internal static decimal GetDecimalValue(string displayText)
        {
            decimal dValue;
            if (displayText.EndsWith("%"))
            {
                displayText = displayText.TrimEnd('%');
                decimal.TryParse(displayText, out dValue);
                dValue = dValue / 100;
            }
            else
            {
                decimal.TryParse(displayText, out dValue);
            }
            return dValue;
        }
    }
}
