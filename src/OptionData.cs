using System;

namespace TaltaNia
{
	/// <summary>
	/// 追加オプション情報データ
	/// </summary>
	public class OptionData : BaseData
	{
		/// <summary>
		/// 作成日時
		/// </summary>
		public DateTime CreateTimestamp { get; set; }

		/// <summary>
		/// 更新日時
		/// </summary>
		public DateTime UpdateTimestamp { get; set; }

		/// <summary>
		/// デジタルタコグラフ種別
		/// </summary>
		public DigiTachoType DigiTachoType { get; set; }

		/// <summary>
		/// 読出者
		/// </summary>
		public string ReadAdmin { get; set; }

		/// <summary>
		/// 読出日時
		/// </summary>
		public DateTime ReadTimestamp { get; set; }

		/// <summary>
		/// 機器番号
		/// </summary>
		public int DriveNo { get; set; }

		/// <summary>
		/// 運転者コード
		/// </summary>
		public int DriverCode { get; set; }

		/// <summary>
		/// 運転者名(漢字名は手入力 1漢字=2byte * 50)
		/// </summary>
		public string DriverName { get; set; }

		/// <summary>
		/// 添乗者コード
		/// </summary>
		public int AssistantCode { get; set; }

		/// <summary>
		/// 添乗者名(漢字名は手入力 1漢字=2byte * 50)
		/// </summary>
		public string AssistantName { get; set; }

		/// <summary>
		/// 車輌番号
		/// </summary>
		public string CarCode { get; set; }

		/// <summary>
		/// 車輌名(漢字名は手入力 1漢字=2byte * 50)
		/// </summary>
		public string CarName { get; set; }

		/// <summary>
		/// デジタルタコグラフ装置ID
		/// </summary>
		public UInt64 DigiTachoID { get; set; }

		/// <summary>
		/// 記録開始日時
		/// </summary>
		public DateTime RecStartTimestamp { get; set; }

		/// <summary>
		/// 記録終了日時
		/// </summary>
		public DateTime RecStopTimestamp { get; set; }

		/// <summary>
		/// 記録時間
		/// </summary>
		public TimeSpan RecTimeSpan { get; set; }

		/// <summary>
		/// 運転従事日時
		/// １日当たりの運転時間。ただし、0:00～23:59情報での計算
		/// </summary>
		public TimeSpan DriveDaySpan { get; set; }

		/// <summary>
		/// 記録開始時距離(Km)
		/// </summary>
		public int RecStartDistance { get; set; }

		/// <summary>
		/// 記録終了時距離(Km)
		/// </summary>
		public int RecStopDistance { get; set; }

		/// <summary>
		/// 走行距離
		/// </summary>
		public int DriveDistance { get; set; }

		/// <summary>
		/// 運転時間
		/// </summary>
		public TimeSpan DriveTimeSpan { get; set; }

		/// <summary>
		/// 記録期間中最高速度
		/// </summary>
		public int MaxSpeed { get; set; }

		/// <summary>
		/// 連続運転時間の最高値
		/// </summary>
		public TimeSpan MaxDriveTimeSpan { get; set; }

		/// <summary>
		/// 地域コード1(地域は手入力)
		/// </summary>
		public int AreaCode1 { get; set; }

		/// <summary>
		/// 地域名1(漢字名は手入力 1漢字=2byte * 50)
		/// </summary>
		public string AreaName1 { get; set; }

		/// <summary>
		/// 地域コード2(地域は手入力)
		/// </summary>
		public int AreaCode2 { get; set; }

		/// <summary>
		/// 地域名2(漢字名は手入力 1漢字=2byte * 50)
		/// </summary>
		public string AreaName2 { get; set; }

		/// <summary>
		/// 地域コード3(地域は手入力)
		/// </summary>
		public int AreaCode3 { get; set; }

		/// <summary>
		/// 地域名3(漢字名は手入力 1漢字=2byte * 50)
		/// </summary>
		public string AreaName3 { get; set; }

		/// <summary>
		/// 地域コード4(地域は手入力)
		/// </summary>
		public int AreaCode4 { get; set; }

		/// <summary>
		/// 地域名4(漢字名は手入力 1漢字=2byte * 50)
		/// </summary>
		public string AreaName4 { get; set; }

		/// <summary>
		/// 地域コード5(地域は手入力)
		/// </summary>
		public int AreaCode5 { get; set; }

		/// <summary>
		/// 地域名5(漢字名は手入力 1漢字=2byte * 50)
		/// </summary>
		public string AreaName5 { get; set; }

		/// <summary>
		/// 地域コード6(地域は手入力)
		/// </summary>
		public int AreaCode6 { get; set; }

		/// <summary>
		/// 地域名6(漢字名は手入力 1漢字=2byte * 50)
		/// </summary>
		public string AreaName6 { get; set; }

		/// <summary>
		/// 地域コード7(地域は手入力)
		/// </summary>
		public int AreaCode7 { get; set; }

		/// <summary>
		/// 地域名7(漢字名は手入力 1漢字=2byte * 50)
		/// </summary>
		public string AreaName7 { get; set; }

		/// <summary>
		/// 地域コード8(地域は手入力)
		/// </summary>
		public int AreaCode8 { get; set; }

		/// <summary>
		/// 地域名8(漢字名は手入力 1漢字=2byte * 50)
		/// </summary>
		public string AreaName8 { get; set; }

		/// <summary>
		/// 経過運転時間
		/// </summary>
		public TimeSpan ElapsedTimeSpan { get; set; }
	}
}
