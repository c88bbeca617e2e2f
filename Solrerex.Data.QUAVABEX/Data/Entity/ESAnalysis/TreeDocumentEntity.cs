using System;

namespace Solrerex.Data.Entity.ESAnalysis
{
	/// <summary>
	/// 實體類別: TreeDocumentEntity
	/// 資料表: TreeDocument 決策管理文件管理
	/// 主鍵欄位陣列: RID 
	/// 是否顯示DDL Comments: 1
	/// (預設值:1 是否顯示COLUMN的COMMENT(tbl.col_name)對應的Table.col.comment)
	/// </summary>
	public class TreeDocumentEntity
	{
		// ------------------------------------------------------------
		// TreeDocumentEntity 的各項屬性欄位
		// 注意:所有的屬性欄位都宣告為 public
		// ------------------------------------------------------------

		#region 定義後端欄位 (private)

		/// <summary>
		/// PK主鍵 (db tiny): RID
		/// </summary>
		private int mRID;

		/// <summary>
		/// 此欄位內存放的 TreeDocument.RID 是我的母親 (db tiny): ParentID
		/// </summary>
		private int mParentID;

		/// <summary>
		/// 目錄顯示順序(整數:0,1,2....) (db tiny): DisplaySort
		/// </summary>
		private int mDisplaySort;

		/// <summary>
		/// 標題 (db tiny): Topic
		/// </summary>
		private string mTopic;

		/// <summary>
		/// (0.編寫中１,1.已提交１,2.授權同意1,3.授權退回1) (db tiny): DecisionStatus
		/// </summary>
		private byte mDecisionStatus;

		/// <summary>
		/// (0:管理處１,1:公共改良作業科長１,2:計畫組１,3:總務科１,4:管理部１５,
		///    11:保價廠科長１,12:保價廠組長１,13:保價廠技佐１,14:保價廠雇員１５,
		///    21:農特廠場長１,22:農特廠系統工程師１,23:農特廠兼人事資訊科科長１,24:農特廠兼人事資訊科技佐１,25:農特廠助理兼執行秘書１５,
		///    31:餅乾廠廠長１,32:餅乾廠課長１,33:餅乾廠課員１５,
		///    41:現煮蛋廠長１,42:現煮蛋專員１５,
		///    51:南科通棧廠長１,52:南科通棧生產部主任１,53:南科通棧品保部副主任１,54:南科通棧物流行銷部副主任１,55:南科通棧生產部品保部專員１,56:南科通棧生產部品保部技佐１,57:南科通棧物流行銷部技士１　１５,
		///    61:養雞課長１,62:產銷專員１,63:飼料專員１,64:金鑰雞場專員１,65:外雇人員１５
		///	)用NumberKeyIn=False (db tiny): DecisionStage
		/// </summary>
		private byte mDecisionStage;

		/// <summary>
		/// 授權同意0-未審    1-同意    2-退回 (db tiny): Judgement
		/// </summary>
		private byte mJudgement;

		/// <summary>
		/// 呈批人 (db tiny): Holder
		/// </summary>
		private string mHolder;

		/// <summary>
		/// 相關承辦人 (db tiny): Helper
		/// </summary>
		private string mHelper;

		/// <summary>
		/// 備註 (db tiny): Memo255
		/// </summary>
		private string mMemo255;

		/// <summary>
		/// 替代文字A,置換函數@A (db tiny): ColA
		/// </summary>
		private string mColA;

		/// <summary>
		/// 替代文字B,置換函數@B (db tiny): ColB
		/// </summary>
		private string mColB;

		/// <summary>
		/// 替代文字C,置換函數@C (db tiny): ColC
		/// </summary>
		private string mColC;

		/// <summary>
		/// 替代文字D,置換函數@D (db tiny): ColD
		/// </summary>
		private string mColD;

		/// <summary>
		/// 替代文字E,置換函數@E (db tiny): ColE
		/// </summary>
		private string mColE;

		/// <summary>
		/// 替代文字F,置換函數@F (db tiny): ColF
		/// </summary>
		private string mColF;

