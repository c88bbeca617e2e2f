namespace Solrerex.Data.Entity.CAR
{
    using System;

    /// <summary>
    /// Plain data holder. Until assigned, the dates are DateTime.MinValue and Recitation is null.
    /// </summary>
    public class CRecitationEntity
    {
        private string mRecitation;
        private System.DateTime mCreateDate;
        private System.DateTime mModifyDate;

        public string Recitation { get { return mRecitation; } set { mRecitation = value; } }

        public System.DateTime CreateDate { get { return mCreateDate; } set { mCreateDate = value; } }

        public System.DateTime ModifyDate { get { return mModifyDate; } set { mModifyDate = value; } }
    }
}
