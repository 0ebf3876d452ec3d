using System.Drawing;

namespace TaltaNia
{
	/// <summary>
	/// 色設定値
	/// </summary>
	public class ColorSettings
	{
		#region プロパティ

		/// <summary>
		/// グラフ背景
		/// </summary>
		public string GraphFrameBack
		{
			// Each colour is stored as an HTML colour string because XmlSerializer writes only
			// public read/write properties. The matching Color properties are get-only, so they
			// never appear in TaltaNia.xml.
			get { return graphFrameBack; }
			set { graphFrameBack = value; }
		}
		private string graphFrameBack = "#FFFFFF";

		/// <summary>
		/// グラフ背景(Color)
		/// </summary>
		public Color GraphFrameBackColor
		{
			get
			{
				try
				{
					// The string is parsed on every read, so a new GraphFrameBack value takes
					// effect at once. Any exception from a value that cannot be parsed falls back
					// to white, the same colour as the default "#FFFFFF".
					return ColorTranslator.FromHtml(graphFrameBack);
				}
				catch
				{
					return Color.White;
				}
			}
		}

		/// <summary>
		/// グラフ点線
		/// </summary>
		public string GraphFrameDot
		{
			get { return graphFrameDot; }
			set { graphFrameDot = value; }
		}
		private string graphFrameDot = "#C8C8C8";

