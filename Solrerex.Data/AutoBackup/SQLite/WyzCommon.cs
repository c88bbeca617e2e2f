using System;

namespace Solrerex.Data.AutoBackup.SQLite
{
	/// <summary>
	/// 时间字段的存储值：秒字段存 DateTime 起点（0001-01-01）以来的秒数，
	/// 日期时间字段存其以来的分钟数；读回时 new DateTime(值 * TimeSpan.TicksPerSecond/TicksPerMinute) 即原时间。
	/// </summary>
	public static class WyzCommon
	{
		/// <summary>
		/// Integer division drops any part of a second, so 10:00:00.9 and 10:00:00.0 store the same
		/// value.
		/// </summary>
		public static Int64 GetSecondsForSecondFieldType(DateTime dateTime)
		{
			return dateTime.Ticks / TimeSpan.TicksPerSecond;
		}

		public static Int32 GetMinutesForDateTimeFieldType(DateTime dateTime)
		{
			// Convert.ToInt32 throws OverflowException past Int32.MaxValue minutes, which is about
			// year 4083.
			return Convert.ToInt32(dateTime.Ticks / TimeSpan.TicksPerMinute);
		}
	}
}
