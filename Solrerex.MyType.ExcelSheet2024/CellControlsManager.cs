/*
 * Creates, tracks and lays out the controls that sit over named cell ranges in a spreadsheet. Ini
 * stores the spreadsheet and the control collection, builds the controls for the active worksheet
 * and prepares a 500 ms timer. CreateCellControlls tears down the previous controls, then matches
 * each defined name's RID to one configuration row and creates the control its ControlType calls
 * for. For each one it records the top-left cell, whether the range is a single cell, and an
 * A1-name lookup. CustomDrawCell, called for each drawn cell, refreshes visibility when the
 * visible range changes and moves and sizes the control whose top-left cell is being drawn. These
 * dictionaries are filled together in CreateCellControlls and read together in the draw path, so
 * they must stay in step.
 */
namespace Solrerex.MyType.ExcelSheet2024
{
    using Solrerex.Data.QUAVABEX.LTAnalysis;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using System;
    using Solrerex.EvneVan.Utility;
    using DevExpress.XtraEditors;
    using DevExpress.XtraSpreadsheet;
    using DevExpress.Spreadsheet;

    /// <summary>
    /// 表格中的控件管理
    /// </summary>
    internal class CellControlsManager
    {
        /// <summary>
        /// Supplies the per-RID position corrections read in CustomDrawCell and is also passed to
        /// several control factories.
        /// </summary>
        private NameManager NameManager1;                                                                                     
                                                              
        /// <summary>
        /// Passed to the controls that persist values, so it must be set before CreateCellControlls
        /// runs.
        /// </summary>
        internal DecsDocFileManager DecsDocFileManager1 = null;
      
        /// <summary>
        /// Excel和OutLook的TREE对象
        /// </summary>
        private UCTreeExcel2024 mUCTreeExcel = null;
      
        /// <summary>
        /// 超长打开链接的功能
        /// </summary>
        internal UCLOCNewOpenShortForRecipe UCLOCNewOpenShortForRecipe1 = null;
     
        /// <summary>
        /// excel的容器
        /// </summary>
        private SpreadsheetControl spreadsheetControl1 = null;



        /// <summary>
        /// 表单的控件集合
        /// </summary>
        private Control.ControlCollection mControls = null;


        /// <summary>
        /// excel中單元格控件的配置信息
        /// </summary>
        internal DataTable mdtCellControlConfig = null;

        /// <summary>
        ///  延时滚动excel的定时器
        /// </summary>
        private System.Windows.Forms.Timer tmrDelayResetScrollExcel;

        /// <summary>
        /// Marked volatile because it is set on the caller's thread in StartDelayScrollExcel and
        /// cleared inside the delegate that StartDelayScrollExcel2 marshals to the UI thread.
        /// </summary>
        private volatile bool mIsEnabledTimer = false;
        /// <summary>
        /// excel中右键的menu
        /// </summary>
        internal TreeExcelConfig mTreeExcelConfig1
        { get; set; }

        /// <summary>
        /// Maps each registered RID to the zero-based row and column of its range's top-left cell.
        /// CheckControllVisible iterates over it, and each key also exists in mCellsControls.
        /// </summary>
        private Dictionary<int, LeftUpCellLocaion> mLeftUpCellLocaion = new Dictionary<int, LeftUpCellLocaion>();
       
        /// <summary>
        /// location到RID的字典
        /// </summary>
        private Dictionary<string, int> mLeftUp = new Dictionary<string, int>();
       
        /// <summary>
        /// RID到是否一个单元格
        /// </summary>
        private Dictionary<int, bool> mIsOneCell = new Dictionary<int, bool>();

        /// <summary>
        /// 记录RID到单元格控件的映射
        /// </summary>
        private Dictionary<int, BaseCellControl> mCellsControls = new Dictionary<int, BaseCellControl>();
      
        /// <summary>
        /// 可视范围
        /// </summary>
        private string mLastVisibleRange = "";
      
        /// <summary>
        /// 左上角单元格名称到控件的映射
        /// </summary>
        private Dictionary<string, BaseCellControl> mLeftUpCellName = new Dictionary<string, BaseCellControl>();
       
        /// <summary>
        /// 是否显示控件
        /// </summary>
        private bool mIsShowCellControls = true;
       
        /// <summary>
        /// 闪烁的行索引
        /// </summary>
        private int mFlashTopRowIndex = -1;
     
        /// <summary>
        /// 开始延时的时间
        /// </summary>
        internal DateTime mStartDelayScrollExcelTime = DateTime.Now; 


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="NameManager0"></param>
        /// <param name="UCTreeExcel1"></param>
        internal CellControlsManager(NameManager NameManager0, UCTreeExcel2024 UCTreeExcel1)
             
        {
          

            // The constructor only stores its references. Ini must be called before controls exist
            // or drawing does anything.
            this.NameManager1 = NameManager0;
       
            this.mUCTreeExcel = UCTreeExcel1;
            



        }
     
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="spreadsheetControl11"></param>
        /// <param name="Controls"></param>
        internal void Ini(SpreadsheetControl spreadsheetControl11, Control.ControlCollection Controls)
        {
            // mdtCellControlConfig must already be set here, because CreateCellControlls builds a
            // DataView over it.
            try
            {
                this.spreadsheetControl1 = (SpreadsheetControl)spreadsheetControl11;
                this.mControls = Controls;

                // Controls are built only for the active worksheet at this moment. Switching
                // sheets requires another CreateCellControlls call with that worksheet.
                Worksheet worksheet11 = spreadsheetControl1.ActiveWorksheet;
                this.CreateCellControlls(worksheet11);

                // The timer is created but not enabled. StartDelayScrollExcel2 enables it, and its
                // Tick handler undoes the one-row scroll.
                this.tmrDelayResetScrollExcel  = new System.Windows.Forms.Timer();
                    tmrDelayResetScrollExcel.Interval = 500;
                    tmrDelayResetScrollExcel.Tick += tmrDelayShowFileName_Tick;
                  
                  
            }

            catch (System.Exception E)
            {   Logger.WriteAppErrorLog(E);                   
            }



        }

      