		/// <summary>
		/// 替代文字G,置換函數@G (db tiny): ColG
		/// </summary>
		private string mColG;

		/// <summary>
		/// 替代文字H,置換函數@H (db tiny): ColH
		/// </summary>
		private string mColH;

		/// <summary>
		/// 替代文字I,置換函數@I (db tiny): ColI
		/// </summary>
		private string mColI;

		/// <summary>
		/// 替代文字J,置換函數@J (db tiny): ColJ
		/// </summary>
		private string mColJ;

		/// <summary>
		/// 替代文字K,置換函數@K (db tiny): ColK
		/// </summary>
		private string mColK;

		/// <summary>
		/// 替代文字L,置換函數@L (db tiny): ColL
		/// </summary>
		private string mColL;

		/// <summary>
		/// 替代文字M,置換函數@M (db tiny): ColM
		/// </summary>
		private string mColM;

		/// <summary>
		/// 替代文字N,置換函數@N (db tiny): ColN
		/// </summary>
		private string mColN;

		/// <summary>
		/// 替代文字O,置換函數@O (db tiny): ColO
		/// </summary>
		private string mColO;

		/// <summary>
		/// 替代文字P,置換函數@P (db tiny): ColP
		/// </summary>
		private string mColP;

		/// <summary>
		/// 替代文字Q,置換函數@Q (db tiny): ColQ
		/// </summary>
		private string mColQ;

		/// <summary>
		/// 替代文字R,置換函數@R (db tiny): ColR
		/// </summary>
		private string mColR;

		/// <summary>
		/// 替代文字S,置換函數@S (db tiny): ColS
		/// </summary>
		private string mColS;

		/// <summary>
		/// 替代文字T,置換函數@T (db tiny): ColT
		/// </summary>
		private string mColT;

		/// <summary>
		/// 替代文字U,置換函數@U (db tiny): ColU
		/// </summary>
		private string mColU;

		/// <summary>
		/// 替代文字V,置換函數@V (db tiny): ColV
		/// </summary>
		private string mColV;

		/// <summary>
		/// 替代文字W,置換函數@W (db tiny): ColW
		/// </summary>
		private string mColW;

		/// <summary>
		/// 替代文字X,置換函數@X (db tiny): ColX
		/// </summary>
		private string mColX;

		/// <summary>
		/// 替代文字Y,置換函數@Y (db tiny): ColY
		/// </summary>
		private string mColY;

		/// <summary>
		/// 替代文字Z,置換函數@Z (db tiny): ColZ
		/// </summary>
		private string mColZ;

		/// <summary>
		/// 是否鎖定不準再編輯 0:未鎖定 1:已鎖定 (db tiny): IsLockEdit
		/// </summary>
		private byte mIsLockEdit;

		/// <summary>
		/// 產生人 (db tiny): Creator
		/// </summary>
		private string mCreator;

		/// <summary>
		/// 產生時間 (db tiny): CreateDate
		/// </summary>
		private DateTime mCreateDate;

		/// <summary>
		/// 異動人 (db tiny): Modifier
		/// </summary>
		private string mModifier;

		/// <summary>
		/// 異動時間 (db tiny): ModifyDate
		/// </summary>
		private DateTime mModifyDate;

		/// <summary>
		/// 狀態碼 1:啟用 0:未啟用 (db tiny): Rstatus
		/// </summary>
		private byte mRstatus;

		#endregion

		#region DDL的Property: 公開用來呼叫處理資料

		/// <summary>
		/// 名稱-PK主鍵 (Dbinfo-tiny:RID)
		/// </summary>
		public int RID
		{
			get
			{
				return mRID;
			}
			// RID has no int.MaxValue translation either; whatever value the caller assigns is
			// kept.
			set
			{
				mRID = value;
			}
		}

