/*
 * Holds the settings of one formula for a tree cell, saves them as JSON, and evaluates them
 * against a DevExpress TreeList node. GetJSON and GetTreeFormula turn the public properties into
 * JSON and back. The private and field-only caches are left out of the JSON and rebuilt by
 * BefreCalcFomula, which resolves stored column codes to TreeListColumn objects and splits each
 * comparison value into a numeric or a text form. GetFomulaCalcResult reads those caches: for
 * aggregate types it gathers nodes below the given node by RowType and then sums, counts or takes
 * the max or min of one column. For types 5 and 6 it folds a per-node expression or returns the
 * text of the first matching if-then condition, and errors are logged rather than thrown.
 */
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using Solrerex.EvneVan.Utility;
using System.Drawing;
using System.Text.Json;
using System.Text.Json.Serialization;
using DevExpress.XtraTreeList.Columns;

namespace Solrerex.MyType.TreeExcel;
public class TreeFormula
{
    /// <summary>
    /// Every serialize and deserialize call shares these settings, so both directions match. The
    /// converter writes enum values as camel-case names and, through its second argument, still
    /// accepts integer values when reading.
    /// </summary>
    static TreeFormula()
    {
        JsonSerializationOptions = new JsonSerializerOptions()
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,//null不序列化,冗余内容少,移动带宽流量小
            Converters = { new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, true) },
        };
    }

    private static JsonSerializerOptions JsonSerializationOptions;
    /// <summary>
    /// Only public get/set properties reach the JSON, because System.Text.Json skips fields and
    /// private members by default. The prepared caches are therefore never stored, and a formula
    /// read back has them null until BefreCalcFomula rebuilds them.
    /// </summary>
    internal static string GetJSON(TreeFormula TreeFormula1)
    {
        return System.Text.Json.JsonSerializer.Serialize(TreeFormula1, JsonSerializationOptions);
    }

    /// <summary>
    /// Returns null for an empty string, or when the serializer rejects the text, in which case the
    /// exception is logged. A null argument passes the empty check, and the exception the
    /// deserializer then throws is caught and logged the same way.
    /// </summary>
    internal static TreeFormula? GetTreeFormula(string json)
    {
        TreeFormula? Obj_TreeFormula = null;
        if (json != "")
        {
            try
            {
                Obj_TreeFormula = System.Text.Json.JsonSerializer.Deserialize<TreeFormula>(json, JsonSerializationOptions);
            }
            catch (Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        return Obj_TreeFormula;
    }

    public byte Priority { get; set; }
    /// <summary>
    /// Selects the calculation: 1 sum, 2 count, 3 maximum and 4 minimum over the nodes chosen by
    /// RowType, 5 the arithmetic expression, 6 the if-then lookup. Any other value yields an empty
    /// result.
    /// </summary>
    public byte CalcType { get; set; }

    /// <summary>
    /// Chooses the nodes an aggregate reads, all below the formula's node: 1 children, 2 children
    /// and grandchildren, 3 three levels, 4 leaves, 5 descendants passing the row conditions, 6
    /// every descendant. Other values give an empty set, which sums and counts to "0".
    /// </summary>
    public byte RowType { get; set; }
    //简式条件

    public byte CalcColmun { get; set; }

    /// <summary>
    /// The row-condition arrays are parallel and share indexes. For each entry after the first,
    /// true joins it with AND and false with OR; the first entry's flag is never read.
    /// </summary>
    public bool[] aryRowCondiction_OrAnd { get; set; }
    /// <summary>
    /// Row-condition column codes: 1 matches checked nodes, 2 matches unchecked nodes, and higher
    /// codes compare a column's display text.
    /// </summary>
    public int[] aryRowCondiction_Column { get; set; }
    /// <summary>
    /// Numeric values accept =, &lt;&gt;, &gt;, &lt;, ≥ and ≤. For text values only = is told
    /// apart, and every other operator acts as not-equal.
    /// </summary>
    public string[] aryRowCondiction_Compare { get; set; }
    public string[] aryRowCondiction_Value { get; set; }
    /// <summary>
    /// Private, so it is never serialized; BefreCalcFomula_RowCondiction rebuilds it on each
    /// preparation.
    /// </summary>
    private bool[] aryRowCondiction_Value_IsNumber { get; set; }

    /// <summary>
    /// Columns resolved from aryRowCondiction_Column. An entry is null when its code maps to no
    /// column or its value text is blank, and GetCondictionNodes then skips that column comparison.
    /// </summary>
    private DevExpress.XtraTreeList.Columns.TreeListColumn[] aryRowCondiction_Column_TreeListColumn;
    /// <summary>
    /// Per condition, these hold either the text (when the value is not numeric) or the parsed
    /// decimal; the unused slot stays empty or 0.
    /// </summary>
    private string[] aryRowCondiction_Value_String_FromCalc;
    private decimal[] aryRowCondiction_Value_Decimal_FromCalc;
    //If Then条件
    public int[] aryIfThenCondiction_Column { get; set; }
    public string[] aryIfThenCondiction_Compare { get; set; }
    public string[] aryIfThenCondiction_Value { get; set; }
    /// <summary>
    /// Text that GetFormula_IfThen returns for the first condition that matches, indexed like the
    /// other if-then arrays.
    /// </summary>
    public string[] aryIfThenCondiction_Reutrn { get; set; }

    /// <summary>
    /// If-then caches built by BefreCalcFomula; a null column here marks an entry that
    /// GetFormula_IfThen skips.
    /// </summary>
    private DevExpress.XtraTreeList.Columns.TreeListColumn[] aryIfThenCondiction_Column_TreeListColumn;
    private bool[] aryIfThenCondiction_Value_IsNumber_FromCalc;
    private string[] aryIfThenCondiction_Value_String_FromCalc;
    private decimal[] aryIfThenCondiction_Value_Decimal_FromCalc;
    //表达式
    public byte[] aryExpress_CalcType { get; set; }
    public int[] aryExpress_Column { get; set; }
    public bool[] aryExpress_IsValue { get; set; }
    /// <summary>
    /// Constant used for an expression entry whose column code resolves to no column.
    /// </summary>
    public decimal[] aryExpress_Value { get; set; }

    private DevExpress.XtraTreeList.Columns.TreeListColumn[] aryExpress_Column_TreeListColumn;

    //条件格式
    public string[] aryShowCondiction_Compare { get; set; }
    public string[] aryShowCondiction_Value { get; set; }
    /// <summary>
    /// Public fields, unlike the properties, are not written to JSON;
    /// BefreCalcFomula_ShowCondiction fills them.
    /// </summary>
    public bool[] aryShowCondiction_Value_IsNumber;
    /// <summary>
    /// Set to true once any show condition has both a value and an operator.
    /// </summary>
    public bool mIsHaveShowCondictionConfig;
    public string[] aryShowCondiction_Value_String_FromCalc;
    public decimal[] aryShowCondiction_Value_Decimal_FromCalc;
    public string[] aryShowCondiction_FontColor { get; set; }
    /// <summary>
    /// Resolved colours for each show condition; entries skipped for a blank value or operator keep
    /// the default Color.
    /// </summary>
    public Color[] aryShowCondiction_FontColor_Calc;
    public string[] aryShowCondiction_BackColor { get; set; }
    public Color[] aryShowCondiction_BackColor_Calc;
    public bool IsShowWithPereent { get; set; }

    /// <summary>
    /// Builds the caches that GetFomulaCalcResult reads, so it must run first and again after the
    /// condition settings change; nothing else in the class refreshes them. Column-based caches are
    /// rebuilt only when node1 belongs to a TreeList and Column1 is non-null, otherwise they keep
    /// their earlier contents. Any exception is logged and ends the preparation early.
    /// </summary>
    internal void BefreCalcFomula(TreeListNode node1, TreeListColumn Column1)
    {
        try
        {
            TreeList? TreeList1 = null;
            bool IsCan = true;
            if (node1 == null)
            {
                IsCan = false;
            }
            else if (node1.TreeList == null)
            {
                IsCan = false;
            }
            else
            {
                TreeList1 = node1.TreeList;
                if (Column1 == null) IsCan = false;
            }
            if (IsCan)
            {
                var Columns1 = TreeList1.Columns;
                //RowCondiction
                var aryRowCondiction_Column_TreeListColumn0 = GetColumnFromAbsoluteIndex(Columns1, this.aryRowCondiction_Column);
                // The same array is stored before the helper runs, so entries the helper nulls for
                // blank values are also null in the cached field.
                aryRowCondiction_Column_TreeListColumn = aryRowCondiction_Column_TreeListColumn0;
                BefreCalcFomula_RowCondiction(aryRowCondiction_Column_TreeListColumn0); //RowCondiction末端
                //IfThenCondiction
                var aryIfThenCondiction_Column0 = GetColumnFromAbsoluteIndex(Columns1, this.aryIfThenCondiction_Column);
                // Stored before the loop for the same reason: nulling an entry below also changes
                // the cached array.
                aryIfThenCondiction_Column_TreeListColumn = aryIfThenCondiction_Column0;
                // Assumes the value array is at least as long as the column array; a shorter one
                // throws inside the loop, and the catch logs it.
                string[] aryIfThenCondiction_Value0 = this.aryIfThenCondiction_Value;
                int numOfIfThenCondiction = 0;
                if (aryIfThenCondiction_Column0 != null)
                    numOfIfThenCondiction = aryIfThenCondiction_Column0.Length;
                // New arrays are filled and then stored as a set after the loop, so a failure
                // midway leaves the previous value caches in place.
                string[] aryIfThenCondiction_Value_String_FromCalc = new string[numOfIfThenCondiction];
                decimal[] aryIfThenCondiction_Value_Decimal_FromCalc = new decimal[numOfIfThenCondiction];
                bool[] aryIfThenCondiction_Value_IsNumber_FromCalc = new bool[numOfIfThenCondiction];
                for (int i = 0; i < numOfIfThenCondiction; i++)
                {
                    var text = aryIfThenCondiction_Value0[i];
                    if (text == "")
                    {
                        // A blank value disables a column comparison (code 3 or higher) by nulling
                        // its column, so GetFormula_IfThen skips it. Codes 1 and 2 test the
                        // checkbox and need no value, so they stay active with the Topic column
                        // they resolved to.
                        if (aryIfThenCondiction_Column[i] >= 3)
                        {
                            if (aryIfThenCondiction_Column0[i] != null)
                                aryIfThenCondiction_Column0[i] = null;
                        }
                        continue;
                    }
                    // Numeric values keep the parsed decimal and an empty string, while others
                    // keep the text; for example "20%" is stored as 0.2 through GetDecimalValue.
                    var IsNumeral1 = frmFormulaConfig.IsNumeral(text);
                    aryIfThenCondiction_Value_IsNumber_FromCalc[i] = IsNumeral1;
                    if (IsNumeral1)
                    {
                        var value = GetDecimalValue(text);
                        aryIfThenCondiction_Value_Decimal_FromCalc[i] = value;
                        aryIfThenCondiction_Value_String_FromCalc[i] = "";
                    }
                    else
                    {
                        aryIfThenCondiction_Value_String_FromCalc[i] = text;
                    }
                }
                this.aryIfThenCondiction_Value_String_FromCalc = aryIfThenCondiction_Value_String_FromCalc;
                this.aryIfThenCondiction_Value_Decimal_FromCalc = aryIfThenCondiction_Value_Decimal_FromCalc;
                this.aryIfThenCondiction_Value_IsNumber_FromCalc = aryIfThenCondiction_Value_IsNumber_FromCalc;
                //Express
                aryExpress_Column_TreeListColumn = GetColumnFromAbsoluteIndex(Columns1, this.aryExpress_Column);
            }
            // Runs outside the validity check, so show-condition colours are prepared even when
            // the node or column is missing.
            BefreCalcFomula_ShowCondiction();//ShowCondiction末端
        }
        catch (Exception ex)
        {
            Logger.WriteAppErrorLog(ex);
        }
    }

    /// <summary>
    /// Unlike the if-then loop, a blank value here nulls the column for every code, including 1 and
    /// 2. GetCondictionNodes tests those checkbox codes without reading the column, so they still
    /// apply.
    /// </summary>
    private void BefreCalcFomula_RowCondiction(DevExpress.XtraTreeList.Columns.TreeListColumn[] aryRowCondiction_Column0)
    {
        string[] aryRowCondiction_Value0 = this.aryRowCondiction_Value;
        int numOfRowCondiction = 0;
        // Without resolved columns there are no conditions, and all three caches are created
        // empty.
        if (aryRowCondiction_Column0 != null)
            numOfRowCondiction = aryRowCondiction_Column0.Length;
        string[] aryRowCondiction_Value_String_FromCalc = new string[numOfRowCondiction];
        decimal[] aryRowCondiction_Value_Decimal_FromCalc = new decimal[numOfRowCondiction];
        bool[] aryRowCondiction_Value_IsNumber = new bool[numOfRowCondiction];
        for (int i = 0; i < numOfRowCondiction; i++)
        {
            var text = aryRowCondiction_Value0[i];
            if (text == "")
            {
                if (aryRowCondiction_Column0[i] != null)
                    aryRowCondiction_Column0[i] = null;
                continue;
            }
            var IsNumeral1 = frmFormulaConfig.IsNumeral(text);
            aryRowCondiction_Value_IsNumber[i] = IsNumeral1;
            if (IsNumeral1)
            {
                var value = GetDecimalValue(text);
                aryRowCondiction_Value_Decimal_FromCalc[i] = value;
                aryRowCondiction_Value_String_FromCalc[i] = "";
            }
            else
            {
                aryRowCondiction_Value_String_FromCalc[i] = text;
            }
        }
        this.aryRowCondiction_Value_String_FromCalc = aryRowCondiction_Value_String_FromCalc;
        this.aryRowCondiction_Value_Decimal_FromCalc = aryRowCondiction_Value_Decimal_FromCalc;
        this.aryRowCondiction_Value_IsNumber = aryRowCondiction_Value_IsNumber;

    }

    /// <summary>
    /// Builds parallel caches sized by the value array. The operator and colour arrays are read at
    /// the same positions and must be at least as long.
    /// </summary>
    private void BefreCalcFomula_ShowCondiction()
    {
        var aryCompare = this.aryShowCondiction_Compare;
        var aryValue = this.aryShowCondiction_Value;
        var aryFontColor = this.aryShowCondiction_FontColor;
        var aryBackColor = this.aryShowCondiction_BackColor;

        int hehe = 0;
        if (aryValue != null)
        {
            hehe = aryValue.Length;
        }

        var aryValue_String_FromCalc = new string[hehe];
        var aryValue_Decimal_FromCalc = new decimal[hehe];
        var aryValue_IsNumber = new bool[hehe];
        var aryFontColor_Calc = new Color[hehe];
        var aryBackColor_Calc = new Color[hehe];
        string strValue = "", strCompare = "";
        bool IsHaveShowCondiction = false;
        for (int i = 0; i < hehe; i++)
        {
            strValue = aryValue[i];
            strCompare = aryCompare[i];
            // An entry counts only with both a value and an operator; entries without them keep
            // default cache values (not numeric, no colour).
            if (strValue != "" && strCompare != "")
            {
                if (!IsHaveShowCondiction)
                {
                    IsHaveShowCondiction = true;
                }
                var IsNumeral1 = frmFormulaConfig.IsNumeral(strValue);
                aryValue_IsNumber[i] = IsNumeral1;
                if (IsNumeral1)
                {
                    var value = GetDecimalValue(strValue);
                    aryValue_Decimal_FromCalc[i] = value;
                    aryValue_String_FromCalc[i] = "";
                }
                else
                {
                    aryValue_String_FromCalc[i] = strValue;
                }
                // frmFormulaConfig.GetColor turns the stored colour text into a Color, with Black
                // passed for the font and Transparent for the background.
                aryFontColor_Calc[i] = frmFormulaConfig.GetColor(aryFontColor[i], Color.Black);
                aryBackColor_Calc[i] = frmFormulaConfig.GetColor(aryBackColor[i], Color.Transparent);
            }
        }
        this.mIsHaveShowCondictionConfig = IsHaveShowCondiction;
        this.aryShowCondiction_Value_String_FromCalc = aryValue_String_FromCalc;
        this.aryShowCondiction_Value_Decimal_FromCalc = aryValue_Decimal_FromCalc;
        this.aryShowCondiction_Value_IsNumber = aryValue_IsNumber;
        this.aryShowCondiction_FontColor_Calc = aryFontColor_Calc;
        this.aryShowCondiction_BackColor_Calc = aryBackColor_Calc;

    }

    /// <summary>
    /// Evaluates the prepared formula for node1 and returns the result as text. Column1 is the
    /// column holding the formula and serves as the fallback column for aggregates. Any exception
    /// is logged and gives an empty string, since result is assigned only after a calculation
    /// returns.
    /// </summary>
    internal string GetFomulaCalcResult(TreeListNode node1, TreeListColumn Column1)
    {
        string result = "";
        try
        {
            {
                TreeList? TreeList1 = null;
                bool IsCan = true;
                if (node1 == null)
                {
                    IsCan = false;
                }
                else if (node1.TreeList == null)
                {
                    IsCan = false;
                }
                else
                {
                    TreeList1 = node1.TreeList;
                    if (Column1 == null) IsCan = false;
                }
                if (IsCan)
                {

                    var Columns1 = TreeList1.Columns;
                    // Resolved from CalcColmun on every call; codes other than 3 and 6 to 23 fall
                    // back to Column1.
                    TreeListColumn FormulaColumn1 = GetColumnFromAbsoluteIndex(Columns1, CalcColmun, Column1);
                    // Types 0 to 4 gather nodes first; type 0 gathers them but matches no
                    // calculation, so the result stays empty.
                    if (this.CalcType <= 4)
                    {
                        List<TreeListNode> lstUsedNodes;
                        {
                            lstUsedNodes = new List<TreeListNode>();
                            switch (this.RowType)
                            {
                                case 1:
                                    foreach (TreeListNode node in node1.Nodes)
                                        lstUsedNodes.Add(node);// 第1层
                                    break;
                                case 2:
                                    // Nodes are added depth-first, each grandchild right after its
                                    // parent; order does not affect any of the aggregates.
                                    foreach (TreeListNode node in node1.Nodes)
                                    {
                                        lstUsedNodes.Add(node);// 第1层
                                        if (node.Nodes.Count > 0)
                                            foreach (TreeListNode node1A in node.Nodes)
                                                lstUsedNodes.Add(node1A); // 第2层
                                    };
                                    break;
                                case 3:
                                    foreach (TreeListNode node in node1.Nodes)
                                    {
                                        lstUsedNodes.Add(node);// 第1层
                                        if (node.Nodes.Count > 0)
                                        {
                                            foreach (TreeListNode node1A in node.Nodes)
                                            {
                                                lstUsedNodes.Add(node1A);// 第2层
                                                if (node1A.Nodes.Count > 0)
                                                {
                                                    foreach (TreeListNode node2 in node1A.Nodes)
                                                        lstUsedNodes.Add(node2); // 第3层
                                                }
                                            }
                                        }
                                    }
                                    break;
                                // Leaves only: a child that has children is replaced by its own
                                // leaves.
                                case 4:
                                    GetEndNodes(node1, lstUsedNodes);
                                    break;
                                case 5:
                                    // Reads the caches left by BefreCalcFomula, so its results
                                    // reflect the settings in place when that method last ran.
                                    var aryRowCondiction_Column_TreeListColumn0 = this.aryRowCondiction_Column_TreeListColumn;
                                    var aryRowCondiction_Value_String = this.aryRowCondiction_Value_String_FromCalc;
                                    var aryRowCondiction_Value_Decimal = this.aryRowCondiction_Value_Decimal_FromCalc;
                                    GetCondictionNodes(aryRowCondiction_Column_TreeListColumn0, aryRowCondiction_Value_String, aryRowCondiction_Value_Decimal, node1, lstUsedNodes);
                                    break;
                                case 6:
                                    GetAllSubNodes(node1, lstUsedNodes);
                                    break;
                            }
                            switch (CalcType)
                            {
                                case 1:
                                    result = GetFormula_Sum(lstUsedNodes, FormulaColumn1);
                                    break;
                                case 2:
                                    result = GetFormula_Count(lstUsedNodes, FormulaColumn1);
                                    break;
                                case 3:
                                    result = GetFormula_Max(lstUsedNodes, FormulaColumn1);
                                    break;
                                case 4:
                                    result = GetFormula_Min(lstUsedNodes, FormulaColumn1);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Types above 6 match no case and return an empty string.
                        switch (CalcType)
                        {
                            case 5:
                                result = GetFormula_Express(aryExpress_Column_TreeListColumn, node1);
                                break;
                            case 6:
                                // 条件表达式,
                                {
                                    var aryIfThenCondiction_Column1 = this.aryIfThenCondiction_Column_TreeListColumn;
                                    result = GetFormula_IfThen(aryIfThenCondiction_Column1, aryIfThenCondiction_Value_String_FromCalc, aryIfThenCondiction_Value_Decimal_FromCalc, node1);
                                }
                                break;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.WriteAppErrorLog(ex);
        }
        return result;
    }
    /// <summary>
    /// Maps one column code: 6 to 23 through the letter scheme, 3 to the Topic column, and anything
    /// else to the fallback. For example, code 1 returns FormulaColumn1.
    /// </summary>
    private TreeListColumn GetColumnFromAbsoluteIndex(DevExpress.XtraTreeList.Columns.TreeListColumnCollection Columns1, int ClacColumnAbsoluteIndex, TreeListColumn FormulaColumn1)
    {
        if (ClacColumnAbsoluteIndex >= 6 && ClacColumnAbsoluteIndex <= 23)
        {
            return GetColumnNameFromAbsoluteIndex(Columns1, ClacColumnAbsoluteIndex);
        }
        else
        {
            if (ClacColumnAbsoluteIndex == 3)
            {
                var nameTopic = "Topic";
                return Columns1[nameTopic];
            }
            return FormulaColumn1;
        }
    }
    /// <summary>
    /// Lettered columns are named "Col" plus one character. 65 is the character code of 'A', so
    /// ColumnAAbsoluteIndex maps to "ColA" and the next code to "ColB". The column is then looked
    /// up by that name.
    /// </summary>
    internal static TreeListColumn? GetColumnNameFromAbsoluteIndex(DevExpress.XtraTreeList.Columns.TreeListColumnCollection Columns1, int AbsoluteIndex1)
    {
        int charIndex1 = AbsoluteIndex1 + 65 - UCDecsDocument.ColumnAAbsoluteIndex;
        var columnName = "Col" + (char)charIndex1;
        return Columns1[columnName];
    }
    /// <summary>
    /// Inverse of GetColumnNameFromAbsoluteIndex: every "col" in the name is removed ignoring case,
    /// and the single remaining character becomes a code again. char.Parse throws when anything
    /// other than exactly one character remains, for example with "Topic".
    /// </summary>
    internal static int GetAbsoluteIndex(DevExpress.XtraTreeList.Columns.TreeListColumn TreeListColumn1)
    {
        var ColumnName = TreeListColumn1.Name;
        var TopIndex1 = char.Parse(System.Text.RegularExpressions.Regex.Replace(ColumnName, "Col", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
        return TopIndex1 - 65 + UCDecsDocument.ColumnAAbsoluteIndex;
    }

    /// <summary>
    /// Array form used for conditions and expression entries: codes 6 and above go through the
    /// letter scheme, 1 to 3 give the Topic column, and 0, 4, 5 and negative codes give null. The
    /// result matches the input's length, or is empty for a null input.
    /// </summary>
    private DevExpress.XtraTreeList.Columns.TreeListColumn[] GetColumnFromAbsoluteIndex(DevExpress.XtraTreeList.Columns.TreeListColumnCollection Columns1, int[] aryIfThenCondiction_Column0)
    {
        int IfThenCondictionCount = 0;
        if (aryIfThenCondiction_Column0 != null)
            IfThenCondictionCount = aryIfThenCondiction_Column0.Length;
        DevExpress.XtraTreeList.Columns.TreeListColumn[] result = new DevExpress.XtraTreeList.Columns.TreeListColumn[IfThenCondictionCount];
        int TopIndex1;
        for (int i = 0; i < IfThenCondictionCount; i++)
        {
            TopIndex1 = aryIfThenCondiction_Column0[i];
            if (TopIndex1 >= 6)
            {
                if (TopIndex1 > 23)
                    TopIndex1 = 23;
                result[i] = GetColumnNameFromAbsoluteIndex(Columns1, aryIfThenCondiction_Column0[i]);
            }
            else if (TopIndex1 >= 1 && TopIndex1 <= 3)
            {
                var tp1 = "Topic";
                result[i] = Columns1[tp1];
            }
            else
            {
                result[i] = null;
            }
        }
        return result;
    }


    /// <summary>
    /// Blank texts are skipped and text that does not parse adds 0. The total has at most two
    /// decimals and no trailing zeros, for example 1.10 + 2.00 gives "3.1".
    /// </summary>
    private string GetFormula_Sum(List<TreeListNode> lstUsedNodes, TreeListColumn formulaColumn)
    {
        decimal MainCaL = 0;
        foreach (TreeListNode node1A in lstUsedNodes)
        {
            var displayText = node1A.GetDisplayText(formulaColumn);
            if (displayText != "")
            {
                var value = GetDecimalValue(displayText);
                MainCaL += value;
            }
        }
        return MainCaL.ToString("0.##");
    }

    /// <summary>
    /// Turns display text into a number. Full-width parentheses and percent signs are first
    /// replaced by ASCII, and trailing spaces are removed. "15%" gives 0.15. Text ending in ")"
    /// uses what lies between the first "(" and the last character, so "A(30%)" gives 0.3 and
    /// "Total (12)" gives 12. Parsing uses decimal.TryParse with the current culture, and text that
    /// fails gives 0.
    /// </summary>
    internal static decimal GetDecimalValue(string displayText)
    {
        displayText = displayText.Replace('（', '(').Replace('）', ')').Replace('％', '%').TrimEnd();
        decimal DecimalValue;
        if (displayText.EndsWith("%"))
        {
            displayText = displayText.TrimEnd('%');
            var tp1 = decimal.TryParse(displayText, out DecimalValue);
            DecimalValue = (DecimalValue / 100);//注意这里是为了方便表达式计算/100
        }
        else if (displayText.EndsWith(")"))
        {
            var index1 = displayText.IndexOf('(');
            if (index1 >= 0)
            {
                // Starts just after "(" and stops one character short of the end, which drops the
                // closing ")": for "A(30%)" that is start 2, length 3, giving "30%".
                displayText = displayText.Substring(index1 + 1, displayText.Length - index1 - 2);
                if (displayText.EndsWith("%"))
                {
                    displayText = displayText.TrimEnd('%');
                    var tp1 = decimal.TryParse(displayText, out DecimalValue);
                    DecimalValue = (DecimalValue / 100);//注意这里是为了方便表达式计算/100
                }
                else
                {
                    var tp1 = decimal.TryParse(displayText, out DecimalValue);
                }
            }
            else
            {
                var tp1 = decimal.TryParse(displayText, out DecimalValue);
            }
        }
        else
        {
            var tp1 = decimal.TryParse(displayText, out DecimalValue);
        }

        return DecimalValue;
    }

    /// <summary>
    /// decimal.MinValue marks "nothing seen yet": with no non-blank text the result is an empty
    /// string rather than a number. Text that does not parse counts as 0.
    /// </summary>
    private string GetFormula_Max(List<TreeListNode> lstUsedNodes, TreeListColumn formulaColumn)
    {
        decimal MainCaL = decimal.MinValue;
        foreach (TreeListNode node1A in lstUsedNodes)
        {
            var displayText = node1A.GetDisplayText(formulaColumn);
            if (displayText != "")
            {
                var value = GetDecimalValue(displayText);
                if (value > MainCaL)
                {
                    MainCaL = value;
                }
            }
        }
        if (MainCaL != decimal.MinValue)
        {
            return MainCaL.ToString("0.##");
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// Mirrors GetFormula_Max, using decimal.MaxValue as the "nothing seen" marker, so no non-blank
    /// text gives an empty string.
    /// </summary>
    private string GetFormula_Min(List<TreeListNode> lstUsedNodes, TreeListColumn formulaColumn)
    {
        decimal MainCaL = decimal.MaxValue;
        foreach (TreeListNode node1A in lstUsedNodes)
        {
            var displayText = node1A.GetDisplayText(formulaColumn);
            if (displayText != "")
            {
                var value = GetDecimalValue(displayText);
                if (value < MainCaL)
                {
                    MainCaL = value;
                }
            }
        }
        if (MainCaL != decimal.MaxValue)
        {
            return MainCaL.ToString("0.##");
        }
        else
        {
            return "";
        }
    }
    /// <summary>
    /// Counts nodes whose text is not blank after trimming, whether or not it is numeric.
    /// </summary>
    private string GetFormula_Count(List<TreeListNode> lstUsedNodes, TreeListColumn formulaColumn)
    {
        var numOfItem = 0;
        foreach (TreeListNode node1A in lstUsedNodes)
        {
            if (node1A.GetDisplayText(formulaColumn).Trim() != "")
            { numOfItem += 1; }
        }
        return numOfItem.ToString();
    }

    /// <summary>
    /// Collects leaves below node1 in tree order; node1 itself is never added, so a node without
    /// children yields nothing.
    /// </summary>
    private void GetEndNodes(TreeListNode node1, List<TreeListNode> lstEndNodes)
    {
        foreach (TreeListNode node2 in node1.Nodes)
        {
            if (node2.Nodes.Count == 0)
            {
                lstEndNodes.Add(node2);
            }
            else
            {
                GetEndNodes(node2, lstEndNodes);
            }
        }
    }
    /// <summary>
    /// Collects every descendant in pre-order, each node before its children, and never adds node1
    /// itself.
    /// </summary>
    private void GetAllSubNodes(TreeListNode node1, List<TreeListNode> lstEndNodes)
    {
        foreach (TreeListNode node2 in node1.Nodes)
        {
            lstEndNodes.Add(node2);
            if (node2.Nodes.Count > 0)
            {
                GetAllSubNodes(node2, lstEndNodes);
            }
        }
    }

    /// <summary>
    /// Walks every descendant of node1 and adds those the row conditions accept, recursing into
    /// each child whether or not it matched. Each condition scores 0 when inactive, 1 for a miss
    /// and 2 for a hit, and the scores are then combined left to right with the AND/OR flags.
    /// </summary>
    private void GetCondictionNodes(
        DevExpress.XtraTreeList.Columns.TreeListColumn[] aryRowCondiction_Column_TreeListColumn0,
        string[] aryRowCondiction_Value_String,
        decimal[] aryRowCondiction_Value_Decimal,
        TreeListNode node1, List<TreeListNode> lstEndNodes)
    {
        int RowConditionCount = 0;
        if (aryRowCondiction_Column_TreeListColumn0 != null)
            RowConditionCount = aryRowCondiction_Column_TreeListColumn0.Length;
        int[] aryRowCondiction_Column = this.aryRowCondiction_Column;
        string[] aryRowCondiction_Compare = this.aryRowCondiction_Compare;

        bool[] aryRowCondiction_OrAnd = this.aryRowCondiction_OrAnd;
        bool[] aryRowCondiction_Value_IsNumber = this.aryRowCondiction_Value_IsNumber;

        foreach (TreeListNode node2 in node1.Nodes)
        {
            bool IsHit;
            int[] rtn = new int[RowConditionCount];
            int tableRtn;
            for (int i = 0; i < RowConditionCount; i++)
            {
                rtn[i] = 0;
                //1当选中
                //2当没选中
                if (aryRowCondiction_Column[i] > 2)
                {
                    if (aryRowCondiction_Column_TreeListColumn0[i] != null)
                    {
                        IsHit = false;
                        var displayText = node2.GetDisplayText(aryRowCondiction_Column_TreeListColumn0[i]);
                        decimal FinalValue = 0;
                        // The node's text is parsed the same way as the condition value, so a node
                        // showing "50%" equals a value of 0.5. An operator outside the six listed
                        // leaves a miss.
                        if (aryRowCondiction_Value_IsNumber[i])
                        {
                            FinalValue = GetDecimalValue(displayText);
                            switch (aryRowCondiction_Compare[i])
                            {
                                case "=":
                                    IsHit = FinalValue == aryRowCondiction_Value_Decimal[i];
                                    break;
                                case "<>":
                                    IsHit = FinalValue != aryRowCondiction_Value_Decimal[i];
                                    break;
                                case ">":
                                    IsHit = FinalValue > aryRowCondiction_Value_Decimal[i];
                                    break;
                                case "<":
                                    IsHit = FinalValue < aryRowCondiction_Value_Decimal[i];
                                    break;
                                case "≥":
                                    IsHit = FinalValue >= aryRowCondiction_Value_Decimal[i];
                                    break;
                                case "≤":
                                    IsHit = FinalValue <= aryRowCondiction_Value_Decimal[i];
                                    break;
                            }
                        }
                        else
                        {
                            // The node's text is trimmed but the stored value is not; any operator
                            // other than = means not equal.
                            if (aryRowCondiction_Compare[i] == "=")
                            {
                                IsHit = displayText.Trim() == aryRowCondiction_Value_String[i];
                            }
                            else
                            {
                                IsHit = displayText.Trim() != aryRowCondiction_Value_String[i];
                            }
                        }
                        {
                            rtn[i] = IsHit ? 2 : 1;
                        }
                    }
                }
                else
                {
                    //1当选中
                    //2当没选中
                    if (aryRowCondiction_Column[i] == 1 && node2.Checked)
                    {
                        rtn[i] = 2;
                    }
                    else if (aryRowCondiction_Column[i] == 2 && !node2.Checked)
                    {
                        rtn[i] = 2;
                    }
                }

            }
            // The first score sets both the running hit and the outcome; a score of 0 or 1 here
            // starts as not hit.
            IsHit = rtn[0] == 2;
            tableRtn = rtn[0];
            for (int i = 1; i < RowConditionCount; i++)
            {
                // Inactive entries (0) are ignored. An AND entry that fails sets the outcome to 1
                // and stops, and an OR entry that succeeds sets it to 2 and stops. For example,
                // [1,2] with the second as OR gives 2 and adds the node; [2,1] with AND gives 1;
                // [2,2] with AND keeps the starting 2.
                if (rtn[i] > 0)
                {
                    if (aryRowCondiction_OrAnd[i])
                    {
                        IsHit = IsHit && rtn[i] == 2 ? true : false;
                        //结构是,上面全匹配,只有这一行不匹配才退出
                        //(91=band,year=3)
                        if (IsHit)
                        {
                            continue;
                        }
                        else
                        {
                            tableRtn = 1;
                            break;
                        }
                    }
                    else
                    {
                        IsHit = IsHit || rtn[i] == 2 ? true : false;
                        //结构是,上面只要没匹配,这一行匹配即可
                        //(91=band,or year=3)
                        if (IsHit)
                        {
                            tableRtn = 2;
                            break;
                        }
                        else
                        {
                            IsHit = IsHit || rtn[i] == 2 ? true : false;
                            continue;
                        }
                    }
                }
            }
            // Only an outcome of 2 adds the node; the recursion below runs either way.
            if (tableRtn == 2)
            {
                lstEndNodes.Add(node2);
            }
            if (node2.Nodes.Count > 0)
            {
                GetCondictionNodes(
                    aryRowCondiction_Column_TreeListColumn0,
                    aryRowCondiction_Value_String,
                    aryRowCondiction_Value_Decimal,
                    node2, lstEndNodes);
            }
        }
    }
    /// <summary>
    /// Tests the if-then conditions in order against node1 itself and returns the text of the first
    /// one that matches. With no match, or no conditions, the result is an empty string.
    /// </summary>
    private string GetFormula_IfThen(
        DevExpress.XtraTreeList.Columns.TreeListColumn[] aryRowCondiction_Column0,
        string[] aryIfThenCondiction_Value_String,
        decimal[] aryIfThenCondiction_Value_Decimal,
        TreeListNode node1)
    {
        string result = "";
        int RowConditionCount = 0;
        if (aryRowCondiction_Column0 != null)
            RowConditionCount = aryRowCondiction_Column0.Length;
        int[] aryIfThenCondiction_Column = this.aryIfThenCondiction_Column;
        string[] aryIfThenCondiction_Compare = this.aryIfThenCondiction_Compare;
        bool[] aryIfThenCondiction_Value_IsNumber_FromCalc = this.aryIfThenCondiction_Value_IsNumber_FromCalc;

        bool IsHit;
        byte rtn = 0;
        for (int i = 0; i < RowConditionCount; i++)
        {
            decimal FinalValue = 0;
            // A null column marks a disabled entry (blank value or unmapped code), which is
            // skipped.
            if (aryRowCondiction_Column0[i] != null)
            {
                IsHit = false;
                // Codes 1 and 2 test the node's checkbox; other codes compare column text the same
                // way as GetCondictionNodes.
                switch (aryIfThenCondiction_Column[i])
                {
                    case 1:
                        IsHit = node1.Checked;
                        break;
                    case 2:
                        IsHit = !node1.Checked;
                        break;
                    default:
                        var displayText = node1.GetDisplayText(aryRowCondiction_Column0[i]);
                        if (aryIfThenCondiction_Value_IsNumber_FromCalc[i])
                        {
                            FinalValue = GetDecimalValue(displayText);
                            switch (aryIfThenCondiction_Compare[i])
                            {
                                case "=":
                                    IsHit = FinalValue == aryIfThenCondiction_Value_Decimal[i];
                                    break;
                                case "<>":
                                    IsHit = FinalValue != aryIfThenCondiction_Value_Decimal[i];
                                    break;
                                case ">":
                                    IsHit = FinalValue > aryIfThenCondiction_Value_Decimal[i];
                                    break;
                                case "<":
                                    IsHit = FinalValue < aryIfThenCondiction_Value_Decimal[i];
                                    break;
                                case "≥":
                                    IsHit = FinalValue >= aryIfThenCondiction_Value_Decimal[i];
                                    break;
                                case "≤":
                                    IsHit = FinalValue <= aryIfThenCondiction_Value_Decimal[i];
                                    break;
                            }
                        }
                        else
                        {
                            if (aryIfThenCondiction_Compare[i] == "=")
                            {
                                IsHit = displayText.Trim() == aryIfThenCondiction_Value_String[i];
                            }
                            else
                            {
                                IsHit = displayText.Trim() != aryIfThenCondiction_Value_String[i];
                            }
                        }
                        break;
                }
                {
                    rtn = IsHit ? (byte)2 : (byte)1;
                }
            }
            else
            {
                rtn = 0;
            }
            if (rtn == 2)
            {
                result = aryIfThenCondiction_Reutrn[i];
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Evaluates strictly left to right with no operator precedence: 2, then +3, then *4 gives
    /// (2+3)*4 = 20. Each entry reads its column text through GetDecimalValue, or uses its constant
    /// when the column is null. Division by zero leaves the running value unchanged, and a decimal
    /// overflow throws, which GetFomulaCalcResult logs before returning an empty string.
    /// </summary>
    private string GetFormula_Express(TreeListColumn[] aryRowCondiction_Column0, TreeListNode node1)
    {
        int RowConditionCount = 0;
        if (aryRowCondiction_Column0 != null)
            RowConditionCount = aryRowCondiction_Column0.Length;
        byte[] aryExpress_CalcType = this.aryExpress_CalcType;
        decimal[] aryExpress_Value = this.aryExpress_Value;

        decimal v1 = 0;
        decimal v2 = 0;
        for (int i = 0; i < RowConditionCount; i++)
        {
            if (aryRowCondiction_Column0[i] != null)
            {
                v1 = GetDecimalValue(node1.GetDisplayText(aryRowCondiction_Column0[i]));
            }
            else
            {
                v1 = aryExpress_Value[i];
            }
            if (i > 0)
            {
                // The first entry only sets the starting value. An operator code outside 1 to 4
                // leaves the running value unchanged.
                switch (aryExpress_CalcType[i])
                {
                    case 1:
                        v2 += v1;
                        break;
                    case 2:
                        v2 -= v1;
                        break;
                    case 3:
                        v2 *= v1;
                        break;
                    case 4:
                        if (v1 != 0)
                            v2 /= v1;
                        break;
                }
            }
            else
            {
                v2 = v1;
            }
        }
        // At most two decimals are shown; with no entries the result is "0".
        return v2.ToString("0.##");
    }
}