        /// <summary>
        /// Raised whenever any UCFileLink created by this manager reports a file selection, relayed
        /// through UCFileLink_OnSelectFileClicked.
        /// </summary>
        internal event Action<UCFileLink> OnSelectFileClicked;

       



        /// <summary>
        /// Setting this does not rebuild anything by itself. It takes effect in the next
        /// CheckControllVisible, which then hides all controls, or in the next CreateCellControlls,
        /// which then creates none.
        /// </summary>
        internal bool IsShowCellControls
        {
            get { return this.mIsShowCellControls; }
            set { mIsShowCellControls = value; }
        }

        

        void UCFileLink_OnSelectFileClicked(UCFileLink obj)
        {
            try
            {
                // With no subscriber, the relay does nothing.
                if (this.OnSelectFileClicked != null)
                {
                    this.OnSelectFileClicked(obj);
                }

            }

            catch (System.Exception E)
            {   Logger.WriteAppErrorLog(E);                   
            }



        }





       
        /// <summary>
        /// 创建控件
        /// </summary>
        internal void CreateCellControlls(Worksheet ChangedWorksheet)
        {
            try
            {
     

                // One view over the configuration table; its RowFilter is replaced for each
                // defined name.
                DataView dv = new DataView( this.mdtCellControlConfig);
               
                SpreadsheetControl spreadsheetControl11 = this.spreadsheetControl1;
                Control.ControlCollection Controls1 = this.mControls;

                //先删除以前的控件
                foreach (var item in this.mCellsControls)
                { try
                    {
                        BaseCellControl UCTreeExcel1 = item.Value;
                        // Each old control is hidden and then removed inside its own try, so one
                        // failure is logged without stopping the others.
                        UCTreeExcel1.Visible = false;
                        UCTreeExcel1.Remove();                        
                        // Detaches the handler that UCFileLink.Create was given, so a removed
                        // control no longer reaches this manager.
                        if (UCTreeExcel1 is UCFileLink)
                        {
                            ((UCFileLink)UCTreeExcel1).OnSelectFileClicked -=
                          new Action<UCFileLink>(UCFileLink_OnSelectFileClicked);

                        }


                       
                    }
                    catch (System.Exception E)
                    { Logger.WriteAppErrorLog(E); }

                }


                // Every lookup is cleared so that no RID, location or A1 name still points at a
                // removed control.
                this.mLeftUpCellLocaion.Clear();
                Dictionary<string, int> mLeftUp1 = this.mLeftUp;
                mLeftUp1.Clear();
                this.mIsOneCell.Clear();
               
              
                this.mCellsControls.Clear();
                Dictionary<string, BaseCellControl> mLeftUpCellName1 = this.mLeftUpCellName;
                
                mLeftUpCellName1.Clear();

                // When controls are switched off, the method leaves with all lookups empty, so
                // drawing finds no RID and no control is shown.
                if (!this.mIsShowCellControls)
                {
                    return;
                }


                
                // Only the names defined on the given worksheet are scanned.
                DefinedNameCollection definedNames = ChangedWorksheet.DefinedNames;


                int RID = 0;

              
                //循环所有的命名区域
                foreach (var definedName1 in definedNames)
                { try
                    {
                        // Names that do not yield a positive RID are skipped without creating a
                        // control.
                        RID = NameManager.GetRIDFromDefinedName(definedName1.Name);


                        //如果单元格左上角的位置临时字符串
                        string LeftUpLocation = "";
                        string mRightDowns = "";
                        int ControlType = 0;
                        //如果是rid
                        DataRowView dr1 = null;
                        if (RID > 0)
                        {
                           
                            // For example, RID 12 gives the filter "RID=12".
                            dv.RowFilter = "RID=" + RID.ToString();
                          
                            // A control is created only when exactly one configuration row matches
                            // and the name resolves to a live, non-empty reference without
                            // "#REF!".
                            if (dv.Count == 1
                                && definedName1.RefersTo.IndexOf("#REF!") < 0
                                && definedName1.RefersTo != ""
                               && definedName1.Range != null
                               )
                            {
                                
                                dr1 = dv[0];

                              

                             


                                // ControlType is parsed from its text. Zero or a negative value
                                // means no control is created for the name.
                                ControlType = Convert.ToInt32(dr1["ControlType"].ToString());
                                 if (ControlType > 0)
                                {
                                    
                                    // LeftUpLocation starts as the stored CellValue, which the
                                    // memo, URL and folder-link controls receive. It is reused
                                    // below as the "row_col" key only after the control is
                                    // created. Likewise, mRightDowns is the ItemData passed to the
                                    // list-style factories.
                                    LeftUpLocation = dr1["CellValue"].ToString();
                                    mRightDowns = dr1["ItemData"].ToString();
                                    bool xIsUseText1 = Convert.ToBoolean(dr1["IsUseText"]);

                                    BaseCellControl UCTreeExcel1 = null;
                                    // The _HideOriginalNameText and vertical ComboBox variants
                                    // reuse the same factory as their base type and differ only by
                                    // passing true in the bool argument before NameManager1.
                                    switch (ControlType)
                                    {//checkListBox
                                        case (int)EN_CellControlType.CheckListBoxControl:

                                            UCTreeExcel1 = UCMultiCheckEdit.Create(Controls1, mUCTreeExcel,
                                                                        definedName1.Range,
                                                                mRightDowns, dv[0].Row,
                                                                 this.DecsDocFileManager1,
                                                                RID, xIsUseText1,
                                                                UCLOCNewOpenShortForRecipe1, false, this.NameManager1);


                                            break;
                                        case (int)EN_CellControlType.CheckListBoxControl_HideOriginalNameText:

                                            UCTreeExcel1 = UCMultiCheckEdit.Create(Controls1, mUCTreeExcel,
                                                                        definedName1.Range,
                                                                mRightDowns, dv[0].Row,
                                                                 this.DecsDocFileManager1,
                                                                RID, xIsUseText1,
                                                                UCLOCNewOpenShortForRecipe1, true, this.NameManager1);


                                            break;

                                        case (int)EN_CellControlType.CheckListBoxControl_Vertical:

                                            UCTreeExcel1 = UCMultiCheckEdit_V.Create(Controls1, mUCTreeExcel,
                                                                                              definedName1.Range,
                                                                                      mRightDowns, dv[0].Row,
                                                                                       this.DecsDocFileManager1,
                                                                                      RID, xIsUseText1,
                                                                                      UCLOCNewOpenShortForRecipe1,
                                                                                      false, this.NameManager1);
                                            break;

                                        case (int)EN_CellControlType.CheckListBoxControl_Vertical_HideOriginalNameText:

                                            UCTreeExcel1 = UCMultiCheckEdit_V.Create(Controls1, mUCTreeExcel,
                                                                                             definedName1.Range,
                                                                                      mRightDowns, dv[0].Row,
                                                                                       this.DecsDocFileManager1,
                                                                                      RID, xIsUseText1,
                                                                                      UCLOCNewOpenShortForRecipe1,
                                                                                      true, this.NameManager1);
                                            break;
                                        case (int)EN_CellControlType.RadioGroupControl:

                                            UCTreeExcel1 = UCRadioGroup.Create(Controls1, mUCTreeExcel,
                                                                definedName1.Range,
                                                        mRightDowns, dv[0].Row,
                                                         this.DecsDocFileManager1,
                                                        RID, xIsUseText1,
                                                        UCLOCNewOpenShortForRecipe1, false, this.NameManager1);

                                            break;
                                        case (int)EN_CellControlType.RadioGroupControl_HideOriginalNameText:

                                            UCTreeExcel1 = UCRadioGroup.Create(Controls1, mUCTreeExcel,
                                                                definedName1.Range,
                                                        mRightDowns, dv[0].Row,
                                                         this.DecsDocFileManager1,
                                                        RID, xIsUseText1,
                                                        UCLOCNewOpenShortForRecipe1, true, this.NameManager1);

                                            break;

                                        //RadioGroup_V
                                        case (int)EN_CellControlType.RadioGroupControl_Vertical:
                                            UCTreeExcel1 = UCRadioGroup_V.Create(Controls1, mUCTreeExcel,
                                                                               definedName1.Range,
                                                                       mRightDowns, dv[0].Row,
                                                                        this.DecsDocFileManager1,
                                                                       RID, xIsUseText1,
                                                                       UCLOCNewOpenShortForRecipe1,
                                                                       false, this.NameManager1);
                                            break;
                                        //RadioGroup_V_HideOriginalNameText
                                        case (int)EN_CellControlType.RadioGroupControl_Vertical_HideOriginalNameText:
                                            UCTreeExcel1 = UCRadioGroup_V.Create(Controls1, mUCTreeExcel,
                                                                               definedName1.Range,
                                                                       mRightDowns, dv[0].Row,
                                                                        this.DecsDocFileManager1,
                                                                       RID, xIsUseText1,
                                                                       UCLOCNewOpenShortForRecipe1,
                                                                       true, this.NameManager1);
                                            break;

                                        // UCDate serves both date types: 1 here for a date, and 2
                                        // for the DateTimeControl case below.
                                        case (int)EN_CellControlType.DateControl:
                                            UCTreeExcel1 = UCDate.Create(Controls1, mUCTreeExcel,
                                                                       definedName1.Range, 1);
                                            break;

                                        //Time
                                        case (int)EN_CellControlType.TimeControl:
                                            UCTreeExcel1 = UCTime.Create(Controls1, mUCTreeExcel,
                                                                       definedName1.Range);
                                            break;


                                        //DateTimeControl
                                        case (int)EN_CellControlType.DateTimeControl:
                                            UCTreeExcel1 = UCDate.Create(Controls1, mUCTreeExcel,
                                                                       definedName1.Range, 2);
                                            break;
                                        //UCMemoEdit
                                        case (int)EN_CellControlType.CommentControl:
                                            UCTreeExcel1 = UCMemoEdit.Create(Controls1, mUCTreeExcel,
                                                                       definedName1.Range,
                                                                       RID, LeftUpLocation, dv[0].Row,
                                                                        this.DecsDocFileManager1);
                                            break;
                                        //UCURLLink
                                        case (int)EN_CellControlType.URLControl:
                                            UCTreeExcel1 = UCURLLink.Create(Controls1, mUCTreeExcel,
                                                                     definedName1.Range,
                                                                     RID, LeftUpLocation, dv[0].Row,
                                                                      this.DecsDocFileManager1);
                                            break;
                                        //UCFileLink
                                        case (int)EN_CellControlType.FolderLinkControl:
                                            UCTreeExcel1 = UCFileLink.Create(Controls1, mUCTreeExcel,
                                                                      definedName1.Range,
                                                                      RID, LeftUpLocation, dv[0].Row,
                                                                      UCFileLink_OnSelectFileClicked
                                                                      ,
                                                                      this.DecsDocFileManager1);
                                            break;

                                        //ComboBox
                                        case (int)EN_CellControlType.ComboBoxControl:
                                            UCTreeExcel1 = UCComboxEdit.Create(Controls1, mUCTreeExcel,
                                                                        definedName1.Range,
                                                                mRightDowns, dv[0].Row,
                                                                 this.DecsDocFileManager1,
                                                                RID, xIsUseText1,
                                                                UCLOCNewOpenShortForRecipe1, false, this.NameManager1);
                                            break;
                                        //ComboBox_V
                                        case (int)EN_CellControlType.ComboBoxControl_Vertical:
                                            UCTreeExcel1 = UCComboxEdit.Create(Controls1, mUCTreeExcel,
                                                                      definedName1.Range,
                                                     mRightDowns, dv[0].Row,
                                                      this.DecsDocFileManager1,
                                                     RID, xIsUseText1,
                                                     UCLOCNewOpenShortForRecipe1, true, this.NameManager1);
                                            break;

                                        //ChatGPT_RoleComboxEdit
                                        case (int)EN_CellControlType.ChatGPT_RoleControl:
                                            UCTreeExcel1 = UCChatGPTRoleComboxEdit.Create(Controls1, mUCTreeExcel,
                                                                      definedName1.Range,
                                                     mRightDowns, dv[0].Row,
                                                      this.DecsDocFileManager1,
                                                       RID, xIsUseText1,
                                                     UCLOCNewOpenShortForRecipe1,  this.NameManager1);
                                            break;

                                        case (int)EN_CellControlType.ShowHideRowColumnControl:

                                            UCTreeExcel1 = UCHideRowColumn.Create(Controls1, mUCTreeExcel,
                                                                        definedName1.Range);



                                            break;



                                        case (int)EN_CellControlType.HideCellControl:

                                            UCTreeExcel1 = UCHideCell.Create(Controls1, mUCTreeExcel,
                                                                        definedName1.Range,
                                                                        mRightDowns, this.NameManager1, ChangedWorksheet.Name,
                                                                        UCLOCNewOpenShortForRecipe1, dv[0].Row,
                                                                        RID, this.DecsDocFileManager1);
                                          
                                            break;

                                       
                                        case (int)EN_CellControlType.ConditionColorControl:

                                            UCTreeExcel1 = UCCondictionColor.Create(Controls1, mUCTreeExcel,
                                                                        definedName1.Range,
                                                                        mRightDowns, this.NameManager1, ChangedWorksheet.Name,
                                                                        UCLOCNewOpenShortForRecipe1, dv[0].Row,
                                                                        RID, this.DecsDocFileManager1);

                                            break;

                                          
                                        // Image and web types leave the control null, so the name
                                        // is skipped at the null check below.
                                        case (int)EN_CellControlType.ImageControl:

                                            break;
                                        case (int)EN_CellControlType.WebControl:

                                            break;
                                        // Any other positive ControlType falls back to a plain
                                        // UCCheckEdit.
                                        default:
                                            UCTreeExcel1 = UCCheckEdit.Create(Controls1, mUCTreeExcel,
                                                                       definedName1.Range);
                                            break;

                                    }

                                    // A null control is not registered in any lookup.
                                    if (UCTreeExcel1 == null)
                                    {
                                        continue;
                                    }

                                    //第一个单元格
                                    CellRange RefersToCellRange1 = (CellRange)definedName1.Range;
                                   // Top row is derived from the bottom row and the row count. For
                                   // example, B3:D5 has bottom index 4 and 3 rows, giving top
                                   // index 2.
                                   int TopRowIndex1 = RefersToCellRange1.BottomRowIndex - RefersToCellRange1.RowCount + 1;
                                    int LeftColumnIndex1 = RefersToCellRange1.LeftColumnIndex;

                                    // Dictionary.Add throws if this RID is already present; the
                                    // per-name catch then logs it and moves to the next name.
                                    this.mLeftUpCellLocaion.Add(RID, new LeftUpCellLocaion(TopRowIndex1, LeftColumnIndex1));


                                    //右下角单元格
                                    bool xIsOneCell = RefersToCellRange1.RowCount == 1
                                                     && RefersToCellRange1.ColumnCount == 1;
                               
                                    //创建控件

                                    this.mCellsControls.Add(RID, UCTreeExcel1);


                                    //记录对应名的单元格

                                    string LeftUpCellName = RefersToCellRange1[0].GetReferenceA1();

                                    // If two ranges share a top-left cell, only the first one's
                                    // control can be found by A1 name.
                                    if (!mLeftUpCellName1.ContainsKey(LeftUpCellName))
                                    {
                                        mLeftUpCellName1.Add(LeftUpCellName, UCTreeExcel1);
                                    }

                                    // Builds the key in the same "row_col" form that
                                    // CustomDrawCell builds from the drawn cell. For example, B3
                                    // gives "2_1".
                                    LeftUpLocation = TopRowIndex1.ToString() + "_" + LeftColumnIndex1.ToString();

                                    // 切换过去时 有些控件不显示 为什么？ 不知道，只知道，联合使用会控件重影
                                    if (!mLeftUp1.ContainsKey(LeftUpLocation))
                                    {
                                        // The first RID to claim a top-left location keeps it, so
                                        // drawing positions only that control.
                                        mLeftUp1.Add(LeftUpLocation,
                                        RID);
                                    }


                                    // For a multi-cell range, the bottom-right corner is formatted
                                    // the same way. For example, B3:D5 gives "4_3".
                                    if (!xIsOneCell)
                                    {
                                        int RightDownRowIndex = RefersToCellRange1.BottomRowIndex;
                                        int RightDownColumnIndex = RefersToCellRange1.LeftColumnIndex +
                                                                     RefersToCellRange1.ColumnCount - 1;
                                        mRightDowns = RightDownRowIndex.ToString() + "_" +
                                                      RightDownColumnIndex.ToString();
                                    }
                                   
                                   

                                    // CustomDrawCell reads this entry by RID whenever the location
                                    // lookup returns that RID.
                                    this.mIsOneCell.Add(RID,
                                     xIsOneCell);

                                }

                            }
                        }


                    }

                   catch(System.Exception E)
                    {   Logger.WriteAppErrorLog(E);                   
                    }
                }

                //清空可视范围，让控件刷新
                this.mLastVisibleRange = "";

            }
            catch (System.Exception E)
            { Logger.WriteAppErrorLog(E); }

        }

