/*
 * Holds folder and master file names, and derives full paths through CommonLib.ToFullPath.
 * AdminData and AreaData combine DataFolderFullPath with AdminMasterFile and AreaMasterFile to
 * locate their master files. RecDataFolderFullPath is a fixed "RecData" subfolder of the data
 * folder. readFolderPaths returns a new array each time, holding only the online folder's full
 * path.
 */
using System.IO;

namespace TaltaNia
{
	/// <summary>
	/// フォルダパス設定値
	/// </summary>
	public class PathSettings
	{
		#region プロパティ

		/// <summary>
		/// データ保管フォルダ
		/// </summary>
		public string DataFolder { get; set; } = @"C:\ExampleVendor\TaltaNia\TaltaNiaData";

		/// <summary>
		/// データ保管フォルダ(フルパス)
		/// </summary>
		public string DataFolderFullPath { get { return CommonLib.ToFullPath(DataFolder); } }

		/// <summary>
		/// 計測データ保管先フォルダ(フルパス)
		/// </summary>
		public string RecDataFolderFullPath { get { return Path.Combine(CommonLib.ToFullPath(DataFolder), "RecData"); } }

		/// <summary>
		/// オンラインフォルダ
		/// </summary>
		public string OnlineFolder
		{
			get { return onlineFolder; }
			set { onlineFolder = value; }
		}
		/// <summary>
		/// Default online folder. OnlineFolderPath and readFolderPaths are both derived from it.
		/// </summary>
		private string onlineFolder = @"C:\ExampleVendor\TaltaNia\OnlineFolder";

		/// <summary>
		/// オンラインフォルダ(フルパス)
		/// </summary>
		public string OnlineFolderPath { get { return CommonLib.ToFullPath(OnlineFolder); } }

		/// <summary>
		/// 読み込みフォルダ
		/// </summary>
		public string[] readFolderPaths { get { return new string[] { OnlineFolderPath }; } }

		/// <summary>
		/// ライセンスフォルダ
		/// </summary>
		public string LicenseFolder
		{
			get { return licenseFolder; }
			set { licenseFolder = value; }
		}

		/// <summary>
		/// Default license folder, resolved through LicenseFolderPath.
		/// </summary>
		private string licenseFolder = @"C:\ExampleVendor\TaltaNia\License";

		/// <summary>
		/// ライセンスフォルダ(フルパス)
		/// </summary>
		public string LicenseFolderPath { get { return CommonLib.ToFullPath(LicenseFolder); } }

		/// <summary>
		/// 管理者マスターファイル名
		/// </summary>
		public string AdminMasterFile 
		{
			get { return adminMasterFile; }
			set { adminMasterFile = value; }
		}
		/// <summary>
		/// This is a file name only, joined with the data folder's full path when used.
		/// </summary>
		private string adminMasterFile = "Admin.csv";

		/// <summary>
		/// 乗員マスターファイル名
		/// </summary>
		public string CrewMasterFile
		{
			get { return crewMasterFile; }
			set { crewMasterFile = value; }
		}

		private string crewMasterFile = "Crew.csv";

		/// <summary>
		/// 車両マスターファイル名
		/// </summary>
		public string CarMasterFile
		{
			get { return carMasterFile; }
			set { carMasterFile = value; }
		}

		private string carMasterFile = "Car.csv";

		/// <summary>
		/// 地区マスターファイル名
		/// </summary>
		public string AreaMasterFile
		{
			get { return areaMasuterFile; }
			set { areaMasuterFile = value; }
		}
		/// <summary>
		/// Area file name. AreaData combines it with DataFolderFullPath.
		/// </summary>
		private string areaMasuterFile = "Area.csv"; 

		#endregion
	}
}
