/*
 * Holds the application settings, made up of general, path and color groups, in one static
 * instance that the rest of the program reads through Settings. Read loads that instance from an
 * XML file beside the executable. On first run, when no file exists, it writes the current
 * defaults out instead.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace TaltaNia
{
	/// <summary>
	/// 設定情報
	/// </summary>
	public class ConfigData
	{
		/// <summary>
		/// The file is looked up in the application startup folder.
		/// </summary>
		private const string ConfigFileName = "TaltaNia.xml";

		#region プロパティ

		/// <summary>
		/// 全体 設定情報
		/// </summary>
		public GeneralSettings General { get; set; }

		/// <summary>
		/// フォルダパス設定情報
		/// </summary>
		public PathSettings Path { get; set; }

		/// <summary>
		/// 色設定情報
		/// </summary>
		public ColorSettings Color { get; set; }

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ConfigData()
		{
			// The sub-objects are created here, so Settings is complete before any file is read.
			General = new GeneralSettings();
			Path = new PathSettings();
			Color = new ColorSettings();
		}

		/// <summary>
		/// 自身
		/// </summary>
		public static ConfigData Settings = new ConfigData();

		#region 関数

		/// <summary>
		/// 設定情報を読み込む。
		/// </summary>
		public static void Read()
		{
			try
			{
				Log.MethodStart();

				// System.IO.Path is spelled out because the class's own Path property would
				// otherwise be found first.
				string filePath = System.IO.Path.Combine(Application.StartupPath, ConfigFileName);

				if (File.Exists(filePath) == false)
				{
					// With no file, the defaults in Settings are saved, and Settings stays as it
					// is.
					write();
					return;
				}

				XmlSerializer s = new XmlSerializer(typeof(ConfigData));

				using (FileStream fs = new FileStream(filePath, FileMode.Open))
				{
					// Settings is replaced by the deserialized copy. Elements missing from the XML
					// keep the values set by the constructor.
					Settings = ((ConfigData)s.Deserialize(fs));
					return;
				}

			}
			finally
			{
				Log.MethodEnd();
			}
		}

		/// <summary>
		/// 設定情報を書き込む。
		/// </summary>
		private static void write()
		{
			try
			{
				Log.MethodStart();

				string filePath = System.IO.Path.Combine(Application.StartupPath, ConfigFileName);

				XmlSerializer s = new XmlSerializer(typeof(ConfigData));

				using (FileStream fs = new FileStream(filePath, FileMode.Create))
				{
					s.Serialize(fs, Settings);
					return;
				}
			}
			finally
			{
				Log.MethodEnd();
			}
		}

		#endregion
	}
}
