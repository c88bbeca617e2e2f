/*
 * Keeps the workbook's defined names in step with rows of a DataTable keyed by an RID column, in
 * both directions. Rows go to the sheet by creating, moving or deleting a name per RID ("S_R" plus
 * RID, or "ChatGPTa"/"ChatGPTb" plus RID). Names come back to the rows as the CellArea and
 * ItemData columns, which are also written through LTAnalysisDAL. Every change to a name sets
 * mIsChanged, and SaveDocument raises OnSaveDocument only while that flag is set.
 * spreadsheetControl1 must be assigned before any sync call, since every lookup goes through
 * FindWorksheetWithName.
 */
using System;
using System.Data;
using Solrerex.Data.QUAVABEX.LTAnalysis;
using Solrerex.EvneVan.Utility;

namespace Solrerex.MyType.ExcelSheet2024
{
    /// <summary>
    /// Holds no document of its own; all reads and writes go through the control in
    /// spreadsheetControl1.
    /// </summary>
    internal class NameManager
    {

        #region "強制事件宣告"
        /// <summary>
        /// The handler does the actual saving; without a subscriber neither SaveDocument nor
        /// ForceSaveDocument saves anything, and mIsChanged then stays set.
        /// </summary>
        internal event System.Action OnSaveDocument;
        #endregion


        #region "內部變數"
        /// <summary>
        /// Read by FindWorksheetWithName, so every public method needs it set first.
        /// </summary>
        internal DevExpress.XtraSpreadsheet.SpreadsheetControl spreadsheetControl1;

        /// <summary>
        /// Set by CreateDefinedName and DeleteDefinedName when a name is added, moved or removed,
        /// and cleared only after OnSaveDocument has been invoked.
        /// </summary>
        internal bool mIsChanged = false;
        #endregion

        //強制更新
        internal void SyncWorksheetName_DataTableToExcel(string WorksheetName, DataTable dtData)
        {
            try
            {
                // Cleared first so that the SaveDocument call at the end saves only when this pass
                // itself changed a name.
                mIsChanged = false;

                DevExpress.Spreadsheet.Worksheet Worksheet1 = this.FindWorksheetWithName(WorksheetName);
                if (Worksheet1 != null)
                {
                    DevExpress.Spreadsheet.DefinedNameCollection DefinedNames1 = Worksheet1.DefinedNames;

                    // Rebuilt from scratch on each pass, and only when the sheet exists; a missing
                    // sheet leaves the old entries in place.
                    mLeftUpCellCorrection.Clear();

                    foreach (DataRow dr in dtData.Rows)
                    {
                        // RID, CellArea, XCorrection and YCorrection must all hold integer or
                        // reference text; a conversion failure lands in the outer catch, which
                        // stops the loop and skips the save.
                        int RID = System.Convert.ToInt32(dr["RID"].ToString());
                        string target = ToDBC(dr["CellArea"].ToString());
                        // Normalized the same way as in SyncWorksheetName_RIDToExcel, e.g. "ａ5:h5"
                        // becomes "A5:H5" and then "$A$5:$H$5", so that CreateDefinedName's
                        // comparison with the stored reference matches.
                        target = GetAbsoluteReference(target);

                        // True also when CellArea is empty, because the delete path always returns
                        // true, so such rows still get a correction entry.
                        if (CreateDefinedName(DefinedNames1, RID, target) == true)
                        {
                            // 左上角修正座標 xy填入 ItemControl 以便在Field_Change時同步更新ItemControl座標
                            int Xcorrection = System.Convert.ToInt32(dr["XCorrection"].ToString());
                            int Ycorrection = System.Convert.ToInt32(dr["YCorrection"].ToString());
                            var XYCorrection1 = new XYCorrection(Xcorrection, Ycorrection);
                            // A duplicate RID in dtData throws here, which the outer catch logs,
                            // ending the loop before SaveDocument.
                            mLeftUpCellCorrection.Add(RID, XYCorrection1);
                        }
                    }
                }

                // Runs even when the worksheet was not found, but it does nothing then unless an
                // earlier call left mIsChanged set.
                SaveDocument();

            }
            catch (System.Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        /// 全型轉換半型字
        internal static string ToDBC(string input)
        {
            // Maps U+3000 to a space and U+FF01 to U+FF5E onto ASCII by subtracting 65248, then
            // upper-cases; for example "Ａ１：ｂ２" becomes "A1:B2".
            if (input != "")
            {
                char[] arr = input.ToCharArray();
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i] == 12288)
                        arr[i] = ' ';
                    else if ((arr[i] > 65280) && (arr[i] < 65375))
                        arr[i] = (char)(arr[i] - 65248);
                }
                return new string(arr).ToUpper();
            }
            else
            {
                return "";
            }
        }