        /// <summary>
        /// 判断当前单元格是不是控件单元格
        /// </summary>
        /// <param name="mLastActiveCell"></param>
        /// <returns></returns>
        internal bool IsControlCell(Cell mLastActiveCell)
        {
            // Only a range's top-left cell counts. For example, with a control on B3:D5, C4
            // returns false.
            return this.mLeftUpCellName.ContainsKey(mLastActiveCell[0].GetReferenceA1());
        }

        /// <summary>
        /// 刷新控件的颜色
        /// </summary>
        /// <param name="mLastActiveCell"></param>
        /// <returns></returns>
        internal void RefreshColorAndFont(Cell mLastActiveCell)
        {

          // As with IsControlCell, only a top-left cell finds a control to refresh.
          string   LeftUpCellName = mLastActiveCell[0].GetReferenceA1();

            if (this.mLeftUpCellName.ContainsKey(LeftUpCellName))
            {
                this.mLeftUpCellName[LeftUpCellName].RefreshColorAndFont();
            }


        }

        /// <summary>
        /// 获取单元格值
        /// </summary>
        /// <param name="dv"></param>
        /// <param name="controllID"></param>
        /// <returns></returns>
        static string GetCellValue(DataView dv, int controllID)
        {
            // Returns an empty string unless exactly one configuration row has this RID. It also
            // leaves that filter set on the passed view.
            string CellValue1 = "";

            dv.RowFilter = "RID=" + controllID.ToString();
           
            if (dv.Count == 1)
            { 
                CellValue1 = dv[0]["CellValue"].ToString();
            }

            return CellValue1;
        }

      

       