		/// <summary>
		/// 名稱-此欄位內存放的 TreeDocument.RID 是我的母親 (Dbinfo-tiny:ParentID)
		/// </summary>
		public int ParentID
		{
			get
			{
				return mParentID;
			}
			// Only DisplaySort maps int.MaxValue to 0; ParentID keeps int.MaxValue as given.
			// Nothing here ties it to an existing RID or keeps it different from this row's own
			// RID.
			set
			{
				mParentID = value;
			}
		}

		/// <summary>
		/// 名稱-目錄顯示順序(整數:0,1,2....) (Dbinfo-tiny:DisplaySort)
		/// </summary>
		public int DisplaySort
		{
			get
			{
				return mDisplaySort;
			}
			// Because the translation happens on set, an entity read back never reports
			// int.MaxValue for DisplaySort. A real sort value of int.MaxValue cannot be told apart
			// from null and becomes 0. Example: setting 5 yields 5, setting 2147483647 yields 0.
			set
			{
				// null 不見得等於零 因為 insert update 時的 null 是 int.MaxValue
				// 所以透過 if 將其轉回零
				if (value != int.MaxValue)
				{
					mDisplaySort = value;
				}
				else
				{
					// A null row therefore ties with any row whose stored order is 0, the first
					// position in the 0,1,2... sequence.
					mDisplaySort = 0;
				}
			}
		}

		/// <summary>
		/// 名稱-標題 (Dbinfo-tiny:Topic)
		/// </summary>
		public string Topic
		{
			get
			{
				return mTopic;
			}
			// Topic is stored without trimming or a length check.
			set
			{
				mTopic = value;
			}
		}

		/// <summary>
		/// 名稱-(0.編寫中１,1.已提交１,2.授權同意1,3.授權退回1) (Dbinfo-tiny:DecisionStatus)
		/// </summary>
		public byte DecisionStatus
		{
			get
			{
				return mDecisionStatus;
			}
			// The documented states are 0 to 3, but the setter accepts any byte from 0 to 255
			// without a check.
			set
			{
				mDecisionStatus = value;
			}
		}

		/// <summary>
		/// 名稱-(0:管理處１,1:公共改良作業科長１,2:計畫組１,3:總務科１,4:管理部１５,
		///	11:保價廠科長１,12:保價廠組長１,13:保價廠技佐１,14:保價廠雇員１５,
		///	21:農特廠場長１,22:農特廠系統工程師１,23:農特廠兼人事資訊科科長１,24:農特廠兼人事資訊科技佐１,25:農特廠助理兼執行秘書１５,
		///	31:餅乾廠廠長１,32:餅乾廠課長１,33:餅乾廠課員１５,
		///	41:現煮蛋廠長１,42:現煮蛋專員１５,
		///	51:南科通棧廠長１,52:南科通棧生產部主任１,53:南科通棧品保部副主任１,54:南科通棧物流行銷部副主任１,55:南科通棧生產部品保部專員１,56:南科通棧生產部品保部技佐１,57:南科通棧物流行銷部技士１　１５,
		///	61:養雞課長１,62:產銷專員１,63:飼料專員１,64:金鑰雞場專員１,65:外雇人員１５
		///	)用NumberKeyIn=False (Dbinfo-tiny:DecisionStage)
		/// </summary>
		public byte DecisionStage
		{
			get
			{
				return mDecisionStage;
			}
			// Stage codes are grouped by tens digit (0-4, 11-14, 21-25, 31-33, 41-42, 51-57,
			// 61-65). All fit in a byte, and the setter does not reject gaps such as 5 to 10.
			set
			{
				mDecisionStage = value;
			}
		}

		/// <summary>
		/// 名稱-授權同意0-未審    1-同意    2-退回 (Dbinfo-tiny:Judgement)
		/// </summary>
		public byte Judgement
		{
			get
			{
				return mJudgement;
			}
			// Judgement uses 0 unreviewed, 1 approved, 2 returned. Nothing here keeps it
			// consistent with DecisionStatus, whose codes 2 and 3 carry the approved and returned
			// meanings.
			set
			{
				mJudgement = value;
			}
		}

