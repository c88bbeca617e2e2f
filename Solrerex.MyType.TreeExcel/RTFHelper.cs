/*
 * Replaces the four RTF curly-quote control words with fixed hex-escaped byte sequences from a
 * static table, returning an empty string for null or empty input.
 */
using System;
using System.Collections.Generic;

namespace Solrerex.MyType.TreeExcel
{
	internal class RTFHelper
	{
		private static Dictionary<string, string> textKeywords;

		static RTFHelper()
		{
			textKeywords = new Dictionary<string, string>();
			textKeywords.Add("\\ldblquote", "\\'a1\\'b0");
			textKeywords.Add("\\lquote", "\\'a1\\'ae");
			textKeywords.Add("\\rdblquote", "\\'a1\\'b1");
			textKeywords.Add("\\rquote", "\\'a1\\'af");
		}

		internal static string transSpecialCharactersToGBK(string rtfStr)
		{
			if (string.IsNullOrEmpty(rtfStr))
			{
				return "";
			}
			foreach (KeyValuePair<string, string> textKeyword in textKeywords)
			{
				string key = textKeyword.Key;
				string value = textKeyword.Value;
				// No key occurs inside another, so dictionary enumeration order does not change
				// the result.
				rtfStr = rtfStr.Replace(key, value);
			}
			return rtfStr;
		}
	}
}
