/*
 * Carries one tree document record as a mutable object, with a parent link, a sort position,
 * decision state, twenty-six free text columns ColA to ColZ, a lock flag and creator and modifier
 * data. Every property reads and writes its private field directly, except DisplaySort, whose
 * setter turns int.MaxValue into 0. Nothing here enforces rules between members, such as ParentID
 * naming a real record or ModifyDate following CreateDate.
 */
using System;

namespace Solrerex.Data.Entity.LTAnalysis
{
	public class TreeDocumentEntity
	{
		#region private 成员
		private int mRID;
		/// <summary>
		/// ParentID is a bare int, and nothing stops it from equalling RID or forming a cycle. Any
		/// code that walks the tree has to catch such loops itself.
		/// </summary>
		private int mParentID;
		private int mDisplaySort;
		private string mTopic;
		/// <summary>
		/// The decision and judgement values are single bytes from 0 to 255, and nothing checks
		/// that a value belongs to any known set.
		/// </summary>
		private byte mDecisionStatus;
		private byte mDecisionStage;
		private byte mJudgement;
		private string mHolder;
		private string mHelper;
		private string mMemo255;
		/// <summary>
		/// The twenty-six Col strings are independent of each other and start as null, with no
		/// length or format rule applied.
		/// </summary>
		private string mColA;
		private string mColB;
		private string mColC;
		private string mColD;
		private string mColE;
		private string mColF;
		private string mColG;
		private string mColH;
		private string mColI;
		private string mColJ;
		private string mColK;
		private string mColL;
		private string mColM;
		private string mColN;
		private string mColO;
		private string mColP;
		private string mColQ;
		private string mColR;
		private string mColS;
		private string mColT;
		private string mColU;
		private string mColV;
		private string mColW;
		private string mColX;
		private string mColY;
		private string mColZ;
		/// <summary>
		/// IsLockEdit is a byte rather than a bool, so any value from 0 to 255 is kept as given.
		/// Nothing here blocks changes to the other members while it is nonzero.
		/// </summary>
		private byte mIsLockEdit;
		private string mCreator;
		/// <summary>
		/// Both DateTime fields hold DateTime.MinValue until they are set, and no time zone
		/// conversion is applied when they are read or written.
		/// </summary>
		private DateTime mCreateDate;
		private string mModifier;
		private DateTime mModifyDate;
		/// <summary>
		/// Rstatus is a raw byte with no rule beyond its 0 to 255 range.
		/// </summary>
		private byte mRstatus;		 
		#endregion

		#region public 属性
		public int RID
		{
            get { return mRID; }
			set { mRID = value; }
		}        
		public int ParentID
		{
            get { return mParentID; }
			set { mParentID = value; }
		}        
		public int DisplaySort
		{
            get { return mDisplaySort; }
			// int.MaxValue is the only value remapped. Assigning 2147483647 stores 0, so a later
			// read returns 0, while any other value, including a negative one, is stored
			// unchanged; assigning 7 stores 7.
			set { if(value == int.MaxValue)
			    {
			        mDisplaySort = 0;
			    }
			    else
			    { 
			        mDisplaySort = value;
			    }
			    }
		}        
		public string Topic
		{
            get { return mTopic; }
			set { mTopic = value; }
		}        
		public byte DecisionStatus
		{
            get { return mDecisionStatus; }
			set { mDecisionStatus = value; }
		}        
		public byte DecisionStage
		{
            get { return mDecisionStage; }
			set { mDecisionStage = value; }
		}        
		public byte Judgement
		{
            get { return mJudgement; }
			set { mJudgement = value; }
		}        
		public string Holder
		{
            get { return mHolder; }
			set { mHolder = value; }
		}        
		public string Helper
		{
            get { return mHelper; }
			set { mHelper = value; }
		}        
		public string Memo255
		{
            get { return mMemo255; }
			set { mMemo255 = value; }
		}        
		public string ColA
		{
            get { return mColA; }
			set { mColA = value; }
		}        
		public string ColB
		{
            get { return mColB; }
			set { mColB = value; }
		}        
		public string ColC
		{
            get { return mColC; }
			set { mColC = value; }
		}        
		public string ColD
		{
            get { return mColD; }
			set { mColD = value; }
		}        
		public string ColE
		{
            get { return mColE; }
			set { mColE = value; }
		}        
		public string ColF
		{
            get { return mColF; }
			set { mColF = value; }
		}        
		public string ColG
		{
            get { return mColG; }
			set { mColG = value; }
		}        
		public string ColH
		{
            get { return mColH; }
			set { mColH = value; }
		}        
		public string ColI
		{
            get { return mColI; }
			set { mColI = value; }
		}        
		public string ColJ
		{
            get { return mColJ; }
			set { mColJ = value; }
		}        
		public string ColK
		{
            get { return mColK; }
			set { mColK = value; }
		}        
		public string ColL
		{
            get { return mColL; }
			set { mColL = value; }
		}        
		public string ColM
		{
            get { return mColM; }
			set { mColM = value; }
		}        
		public string ColN
		{
            get { return mColN; }
			set { mColN = value; }
		}        
		public string ColO
		{
            get { return mColO; }
			set { mColO = value; }
		}        
		public string ColP
		{
            get { return mColP; }
			set { mColP = value; }
		}        
		public string ColQ
		{
            get { return mColQ; }
			set { mColQ = value; }
		}        
		public string ColR
		{
            get { return mColR; }
			set { mColR = value; }
		}        
		public string ColS
		{
            get { return mColS; }
			set { mColS = value; }
		}        
		public string ColT
		{
            get { return mColT; }
			set { mColT = value; }
		}        
		public string ColU
		{
            get { return mColU; }
			set { mColU = value; }
		}        
		public string ColV
		{
            get { return mColV; }
			set { mColV = value; }
		}        
		public string ColW
		{
            get { return mColW; }
			set { mColW = value; }
		}        
		public string ColX
		{
            get { return mColX; }
			set { mColX = value; }
		}        
		public string ColY
		{
            get { return mColY; }
			set { mColY = value; }
		}        
		public string ColZ
		{
            get { return mColZ; }
			set { mColZ = value; }
		}        
		public byte IsLockEdit
		{
            get { return mIsLockEdit; }
			set { mIsLockEdit = value; }
		}        
		public string Creator
		{
            get { return mCreator; }
			set { mCreator = value; }
		}        
		public DateTime CreateDate
		{
            get { return mCreateDate; }
			set { mCreateDate = value; }
		}        
		public string Modifier
		{
            get { return mModifier; }
			set { mModifier = value; }
		}        
		public DateTime ModifyDate
		{
            get { return mModifyDate; }
			set { mModifyDate = value; }
		}        
		public byte Rstatus
		{
            get { return mRstatus; }
			set { mRstatus = value; }
		} 		
		#endregion		
	}
}