        /// <summary>
        /// Returns 0 unless exactly one row matches, and leaves the RID filter set on the view.
        /// </summary>
        static int GetControlType(DataView dv, int controllID)
        {
            int ControlType1 = 0;

            dv.RowFilter = "RID=" + controllID.ToString();
            if (dv.Count == 1)
            {
                ControlType1 = Convert.ToInt32(dv[0]["ControlType"].ToString());
            }
          
            return ControlType1;
        }
        /// <summary>
        /// Called once for each drawn cell. Most cells only trigger the visible-range check, and
        /// the control work happens only when the drawn cell is a registered top-left cell.
        /// </summary>
        internal void CustomDrawCell(CustomDrawCellEventArgs e)
        {
             

            // Does nothing before Ini has stored the spreadsheet.
            if (spreadsheetControl1 == null)
            {
                return;
            }

            SpreadsheetControl xtraSpreadsheet1 = (SpreadsheetControl)this.spreadsheetControl1;
            Rectangle Bounds = e.Bounds;

           
            
          



            //缩放比例
            if (xtraSpreadsheet1.VisibleRange == null)
            {
                return;
            }

          // Cell bounds are multiplied by the zoom fraction. For example, a left of 100 at 120%
          // gives 120.
          float  scale = xtraSpreadsheet1.ActiveViewZoom / (float)100;


            int CellLeft1 = (int)(Bounds.Left * scale);
           int CellWidth1 = (int)(Bounds.Width * scale);
          
          int CellTop1 = (int)(Bounds.Top * scale);
            int CellHeight1 = (int)(Bounds.Height * scale);


            int RowIndex1 = e.Cell.RowIndex;
            int ColumnIndex1 = e.Cell.ColumnIndex;



            // The visible range's text serves as a change token for scrolling, resizing and
            // zooming.
            string tmpVisibleRange2 = ( xtraSpreadsheet1.VisibleRange).ToString();

            
                    // Visibility is recomputed once per change of visible range, not once per
                    // cell.
                    if (this.mLastVisibleRange != tmpVisibleRange2)
                {
                    mLastVisibleRange = tmpVisibleRange2;

                    //检测所有控件是否可视 --控制可视状态
                    CheckControllVisible();

                }

              

                //判断当前单元格是不是关联单元格左上角
                int CellRID = 0;

                 // Key for the drawn cell. It is found in mLeftUp only if a control's range starts
                 // here.
                 string   LeftUpLocation = RowIndex1.ToString() + "_" + ColumnIndex1.ToString();


              Dictionary<string, int> mLeftUp1 = this.mLeftUp;
              
                    if (mLeftUp1.ContainsKey(LeftUpLocation))
                    {
                        CellRID = mLeftUp1[LeftUpLocation];
                    }

                //如果是左上角单元格
                if (CellRID > 0)
                {


                    // The indexer needs the entry, which exists because each RID in mLeftUp was
                    // also added to mIsOneCell during creation.
                    bool xIsOneCell = this.mIsOneCell[CellRID];



                    //设置控件的尺寸和位置
                   Dictionary<int, XYCorrection> mLeftUpCellCorrection1 = this.NameManager1.mLeftUpCellCorrection;
                        // Offsets default to 0 when NameManager1 has no correction for this RID.
                        int LeftCorrection = 0;
                        int TopCorrection = 0;
                        if (mLeftUpCellCorrection1.ContainsKey(CellRID))
                        {

                            XYCorrection XYCorrection1 = mLeftUpCellCorrection1[CellRID];

                            LeftCorrection = XYCorrection1.X;
                             TopCorrection = XYCorrection1.Y;


                        }

                   // The spreadsheet's own Top and Left are added because the control is
                   // positioned in the parent control collection, not inside the spreadsheet.
                   int Item_CellCorrectionTopDistance1 = CellTop1 + TopCorrection + xtraSpreadsheet1.Top;

                   int ItemFolder_CellCorrectionLeftDistance1 = CellLeft1 + LeftCorrection + xtraSpreadsheet1.Left;
                  





                    BaseCellControl UCExcelControl1 = this.mCellsControls[CellRID];


                    int X = ItemFolder_CellCorrectionLeftDistance1;
                   // The control is placed 2 px below the cell's top edge.
                   int Y = Item_CellCorrectionTopDistance1  + 2;    


                    // After a scroll or zoom, the old position history no longer applies, so it is
                    // cleared and the next queued point is applied at once.
                    if (UCExcelControl1.MyVisibleRange != tmpVisibleRange2)
                        {
                            UCExcelControl1.MyVisibleRange = tmpVisibleRange2;


                            UCExcelControl1.IsSetLocation = false;
                            UCExcelControl1.mLocationChangeds.Clear();
                        }

                        Point ControlLocation1 = new Point(X, Y);
                        Queue<Point> mLocationChanged1 = UCExcelControl1.mLocationChangeds;



                        // A point queued into an empty history is applied immediately, because the
                        // count is then exactly 1.
                        mLocationChanged1.Enqueue(ControlLocation1);
                        bool xIsSetLocaion3 = mLocationChanged1.Count == 1;



                        //如果大于2个
                        if (mLocationChanged1.Count > 2)
                        {
                            //如果有连续两个以上相同的坐标，就说明控件可能没有对齐
                            if (GetMaxSameLocatonCount(mLocationChanged1) > 2)
                            {
                                mLocationChanged1.Clear();
                                xIsSetLocaion3 = true;

                            }
                            else
                            {
                                mLocationChanged1.Dequeue();
                            }
                        }
                        else if (mLocationChanged1.Count > 1)
                        {
                            // With two points, a differing older one is dropped ([A,B] becomes
                            // [B]). An equal pair is kept, so a third identical report can trigger
                            // the move.
                            Point[] Points1 = mLocationChanged1.ToArray();
                            if (Points1[0] != Points1[1]) mLocationChanged1.Dequeue();




                        }

                        // Returns true in the shown code, so only the queue decides.
                        bool IsNeedChange3 = this.GetIsNeedChange(UCExcelControl1);
                        //如果位置改变了
                        if (xIsSetLocaion3 &&  IsNeedChange3)
                        {

                            // True only when the move came from a cleared, stable history; false
                            // when it came from the first point.
                            UCExcelControl1.IsSetLocation = (mLocationChanged1.Count == 0);

                            if (UCExcelControl1.Location != ControlLocation1)
                            {

                                UCExcelControl1.Location = ControlLocation1;
                            }
                            CellRange control1ToExecelCell = (CellRange)UCExcelControl1.mExcelCell;
                           // Sizing is skipped for hidden controls and for controls whose range
                           // reference is gone.
                           if (UCExcelControl1.Visible && control1ToExecelCell != null)
                            {

                                //获取合并后的单元格列数
                               int UCControl1_ToExecelCell_BottomRowIndex = control1ToExecelCell.BottomRowIndex;
                                int UCControl1_ToExecelCell_RightColumnIndex = control1ToExecelCell.RightColumnIndex;


                              // The bottom-right corner is clamped into the visible range, so the
                              // bounds below describe an on-screen cell.
                              int VisibleRange_BottomRowIndex = xtraSpreadsheet1.VisibleRange.BottomRowIndex;
                              int VisibleRange_RightColumnIndex = xtraSpreadsheet1.VisibleRange.RightColumnIndex;
                            //修正到可视范围
                            if (UCControl1_ToExecelCell_BottomRowIndex > VisibleRange_BottomRowIndex)
                                UCControl1_ToExecelCell_BottomRowIndex = VisibleRange_BottomRowIndex;
                                if (UCControl1_ToExecelCell_RightColumnIndex > VisibleRange_RightColumnIndex)
                                    UCControl1_ToExecelCell_RightColumnIndex = VisibleRange_RightColumnIndex;


                                // Bounds of the clamped bottom-right cell; its right and bottom
                                // edges set the control's far edges.
                                Rectangle UserRange1 = xtraSpreadsheet1.GetCellBounds(UCControl1_ToExecelCell_BottomRowIndex,
                                                                                           UCControl1_ToExecelCell_RightColumnIndex);
                              


                                int UserRange_BottomRowIndex = UCControl1_ToExecelCell_BottomRowIndex;
                                int UserRange_RightColumnIndex = UCControl1_ToExecelCell_RightColumnIndex;


                               // The drawn cell is the range's top-left cell, and the searches
                               // below stop at its row and column.
                               int TopRowIndex = ((CellRange)e.Cell).TopRowIndex;
                            int LeftColumnIndex = ((CellRange)e.Cell).LeftColumnIndex;
                            //如果宽度太小，则宽度取值不超过这个单元格
                            if (UserRange1.Width < 5)
                                {

                                    // When the bottom-right column is narrower than 5 px, the top
                                    // row is scanned leftwards to the first column at least 5 px
                                    // wide. The index stays -1 if none is found.
                                    UserRange_RightColumnIndex = -1;
                                    for (int i = UCControl1_ToExecelCell_RightColumnIndex; i >= LeftColumnIndex; i--)
                                    {
                                        UserRange1 = xtraSpreadsheet1.GetCellBounds(TopRowIndex, i);

                                        if (UserRange1.Width >= 5)
                                        {
                                            UserRange_RightColumnIndex = i;
                                            break;
                                        }
                                    }


                                }
                              


                                // Re-reads the bounds on the bottom row at the column that was
                                // found.
                                if (UserRange_RightColumnIndex >= 0)
                                {
                                    UserRange1 = xtraSpreadsheet1.GetCellBounds(UCControl1_ToExecelCell_BottomRowIndex,
                                                  UserRange_RightColumnIndex);
                                }


                                // The same search is done for height, scanning upwards in the left
                                // column for a row at least 5 px high.
                                if (UserRange1.Height < 5)
                                {
                                    UserRange_BottomRowIndex = -1;
                                    for (int i = UCControl1_ToExecelCell_BottomRowIndex; i >= TopRowIndex; i--)
                                    {
                                        UserRange1 = xtraSpreadsheet1.GetCellBounds(i, LeftColumnIndex);

                                        if (UserRange1.Height >= 5)
                                        {
                                            UserRange_BottomRowIndex = i;
                                            break;
                                        }

                                    }

                                    if (UserRange_BottomRowIndex >= 0)
                                    {
                                        UserRange1 = xtraSpreadsheet1.GetCellBounds(UserRange_BottomRowIndex,
                                                           UCControl1_ToExecelCell_RightColumnIndex);
                                    }



                                }

                                // When both searches found an index but the width is still under 5
                                // px, both found indexes are combined into one cell.
                                if (UserRange1.Width < 5 && UserRange_RightColumnIndex >= 0 && UserRange_BottomRowIndex >= 0)
                                {
                                    UserRange1 = xtraSpreadsheet1.GetCellBounds(UserRange_BottomRowIndex,
                                                      UserRange_RightColumnIndex);

                                }

                              


                                // An empty rectangle falls back to the drawn cell's own scaled
                                // size.
                                if (!UserRange1.IsEmpty)
                                {
                                   // Holds the corner cell's Left edge; the right edge is this
                                   // value plus the width.
                                   int UserRangeRight1 = UserRange1.Left;
                                  int            UserRangeWidth1 = UserRange1.Width;
                                    int UserRangeTop1 = UserRange1.Top;
                                    int UserRangeHeight1 = UserRange1.Height;


                                   

                                       // Width spans from the control's left edge to the corner
                                       // cell's right edge, minus 2. For example, with left 100
                                       // and a corner at left 250 and width 60, the width is 310 -
                                       // 100 - 2 = 208. Values of 5 or less are not applied.
                                       int ControlWidth = UserRangeRight1 +  UserRangeWidth1 - CellLeft1;
                                        ControlWidth = ControlWidth - 2;
                                        if (ControlWidth > 5)
                                        {
                                            UCExcelControl1.Width = ControlWidth;
                                        }

                                        // Height is measured from the top edge to the corner's
                                        // bottom, minus 4. It is capped so the control does not
                                        // extend past the spreadsheet's height, measured from the
                                        // control's Top, which was just set above.
                                        int ControlHeight = UserRangeTop1 + UserRangeHeight1 - CellTop1;

                                        int ControlHeightMax = (this.spreadsheetControl1.Height) - UCExcelControl1.Top;
                                        ControlHeight = ControlHeight - 4;
                                        if (ControlHeight > ControlHeightMax)
                                        {
                                            ControlHeight = ControlHeightMax;
                                        }
                                        if (ControlHeight > 5)
                                        {
                                            UCExcelControl1.Height = ControlHeight;
                                        }

                                   








                                }
                                else
                                {
                                    //定死
                                   int ControlWidth = CellWidth1;
                                    // Fallback sizes use the scaled bounds of the single drawn
                                    // cell and are also ignored when 5 px or less.
                                    if (ControlWidth > 5)
                                    {
                                        UCExcelControl1.Width = ControlWidth;
                                    }
                                    int       ControlHeight = CellHeight1;
                                    if (ControlHeight > 5)
                                    {
                                        UCExcelControl1.Height = ControlHeight;
                                    }

                                }



                            }

                        }













                    }
                
        }


