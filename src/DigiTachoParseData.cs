using System;
using System.Collections.Generic;

namespace TaltaNia
{
    /// <summary>
    /// デジタコデータ判読結果（1運行分）
    /// </summary>
    public class DigiTachoParseData
    {
        /// <summary>保存ファイルパス（拡張子なし）</summary>
        public string Path { get; set; }
        public DigiTachoType DigiTachoType { get; set; }
        public string ReadAdmin { get; set; }
        public DateTime ReadTimestamp { get; set; }
        public int DriveNo { get; set; }
        public int DriverCode { get; set; } = Constants.UnsetCode;
        public string DriverName { get; set; }
        public int AssistantCode { get; set; } = Constants.UnsetCode;
        public string CarCode { get; set; }
        public string CarName { get; set; }
        public UInt64 DigiTachoID { get; set; }
        public DateTime RecStartTimestamp { get; set; }
        public DateTime RecStopTimestamp { get; set; }
        public TimeSpan RecTimeSpan { get; set; }
        public TimeSpan DriveDaySpan { get; set; }
        public int RecStartDistance { get; set; }
        public int RecStopDistance { get; set; }
        public int DriveDistance { get; set; }
        public TimeSpan DriveTimeSpan { get; set; }
        public int MaxSpeed { get; set; }
        public TimeSpan MaxDriveTimeSpan { get; set; }
        public int AreaCode1 { get; set; } = Constants.UnsetCode;
        public string AreaName1 { get; set; }
        public int AreaCode2 { get; set; } = Constants.UnsetCode;
        public int AreaCode3 { get; set; } = Constants.UnsetCode;
        public int AreaCode4 { get; set; } = Constants.UnsetCode;
        public int AreaCode5 { get; set; } = Constants.UnsetCode;
        public int AreaCode6 { get; set; } = Constants.UnsetCode;
        public int AreaCode7 { get; set; } = Constants.UnsetCode;
        public int AreaCode8 { get; set; } = Constants.UnsetCode;
        public TimeSpan ElapsedTimeSpan { get; set; }
    }

    /// <summary>
    /// デジタコデータ判読結果の一覧
    /// </summary>
    public class DigiTachoParseDataInfo
    {
        /// <summary>判読結果</summary>
        public List<DigiTachoParseData> DataList { get; set; }

        /// <summary>読み込み元ドライブ名</summary>
        public string DriveName { get; set; }

        public DigiTachoParseDataInfo()
        {
            DataList = new List<DigiTachoParseData>();
        }
    }

    /// <summary>
    /// 運行データ検索条件
    /// </summary>
    public class SearchCondition
    {
        /// <summary>運転者コード（-1は指定なし）</summary>
        public int DriverCode { get; set; } = Constants.UnsetCode;
        public string CarCode { get; set; }
        public string CarName { get; set; }
        public DateTime BeginTimestamp { get; set; }
        public DateTime EndTimestamp { get; set; }
        public bool EnableSearchBegin { get; set; }
        public bool EnableSearchEnd { get; set; }
    }

    /// <summary>
    /// 抽出元物理ドライブ情報
    /// </summary>
    public class PhysicalDriveInfo
    {
    }
}