        //增減定義名稱 如果解說文件增減、區域修改時才做
        internal bool SyncWorksheetName_RIDToExcel(string WorksheetName, int RID, string strRefersTo, int ChatGPTCellType = 0)
        {
            // Stays false when the sheet is missing or an exception is logged; otherwise it
            // carries CreateDefinedName's result.
            bool result = false;

            try
            {
                DevExpress.Spreadsheet.Worksheet Worksheet1 = this.FindWorksheetWithName(WorksheetName);
                if (Worksheet1 != null)
                {
                    // 全角轉半角
                    strRefersTo = ToDBC(strRefersTo);

                    // 把strRefersTo加$REF變絕對引用，避免複製上下出現值錯誤 因為value是顯示第一行的值
                    strRefersTo = GetAbsoluteReference(strRefersTo);

                    DevExpress.Spreadsheet.DefinedNameCollection DefinedNames1 = Worksheet1.DefinedNames;

                    // Does not save; the caller must follow with SaveDocument for mIsChanged to be
                    // acted on. ChatGPTCellType 1 or 2 picks the ChatGPTa or ChatGPTb name, and
                    // any other value picks S_R.
                    result = CreateDefinedName(DefinedNames1, RID, strRefersTo, ChatGPTCellType);

                }

            }
            catch (System.Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }

            return result;
        }