		/// <summary>
		/// グラフ点線(Color)
		/// </summary>
		public Color GraphFrameDotColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(graphFrameDot);
				}
				catch
				{
					// This fallback equals the default "#C8C8C8", because hex C8 is 200 on each
					// channel.
					return Color.FromArgb(200, 200, 200);
				}
			}
		}

		/// <summary>
		/// ガイドライン
		/// </summary>
		public string GuideLine
		{
			get { return guideLine; }
			set { guideLine = value; }
		}
		private string guideLine = "#4040FF";

		/// <summary>
		/// ガイドライン(Color)
		/// </summary>
		public Color GuideLineColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(guideLine);
				}
				catch
				{
					// This matches the default "#4040FF": hex 40 is 64 and FF is 255.
					return Color.FromArgb(64, 64, 255);
				}
			}
		}

		/// <summary>
		/// グラフ色 (速度)
		/// </summary>
		public string GraphSpeed
		{
			get { return graphSpeed; }
			set { graphSpeed = value; }
		}
		private string graphSpeed = "#960000";

		/// <summary>
		/// グラフ色 (速度)(Color)
		/// </summary>
		public Color GraphSpeedColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(graphSpeed);
				}
				catch
				{
					// "#960000" gives 150, 0, 0, since hex 96 is 150. Speed and distance share
					// this default and this fallback.
					return Color.FromArgb(150, 0, 0);
				}
			}
		}

		/// <summary>
		/// グラフ色 (距離)
		/// </summary>
		public string GraphDistance
		{
			get { return graphDistance; }
			set { graphDistance = value; }
		}
		private string graphDistance = "#960000";

		/// <summary>
		/// グラフ色 (距離)(Color)
		/// </summary>
		public Color GraphDistanceColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(graphDistance);
				}
				catch
				{
					// This is kept equal to the speed fallback, so both graphs fall back to the
					// same red.
					return Color.FromArgb(150, 0, 0);
				}
			}
		}

		/// <summary>
		/// グラフ色 (エンジン)
		/// </summary>
		public string GraphEngine
		{
			get { return graphEngine; }
			set { graphEngine = value; }
		}
		private string graphEngine = "#0000FF";

		/// <summary>
		/// グラフ色 (エンジン)(Color)
		/// </summary>
		public Color GraphEngineColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(graphEngine);
				}
				catch
				{
					// "#0000FF" is the same colour as Color.Blue, so the default and the fallback
					// agree.
					return Color.Blue;
				}
			}
		}

		/// <summary>
		/// グラフ色 (速度セルガイドライン)
		/// </summary>
		public string GraphSpeedGuideLine
		{
			get { return graphSpeedGuideLine; }
			set { graphSpeedGuideLine = value; }
		}
		private string graphSpeedGuideLine = "#0000C0";

		/// <summary>
		/// グラフ色 (速度セルガイドライン)(Color)
		/// </summary>
		public Color GraphSpeedGuideLineColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(graphSpeedGuideLine);
				}
				catch
				{
					// "#0000C0" gives 0, 0, 192, and the fallback uses those values.
					return Color.FromArgb(0, 0, 192);
				}
			}
		}

		/// <summary>
		/// フォント 速度 (数値)
		/// </summary>
		public string FontSpeedNum
		{
			get { return fontSpeedNum; }
			set { fontSpeedNum = value; }
		}
		private string fontSpeedNum = "#000000";

		/// <summary>
		/// フォント 速度 (数値)(Color)
		/// </summary>
		public Color FontSpeedNumColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(fontSpeedNum);
				}
				catch
				{
					// Every font colour defaults to "#000000" and falls back to black when its
					// string does not parse.
					return Color.Black;
				}
			}
		}

		/// <summary>
		/// フォント 速度 (名称)
		/// </summary>
		public string FontSpeedTitle
		{
			get { return fontSpeedTitle; }
			set { fontSpeedTitle = value; }
		}
		private string fontSpeedTitle = "#000000";

		/// <summary>
		/// フォント 速度 (名称)(Color)
		/// </summary>
		public Color FontSpeedTitleColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(fontSpeedTitle);
				}
				catch
				{
					return Color.Black;
				}
			}
		}

		/// <summary>
		/// フォント 距離 (数値)
		/// </summary>
		public string FontDistanceNum
		{
			get { return fontDistanceNum; }
			set { fontDistanceNum = value; }
		}
		private string fontDistanceNum = "#000000";

		/// <summary>
		/// フォント 距離 (数値)(Color)
		/// </summary>
		public Color FontDistanceNumColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(fontDistanceNum);
				}
				catch
				{
					return Color.Black;
				}
			}
		}

		/// <summary>
		/// フォント 距離 (名称)
		/// </summary>
		public string FontDistanceTitle
		{
			get { return fontDistanceTitle; }
			set { fontDistanceTitle = value; }
		}
		private string fontDistanceTitle = "#000000";

		/// <summary>
		/// フォント 距離 (名称)(Color)
		/// </summary>
		public Color FontDistanceTitleColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(fontDistanceTitle);
				}
				catch
				{
					return Color.Black;
				}
			}
		}

		/// <summary>
		/// フォント エンジン (数値)
		/// </summary>
		public string FontEngineNum
		{
			get { return fontEngineNum; }
			set { fontEngineNum = value; }
		}
		private string fontEngineNum = "#000000";

		/// <summary>
		/// フォント エンジン (数値)(Color)
		/// </summary>
		public Color FontEngineNumColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(fontEngineNum);
				}
				catch
				{
					return Color.Black;
				}
			}
		}

		/// <summary>
		/// フォント エンジン (名称)
		/// </summary>
		public string FontEngineTitle
		{
			get { return fontEngineTitle; }
			set { fontEngineTitle = value; }
		}
		private string fontEngineTitle = "#000000";

		/// <summary>
		/// フォント エンジン (名称)(Color)
		/// </summary>
		public Color FontEngineTitleColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(fontEngineTitle);
				}
				catch
				{
					return Color.Black;
				}
			}
		}

		/// <summary>
		/// フォント 時刻 (数値)
		/// </summary>
		public string FontTime
		{
			get { return fontTime; }
			set { fontTime = value; }
		}
		private string fontTime = "#000000";

		/// <summary>
		/// フォント 時刻 (数値)(Color)
		/// </summary>
		public Color FontTimeColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(fontTime);
				}
				catch
				{
					return Color.Black;
				}
			}
		}

		/// <summary>
		/// フォント 時刻 (名称)
		/// </summary>
		public string FontTimeTitle
		{
			get { return fontTimeTitle; }
			set { fontTimeTitle = value; }
		}
		private string fontTimeTitle = "#000000";

		/// <summary>
		/// フォント 時刻 (名称)(Color)
		/// </summary>
		public Color FontTimeTitleColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(fontTimeTitle);
				}
				catch
				{
					return Color.Black;
				}
			}
		}

		/// <summary>
		/// フォント 最高速度 (数値)
		/// </summary>
		public string FontMaxSpeed
		{
			get { return fontMaxSpeed; }
			set { fontMaxSpeed = value; }
		}
		private string fontMaxSpeed = "#000000";

		/// <summary>
		/// フォント 最高速度 (数値)(Color)
		/// </summary>
		public Color FontMaxSpeedColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(fontMaxSpeed);
				}
				catch
				{
					return Color.Black;
				}
			}
		}

		/// <summary>
		/// 最高速度記号(中塗りの色)
		/// </summary>
		public string MaxSpeedMarkSolid
		{
			get { return maxSpeedMarkSolid; }
			set { maxSpeedMarkSolid = value; }
		}
		private string maxSpeedMarkSolid = "#6464FF";

		/// <summary>
		/// 最高速度記号(中塗りの色)(Color)
		/// </summary>
		public Color MaxSpeedMarkSolidColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(maxSpeedMarkSolid);
				}
				catch
				{
					// "#6464FF" gives 100, 100, 255. The ten-minute stop mark uses the same fill
					// and the same fallback.
					return Color.FromArgb(100, 100, 255);
				}
			}
		}

		/// <summary>
		/// 最高速度記号(線の色)
		/// </summary>
		public string MaxSpeedMarkLine
		{
			get { return maxSpeedMarkLine; }
			set { maxSpeedMarkLine = value; }
		}
		private string maxSpeedMarkLine = "#000000";

		/// <summary>
		/// 最高速度記号(線の色)(Color)
		/// </summary>
		public Color MaxSpeedMarkLineColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(maxSpeedMarkLine);
				}
				catch
				{
					// Both mark outlines default to "#000000" and fall back to black.
					return Color.Black;
				}
			}
		}

		/// <summary>
		/// 10分停止記号(中塗りの色)
		/// </summary>
		public string TenMinStopMarkSolid
		{
			get { return tenMinStopMarkSolid; }
			set { tenMinStopMarkSolid = value; }
		}
		private string tenMinStopMarkSolid = "#6464FF";

		/// <summary>
		/// 10分停止記号(中塗りの色)(Color)
		/// </summary>
		public Color TenMinStopMarkSolidColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(tenMinStopMarkSolid);
				}
				catch
				{
					return Color.FromArgb(100, 100, 255);
				}
			}
		}

		/// <summary>
		/// 10分停止記号(線の色)
		/// </summary>
		public string TenMinStopMarkLine
		{
			get { return tenMinStopMarkLine; }
			set { tenMinStopMarkLine = value; }
		}
		private string tenMinStopMarkLine = "#000000";

		/// <summary>
		/// 10分停止記号(線の色)(Color)
		/// </summary>
		public Color TenMinStopMarkLineColor
		{
			get
			{
				try
				{
					return ColorTranslator.FromHtml(tenMinStopMarkLine);
				}
				catch
				{
					return Color.Black;
				}
			}
		}

		#endregion
	}
}
