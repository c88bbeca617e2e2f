namespace Solrerex.Data.Entity.ESAnalysis
{
	/// <summary>
	/// 實體類別: CellControlEntity
	/// 資料表: CellControl 儲存格控制組件基本信息
	/// 主鍵欄位陣列: RID 
	/// 是否顯示DDL Comments: 1
	/// (預設值:1 是否顯示COLUMN的COMMENT(tbl.col_name)對應的Table.col.comment)
	/// </summary>
	public class CellControlEntity
	{
		// ------------------------------------------------------------
		// CellControlEntity 的各項屬性欄位
		// 注意:所有的屬性欄位都宣告為 public
		// ------------------------------------------------------------

		#region 定義後端欄位 (private)

		/// <summary>
		/// 控件流水號PK (db tiny): RID
		/// </summary>
		private int mRID;

		/// <summary>
		/// 報表工作表ID, 對應WorkSheet.RID (db tiny): WorksheetID
		/// </summary>
		private int mWorksheetID;

		/// <summary>
		/// 座標位置校正-X(對齊儲存格格線) (db tiny): XCorrection
		/// </summary>
		private int mXCorrection;

		/// <summary>
		/// 座標位置校正-Y(對齊儲存格格線) (db tiny): YCorrection
		/// </summary>
		private int mYCorrection;

		/// <summary>
		/// 控件類型, 
		/// （01 -- 靜態文字；
		///	02 -- 整數型</INTEGER>；
		///	03 -- 實數型</REAL>；
		///	04 -- 字串型</STRING>；
		///	05 -- 日期型</DATE>；
		///	06 -- 命令按鈕；
		///	07 -- 核取方塊；
		///	08 -- 選項按鈕群；
		///	09 -- 單選清單；
		///	10 -- 複選清單；
		///	11 -- 單選下拉方塊；
		///	12 -- 標題文字；
		///	13 -- 報表欄位；
		///	14 -- 星期欄位；
		///	15 -- 最高溫日期；
		///	16 -- 最低溫日期；）
		///	 (db tiny): ControlType
		/// </summary>
		private short mControlType;

		/// <summary>
		/// 儲存格範圍, 左上角:座標(0,0);右下角:左上至右下的相對座標,
		///	EX:『0,0～1,0』代表儲存格範圍『同一橫欄上的二個儲存格』。 (db tiny): CellArea
		/// </summary>
		private string mCellArea;

		/// <summary>
		/// 選單清單內容, 當「控件類型」為它時，才會用到，
		///	每一個選項用「分號」隔開。 (db tiny): ItemData
		/// </summary>
		private string mItemData;

		/// <summary>
		/// 註解說明 (db tiny): Memo255
		/// </summary>
		private string mMemo255;

		/// <summary>
		/// 是否啟用"文字化"功能, 
		///	「是」代表當執行統計報表時,畫面控件的值會變成「靜態文字」。 (db tiny): P2
		/// </summary>
		private bool mP2;

		#endregion

		#region DDL的Property: 公開用來呼叫處理資料

		/// <summary>
		/// 名稱-控件流水號PK (Dbinfo-tiny:RID)
		/// </summary>
		public int RID
		{
			get
			{
				return mRID;
			}
			// Unlike TreeDocumentEntity.DisplaySort, int.MaxValue is stored unchanged here.
			set
			{
				mRID = value;
			}
		}

		/// <summary>
		/// 名稱-報表工作表ID, 對應WorkSheet.RID (Dbinfo-tiny:WorksheetID)
		/// </summary>
		public int WorksheetID
		{
			get
			{
				return mWorksheetID;
			}
			set
			{
				mWorksheetID = value;
			}
		}

		/// <summary>
		/// 名稱-座標位置校正-X(對齊儲存格格線) (Dbinfo-tiny:XCorrection)
		/// </summary>
		public int XCorrection
		{
			get
			{
				return mXCorrection;
			}
			// Correction offsets are kept as given, negative values included; there is no clamping
			// to the cell grid here.
			set
			{
				mXCorrection = value;
			}
		}

		/// <summary>
		/// 名稱-座標位置校正-Y(對齊儲存格格線) (Dbinfo-tiny:YCorrection)
		/// </summary>
		public int YCorrection
		{
			get
			{
				return mYCorrection;
			}
			set
			{
				mYCorrection = value;
			}
		}

		/// <summary>
		/// 名稱-控件類型, （01 -- 靜態文字；02 -- 整數型</INTEGER>；03 -- 實數型</REAL>；04 -- 字串型</STRING>；05 -- 日期型</DATE>；06 -- 命令按鈕；07 -- 核取方塊；08 -- 選項按鈕群；09 -- 單選清單；10 -- 複選清單；11 -- 單選下拉方塊；12 -- 標題文字；13 -- 報表欄位；14 -- 星期欄位；15 -- 最高溫日期；16 -- 最低溫日期；） (Dbinfo-tiny:ControlType)
		/// </summary>
		public short ControlType
		{
			get
			{
				return mControlType;
			}
			// Any short is accepted; the documented codes run 1 to 16, and nothing here rejects
			// values outside them.
			set
			{
				mControlType = value;
			}
		}

		/// <summary>
		/// 名稱-儲存格範圍, 左上角:座標(0,0);右下角:左上至右下的相對座標, EX:『0,0～1,0』代表儲存格範圍『同一橫欄上的二個儲存格』。 (Dbinfo-tiny:CellArea)
		/// </summary>
		public string CellArea
		{
			get
			{
				return mCellArea;
			}
			// CellArea is stored unparsed. A range such as 0,0～1,0 is not checked here, so null,
			// empty or malformed text passes through to whatever reads it.
			set
			{
				mCellArea = value;
			}
		}

		/// <summary>
		/// 名稱-選單清單內容, 當「控件類型」為它時，才會用到，每一個選項用「分號」隔開。 (Dbinfo-tiny:ItemData)
		/// </summary>
		public string ItemData
		{
			get
			{
				return mItemData;
			}
			// The options stay as one semicolon-separated string. No splitting or trimming happens
			// here, and null or empty is stored as given.
			set
			{
				mItemData = value;
			}
		}

		/// <summary>
		/// 名稱-註解說明 (Dbinfo-tiny:Memo255)
		/// </summary>
		public string Memo255
		{
			get
			{
				return mMemo255;
			}
			set
			{
				mMemo255 = value;
			}
		}

		/// <summary>
		/// 名稱-是否啟用"文字化"功能, 「是」代表當執行統計報表時,畫面控件的值會變成「靜態文字」。 (Dbinfo-tiny:P2)
		/// </summary>
		public bool IsUseText
		{
			get
			{
				return mP2;
			}
			// The public name IsUseText differs from the backing field mP2 and the column P2. It
			// is the only property in this class whose name does not match its column.
			set
			{
				mP2 = value;
			}
		}

		#endregion

	} // CellControlEntity
} // SolreRex.Data.Entity.ESAnalysis