        /// <summary>
        /// 获取与第一个坐标相同的坐标个数
        /// </summary>
        /// <param name="locationChangeds"></param>
        /// <returns></returns>
        static int GetMaxSameLocatonCount(Queue<Point> locationChangeds)
        {
           
            // Counts all entries equal to the first one, not the longest run. For example, [A,B,A]
            // gives 2. The queue must not be empty; here it is only called with more than two
            // entries.
            int Result1 = 0;

            Point[] xTempQueue1 = locationChangeds.ToArray();
           Point Point1 = xTempQueue1[0];
            foreach (var item in xTempQueue1)
            {
                if (Point1 == item)
                {
                    Result1 = Result1 + 1;
                }

            }
            return Result1;
        }

       

        /// <summary>
        /// Runs on a thread-pool thread and marshals the work to the UI thread with Invoke. It
        /// scrolls the view down one row and selects the first visible cell, and the timer later
        /// scrolls back.
        /// </summary>
        public void StartDelayScrollExcel2(object o)
        {
                  spreadsheetControl1.Invoke(new Action(() =>
                {

                    try
                    {

                        // Clearing the flag at the start lets a later request through, still
                        // subject to the 500 ms gap.
                        this.mIsEnabledTimer = false;

                        // The target row is stored so the Tick handler can tell whether the view
                        // is still where this scroll left it.
                        this.mFlashTopRowIndex = this.spreadsheetControl1.VisibleRange.TopRowIndex + 1;
                        this.spreadsheetControl1.ActiveWorksheet.ScrollToRow(mFlashTopRowIndex);


                        // Pauses the UI thread for 15 ms between the scroll and the selection.
                        System.Threading.Thread.Sleep(15);

                        spreadsheetControl1.ActiveWorksheet.SelectedCell =
                                                 (CellRange)spreadsheetControl1.VisibleRange[0];


                        tmrDelayResetScrollExcel.Enabled = true;



                    }
                    catch (System.Exception E)
                    { Logger.WriteAppErrorLog(E); }
                    finally
                    {
                        // Recorded in finally, so the 500 ms gap counts from when this work ended,
                        // even after an error.
                        this.mStartDelayScrollExcelTime = DateTime.Now;
                    }
                }));

           
        }