		/// <summary>
		/// 名稱-呈批人 (Dbinfo-tiny:Holder)
		/// </summary>
		public string Holder
		{
			get
			{
				return mHolder;
			}
			// Holder and Helper are free strings; null and empty are stored as given.
			set
			{
				mHolder = value;
			}
		}

		/// <summary>
		/// 名稱-相關承辦人 (Dbinfo-tiny:Helper)
		/// </summary>
		public string Helper
		{
			get
			{
				return mHelper;
			}
			set
			{
				mHelper = value;
			}
		}

		/// <summary>
		/// 名稱-備註 (Dbinfo-tiny:Memo255)
		/// </summary>
		public string Memo255
		{
			get
			{
				return mMemo255;
			}
			// The name Memo255 suggests a length, but the setter neither truncates nor checks
			// length.
			set
			{
				mMemo255 = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字A,置換函數@A (Dbinfo-tiny:ColA)
		/// </summary>
		public string ColA
		{
			get
			{
				return mColA;
			}
			// ColA through ColZ are 26 parallel string slots, one per substitution token @A to @Z.
			// Letter, field and token must stay in step when any of them changes.
			set
			{
				mColA = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字B,置換函數@B (Dbinfo-tiny:ColB)
		/// </summary>
		public string ColB
		{
			get
			{
				return mColB;
			}
			set
			{
				mColB = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字C,置換函數@C (Dbinfo-tiny:ColC)
		/// </summary>
		public string ColC
		{
			get
			{
				return mColC;
			}
			set
			{
				mColC = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字D,置換函數@D (Dbinfo-tiny:ColD)
		/// </summary>
		public string ColD
		{
			get
			{
				return mColD;
			}
			set
			{
				mColD = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字E,置換函數@E (Dbinfo-tiny:ColE)
		/// </summary>
		public string ColE
		{
			get
			{
				return mColE;
			}
			set
			{
				mColE = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字F,置換函數@F (Dbinfo-tiny:ColF)
		/// </summary>
		public string ColF
		{
			get
			{
				return mColF;
			}
			set
			{
				mColF = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字G,置換函數@G (Dbinfo-tiny:ColG)
		/// </summary>
		public string ColG
		{
			get
			{
				return mColG;
			}
			set
			{
				mColG = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字H,置換函數@H (Dbinfo-tiny:ColH)
		/// </summary>
		public string ColH
		{
			get
			{
				return mColH;
			}
			set
			{
				mColH = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字I,置換函數@I (Dbinfo-tiny:ColI)
		/// </summary>
		public string ColI
		{
			get
			{
				return mColI;
			}
			set
			{
				mColI = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字J,置換函數@J (Dbinfo-tiny:ColJ)
		/// </summary>
		public string ColJ
		{
			get
			{
				return mColJ;
			}
			set
			{
				mColJ = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字K,置換函數@K (Dbinfo-tiny:ColK)
		/// </summary>
		public string ColK
		{
			get
			{
				return mColK;
			}
			set
			{
				mColK = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字L,置換函數@L (Dbinfo-tiny:ColL)
		/// </summary>
		public string ColL
		{
			get
			{
				return mColL;
			}
			set
			{
				mColL = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字M,置換函數@M (Dbinfo-tiny:ColM)
		/// </summary>
		public string ColM
		{
			get
			{
				return mColM;
			}
			set
			{
				mColM = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字N,置換函數@N (Dbinfo-tiny:ColN)
		/// </summary>
		public string ColN
		{
			get
			{
				return mColN;
			}
			set
			{
				mColN = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字O,置換函數@O (Dbinfo-tiny:ColO)
		/// </summary>
		public string ColO
		{
			get
			{
				return mColO;
			}
			set
			{
				mColO = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字P,置換函數@P (Dbinfo-tiny:ColP)
		/// </summary>
		public string ColP
		{
			get
			{
				return mColP;
			}
			set
			{
				mColP = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字Q,置換函數@Q (Dbinfo-tiny:ColQ)
		/// </summary>
		public string ColQ
		{
			get
			{
				return mColQ;
			}
			set
			{
				mColQ = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字R,置換函數@R (Dbinfo-tiny:ColR)
		/// </summary>
		public string ColR
		{
			get
			{
				return mColR;
			}
			set
			{
				mColR = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字S,置換函數@S (Dbinfo-tiny:ColS)
		/// </summary>
		public string ColS
		{
			get
			{
				return mColS;
			}
			set
			{
				mColS = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字T,置換函數@T (Dbinfo-tiny:ColT)
		/// </summary>
		public string ColT
		{
			get
			{
				return mColT;
			}
			set
			{
				mColT = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字U,置換函數@U (Dbinfo-tiny:ColU)
		/// </summary>
		public string ColU
		{
			get
			{
				return mColU;
			}
			set
			{
				mColU = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字V,置換函數@V (Dbinfo-tiny:ColV)
		/// </summary>
		public string ColV
		{
			get
			{
				return mColV;
			}
			set
			{
				mColV = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字W,置換函數@W (Dbinfo-tiny:ColW)
		/// </summary>
		public string ColW
		{
			get
			{
				return mColW;
			}
			set
			{
				mColW = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字X,置換函數@X (Dbinfo-tiny:ColX)
		/// </summary>
		public string ColX
		{
			get
			{
				return mColX;
			}
			set
			{
				mColX = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字Y,置換函數@Y (Dbinfo-tiny:ColY)
		/// </summary>
		public string ColY
		{
			get
			{
				return mColY;
			}
			set
			{
				mColY = value;
			}
		}

		/// <summary>
		/// 名稱-替代文字Z,置換函數@Z (Dbinfo-tiny:ColZ)
		/// </summary>
		public string ColZ
		{
			get
			{
				return mColZ;
			}
			set
			{
				mColZ = value;
			}
		}

		/// <summary>
		/// 名稱-是否鎖定不準再編輯 0:未鎖定 1:已鎖定 (Dbinfo-tiny:IsLockEdit)
		/// </summary>
		public byte IsLockEdit
		{
			get
			{
				return mIsLockEdit;
			}
			// The lock state is a byte rather than a bool, and any byte is kept. So a reader
			// testing == 1 and one testing != 0 disagree on values such as 2.
			set
			{
				mIsLockEdit = value;
			}
		}

		/// <summary>
		/// 名稱-產生人 (Dbinfo-tiny:Creator)
		/// </summary>
		public string Creator
		{
			get
			{
				return mCreator;
			}
			set
			{
				mCreator = value;
			}
		}

		/// <summary>
		/// 名稱-產生時間 (Dbinfo-tiny:CreateDate)
		/// </summary>
		public DateTime CreateDate
		{
			get
			{
				return mCreateDate;
			}
			// DateTime is a value type, so an entity never assigned a CreateDate holds
			// DateTime.MinValue, not null.
			set
			{
				mCreateDate = value;
			}
		}

		/// <summary>
		/// 名稱-異動人 (Dbinfo-tiny:Modifier)
		/// </summary>
		public string Modifier
		{
			get
			{
				return mModifier;
			}
			set
			{
				mModifier = value;
			}
		}

		/// <summary>
		/// 名稱-異動時間 (Dbinfo-tiny:ModifyDate)
		/// </summary>
		public DateTime ModifyDate
		{
			get
			{
				return mModifyDate;
			}
			// As with CreateDate, an unset ModifyDate reads as DateTime.MinValue; dates get no
			// null translation like DisplaySort's.
			set
			{
				mModifyDate = value;
			}
		}

		/// <summary>
		/// 名稱-狀態碼 1:啟用 0:未啟用 (Dbinfo-tiny:Rstatus)
		/// </summary>
		public byte Rstatus
		{
			get
			{
				return mRstatus;
			}
			// The documented values are 1 enabled and 0 disabled; other byte values are stored
			// without a check.
			set
			{
				mRstatus = value;
			}
		}

		#endregion

	} // TreeDocumentEntity
} // Solrerex.Data.Entity.ESAnalysis