        //同步指定工作表
        internal void SyncWorksheetName_ExcelToDataTable(string WorksheetName, DataTable dtData, DecsDocFileManager DecsDocFileManager1)
        {
            try
            {
                // Works in three passes: read every defined name into dictionaries, rebuild
                // ItemData from the ChatGPT names, then clear CellArea for rows that have no S_R
                // name. The results are pushed to the database in one call.
                DevExpress.Spreadsheet.Worksheet Worksheet1 = this.FindWorksheetWithName(WorksheetName);
                if (Worksheet1 != null)
                {
                    //有包含的資料 但在Excel中未定義名稱者,需要補上去(先有資料表,再綁定資料來源, 這時Excel沒定義名稱,需要能補回來)
                    System.Collections.Generic.Dictionary<int, int> dicSSChange = new System.Collections.Generic.Dictionary<int, int>();
                    // Starts as the set of every RID in the table; RIDs found below with a
                    // matching S_R name are removed, so the leftovers are rows that have no name
                    // in the sheet.
                    foreach (System.Data.DataRow dr in dtData.Rows)
                    {
                        int RID = System.Convert.ToInt32(dr["RID"]);
                        if (!dicSSChange.ContainsKey(RID))
                            dicSSChange.Add(RID, RID);
                    }

                    System.Collections.Generic.List<int> RIDlist = new System.Collections.Generic.List<int>();
                    System.Collections.Generic.Dictionary<int, string> dicChatGPTa = new System.Collections.Generic.Dictionary<int, string>();
                    System.Collections.Generic.Dictionary<int, string> dicChatGPTb = new System.Collections.Generic.Dictionary<int, string>();


                    System.Data.DataView dv = new System.Data.DataView(dtData);
                    DevExpress.Spreadsheet.DefinedNameCollection DefinedNames1 = Worksheet1.DefinedNames;
                    System.Collections.Generic.Dictionary<int, string> dicCellArea = new System.Collections.Generic.Dictionary<int, string>();
                    System.Collections.Generic.Dictionary<int, string> dicItemData = new System.Collections.Generic.Dictionary<int, string>();
                    // A failure on one name is logged inside the loop so that the remaining names
                    // are still read.
                    foreach (DevExpress.Spreadsheet.DefinedName dname in DefinedNames1)
                    {

                        try
                        {

                            string RefersTo1;
                            // A broken, empty or rangeless reference is read as "", so its row's
                            // CellArea is cleared; otherwise the sheet and $ signs are stripped,
                            // e.g. "Sheet1!$A$5:$H$5" becomes "A5:H5".
                            if (dname.RefersTo.IndexOf("#REF!") < 0 & dname.RefersTo != "" && dname.Range != null)
                            {
                                RefersTo1 = GetBasicReference(dname.RefersTo);
                            }
                            else
                            {
                                RefersTo1 = "";
                            }

                            string name = dname.Name;

                            // Only names with the "ChatGPT" prefix take the second branch; all
                            // others are parsed as S_R names, and any that don't parse to a
                            // positive RID are skipped.
                            if (name.StartsWith(ChatGPT_PREFIX) == false)
                            {
                                int RID = GetRIDFromDefinedName(name);
                                if (RID > 0)
                                {

                                    // Edits made through dv[0] write straight into the matching
                                    // dtData row. A name is applied only when exactly one row has
                                    // its RID.
                                    dv.RowFilter = "RID=" + RID.ToString();
                                    if (dv.Count == 1)
                                    {
                                        if (!dicCellArea.ContainsKey(RID))
                                            dicCellArea.Add(RID, RefersTo1);

                                        // dicCellArea already holds every matched name, changed or
                                        // not, so the database update below runs whenever any S_R
                                        // name matches a row.
                                        if (dv[0]["CellArea"].ToString() != RefersTo1)
                                        {
                                            // 如果資料表沒資料,dv[0]會有問題,只能在dv.Count==1的情況下才執行
                                            dv[0]["CellArea"] = RefersTo1;
                                        }

                                        if (dicSSChange.ContainsKey(RID))
                                            dicSSChange.Remove(RID);
                                    }

                                }
                            }
                            else//ChatGPT
                            {
                                string ChatGPTNAME_PREFIX = "ChatGPTa";
                                // Replacing "ChatGPTa" in "ChatGPTb7" leaves "ChatGPTb7", which
                                // fails to parse and gives 0, so b names fall through to the next
                                // branch.
                                int RID = GetRIDFromDefinedName(name, ChatGPTNAME_PREFIX);
                                if (RID > 0)
                                {

                                    if (!dicChatGPTa.ContainsKey(RID))
                                        dicChatGPTa.Add(RID, RefersTo1);
                                    else
                                        dicChatGPTa[RID] = RefersTo1;

                                    if (!RIDlist.Contains(RID))
                                        RIDlist.Add(RID);
                                }
                                else
                                {
                                    // A later name with the same RID overwrites the earlier
                                    // reference instead of throwing.
                                    ChatGPTNAME_PREFIX = "ChatGPTb";
                                    RID = GetRIDFromDefinedName(name, ChatGPTNAME_PREFIX);
                                    if (RID > 0)
                                    {

                                        if (!dicChatGPTb.ContainsKey(RID))
                                            dicChatGPTb.Add(RID, RefersTo1);
                                        else
                                            dicChatGPTb[RID] = RefersTo1;

                                        if (!RIDlist.Contains(RID))
                                            RIDlist.Add(RID);
                                    }
                                }

                            }
                        }
                        catch (System.Exception ex)
                        {
                            Logger.WriteAppErrorLog(ex);
                        }
                    }

                    // 組ItemData
                    foreach (int RID in RIDlist)
                    {
                        // The ItemData of a row is split on ';'. Slot 0 holds the ChatGPTa
                        // reference, slot 1 holds the ChatGPTb reference, and slots from 2 on are
                        // kept as they are.
                        try
                        {
                            int RID1 = RID;
                            string ItemData = "";
                            dv.RowFilter = "RID=" + RID1.ToString();
                            if (dv.Count == 1)
                            {
                                string oldData = dv[0]["ItemData"].ToString();
                                // An empty ItemData still splits into one empty slot, so slot 0 is
                                // never filled for rows that had nothing before.
                                string[] ChatGPTArray = oldData.Split(';');

                                // Slot 0 is refreshed only when the old slot was non-empty. For
                                // example, old "A1;B2;x" with a names C3 and b names D4 gives
                                // "C3;D4;x".
                                if (dicChatGPTa.ContainsKey(RID1) && ChatGPTArray.Length > 0 && ChatGPTArray[0] != "")
                                {
                                    ItemData = dicChatGPTa[RID1];
                                }

                                // The separator is written whenever a b name exists, even if slot
                                // 1 stays empty, e.g. "C3;" for old "A1;".
                                if (dicChatGPTb.ContainsKey(RID1))
                                {
                                    ItemData += ";";
                                    if (ChatGPTArray.Length > 1 && ChatGPTArray[1] != "")
                                    {
                                        ItemData += dicChatGPTb[RID1];
                                    }
                                }

                                // 3之後的保留
                                for (int i = 2; i < ChatGPTArray.Length; i++)
                                {
                                    // Keeps the trailing slots, so text such as ";x" survives the
                                    // rewrite.
                                    ItemData += ";" + ChatGPTArray[i];
                                }

                                // Only rows whose text actually changed reach the database update.
                                if (oldData != ItemData)
                                {
                                    dv[0]["ItemData"] = ItemData;
                                    if (!dicItemData.ContainsKey(RID1))
                                        dicItemData.Add(RID1, ItemData);
                                }





                            }

                        }
                        catch (System.Exception ex)
                        {
                            Logger.WriteAppErrorLog(ex);
                        }
                    }


                    // 如果dicSSChange還有資料,代表是不在非Space的陳述語句.先前只有RefersTo="" 所以沒有進入dicCellArea,這裡補上
                    foreach (System.Collections.Generic.KeyValuePair<int, int> item in dicSSChange)
                    {
                        // Key and value are both the RID.
                        int key = item.Value;
                        dv.RowFilter = "RID=" + key.ToString();
                        if (dv.Count == 1)
                        {
                            // Rows whose CellArea is already blank are skipped, so they cause no
                            // database write.
                            if (dv[0]["CellArea"].ToString().Trim() != "")
                            {
                                if (dicCellArea.ContainsKey(key))
                                    dicCellArea[key] = "";
                                else
                                    dicCellArea.Add(key, "");

                                dv[0]["CellArea"] = "";
                            }
                        }
                    }

                    // Nothing is written or saved when neither dictionary gained an entry.
                    if (dicCellArea.Count > 0 || dicItemData.Count > 0)
                    {
                        // 可能會有RID不是這個工作表的資料,但在資料庫不使用WorksheetName做限制作更新時,無法辨認是不是這個工作表的問題,例如描述句的中引用表3,這時表3會資料不同步
                        LTAnalysisDAL.tCellControlForExcelSheetUpdate(DecsDocFileManager1, dicCellArea, dicItemData);

                        // Saves only if mIsChanged is set, and this method never sets it itself.
                        SaveDocument();
                    }
                }

            }
            catch (System.Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        //存檔流程
        internal void SaveDocument()
        {

            try
            {
                // Clears the flag only after a handler has run, so a change made with no
                // subscriber is saved by a later call.
                if (mIsChanged == true)
                {
                    if (this.OnSaveDocument != null)
                    {
                        this.OnSaveDocument.Invoke();
                        mIsChanged = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }


        //不管三七二十一,先存檔再說
        internal void ForceSaveDocument()
        {

            try
            {
                // Ignores mIsChanged and invokes the handler whenever one is attached.
                if (this.OnSaveDocument != null)
                {
                    this.OnSaveDocument.Invoke();
                    mIsChanged = false;
                }

            }
            catch (System.Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }

        //從定義名稱反取示範句的RID
        internal const string NAME_PREFIX = "S_R";
        // 陳述語句說明表ID
        internal static int GetRIDFromDefinedName(string name)
        {
            // Removes "S_R" anywhere in the name and parses the rest; "S_R12" gives 12, while text
            // that does not parse gives 0, which callers treat as no RID.
            int strNum = 0;
            string strNum1 = name.Replace(NAME_PREFIX, "");
            int.TryParse(strNum1, out strNum);
            return strNum;
        }

        //從定義名稱反取示範句的RID
        internal const string ChatGPT_PREFIX = "ChatGPT";
        // 陳述語句說明表ID
        internal static int GetRIDFromDefinedName(string name, string ChatGPTNAME_PREFIX)
        {
            // Same parse with the given prefix; "ChatGPTa5" with "ChatGPTa" gives 5.
            int strNum = 0;
            string strNum1 = name.Replace(ChatGPTNAME_PREFIX, "");
            int.TryParse(strNum1, out strNum);
            return strNum;
        }

        //只做新增或修改
        private bool CreateDefinedName(DevExpress.Spreadsheet.DefinedNameCollection DefinedNames1, int RID, string strRefersTo, int ChatGPTCellType = 0)
        {
            // 如果strRefersTo不是空白
            if (strRefersTo != "")
            {
                // The same RID can own three separate names, one per type, so the ChatGPT names
                // never collide with the S_R one.
                string NAME;
                switch (ChatGPTCellType)
                {
                    case 1:
                        NAME = ChatGPT_PREFIX + "a" + RID.ToString();
                        break;
                    case 2:
                        NAME = ChatGPT_PREFIX + "b" + RID.ToString();
                        break;
                    default:
                        NAME = NAME_PREFIX + RID.ToString();
                        break;
                }

                // 查出定義名稱
                DevExpress.Spreadsheet.DefinedName DefinedName1 = DefinedNames1.GetDefinedName(NAME);
                // For a new name, one whose reference the sheet cannot resolve is removed again at
                // once, so no broken name is left behind and the result is false.
                if (DefinedName1 == null)
                {
                    // 如果沒有則加入定義名稱
                    DefinedName1 = DefinedNames1.Add(NAME, strRefersTo);

                    // 如果出現"參照工作表名稱!#REF!"代表無效儲存格參照，要把定義名稱移除
                    if (DefinedName1.RefersTo == "" || DefinedName1.Range == null || DefinedName1.RefersTo.IndexOf("#REF!") >= 0)
                    {
                        // Nothing is marked changed here, because the add and the remove cancel
                        // out.
                        DefinedNames1.Remove(DefinedName1);
                        DefinedName1 = null;
                    }
                    else
                    {
                        // 修改儲存格對齊方向，變成橫向縮放至欄寬
                        SetCellShrinkToFit(DefinedName1.Range);  //"縮小至適合欄寬"

                        // Cells under a new name are set to shrink to fit.
                        if (mIsChanged == false)
                            mIsChanged = true;
                    }

                }
                else
                {
                    // (情形一)如果已存在可是參照區域是空的也要刪除
                    //                (1-0)如果參照空白刪除
                    if (DefinedName1.RefersTo == "" || DefinedName1.Range == null || DefinedName1.RefersTo.IndexOf("#REF!") >= 0)
                    {
                        // 如果參照區域是空的也要刪除
                        ResetCellShrinkToFit(DefinedName1.Range);
                        // An existing name that no longer resolves is dropped and its cells'
                        // alignment is reset; the result is then false.
                        DefinedNames1.Remove(DefinedName1);
                        DefinedName1 = null;

                        if (mIsChanged == false)
                            mIsChanged = true;
                    }
                    else
                    {
                        // 修改儲存格對齊方向，變成橫向縮放至欄寬
                        SetCellShrinkToFit(DefinedName1.Range);  //"縮小至適合欄寬"

                        // The stored RefersTo is compared after cutting the sheet part, against
                        // the $-form built by GetAbsoluteReference and ignoring case. The
                        // reference is rewritten only when it differs, so an unchanged name does
                        // not set mIsChanged.
                        if (GetoldRefersTo(DefinedName1.RefersTo).Equals(strRefersTo, StringComparison.OrdinalIgnoreCase) == false) //(情形二)如果已存在而且參照區域不一樣
                        {
                            DefinedName1.RefersTo = strRefersTo;

                            if (mIsChanged == false)
                                mIsChanged = true;
                        }
                    }

                }

                // 2022-04-08 判斷存不存在及定義名稱
                return DefinedName1 != null && DefinedName1.RefersTo.IndexOf("#REF!") < 0;
            }
            else
            {
                // An empty reference removes the "S_R" plus RID name whatever ChatGPTCellType was,
                // and always reports true.
                return DeleteDefinedName(DefinedNames1, RID);
            }
        }

        // 取出相對工作簿RefersTo
        private string GetoldRefersTo(string refersTo)
        {
            string result = "";
            // Returns "" when there is no '!' or it is the first character; for "Sheet1!$A$5" it
            // returns "$A$5".
            int i1 = refersTo.IndexOf("!");
            if (i1 > 0)
                result = refersTo.Substring(i1 + 1);

            return result;
        }
        // 修改儲存格對齊方向，變成橫向縮放至欄寬
        private static void SetCellShrinkToFit(DevExpress.Spreadsheet.CellRange range)
        {
            try
            {
                // Set on the whole range's style and only when it is not already on; a null range
                // is ignored.
                if (range != null)
                {
                    DevExpress.Spreadsheet.CellRange range1 = range;
                    if (range1.Style != null && range1.Style.Alignment.ShrinkToFit == false)
                    {
                        range1.Style.Alignment.ShrinkToFit = true;
                    }

                }
            }
            catch (System.Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        // 還原儲存格對齊方式
        private static void ResetCellShrinkToFit(DevExpress.Spreadsheet.CellRange range)
        {
            try
            {
                if (range != null)
                {
                    // Cell by cell: shrink to fit off, Left alignment back to General, and an
                    // indent of exactly 100 back to 0; other values stay unchanged.
                    foreach (DevExpress.Spreadsheet.Cell cell in range)
                    {
                        if (cell.Style.Alignment.ShrinkToFit == true)
                        {
                            cell.Style.Alignment.ShrinkToFit = false;
                        }

                        if (cell.Style.Alignment.Horizontal == DevExpress.Spreadsheet.SpreadsheetHorizontalAlignment.Left)
                        {
                            cell.Style.Alignment.Horizontal = DevExpress.Spreadsheet.SpreadsheetHorizontalAlignment.General;
                        }

                        if (cell.Style.Alignment.Indent == 100)
                        {
                            cell.Style.Alignment.Indent = 0;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.WriteAppErrorLog(ex);
            }
        }
        /// <summary>
        /// Returns true whether or not the name existed, so callers cannot tell a deletion from a
        /// no-op; only a real removal sets mIsChanged.
        /// </summary>
        private bool DeleteDefinedName(DevExpress.Spreadsheet.DefinedNameCollection DefinedNames1, int RID)
        {
            bool result = false;

            // 如果沒資料刪除 判斷原有的是否有值
            string NAME = NAME_PREFIX + RID.ToString();
            DevExpress.Spreadsheet.DefinedName DefinedName1 = DefinedNames1.GetDefinedName(NAME);
            if (DefinedName1 != null)
            {
                // 更改工作表範圍內的對齊方式
                ResetCellShrinkToFit(DefinedName1.Range);

                DefinedNames1.Remove(DefinedName1);

                if (mIsChanged == false)
                    mIsChanged = true;

                result = true;
            }
            else
            {
                result = true;
            }

            return result;
        }

        //UI編輯時進入的第1個參數是 Worksheet1.ActiveCell.GetReferenceA1
        internal static string GetBasicReference(string RefersTo)
        {
            //轉成 A5 bottom 格式
            string RefersTo1 = "";
            // Keeps the text after the first '!' and drops every '$'; "A5" with no sheet part
            // passes through unchanged apart from the $ removal.
            int i1 = RefersTo.IndexOf("!");
            if (i1 >= 0)
            {
                RefersTo1 = RefersTo.Substring(i1 + 1);
            }
            else
            {
                RefersTo1 = RefersTo;
            }

            return RefersTo1.Replace("$", "");

        }

        //由GVSelectATCellRange()進入的參數 {"Sheet1".A5:H5,"Sheet1".A5}
        internal static string GetBasicReference(DevExpress.Spreadsheet.CellRange Selection)
        {

            //轉成 "Sheet1".A5:H5 字串
            string RefersTo1 = Selection.ToString();

            //拆成{"Sheet1".A5:H5,"Sheet1".A5}
            string[] RefersToArray = RefersTo1.Split(',');

            //再拆成A5:H5和A5
            string[] RefersToArray2 = RefersToArray[0].Split('\"');

            //傳回 A5:H5
            return RefersToArray2[1];
        }

        internal static string GetAbsoluteReference(string RefersTo)
        {
            // Removes every $ and then puts one before each run of letters and each run of digits.
            // Trace "A5:H5": "$A", then "$A$5", then ":" gives "$A$5:", then "$H", then
            // "$A$5:$H$5". An empty input returns "".
            string result = "";
            if (RefersTo != "")
            {
                result = "$";
                bool isFirst = true;
                foreach (char c in RefersTo.Replace("$", "").ToCharArray())
                {
                    if (isFirst == true)
                    {
                        if (Char.IsDigit(c))
                        {
                            result = result + "$" + c;
                            isFirst = false;
                        }
                        else
                        {
                            result = result + c;
                        }
                    }
                    else
                    {
                        if (Char.IsLetter(c))
                        {
                            result = result + "$" + c;
                            isFirst = true;
                        }
                        else
                        {
                            result = result + c;
                        }
                    }
                }
            }

            return result;
        }

        //傳回客戶區的工作表物件
        internal DevExpress.Spreadsheet.Worksheet FindWorksheetWithName(string WorksheetName)
        {
            // Callers test the result for null before using it.
            return spreadsheetControl1.Document.Worksheets[WorksheetName];
        }

        // 左上角修正座標,XY
        internal System.Collections.Generic.Dictionary<int, XYCorrection> mLeftUpCellCorrection = new System.Collections.Generic.Dictionary<int, XYCorrection>();

    }
}