        private void tmrDelayShowFileName_Tick(object sender, EventArgs e)
        {
            try
            {


                // The timer fires once per start because it disables itself first.
                tmrDelayResetScrollExcel.Enabled = false;
                // Scrolls back only if the top row is still the one set by StartDelayScrollExcel2.
                // If the view moved meanwhile, it is left alone.
                if (this.spreadsheetControl1.VisibleRange.TopRowIndex ==
                    mFlashTopRowIndex)
                {

                    this.spreadsheetControl1.ActiveWorksheet.ScrollToRow(mFlashTopRowIndex - 1);

                    spreadsheetControl1.ActiveWorksheet.SelectedCell
                         = (CellRange)spreadsheetControl1.VisibleRange[0];

                }

            }

            catch (System.Exception E)
            {   Logger.WriteAppErrorLog(E);                   
            }
        }

        /// <summary>
        /// 开启延时滚动excel
        /// </summary>
        private void StartDelayScrollExcel()
        {

            // A new delayed scroll starts only if more than 500 ms have passed since the last one
            // and none is pending.
            bool xCanStartTmr = false;
            if ((DateTime.Now - this.mStartDelayScrollExcelTime).TotalMilliseconds > 500)
            {
                xCanStartTmr = true;
            }

            if (xCanStartTmr && !this.mIsEnabledTimer)
            {
                this.mStartDelayScrollExcelTime = DateTime.Now;
                this.mIsEnabledTimer = true;
                ThreadPool.QueueUserWorkItem(StartDelayScrollExcel2);
            }



        }
        //检测所有控件是否可视
        private void CheckControllVisible()
        {




            // Recomputes each registered control's visibility from the current visible range.
            SpreadsheetControl xtraSpreadsheet1 = this.spreadsheetControl1;
            CellRange VisibleRange1 = xtraSpreadsheet1.VisibleRange;

          int VisibleRange_TopRowIndex = VisibleRange1.TopRowIndex;
          int  VisibleRange_BottomRowIndex = VisibleRange1.BottomRowIndex;
            int VisibleRange_LeftColumnIndex = VisibleRange1.LeftColumnIndex;
            int VisibleRange_RightColumnIndex = VisibleRange1.RightColumnIndex;



            bool CellIsVisible1=false;


            foreach (var item in this.mLeftUpCellLocaion)
            {

                int RID1 = item.Key;
                // Each control starts as hidden for this pass. When controls are switched off,
                // every one stays hidden.
                CellIsVisible1 = false;

                //根据是否显示控件判断
                if (this.mIsShowCellControls)
                {
                    //行数
                    LeftUpCellLocaion LeftUpCellLocaion1 = item.Value;
                   int  RowIndex1 = LeftUpCellLocaion1.RowIndex;
                    int ColumnIndex1 = LeftUpCellLocaion1.ColumnIndex;


                    Rectangle CellBounds1 = xtraSpreadsheet1.GetCellBounds(RowIndex1, ColumnIndex1);

                    // A cell counts as laid out when it has a positive left or width, or both a
                    // positive top and height. It is then visible only if its top-left cell lies
                    // inside the visible rows and columns.
                    if (CellBounds1.Left > 0
                        || CellBounds1.Width > 0
                        || (CellBounds1.Top > 0 && CellBounds1.Height > 0)
                        )
                    {
                        CellIsVisible1 = RowIndex1 >= VisibleRange_TopRowIndex
                                    && VisibleRange_BottomRowIndex >= RowIndex1
                                    && ColumnIndex1 >= VisibleRange_LeftColumnIndex
                                    && VisibleRange_RightColumnIndex >= ColumnIndex1;

                    }

                }
                // Each key of mLeftUpCellLocaion was added together with this entry, so the lookup
                // succeeds.
                BaseCellControl UCExcelControl1 = this.mCellsControls[RID1];


                // UCHideCell, UCHideRowColumn and UCCondictionColor controls never have their
                // visibility changed here.
                bool xIsNeedChange = this.GetIsNeedChange_Visible(UCExcelControl1);
                //当位置改变了再改变
                if (xIsNeedChange && UCExcelControl1.Visible != CellIsVisible1)
                {
                    
                    UCExcelControl1.Visible = CellIsVisible1;

                }
            }





        }
        /// <summary>
        /// 获取是否需要改变
        /// </summary>
        /// <param name="xtraUserControl1"></param>
        /// <returns></returns>
        private bool GetIsNeedChange(XtraUserControl xtraUserControl1)
        {


            // Returns true for every control in the shown code.
            bool xResult = true;








            return xResult;

        }
        /// <summary>
        /// 是否需要改变
        /// </summary>
        /// <param name="xtraUserControl1"></param>
        /// <returns></returns>
        private bool GetIsNeedChange_Visible(XtraUserControl xtraUserControl1)
        {

            // UCHideCell, UCHideRowColumn and UCCondictionColor return false; every other type
            // returns true.
            bool xResult = true;
            //参数化设置，就会触发SpreadsheetControl1_CellValueChanged事件，闪屏;
            if (xtraUserControl1 is UCHideCell)
            {
                xResult = false;
            }
            //参数化设置，就会触发SpreadsheetControl1_CellValueChanged事件，闪屏;
            if (xtraUserControl1 is UCHideRowColumn)
            {
                xResult = false;
            }


            if (xtraUserControl1 is UCCondictionColor)
            {
                xResult = false;
            }

            return xResult;

        }






