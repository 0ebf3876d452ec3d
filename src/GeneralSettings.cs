/*
 * Holds the upper display limit for speed as text, with a numeric view restricted to the range 1
 * to 32767.
 */
using System;

namespace TaltaNia
{
	/// <summary>
	/// 全体 設定値
	/// </summary>
	public class GeneralSettings
	{
		#region プロパティ

		/// <summary>
		/// 速度の表示上限値
		/// </summary>
		public string DisplayNumberUpperLimit
		{
			get { return displayNumberUpperLimit; }
			set { displayNumberUpperLimit = value; }
		}

		private string displayNumberUpperLimit = "1560";

		/// <summary>
		/// 速度の表示上限値(Num版)
		/// </summary>
		public int DisplayNumberUpperLimitNum
		{
			get
			{
				try
				{
					// Text that cannot be parsed, such as "abc" or null, throws and falls back to
					// 1560. So do "0" and "40000".
					int x = int.Parse(displayNumberUpperLimit);
					if (1 <= x && x <= Int16.MaxValue) return x;
					return 1560;
				}
				catch
				{
					return 1560;
				}
			}
		}

		#endregion
	}
}
