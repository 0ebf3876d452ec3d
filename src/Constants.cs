/*
 * Holds the application's shared constants: fonts, date formats, file extensions and name layouts,
 * time limits, input-filter regex classes, startup switches and enums that identify forms and
 * components. OnlineFolderOperationHeader fills fixed-length byte fields, padding short input with
 * spaces and cutting long input off at the field length.
 */
using System;
using System.IO;

namespace TaltaNia
{
    /// <summary>
    /// 定数クラス
    /// </summary>
    public static class Constants
    {
        public static class Fonts
        {
            public static class Names
            {
                public const string MsPGothic = "ＭＳ Ｐゴシック";
                public const string MsGothic = "ＭＳ ゴシック";
            }
        }

        public static class Formats
        {
            public const string DateTimeFormat = "yyyy/MM/dd HH:mm:ss";
            /// <summary>
            /// The appended ".f" adds one fractional-second digit (tenths), so a value prints as
            /// "2020/01/02 03:04:05.6".
            /// </summary>
            public const string DateTimeFormatMillisecond = DateTimeFormat + ".f";
        }

        public static class Files
        {
            public static class Extensions
            {
                public const string Udf = ".hudf";
                public const string Sudf = ".sudf";
                public const string Eudf = ".eudf";
                public const string Sdd = ".sdd";
                public const string Aif = ".aif";
                public const string Exe = ".exe";
                public const string Txt = ".txt";
                public const string Lic = ".License";
                public const string MUDF = ".MUDF";
            }

            public const int FileNameOneElementLength = 10;

            public const int FileNameOneElementLengthDigiTachoID = 16;

            /// <summary>
            /// Six hex fields in FileNameElement order; the third is 16 digits wide
            /// (FileNameOneElementLengthDigiTachoID) and the rest are 10
            /// (FileNameOneElementLength), so a name is 5×10 + 16 + 5 underscores = 71 characters,
            /// e.g. a value of 1 formats as "0000000001".
            /// </summary>
            public const string DigiTachoFileNameFormat = "{0:X10}_{1:X10}_{2:X16}_{3:X10}_{4:X10}_{5:X10}";
            public const string DebugWindowFileName = "DebugWindow.dbg";
            public const string DebugWindowFilePath = @"C:\Vendor\TaltaNia";
            public const string LicenseFileNameFormat = "LYYYYMMDDhhmmss";
            public const int LicenseDateFormatLength = 8;

            public const string CARCODE_RELATION_DIFF_CONFIRMATION_FILENAME = "CarCodeRelationDiffConfirmation.csv";
            public const string CARCODE_RELATION_FILENAME = "CarCodeRelation.csv";

            /// <summary>
            /// Static initializers run once, when Files is first used, so these paths keep the
            /// DataFolder value read at that moment; an exception there surfaces as a
            /// TypeInitializationException.
            /// </summary>
            public static string CarCodeRelationDiffConfirmationFilePath = Path.Combine(ConfigData.Settings.Path.DataFolder, CARCODE_RELATION_DIFF_CONFIRMATION_FILENAME);
            public static string CarCodeRelationFilePath = Path.Combine(ConfigData.Settings.Path.DataFolder, CARCODE_RELATION_FILENAME);
        }

        public static class Times
        {
            public const ushort StopTime = 20 * 60;
            public static TimeSpan StopTimeSpan = new TimeSpan(0, 10, 0);
            public static DateTime DeviceDefaultTimeStamp = new DateTime(2013, 1, 1);
            public static DateTime DeviceMaxTimeStamp = new DateTime(2081, 1, 19);
            /// <summary>
            /// 10,000 ticks per millisecond × 100 = 1,000,000 ticks.
            /// </summary>
            public const long TicksPer100Millisecond = TimeSpan.TicksPerMillisecond * 100;
        }

        public static class InputLimitations
        {
            /// <summary>
            /// Matches one character that is neither a comma nor a double quote.
            /// </summary>
            public const string Pattern1 = "[^,\"]";
            /// <summary>
            /// Matches one printable ASCII character from space to tilde (the ranges together cover
            /// 0x20–0x7E) or the yen sign.
            /// </summary>
            public const string Pattern2 = "[a-zA-Z0-9 -/:-@¥[-`{-~]";
            public const string Pattern3 = "[0-9]";
        }

        public static class Strings
        {
            public const char PasswordCharacter = '*';
            public const string DefaultMessageTitle = "ディジタル式運行記録計 利用者ソフト";
            public const string Unregistered = "未登録";
            public const string Unset = "未設定";
            public const string Unspecified = "(指定しない)";
            public const string START_UP_ARGUMENT_AUTOPRINT = "/AutoPrint";
            public const string START_UP_ARGUMENT_NORMAL = "/Normal";
            public const string START_UP_ADMIN_BOOT = "/AdminBoot";

            public const string NormalUser = "（標準ユーザー）";
            public const string AdminUser = "（管理者）";
        }