        /// <summary>
        /// 改变控件的字体尺寸
        /// </summary>
        /// <param name="scale"></param>
        internal void ChangeControlsFont(float scale)
        {
           

            // Each control rescales itself. This relies on mCellsControls holding only the current
            // controls.
            foreach (var excelControl11 in this.mCellsControls)
            {
               
                excelControl11.Value.ExcelZoomChanged(scale);
            }
        }

        internal void CellValueChanged(SpreadsheetCellEventArgs e)
        {
           
            // Every control receives every change and decides for itself whether the changed cell
            // concerns it.
            foreach (var excelControl11 in this.mCellsControls)
            {
                excelControl11.Value.CellValueChanged(e);
            }
        }
    }

    /// <summary>
    /// 左上角单元格行数和列数
    /// </summary>
    internal struct LeftUpCellLocaion
    {


        /// <summary>
        /// Zero-based indexes of a range's top-left cell, as stored at creation.
        /// </summary>
        internal int RowIndex;
        internal int ColumnIndex;

        internal LeftUpCellLocaion(int RowIndex1, int ColumnIndex1)
        {
            this.RowIndex = RowIndex1;
            this.ColumnIndex = ColumnIndex1;

        }



    }

    /// <summary>
    /// XY坐标
    /// </summary>
    internal struct XYCorrection
    {
        /// <summary>
        /// Pixel offsets added to a control's left (X) and top (Y) in CustomDrawCell.
        /// </summary>
        internal int X;
        internal int Y;

        internal XYCorrection(int X1, int Y1)
        {
            this.X = X1;
            this.Y = Y1;

        }






    }
}
