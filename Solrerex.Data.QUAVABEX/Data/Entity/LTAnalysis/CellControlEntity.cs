/*
 * Carries one cell control record as a mutable object. Each private field is exposed by a public
 * property of the same name without the m prefix, and each accessor passes the value straight
 * through with no validation or conversion. A new instance therefore holds 0 in every numeric
 * member and null in every string member until they are set.
 */
using System.Data.SQLite;
using System.Security.Cryptography;

namespace Solrerex.Data.Entity.LTAnalysis
{
	public class CellControlEntity
	{
		#region private 成员
		/// <summary>
		/// RID and NodeRID are plain int values, and nothing here checks that RID is unique or that
		/// NodeRID matches an existing node.
		/// </summary>
		private int mRID;
		private int mNodeRID;
		/// <summary>
		/// Byte fields hold only 0 to 255 and short fields only -32768 to 32767. A wider number
		/// must be cast by the caller, and in an unchecked context that cast truncates silently.
		/// </summary>
		private byte mColumnIndex;
		private byte mNodeType;
		private short mControlType;
		private short mBaseControlType;
		private byte mShowType;
		private string mItemContent;
		private int mD1;
		private string mS1;
		private string mControlName;
		/// <summary>
		/// No length check is made, so a string of any length, or null, is stored.
		/// </summary>
		private string mMemo255;
		/// <summary>
		/// Each name and value pair is kept as two independent strings, so setting one never
		/// changes or clears the other.
		/// </summary>
		private string mColumn1Name;
		private string mColumn1Value;
		private string mColumn2Name;
		private string mColumn2Value;
		private byte mB1;
		private byte mB2;
		private string mK1;
		private string mK2;		 
		#endregion

		#region public 属性
		public int RID
		{
            get { return mRID; }
			set { mRID = value; }
		}        
		public int NodeRID
		{
            get { return mNodeRID; }
			set { mNodeRID = value; }
		}        
		public byte ColumnIndex
		{
            get { return mColumnIndex; }
			set { mColumnIndex = value; }
		}        
		public byte NodeType
		{
            get { return mNodeType; }
			set { mNodeType = value; }
		}        
		public short ControlType
		{
            get { return mControlType; }
			set { mControlType = value; }
		}        
		public short BaseControlType
		{
            get { return mBaseControlType; }
			set { mBaseControlType = value; }
		}        
		public byte ShowType
		{
            get { return mShowType; }
			set { mShowType = value; }
		}        
		public string ItemContent
		{
            get { return mItemContent; }
			set { mItemContent = value; }
		}        
		public int D1
		{
            get { return mD1; }
			set { mD1 = value; }
		}        
		public string S1
		{
            get { return mS1; }
			set { mS1 = value; }
		}        
		public string ControlName
		{
            get { return mControlName; }
			set { mControlName = value; }
		}        
		public string Memo255
		{
            get { return mMemo255; }
			set { mMemo255 = value; }
		}        
		public string Column1Name
		{
            get { return mColumn1Name; }
			set { mColumn1Name = value; }
		}        
		public string Column1Value
		{
            get { return mColumn1Value; }
			set { mColumn1Value = value; }
		}        
		public string Column2Name
		{
            get { return mColumn2Name; }
			set { mColumn2Name = value; }
		}        
		public string Column2Value
		{
            get { return mColumn2Value; }
			set { mColumn2Value = value; }
		} 		
		public byte B1
		{
            get { return mB1; }
			set { mB1 = value; }
		}
		public byte B2
		{
            get { return mB2; }
			set { mB2 = value; }
		}		
		public string K1
		{
            get { return mK1; }
			set { mK1 = value; }
		}		
		public string K2
		{
            get { return mK2; }
			set { mK2 = value; }
		}		
		#endregion		
	}
}