        public const string Version = "01";
        public const string Level = "01";
        public const string InternalVersion = "01";
        /// <summary>
        /// Combines Version and InternalVersion (Level is not used); with both "01" this returns
        /// "V01/L01".
        /// </summary>
        public static string AppliVersion
        {
            get
            {
                return string.Format("V{0}/L{1}", Version, InternalVersion);
            }
        }
        public const int RegistMaxNumber = 10000;
        public const int SearchUnspecified = -1;
        public const int UnsetCode = -1;
        public const int DriveDayMax = 15; // 15日以前
        /// <summary>
        /// 15 × 2 × 86,400 = 2,592,000 seconds.
        /// </summary>
        public const int ExpandMax = DriveDayMax * 2 * 86400; // 15日前の基準時刻+15日後 ※ 時系列で表示している関係
        public const int SearchDriveDayMax = 7;
        public const string TaltaNia = "TaltaNia";


        /// <summary>
        /// Order matches the fields of DigiTachoFileNameFormat, so the value of each member is the
        /// index of that field.
        /// </summary>
        public enum FileNameElement
        {
            DriveNo,
            DriverCode,
            DigiTachoID,
            CarCode,
            RecStartTimestamp,
            RecEndTimestamp
        }

        /// <summary>
        /// 0xFFFF is 65,535, the largest ushort value.
        /// </summary>
        public const ushort UnrecordedSpeed = 0xFFFF;
        public const string AUTO_PRINT_ADMINISTRATOR_NAME = "AutoPrint";
        public const string AUTO_PRINT_ADMINISTRATOR_PASS = "AutoPrint";


        /// <summary>
        /// Members without an explicit value count up from 0; Other is pinned to 99, so any members
        /// added before it must stay below 99.
        /// </summary>
        public enum ClassID
        {
            BaseForm,
            LoginForm,
            MainMenuForm,
            SelectDriveForm,
            DriveListForm,
            DriveDetailForm,
            ChangeForm,
            PrintModeForm,
            PrintPreviewForm,
            PrintPreviewListForm,
            SearchConditionForm,
            SearchListForm,
            ManagementForm,
            InitializeCardForm,
            ResetTimeForm,

            Message,
            TextBoxEx,
            DriveData,
            DigiTachoAccessor,
            OfflineMicro,
            GraphData,
            AdminData,
            CrewData,
            CarData,
            AreaData,
            ConfigData,
            Log,
            CommonLib,
            DigiTachoUtils,
            SDCardUtils,
            MarshalUtils,
            EndianUtils,
            LicenseAuthentication,
            LisenceAuthenticateForm,
            LicenseFileManagement,
            LicenseFileData,
            PCUniqueInfoData,
            Other = 99
        }

        public enum DisplayID
        {
            LoginForm,
            MainMenuForm,
            SelectDriveForm,
            DriveListForm,
            DriveDetailForm,
            ChangeForm,
            PrintModeForm,
            PrintPreviewForm,
            PrintPreviewListForm,
            SearchConditionForm,
            SearchListForm,
            ManagementForm,
            InitializeCardForm,
            ResetTimeForm,
            LisenceAuthenticateForm,

            Other = 99
        }

    }


    /// <summary>
    /// Each field is allocated on the first call to its setter and then reused, so later calls
    /// overwrite the same array in place.
    /// </summary>
    public class OnlineFolderOperationHeader
    {
        private const byte PaddingValue = 0x20;
        public byte[] DriverName;
        public byte[] CarName;
        public byte[] AreaName;
        public byte[] ExtCode;
        public string FileNameNoExt;

        /// <summary>
        /// extCode must be non-null and hold at least 4 bytes, otherwise indexing throws; bytes
        /// past the fourth are ignored and no padding is applied.
        /// </summary>
        public void SetExtCode(byte[] extCode)
        {
            if (ExtCode == null)
            {
                ExtCode = new byte[4];
            }

            // Copies the first 4 bytes of extCode into the buffer.
            for (int i = 0; i < ExtCode.Length; i++)
            {
                ExtCode[i] = extCode[i];
            }
        }

        public void SetDriverName(byte[] driverName)
        {
            if (DriverName == null)
            {
                DriverName = new byte[14];
            }

            // Copies at most 14 bytes; a 3-byte input leaves positions 3–13 as 0x20, and input
            // longer than 14 bytes is cut off. driverName must be non-null.
            for (int i = 0; i < DriverName.Length; i++)
            {
                DriverName[i] = i < driverName.Length ? driverName[i] : PaddingValue;
            }
        }

        public void SetCarName(byte[] carName)
        {
            if (CarName == null)
            {
                CarName = new byte[30];
            }

            // Same copy-and-pad rule with a 30-byte field: e.g. a 40-byte input keeps only its
            // first 30 bytes.
            for (int i = 0; i < CarName.Length; i++)
            {
                CarName[i] = i < carName.Length ? carName[i] : PaddingValue;
            }
        }

        public void SetAreaName(byte[] areaName)
        {
            if (AreaName == null)
            {
                AreaName = new byte[20];
            }

            // Same copy-and-pad rule with a 20-byte field; an empty input yields 20 space bytes.
            for (int i = 0; i < AreaName.Length; i++)
            {
                AreaName[i] = i < areaName.Length ? areaName[i] : PaddingValue;
            }
        }
    }
}
