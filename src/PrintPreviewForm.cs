/*
 * Builds a multi-page A4 landscape print preview of one vehicle recording. Each page has a fixed
 * report block (record info, crew, car, ID, areas, one-day totals) and three stacked charts of
 * speed, distance and engine revolutions over one time window. On form load, createPrintPreview
 * works out each page's start time from the record start and Mode, then calls createReport for
 * each page; createReport calls createGraph. Both place every text and line at absolute millimetre
 * positions through drawString and drawLine, using the layout constants in the nested static
 * classes. Mode, SelectedDate, PrintDriveData and PrintGraphData are read directly by these
 * methods, so they must be set before the form is shown. All output goes into the single
 * printDocument, which is cleared, filled, generated and then refreshed in the preview control.
 */
using C1.C1Preview;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using static TaltaNia.GraphData;

namespace TaltaNia
{
    /// <summary>
    /// 印刷プレビューフォーム
    /// </summary>
    public class PrintPreviewForm : Form
    {
        /// <summary>
        /// 選択中の日付
        /// </summary>
        public DateTime SelectedDate { get; set; }

        /// <summary>
        /// 印刷モード(GraphData.GraphModeの値を設定する)
        /// </summary>
        public GraphMode Mode { get; set; }

        /// <summary>
        /// 運転情報
        /// </summary>
        public DriveData PrintDriveData { get; set; }

        /// <summary>
        /// グラフ表示データ
        /// </summary>
        public GraphData PrintGraphData { get; set; }

        /// <summary>
        /// 停止情報リスト
        /// </summary>
        public List<StopTimeInfo> StopTimeInfoList;

        /// <summary>
        /// 必要なデザイナー変数
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 印刷プレビューコントロール
        /// </summary>
        private C1.Win.C1Preview.C1PrintPreviewControl c1PrintPreviewControl1;

        /// <summary>
        /// 印刷ドキュメント
        /// </summary>
        public C1.C1Preview.C1PrintDocument printDocument;

        /// <summary>
        /// タイトル用フォント
        /// </summary>
        private System.Drawing.Font titleFont = new System.Drawing.Font(
            "ＭＳ Ｐゴシック", 25.0f, FontStyle.Bold | FontStyle.Italic);

        /// <summary>
        /// ページヘッダー・フッター用フォント
        /// </summary>
        private System.Drawing.Font headerFooterFont = new System.Drawing.Font(
            "ＭＳ Ｐゴシック", 10.0f);

        /// <summary>
        /// 印刷ページの余白
        /// </summary>
        static private class PageMargin
        {
            /// <summary>
            /// Margins applied to the default page layout in createPrintPreview; all four sides are
            /// 10 mm.
            /// </summary>
            public static readonly Unit Top = new Unit(10, UnitTypeEnum.Mm);
            public static readonly Unit Left = new Unit(10, UnitTypeEnum.Mm);
            public static readonly Unit Right = new Unit(10, UnitTypeEnum.Mm);
            public static readonly Unit Bottom = new Unit(10, UnitTypeEnum.Mm);
        }

        /// <summary>
        /// レポート
        /// </summary>
        static private class Major
        {
            /// <summary>
            /// Heading positions in millimetres; X is shared and each Y is a heading row, with the
            /// matching value row in Minor 6 mm lower (for example DriverNamePY 69 here and
            /// Minor.DriverNamePY 75).
            /// </summary>
            public const double ItemPX = 10.0;                                                      // 表示項目X座標
            /// <summary>
            /// Read only through Minor.ItemDataPX, which adds 17 to it to give the 23 mm column for
            /// the crew, car, ID, area and save values.
            /// </summary>
            public const double ToMinorOffsetX = 6.0;                                               // マイナー項目の総称に付与するX座標オフセット
            /// <summary>
            /// The record-info heading sits at 27 mm; its seven label/value rows in Minor follow
            /// from 33 to 63 mm in 5 mm steps.
            /// </summary>
            public const double RecordInfoPY = 27.0;                                                // 記録情報Y座標
            public const double DriverNamePY = 69.0;                                                // 運転者欄Y座標
            public const double AssistantNamePY = 81.0;                                             // 同乗者欄Y座標
            public const double CarNamePY = 93.0;                                                   // 車両名欄Y座標
            public const double DigiIDPY = 105.0;                                                   // ディジタル式運行計ID欄Y座標
            public const double DriveAreaPY = 117.0;                                                // 運行区域欄Y座標
            /// <summary>
            /// The two save headings sit below the last area row (158 mm), and their values follow
            /// 6 mm lower at 170 and 182 mm.
            /// </summary>
            public const double ReadTimePY = 164.0;                                                 // 保存年月日Y座標
            public const double AdminiPY = 176.0;                                                   // 保存管理者Y座標
            public static readonly System.Drawing.Font ItemFont = new System.Drawing.Font(          // 表示項目フォント
                "ＭＳ Ｐゴシック", 14.0f, FontStyle.Bold | FontStyle.Underline);
        }

        /// <summary>
        /// レポート 記録情報/走行状態一覧/運行区画一覧
        /// </summary>
        static private class Minor
        {
            public const double ToMinorOffsetX = 5.0;                                               // マイナー項目Xオフセット
            public const double RecInfoTitlePX = 25.0;                                              // 記録情報:タイトルX座標
            /// <summary>
            /// Evaluates to 46 mm, so record-info values start 21 mm to the right of their labels
            /// at 25 mm.
            /// </summary>
            public const double RecInfoDataPX = RecInfoTitlePX + 21.0;                              // 記録情報:データX座標
            public const double DriveAreaTitlePX = 12.0;                                            // 運行区画:タイトルX座標
            /// <summary>
            /// Evaluates to 6 + 17 = 23 mm, the X column shared by the crew, car, ID, area and save
            /// values.
            /// </summary>
            public const double ItemDataPX = Major.ToMinorOffsetX + 17.0;                           // 走行状態一覧/運行区画一覧:データの表示X座標
            /// <summary>
            /// Passed as drawString's padLength for the record-info values, which right-aligns them
            /// to a width of 21 Shift_JIS bytes; for example "123.5km" (7 bytes) gets 14 leading
            /// spaces.
            /// </summary>
            public const int RecordInfoMaxLength = 21;                                              // 記録情報の項目データ最大バイト数
            /// <summary>
            /// Pad width for the 23 mm value column. drawString also cuts every text to at most 32
            /// Shift_JIS bytes, so padded values fill exactly this width or less.
            /// </summary>
            public const int ItemDataMaxLength = 32;                                                // 表示項目の項目データ最大バイト数
            /// <summary>
            /// Rows of the record-info block step by 5 mm from 33 to 63 mm, in the order start,
            /// stop, record time, distance, drive time, longest drive, top speed.
            /// </summary>
            public const double RecordStartPY = 33.0;                                               // 記録情報:記録開始Y座標
            public const double RecordEndPY = 38.0;                                                 // 記録情報:記録終了Y座標
            public const double RecordTimePY = 43.0;                                                // 記録情報:記録時間Y座標
            public const double UnkouDistancePY = 48.0;                                             // 記録情報:運行距離Y座標
            public const double DriveTimePY = 53.0;                                                 // 記録情報:走行時間Y座標
            public const double MaxDriveTimePY = 58.0;                                              // 記録情報:最大連続走行時間Y座標
            public const double MaxSpeedPY = 63.0;                                                  // 記録情報:最高速度Y座標
            /// <summary>
            /// Crew, car and ID values sit 6 mm below their headings, in 12 mm steps from 75 to 111
            /// mm.
            /// </summary>
            public const double DriverNamePY = 75.0;                                                // 走行状態一覧:運転者名Y座標
            public const double AssistantNamePY = 87.0;                                             // 走行状態一覧:同乗者名Y座標
            public const double CarNamePY = 99.0;                                                   // 走行状態一覧:車両名Y座標
            public const double DigiIDPY = 111.0;                                                   // 走行状態一覧:ディジタル式運行記録計IDY座標
            /// <summary>
            /// The eight area rows step by 5 mm from 123 to 158 mm, one for each
            /// AreaCodeN/AreaNameN pair of OptionData, filled in that order in createReport.
            /// </summary>
            public const double DriveArea1PY = 123.0;                                               // 運行区画一覧:運行区域1Y座標
            public const double DriveArea2PY = 128.0;                                               // 運行区画一覧:運行区域2Y座標
            public const double DriveArea3PY = 133.0;                                               // 運行区画一覧:運行区域3Y座標
            public const double DriveArea4PY = 138.0;                                               // 運行区画一覧:運行区域4Y座標
            public const double DriveArea5PY = 143.0;                                               // 運行区画一覧:運行区域5Y座標
            public const double DriveArea6PY = 148.0;                                               // 運行区画一覧:運行区域6Y座標
            public const double DriveArea7PY = 153.0;                                               // 運行区画一覧:運行区域7Y座標
            public const double DriveArea8PY = 158.0;                                               // 運行区画一覧:運行区域8Y座標
            public const double ReadTimePY = 170.0;                                                 // 記録情報:保存年月日Y座標
            public const double AdminiPY = 182.0;                                                   // 記録情報:保存管理者Y座標
            public static readonly System.Drawing.Font ItemFont = new System.Drawing.Font(          // 記録情報/走行状態一覧/運行区画一覧:表示項目フォント
                "ＭＳ ゴシック", 12.0f);
        }

        /// <summary>
        /// レポート 24時間毎のデータ
        /// </summary>
        static private class OneDay
        {
            /// <summary>
            /// All four one-day label/value pairs share DetailPY 33 mm; each value sits 22 mm (27
            /// mm for the date) to the right of its label.
            /// </summary>
            public const double TitlePX = 100.0;                                                    // タイトルX座標
            public const double TitlePY = 27.0;                                                     // タイトルY座標
            public const double DetailPY = 33.0;                                                    // 項目Y座標
            public const double UnkouDateTitlePX = 103.0;                                           // 運行年月日:項目X表示座標
            public const double UnkouDistanceTitlePX = 156.0;                                       // 運行距離:項目X表示座標
            public const double MaxSpeedTitlePX = 201.0;                                            // 最高速度:項目X表示座標
            public const double RunTimeTitlePX = 244.0;                                             // 走行時間:項目X表示座標
            public const double UnkouDateDataPX = 130.0;                                            // 運行年月日:データX表示座標
            public const double UnkouDistanceDataPX = 178.0;                                        // 運行距離:データX表示座標
            public const double MaxSpeedDataPX = 223.0;                                             // 最高速度:データX表示座標
            public const double RunTimeDataPX = 266.0;                                              // 走行時間:データX表示座標
            public static readonly System.Drawing.Font TitleFont = new System.Drawing.Font(         // タイトル用フォント
                "ＭＳ Ｐゴシック", 14.0f, FontStyle.Bold | FontStyle.Underline);
            public static readonly System.Drawing.Font DetailFont = new System.Drawing.Font(        // 24時間毎のデータ:表示項目フォント
                "ＭＳ ゴシック", 12.0f);
        }

        /// <summary>
        /// グラフ
        /// </summary>
        static private class Graph
        {
            /// <summary>
            /// Number of data units spanning the 144 mm chart width. It becomes
            /// DrawGraphCondition.GraphWidth and the divisor that turns data X values into mm, so
            /// on a 24-hour page one unit is 144 / 1440 = 0.1 mm.
            /// </summary>
            public const int WidthCount24H = 1440;                                                  // X軸データ数(24:00)
            /// <summary>
            /// 8-hour pages use the same 1440 units as 24-hour pages, so on an 8-hour page one unit
            /// is also 0.1 mm of width. createGraph divides this value by 180, giving 8 tick
            /// intervals.
            /// </summary>
            public const int WidthCount8H = 1440;                                                   // X軸データ数(8:00)
            /// <summary>
            /// Minute pages use 480 units, so one unit is 144 / 480 = 0.3 mm. createGraph divides
            /// this by 40 for 12-minute pages and by 120 for 4-minute pages, giving 12 and 4 tick
            /// intervals.
            /// </summary>
            public const int WidthCount12m = 480;                                                   // X軸データ数(12:00)
            public const int WidthCount4m = 480;                                                    // X軸データ数(4:00)
            /// <summary>
            /// Upper bound for the maximum-speed marker's Y, in the speed chart's tenths of km/h.
            /// 1400 puts the mark at 135 − 90 / 1500 × 1400 = 51 mm; the label text still shows the
            /// unclamped speed.
            /// </summary>
            public const int LimitMaxSpeed = 1400;                                                  // 最高速度線最大速度
            public static readonly System.Drawing.Font LblFont = new System.Drawing.Font(           // グラフ左部タイトル項目:フォント
                "ＭＳ ゴシック", 12.0f);

            /// <summary>
            /// Grey outer box around the chart area, spanning X 97–286 mm and Y 41–187 mm. It
            /// encloses the three axis titles at X 105 mm and the three chart frames.
            /// </summary>
            static public class FrameBox
            {
                public const double X = 97.0;                                                       // X座標
                public const double Y = 41.0;                                                       // Y座標
                public const double Width = 189.0;                                                  // 幅
                public const double Height = 146.0;                                                 // 高さ
                public const double LineWidth = 0.1;                                                // 線の太さ
                public const DashStyle LineStyle = DashStyle.Solid;                                 // 線の種類
                public static readonly System.Drawing.Color LineColor = System.Drawing.Color.Gray; // 線の色
            }

            /// <summary>
            /// Pen for the four border lines of each of the speed, distance and revolution frames.
            /// </summary>
            static public class FrameLine
            {
                public const double Width = 0.1;                                                    // 線の太さ
                public const DashStyle Style = DashStyle.Solid;                                     // 線の種類
                public static readonly System.Drawing.Color Color = System.Drawing.Color.Gray;     // 線の色
            }

            /// <summary>
            /// Dashed pen shared by the horizontal and vertical interior grid lines of all three
            /// charts.
            /// </summary>
            static public class GridLine
            {
                public const double Width = 0.1;                                                    // 線の太さ
                public const DashStyle Style = DashStyle.Dash;                                      // 線の種類
                public static readonly System.Drawing.Color Color = System.Drawing.Color.Gray;     // 線の色
            }

            static public class Scale
            {
                /// <summary>
                /// Black pen for the time-axis tick marks drawn in the band between the speed and
                /// distance frames.
                /// </summary>
                static public class Line
                {
                    public const double Width = 0.1;                                                // 線の太さ
                    public const DashStyle Style = DashStyle.Solid;                                 // 線の種類
                    public static readonly System.Drawing.Color Color = System.Drawing.Color.Black;// 線の色
                }

                static public class String
                {
                    /// <summary>
                    /// Y-axis labels start 9.2 mm left of the frames' left edge (130 − 9.2 = 120.8
                    /// mm) and are right-aligned to 4 bytes, so "0" and "140" end in the same
                    /// column.
                    /// </summary>
                    public const double OffsetX = 9.2;                                              // 目盛り文字のX座標オフセット
                    public const double OffsetY = 0.8;                                              // 目盛り文字のY座標オフセット
                    public static readonly System.Drawing.Font Font = new System.Drawing.Font(      // 目盛り文字フォント
                        "ＭＳ ゴシック", 10.0f);
                }

                static public class Width
                {
                    /// <summary>
                    /// Tick lengths in mm, drawn downward from the speed frame's bottom edge and
                    /// upward from the distance frame's top edge. Long marks each major tick and,
                    /// on 24-hour pages, each hour; Middle marks half hours; Short marks quarter
                    /// hours.
                    /// </summary>
                    public const double Long = 2.5;                                                 // 目盛り線 長
                    public const double Middle = 1.5;                                               // 目盛り線 中
                    public const double Short = 1.0;                                                // 目盛り線 小
                }
            }

            static public class DataLine
            {
                /// <summary>
                /// Data line thickness: 0.1 mm on hour pages and 0.3 mm on minute pages, chosen in
                /// createGraph by Mode.
                /// </summary>
                public const double Width24H = 0.1;                                                 // 線の太さ(24時間)
                public const double Width8H = 0.1;                                                  // 線の太さ(8時間)
                public const double Width12m = 0.3;                                                 // 線の太さ(12分)
                public const double Width4m = 0.3;                                                  // 線の太さ(4分)
                public const DashStyle Style = DashStyle.Solid;                                     // 線の種類
            }
        }

        /// <summary>
        /// グラフ 速度
        /// </summary>
        static private class SpeedGraph
        {
            /// <summary>
            /// Speed axis of 0–1500 units (tenths of km/h) over 90 mm, so one unit is 0.06 mm. The
            /// 200-unit label step (20 km/h) therefore lands every 12 mm, two grid rows apart.
            /// </summary>
            public const int HeightCount = 1500;                                                        // Y軸データ数(150キロ)
            public const double LblPX = 105.0;                                                           // タイトルX座標
            public const double LblPY = 90.0;                                                           // タイトルY座標
            /// <summary>
            /// FrameStartPY is the bottom edge, so the frame spans Y 135 − 90 = 45 mm to 135 mm and
            /// X 130 to 274 mm. The three charts share the same X range, so their time positions
            /// line up.
            /// </summary>
            public const double FrameStartPX = 130.0;                                                   // フレーム黒線X座標
            public const double FrameStartPY = 135.0;                                                   // フレーム黒線Y座標
            public const double FrameWidth = 144.0;                                                     // フレーム幅
            public const double FrameHeight = 90.0;                                                     // フレーム高さ
            /// <summary>
            /// Fifteen 6 mm rows fill the 90 mm frame, so the 14 inner grid lines fall every 100
            /// units, i.e. every 10 km/h.
            /// </summary>
            public const double GridOffsetHeight = 6.0;                                                 // グリッド線のY方向オフセット
            public static readonly System.Drawing.Color DataLineColor = System.Drawing.Color.DarkRed;  // データ線の色
        }

        /// <summary>
        /// グラフ 距離
        /// </summary>
        static private class DistGraph
        {
            /// <summary>
            /// Distance axis of 50 units over 17 mm (0.34 mm per unit). The label loop in
            /// createGraph steps by 50, so only 0 and 5 are printed, using i/10 as the grid row
            /// index.
            /// </summary>
            public const int HeightCount = 50;                                                          // Y軸データ数(5キロ)
            public const double LblPX = 105.0;                                                                   // タイトルX座標
            public const double LblPY = 151.0;                                                                   // タイトルY座標
            public const double FrameStartPX = 130.0;                                                           // フレーム黒線X座標
            /// <summary>
            /// A bottom edge at 163 mm with a 17 mm height puts the top at 146 mm; createGraph uses
            /// that top as the lower end of the time-tick band.
            /// </summary>
            public const double FrameStartPY = 163.0;                                                           // フレーム黒線Y座標
            public const double FrameWidth = 144.0;                                                             // フレーム幅
            public const double FrameHeight = 17.0;                                                             // フレーム高さ
            /// <summary>
            /// Five 3.4 mm rows fill the 17 mm frame, i.e. one row per 10 units; the revolution
            /// chart uses the same spacing.
            /// </summary>
            public const double GridOffsetHeight = 3.4;                                                 // グリッド線のY方向オフセット
            public static readonly System.Drawing.Color DataLineColor = System.Drawing.Color.DarkRed;          // データ線の色
        }

        /// <summary>
        /// グラフ 回転数
        /// </summary>
        static private class RevoGraph
        {
            /// <summary>
            /// Revolution axis of 50 units over 17 mm. Labels are the loop value times 100, giving
            /// 0, 2000 and 4000 rpm at rows 0, 2 and 4 (0, 6.8 and 13.6 mm above the bottom).
            /// </summary>
            public const int HeightCount = 50;                                                          // Y軸データ数(5000rpm)
            public const double LblPX = 105.0;                                                           // タイトルX座標
            public const double LblPY = 168.0;                                                           // タイトルY座標
            public const double FrameStartPX = 130.0;                                                   // フレーム黒線X座標
            /// <summary>
            /// Bottom at 183 mm and top at 166 mm, leaving 3 mm between this frame and the distance
            /// frame above it.
            /// </summary>
            public const double FrameStartPY = 183.0;                                                   // フレーム黒線Y座標
            public const double FrameWidth = 144.0;                                                     // フレーム幅
            public const double FrameHeight = 17.0;                                                     // フレーム高さ
            public const double GridOffsetHeight = 3.4;                                                 // グリッド線のY方向オフセット
            public static readonly System.Drawing.Color DataLineColor = System.Drawing.Color.DarkBlue;  // データ線の色
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PrintPreviewForm()
        {
            // InitializeComponent creates both the preview control and printDocument and attaches
            // PrintPreviewForm_Load, so the document is built automatically the first time the
            // form is shown.
            InitializeComponent();
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on the Dispose(true) path; the two instance fonts below
            // are released on either path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The null check on titleFont guards both fonts. They are disposed and set to null
            // together, so a repeated Dispose call skips them.
            if (titleFont != null)
            {
                titleFont.Dispose();
                titleFont = null;
                headerFooterFont.Dispose();
                headerFooterFont = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// フォームロード
        /// </summary>
        private void PrintPreviewForm_Load(object sender, EventArgs e)
        {
            // try/finally pairs Log.MethodStart with Log.MethodEnd even when building the preview
            // throws; the exception itself still leaves the Load handler.
            try
            {
                Log.MethodStart();

                // All page building happens here at load time, so the public properties must
                // already hold the data to print.
                createPrintPreview();
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 印刷物作成
        /// </summary>
        public void createPrintPreview()
        {
            try
            {
                Log.MethodStart();

                // Clearing first lets createPrintPreview be called again on the same form without
                // elements from an earlier run remaining in the body.
                printDocument.Clear();  // 印刷物作成リセット

                // 印刷ドキュメント
                printDocument.PageLayouts.Default.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;  // A4用紙＠横向き
                // Paper size, orientation and margins are set on the default layout, which every
                // page uses because no other layout is assigned here.
                printDocument.PageLayouts.Default.PageSettings.Landscape = true;
                printDocument.PageLayouts.Default.PageSettings.TopMargin = PageMargin.Top;      // 余白
                printDocument.PageLayouts.Default.PageSettings.BottomMargin = PageMargin.Bottom;
                printDocument.PageLayouts.Default.PageSettings.LeftMargin = PageMargin.Left;
                printDocument.PageLayouts.Default.PageSettings.RightMargin = PageMargin.Right;

                // The header text is fixed when the preview is built, so every page shows the same
                // print time even if the document is printed later.
                RenderText pageHeader = new RenderText                        // ヘッダー
                {
                    Text = DateTime.Now.ToString("印刷日時:yyyy/MM/dd HH:mm:ss"),
                    Style =
                    {
                        Font = headerFooterFont,
                        TextAlignHorz = AlignHorzEnum.Right,
                    }
                };
                printDocument.PageLayouts.Default.PageHeader = pageHeader;

                // [PageNo] and [PageCount] are C1 document tags, filled with the current page
                // number and the total page count when the document is generated.
                RenderText pageFooter = new RenderText                        // フッター
                {
                    Text = "- [PageNo] / [PageCount] -",
                    Style =
                    {
                        Font = headerFooterFont,
                        TextAlignHorz = AlignHorzEnum.Center,
                    }
                };
                printDocument.PageLayouts.Default.PageFooter = pageFooter;

                // データ取得開始ページ、終了ページ、全ページ数取得
                int iStartPageCount = 1;
                // iEndPageCount becomes the number of Mode-length pages between the aligned bounds
                // from getPrintDate. For hour modes every one of those pages is printed; for
                // minute modes the range is narrowed to SelectedDate below.
                int iEndPageCount = 0;
                DateTime dtPageStart = default;
                DateTime dtStartTime = default;
                DateTime dtEndTime = default;
                // Bounds come back aligned to page edges counted from midnight of the record's
                // first day. For example, 8-hour mode with a record from 10:05 to 03:20 the next
                // day gives 08:00 and 07:59:59.5 of that next day, and countPageByPrintMode then
                // yields 3 pages.
                getPrintDate(ref dtStartTime, ref dtEndTime, Mode);
                iEndPageCount = countPageByPrintMode(dtStartTime, dtEndTime, Mode);
                // Throughout, the integer value of Mode is treated as the page length in minutes.
                // Below 60 means a minute-length page, and only those pages are limited to the
                // selected day.
                if ((int)Mode < 60)                                     // 60分画面未満の場合は選択中日付のページから開始する
                {
                    // First pass: find the first page whose start falls on SelectedDate. If none
                    // does, iStartPageCount stays 1.
                    for (int i = 1; i <= iEndPageCount; i++)
                    {
                        // Page i starts Mode × (i − 1) minutes after the record start, is pulled
                        // back to a multiple of Mode within its hour, then loses its seconds. For
                        // example, a record start of 10:05:30 in 12-minute mode gives page 1 =
                        // 10:00 and page 2 = 10:17:30 → 10:12.
                        dtPageStart = PrintDriveData.OptionData.RecStartTimestamp.AddMinutes((int)Mode * (i - 1));       // 12分、4分 単位でページの先頭日時を算出
                        dtPageStart = dtPageStart.AddMinutes(-(dtPageStart.Minute % (int)Mode));
                        // Seconds are dropped by formatting with a literal :00 and converting the
                        // string back to a DateTime, which also discards any milliseconds.
                        dtPageStart = Convert.ToDateTime(dtPageStart.ToString("yyyy/MM/dd HH:mm:00")); // 秒以下切り捨て

                        // Only the calendar date is compared, so any page starting from 00:00 to
                        // 23:59 of the selected day matches.
                        if (dtPageStart.Date == SelectedDate.Date)
                        {
                            iStartPageCount = i;
                            break;
                        }
                    }

                    // Second pass: from the first selected-day page, stop at the first page that
                    // starts on another day; iEndPageCount becomes the page before it. If the
                    // record ends within the day, the total stays. If no page matched above, page
                    // 1 fails here at once, iEndPageCount becomes 0 and no pages are added.
                    for (int i = iStartPageCount; i <= iEndPageCount; i++) // 選択日の最終ページを算出
                    {
                        dtPageStart = PrintDriveData.OptionData.RecStartTimestamp.AddMinutes((int)Mode * (i - 1));       // 12分、4分 単位でページの先頭日時を算出
                        dtPageStart = dtPageStart.AddMinutes(-(dtPageStart.Minute % (int)Mode));
                        dtPageStart = Convert.ToDateTime(dtPageStart.ToString("yyyy/MM/dd HH:mm:00")); // 秒以下切り捨て

                        if (dtPageStart.Date != SelectedDate.Date)
                        {
                            iEndPageCount = i - 1;
                            break;
                        }
                    }
                }

                // ページ情報を作成
                for (int i = iStartPageCount; i <= iEndPageCount; i++)
                {
                    // Each page start is recomputed with the same arithmetic as the two search
                    // passes, so the printed pages match the range found there.
                    if ((int)Mode < 60)
                    {
                        dtPageStart = PrintDriveData.OptionData.RecStartTimestamp.AddMinutes((int)Mode * (i - 1));       // 12分、4分単位でページの先頭日時を算出
                        dtPageStart = dtPageStart.AddMinutes(-(dtPageStart.Minute % (int)Mode));
                        dtPageStart = Convert.ToDateTime(dtPageStart.ToString("yyyy/MM/dd HH:mm:00")); // 秒以下切り捨て
                    }
                    else
                    {
                        // Hour pages are aligned to a multiple of Mode/60 hours from midnight and
                        // truncated to the hour. For example, 8-hour mode with a record start of
                        // 10:05 gives page 1 = 08:00 and page 2 = 18:05 → 16:00; 24-hour pages
                        // always start at 00:00.
                        dtPageStart = PrintDriveData.OptionData.RecStartTimestamp.AddMinutes((int)Mode * (i - 1));       // 24時間、8時間単位でページの先頭日時を算出
                        dtPageStart = dtPageStart.AddHours(-(dtPageStart.Hour % ((int)Mode / 60)));
                        dtPageStart = Convert.ToDateTime(dtPageStart.ToString("yyyy/MM/dd HH:00:00")); // 分以下切り捨て
                    }

                    // createReport adds one complete page: title, report block, one-day totals
                    // and, through createGraph, the three charts.
                    createReport(dtPageStart);

                    // A blank text carrying a page break goes between pages but not after the last
                    // one, so no empty page trails the document.
                    if (i != iEndPageCount)
                    {
                        RenderText renderText = new RenderText       // 改ページ
                        {
                            Text = string.Empty,
                            BreakAfter = BreakEnum.Page,
                        };
                        printDocument.Body.Children.Add(renderText);
                    }

                }

                // Generate lays out everything added to Body into pages. It has to run after the
                // page loop and before the preview pane is refreshed.
                printDocument.Generate();

                // 印刷プレビュー
                c1PrintPreviewControl1.PreviewPane.Continuous = false;  // 常時連続ページ表示＠off
                // Assigning an empty ContextMenuStrip means a right-click on the pane shows no
                // menu items.
                c1PrintPreviewControl1.PreviewPane.ContextMenuStrip = new ContextMenuStrip();   // 右クリックメニュー非表示
                c1PrintPreviewControl1.PreviewPane.UpdatePreview();
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 文字列描写
        /// </summary>
        /// <param name="text">文字列</param>
        /// <param name="padLength">左パディングの長さ(値設定時、bufferに描写する文字列はこの値に満たなくなるまで埋める)</param>
        /// <param name="font">使用フォント</param>
        /// <param name="posX">x位置</param>
        /// <param name="posY">y位置</param>
        private void drawString(string text, int padLength, Font font, double posX, double posY)
        {
            // Each call adds one RenderText at absolute millimetre coordinates posX/posY, using
            // the font given; the text is set after the byte trimming below.
            RenderText renderText = new RenderText
            {
                Style =
                {
                    Font = font,
                },
                X = new Unit(posX, UnitTypeEnum.Mm),
                Y = new Unit(posY, UnitTypeEnum.Mm)
            };

            int iPadLength = 0;
            // Widths are measured in Shift_JIS bytes, so a half-width character counts as 1 and a
            // full-width character as 2.
            var encoding = System.Text.Encoding.GetEncoding("Shift_JIS");

            /*-----------------------------------*/
            /* 指定したbyte数を超えない文字列を抽出     */
            /*-----------------------------------*/
            string result = string.Empty;
            string optText = string.Empty;
            // Characters are appended one at a time until the next one would push the byte count
            // above 32; for example, a 20-character full-width name (40 bytes) is cut to its first
            // 16 characters. This 32-byte limit applies to every call, whatever padLength is.
            foreach (char s in text)
            {
                optText = result + s;
                int sourceSjisTextLength = encoding.GetByteCount(optText);

                if (32 < sourceSjisTextLength)
                {
                    break;
                }
                else
                {
                    result = optText;
                }
            }

            renderText.Text = result;

            // With padLength 0 the trimmed text is drawn as it is, left-aligned at posX.
            if (padLength > 0)
            {
                // iPadLength is the number of double-byte characters (bytes minus chars). Padding
                // to padLength − iPadLength characters makes the total byte width equal padLength.
                // For example, "12時" (3 chars, 4 bytes) with padLength 6 gives iPadLength 1 and
                // PadLeft(5), adding two spaces.
                iPadLength = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(renderText.Text) - renderText.Text.Length;     // PadLeft set bype　補正値をPadLeftに設定
                // If padLength does not exceed the double-byte count, no padding is added; PadLeft
                // itself also leaves text that is already at least the requested length unchanged.
                if (padLength > iPadLength)                                                                  // 項目文字の最大表示可能文字数を超えたらスルー
                {
                    renderText.Text = renderText.Text.PadLeft(padLength - iPadLength);                       // PadLeftに設定して右詰にする
                }
            }
            printDocument.Body.Children.Add(renderText);
        }

        /// <summary>
        /// 線描写
        /// </summary>
        /// <param name="startPosX">始点X座標(mm)</param>
        /// <param name="startPosY">始点Y座標(mm)</param>
        /// <param name="endPosX">終点X座標(mm)</param>
        /// <param name="endPosY">終点Y座標(mm)</param>
        /// <param name="lineWidth">線の太さ(mm)</param>
        /// <param name="lineColor">線の色</param>
        /// <param name="lineStyle">線の種類</param>
        private void drawLine(double startPosX, double startPosY, double endPosX, double endPosY,
                        double lineWidth, System.Drawing.Color lineColor, DashStyle lineStyle)
        {
            // Width and Height are the signed offsets from start to end, so upward lines (endPosY
            // < startPosY) get a negative Height and horizontal lines a zero Height. Every size is
            // built as a string such as "2.5mm" and converted to Unit.
            RenderLine renderLine = new RenderLine
            {
                Style =
                {
                    ShapeLine = new LineDef((Unit)(lineWidth + "mm"), lineColor, lineStyle)
                },
                Width = (Unit)(endPosX - startPosX + "mm"),
                Height = (Unit)(endPosY - startPosY + "mm"),
                X = (Unit)(startPosX + "mm"),
                Y = (Unit)(startPosY + "mm")
            };
            printDocument.Body.Children.Add(renderLine);
        }

        /// <summary>
        /// ページ単位で印刷する先頭時刻（年月日）を取得
        /// </summary>
        /// <param name="printStartDate">該当ページの先頭時刻</param>
        /// <param name="printEndDate">該当ページの最終時刻</param>
        /// <param name="printMode">印刷モード</param>
        private void getPrintDate(ref DateTime printStartDate, ref DateTime printEndDate, GraphMode printMode)
        {
            try
            {
                Log.MethodStart(new object[] { printStartDate, printEndDate, printMode });

                // Builds a grid of Mode-minute pages from midnight of the record's first day to
                // just before midnight after its last day. It then picks the page that holds the
                // record start and the page that holds the record end.
                DateTime dtStartTime = PrintDriveData.OptionData.RecStartTimestamp;
                DateTime dtEndTime = PrintDriveData.OptionData.RecStopTimestamp;

                DateTime dtOptStart = dtStartTime.Date;
                DateTime dtOptEnd = dtEndTime.Date;
                // The end bound is the following midnight minus 0.5 s; for a record ending on day
                // D at 03:20 that is 23:59:59.5 of day D.
                dtOptEnd = dtOptEnd.AddDays(1);
                dtOptEnd = dtOptEnd.AddMilliseconds(-500);

                // Page count over those whole days; for example, two days in 8-hour mode give
                // TotalHours 47.99… → 47 + 1 = 48 hours, and 48 / 8 = 6 pages.
                int iMaxPageNo = countPageByPrintMode(dtOptStart, dtOptEnd, printMode);

                DateTime dtPageFristTime = dtOptStart;
                DateTime dtPageEndTime = default;
                DateTime dtPageEndTimeOpt = default;
                // Each page covers [start, start + Mode minutes − 0.5 s]. The half-second gap
                // keeps neighbouring pages from overlapping, so a timestamp exactly on a boundary
                // belongs to the later page.
                for (int i = 1; i <= iMaxPageNo; i++)                                                                // 印刷開始日付と最終ページの最終時刻（年月日）を捜査
                {

                    dtPageEndTimeOpt = dtPageFristTime.AddMinutes((int)printMode);
                    dtPageEndTime = dtPageEndTimeOpt.AddMilliseconds(-500);

                    // When no page contains the record start, printStartDate keeps whatever value
                    // the caller passed in; the same applies to printEndDate below.
                    if (dtPageFristTime <= dtStartTime && dtStartTime <= dtPageEndTime)                         // 記録開始日＠含む
                    {
                        printStartDate = dtPageFristTime;
                    }

                    if (dtPageFristTime <= dtEndTime && dtEndTime <= dtPageEndTime)                             // 記録終了日＠含む
                    {
                        // The end bound is the matching page's last half-second, not the record
                        // end itself, so the caller's page count covers that whole page.
                        printEndDate = dtPageEndTime;
                    }

                    // The next page start is the previous end plus 0.5 s, i.e. exactly start +
                    // Mode minutes.
                    dtPageFristTime = dtPageEndTime.AddMilliseconds(500);
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 印刷ページのページ数を計算する
        /// </summary>
        /// <param name="dStartDate">記録開始日時</param>
        /// <param name="dEndDate">記録終了日時</param>
        /// <param name="printMode">印刷モード</param>
        /// <returns>印刷ページ数</returns>
        private int countPageByPrintMode(DateTime dStartDate, DateTime dEndDate, GraphMode printMode)
        {
            try
            {
                Log.MethodStart(new object[] { dStartDate, dEndDate, printMode });

                int iPageCount = 0;             // 印刷ページ数
                int iTotalHours = 0;            // 記録時間（時間を計算）
                int iTotalMinute = 0;           // 記録時間（分を計算）

                // Hour modes count whole hours as (int)TotalHours + 1, then divide by Mode/60
                // rounding up. For example, 08:00 to 07:59:59.5 the next day gives 23 + 1 = 24
                // hours and 24 / 8 = 3 pages; the +1 covers the part of an hour cut off by the int
                // cast.
                if ((int)printMode >= 60)
                {
                    int iHour = (int)printMode / 60;
                    iTotalHours = (int)dEndDate.Subtract(dStartDate).TotalHours + 1;
                    if (iTotalHours % iHour == 0)
                    {
                        iPageCount = iTotalHours / iHour;
                    }
                    else
                    {
                        iPageCount = ((iTotalHours / iHour) + 1);
                    }
                }
                else
                {
                    // Minute modes count minutes the same way. For example, 10:00 to 10:23:59.5 in
                    // 12-minute mode gives 23 + 1 = 24 minutes and 2 pages, while 10:00 to
                    // 10:24:00 gives 25 minutes and 3 pages.
                    iTotalMinute = (int)dEndDate.Subtract(dStartDate).TotalMinutes + 1;
                    if (iTotalMinute % (int)printMode == 0)
                    {
                        iPageCount = iTotalMinute / (int)printMode;

                    }
                    else
                    {
                        iPageCount = (iTotalMinute / (int)printMode) + 1;
                    }
                }

                return iPageCount;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 一覧表作成
        /// </summary>
        private void createReport(DateTime printStartPageDate)
        {
            try
            {
                Log.MethodStart(new object[] { printStartPageDate });

                // タイトル
                RenderText renderText = new RenderText       // タイトル
                {
                    Text = ((int)Mode >= 60) ? (((int)Mode / 60) + "時間記録図表") : (((int)Mode) + "分間記録図表"),
                    Style =
                    {
                        Font = titleFont,
                        TextAlignHorz = AlignHorzEnum.Center,                           // センタリング
                        BackColor = System.Drawing.Color.LightGray,                     // 背景色 灰[Gray]
                        Borders = {All = new LineDef((Unit)"0.3mm", System.Drawing.Color.Black)}   // 罫線 黒[Black] 0.3mm実線
                    }
                };
                // The title has no X/Y, so the document places it in normal flow, while everything
                // after it is given absolute positions. Its text follows Mode, e.g. 480 gives
                // 8時間記録図表 and 12 gives 12分間記録図表.
                printDocument.Body.Children.Add(renderText);


                /* 記録情報フレーム 描写*/
                /*----------------------*/
                drawString("記録情報", 0,
                                Major.ItemFont, Major.ItemPX, Major.RecordInfoPY);

                // The labels are padded with full-width spaces; at 8 full-width characters (16
                // bytes) they stay well inside drawString's 32-byte cut.
                drawString("運転者名　　　　", 0,
                                Major.ItemFont, Major.ItemPX, Major.DriverNamePY);

                drawString("同乗者名　　　　", 0,
                                Major.ItemFont, Major.ItemPX, Major.AssistantNamePY);

                drawString("車両名　　　　　", 0,
                                Major.ItemFont, Major.ItemPX, Major.CarNamePY);

                // At 26 Shift_JIS bytes (12 full-width characters plus "ID"), this is the longest
                // heading and still below the 32-byte cut.
                drawString("ディジタル式運行記録計ID", 0,
                                Major.ItemFont, Major.ItemPX, Major.DigiIDPY);

                drawString("運行区域　　　　", 0,
                                Major.ItemFont, Major.ItemPX, Major.DriveAreaPY);

                drawString("保存年月日　　　", 0,
                                Major.ItemFont, Major.ItemPX, Major.ReadTimePY);

                drawString("保存管理者名　　", 0,
                                Major.ItemFont, Major.ItemPX, Major.AdminiPY);

                // Record-info labels sit at 25 mm, one per 5 mm row; their values are drawn later
                // in this method at 46 mm on the same rows.
                drawString("記録開始：", 0,
                                Minor.ItemFont, Minor.RecInfoTitlePX, Minor.RecordStartPY);

                drawString("記録終了：", 0,
                                Minor.ItemFont, Minor.RecInfoTitlePX, Minor.RecordEndPY);

                drawString("記録時間：", 0,
                                Minor.ItemFont, Minor.RecInfoTitlePX, Minor.RecordTimePY);

                drawString("運行距離：", 0,
                                Minor.ItemFont, Minor.RecInfoTitlePX, Minor.UnkouDistancePY);

                drawString("走行時間：", 0,
                                Minor.ItemFont, Minor.RecInfoTitlePX, Minor.DriveTimePY);

                drawString("最大連続走行時間：", 0,
                                Minor.ItemFont, Minor.RecInfoTitlePX, Minor.MaxDriveTimePY);

                drawString("最高速度：", 0,
                                Minor.ItemFont, Minor.RecInfoTitlePX, Minor.MaxSpeedPY);

                /* 運行区域作成  1～8 */
                /*------------------*/
                drawString("1:", 0,
                                Minor.ItemFont, Minor.DriveAreaTitlePX, Minor.DriveArea1PY);

                drawString("2:", 0,
                                Minor.ItemFont, Minor.DriveAreaTitlePX, Minor.DriveArea2PY);

                drawString("3:", 0,
                                Minor.ItemFont, Minor.DriveAreaTitlePX, Minor.DriveArea3PY);

                drawString("4:", 0,
                                Minor.ItemFont, Minor.DriveAreaTitlePX, Minor.DriveArea4PY);

                drawString("5:", 0,
                                Minor.ItemFont, Minor.DriveAreaTitlePX, Minor.DriveArea5PY);

                drawString("6:", 0,
                                Minor.ItemFont, Minor.DriveAreaTitlePX, Minor.DriveArea6PY);

                drawString("7:", 0,
                                Minor.ItemFont, Minor.DriveAreaTitlePX, Minor.DriveArea7PY);

                drawString("8:", 0,
                                Minor.ItemFont, Minor.DriveAreaTitlePX, Minor.DriveArea8PY);

                /* 1日～ */
                /*-------*/
                drawString("24時間毎のデータ　　", 0,
                                OneDay.TitleFont, OneDay.TitlePX, OneDay.TitlePY);

                drawString("運行年月日：", 0,
                                OneDay.DetailFont, OneDay.UnkouDateTitlePX, OneDay.DetailPY);

                drawString("運行距離：", 0,
                                OneDay.DetailFont, OneDay.UnkouDistanceTitlePX, OneDay.DetailPY);

                drawString("最高速度：", 0,
                                OneDay.DetailFont, OneDay.MaxSpeedTitlePX, OneDay.DetailPY);

                drawString("走行時間：", 0,
                                OneDay.DetailFont, OneDay.RunTimeTitlePX, OneDay.DetailPY);

                // レポート
                var op = PrintDriveData.OptionData;

                // 記録情報
                drawString(op.RecStartTimestamp.ToString("yyyy/MM/dd HH:mm:ss.f"), Minor.RecordInfoMaxLength,
                                Minor.ItemFont, Minor.RecInfoDataPX, Minor.RecordStartPY);

                // Record start and stop are printed to tenths of a second with the "f" specifier,
                // then right-aligned in the 21-byte field.
                drawString(op.RecStopTimestamp.ToString("yyyy/MM/dd HH:mm:ss.f"), Minor.RecordInfoMaxLength,
                                Minor.ItemFont, Minor.RecInfoDataPX, Minor.RecordEndPY);

                drawString(CommonLib.TimespanToString(op.RecTimeSpan), Minor.RecordInfoMaxLength,
                                Minor.ItemFont, Minor.RecInfoDataPX, Minor.RecordTimePY);

                // DriveDistance is divided by 100 and rounded to one decimal with halves away from
                // zero; for example, 12346 → 123.46 → "123.5km".
                drawString((Math.Round(op.DriveDistance / 100.0, 1, MidpointRounding.AwayFromZero)).ToString("0.0") + "km", Minor.RecordInfoMaxLength,
                                Minor.ItemFont, Minor.RecInfoDataPX, Minor.UnkouDistancePY);

                // Drive time is capped at the record length, so the printed value can never be
                // larger than the record time shown two rows above.
                TimeSpan tsDriveTime = op.DriveTimeSpan;
                if (op.RecTimeSpan < tsDriveTime)
                {
                    tsDriveTime = op.RecTimeSpan;
                }
                drawString(CommonLib.TimespanToString(tsDriveTime), Minor.RecordInfoMaxLength,
                                Minor.ItemFont, Minor.RecInfoDataPX, Minor.DriveTimePY);

                // Same cap for the longest continuous drive, which is likewise never printed above
                // the record length.
                TimeSpan tsMaxDriveTime = op.MaxDriveTimeSpan;
                if (op.RecTimeSpan < tsMaxDriveTime)
                {
                    tsMaxDriveTime = op.RecTimeSpan;
                }
                drawString(CommonLib.TimespanToString(tsMaxDriveTime), Minor.RecordInfoMaxLength,
                                Minor.ItemFont, Minor.RecInfoDataPX, Minor.MaxDriveTimePY);

                // 最高速度は一度km変換してから1桁目で切り捨てて整数として表示する
                drawString((op.MaxSpeed / 10) + "km/h", Minor.RecordInfoMaxLength,
                                Minor.ItemFont, Minor.RecInfoDataPX, Minor.MaxSpeedPY);



                // 社員：運転者の表示
                CrewData dummyDriver = new CrewData
                {
                    Code = op.DriverCode,
                    Name = op.DriverName
                };
                // A CrewData holding only the code and name is built so that its ToString formats
                // the driver. ChangeBrackets is applied to that text, which is then cut to 32
                // bytes and right-aligned in the 32-byte field at 23 mm.
                drawString(CommonLib.ChangeBrackets(dummyDriver.ToString()), Minor.ItemDataMaxLength,
                                Minor.ItemFont, Minor.ItemDataPX, Minor.DriverNamePY);

                // 社員：同乗者の表示
                CrewData dummyAssistant = new CrewData
                {
                    Code = op.AssistantCode,
                    Name = op.AssistantName
                };
                // The passenger uses the same formatting path as the driver, just with the
                // assistant code and name.
                drawString(CommonLib.ChangeBrackets(dummyAssistant.ToString()), Minor.ItemDataMaxLength,
                                Minor.ItemFont, Minor.ItemDataPX, Minor.AssistantNamePY);

                // 車両
                CarData dummyCar = new CarData
                {
                    Code = op.CarCode,
                    Name = op.CarName
                };
                // Car formatting also takes op.DigiTachoType through the ToString overload, so the
                // same code and name can print differently by recorder type.
                drawString(CommonLib.ChangeBrackets(dummyCar.ToString(op.DigiTachoType)), Minor.ItemDataMaxLength,
                                Minor.ItemFont, Minor.ItemDataPX, Minor.CarNamePY);

                // ディジタル式運行記録計ID
                drawString(DigiTachoUtils.ConvertDigitachoIDToString(op.DigiTachoID), Minor.ItemDataMaxLength,
                                Minor.ItemFont, Minor.ItemDataPX, Minor.DigiIDPY);

                // 運行区画1～8
                AreaData dummyArea = new AreaData();

                // One AreaData instance is reused for all eight rows. Each row overwrites Code and
                // Name before formatting, so assign-then-draw must stay together for each row.
                dummyArea.Code = op.AreaCode1;
                dummyArea.Name = op.AreaName1;
                drawString(CommonLib.ChangeBrackets(dummyArea.ToString()), Minor.ItemDataMaxLength,
                                Minor.ItemFont, Minor.ItemDataPX, Minor.DriveArea1PY);

                dummyArea.Code = op.AreaCode2;
                dummyArea.Name = op.AreaName2;
                drawString(CommonLib.ChangeBrackets(dummyArea.ToString()), Minor.ItemDataMaxLength,
                                Minor.ItemFont, Minor.ItemDataPX, Minor.DriveArea2PY);

                dummyArea.Code = op.AreaCode3;
                dummyArea.Name = op.AreaName3;
                drawString(CommonLib.ChangeBrackets(dummyArea.ToString()), Minor.ItemDataMaxLength,
                                Minor.ItemFont, Minor.ItemDataPX, Minor.DriveArea3PY);

                dummyArea.Code = op.AreaCode4;
                dummyArea.Name = op.AreaName4;
                drawString(CommonLib.ChangeBrackets(dummyArea.ToString()), Minor.ItemDataMaxLength,
                                Minor.ItemFont, Minor.ItemDataPX, Minor.DriveArea4PY);

                dummyArea.Code = op.AreaCode5;
                dummyArea.Name = op.AreaName5;
                drawString(CommonLib.ChangeBrackets(dummyArea.ToString()), Minor.ItemDataMaxLength,
                                Minor.ItemFont, Minor.ItemDataPX, Minor.DriveArea5PY);

                dummyArea.Code = op.AreaCode6;
                dummyArea.Name = op.AreaName6;
                drawString(CommonLib.ChangeBrackets(dummyArea.ToString()), Minor.ItemDataMaxLength,
                                Minor.ItemFont, Minor.ItemDataPX, Minor.DriveArea6PY);

                dummyArea.Code = op.AreaCode7;
                dummyArea.Name = op.AreaName7;
                drawString(CommonLib.ChangeBrackets(dummyArea.ToString()), Minor.ItemDataMaxLength,
                                Minor.ItemFont, Minor.ItemDataPX, Minor.DriveArea7PY);

                dummyArea.Code = op.AreaCode8;
                dummyArea.Name = op.AreaName8;
                drawString(CommonLib.ChangeBrackets(dummyArea.ToString()), Minor.ItemDataMaxLength,
                                Minor.ItemFont, Minor.ItemDataPX, Minor.DriveArea8PY);

                // 保存年月日
                drawString(op.ReadTimestamp.ToString("yyyy/MM/dd HH:mm:ss"), Minor.ItemDataMaxLength,
                                Minor.ItemFont, Minor.ItemDataPX, Minor.ReadTimePY);

                // 保存管理者
                drawString(CommonLib.ChangeBrackets(op.ReadAdmin ?? string.Empty), Minor.ItemDataMaxLength,
                                Minor.ItemFont, Minor.ItemDataPX, Minor.AdminiPY);


                /* 1日表示
                 * ------------------*/
                DateTime printOneDayStart = printStartPageDate.Date;
                // One-day totals always cover the calendar day of the page start, 00:00:00 to
                // 23:59:59, even on an 8-hour or minute page, so all pages of one day show the
                // same totals.
                DateTime printOneDayEnd = printOneDayStart.AddDays(1).AddSeconds(-1);

                // The date printed is the page's own date, not the record start date.
                drawString(printStartPageDate.ToString("yyyy/MM/dd"), 0,
                                OneDay.DetailFont, OneDay.UnkouDateDataPX, OneDay.DetailPY);

                // The day's distance is divided by 100 and rounded like the record total; for
                // example, 4570 → "45.7km".
                int iDistance = PrintGraphData.GetDriveDistance(printOneDayStart, printOneDayEnd);
                drawString((Math.Round(iDistance / 100.0, 1, MidpointRounding.AwayFromZero)).ToString("0.0") + "km", 0,
                                OneDay.DetailFont, OneDay.UnkouDistanceDataPX, OneDay.DetailPY);

                // The day's top speed is floored to whole km/h after dividing by 10; for example,
                // 1057 → "105km/h".
                MaxSpeedInfo maxSpeed = PrintGraphData.GetMaxSpeed(printOneDayStart, printOneDayEnd);
                drawString((Math.Floor(maxSpeed.Speed / 10.0)).ToString("0") + "km/h",
                        0, OneDay.DetailFont, OneDay.MaxSpeedDataPX, OneDay.DetailPY);

                // The end is pushed from 23:59:59 to 23:59:59.5 so the day's last half-second is
                // included; the result is again capped at the record length.
                TimeSpan tsPrintDriveTime = PrintGraphData.GetDriveTimeSpan(printOneDayStart, printOneDayEnd.AddMilliseconds(500));
                if (op.RecTimeSpan < tsPrintDriveTime)
                {
                    tsPrintDriveTime = op.RecTimeSpan;
                }
                drawString(CommonLib.TimespanToString(tsPrintDriveTime), 0,
                        OneDay.DetailFont, OneDay.RunTimeDataPX, OneDay.DetailPY);


                // グラフを作成
                createGraph(printStartPageDate);

            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// グラフ画面 作成
        /// </summary>
        private void createGraph(DateTime printStartPageDate)
        {
            try
            {
                Log.MethodStart(new object[] { printStartPageDate });

                int iScope = 0;                         // 横軸の目盛り数
                int iWidthCount = 0;                    // 横軸データ数

                // 計測方法（24時間、8時間、12分、4分）によって、刻み幅やデータ数（横幅）は異なる
                int iStartTimePosition;
                // Each mode sets the first axis value, the data width and the number of tick
                // intervals: 24 h → 1440 / 180 = 8 intervals of 3 h; 8 h → 1440 / 180 = 8
                // intervals of 1 h; 12 min → 480 / 40 = 12 intervals of 1 min; any other mode →
                // 480 / 120 = 4 intervals of 1 min.
                if (Mode == GraphMode.TwentyFourHour)                                               // 24時間
                {
                    // Hours since midnight of the page start: always 0 for 24-hour pages, and 16
                    // for an 8-hour page starting at 16:00.
                    iStartTimePosition = (int)(printStartPageDate - printStartPageDate.Date).TotalHours;    // Date: 00:00:00起点

                    iWidthCount = Graph.WidthCount24H;
                    iScope = iWidthCount / 180;                                                               // 3時間刻み
                }
                else if (Mode == GraphMode.EightHour)                                               // 8時間
                {
                    iStartTimePosition = (int)(printStartPageDate - printStartPageDate.Date).TotalHours;    // Date: 00:00:00起点

                    iWidthCount = Graph.WidthCount8H;
                    iScope = iWidthCount / 180;                                                               // 1時間刻み
                }
                else if (Mode == GraphMode.TwelveMinute)                                            // 12分
                {
                    // Minutes since midnight; for example, a page starting at 10:12 gives 612,
                    // later turned back into HH:mm labels.
                    iStartTimePosition = (int)(printStartPageDate - printStartPageDate.Date).TotalMinutes;  // Date: 00:00:00起点

                    iWidthCount = Graph.WidthCount12m;
                    iScope = iWidthCount / 40;                                                                // 1分刻み
                }
                else                                                                                // 4分
                {
                    iStartTimePosition = (int)(printStartPageDate - printStartPageDate.Date).TotalMinutes;  // Date: 00:00:00起点

                    iWidthCount = Graph.WidthCount4m;
                    iScope = iWidthCount / 120;                                                               // 1分刻み
                }

                // グラフ外枠
                drawLine(Graph.FrameBox.X, Graph.FrameBox.Y, Graph.FrameBox.X + Graph.FrameBox.Width, Graph.FrameBox.Y,
                                Graph.FrameBox.LineWidth, Graph.FrameBox.LineColor, Graph.FrameBox.LineStyle);

                // With the top edge drawn just above, these three calls close the grey outer box:
                // bottom at 187 mm, then the left and right sides.
                drawLine(Graph.FrameBox.X, Graph.FrameBox.Y + Graph.FrameBox.Height, Graph.FrameBox.X + Graph.FrameBox.Width, Graph.FrameBox.Y + Graph.FrameBox.Height,
                                Graph.FrameBox.LineWidth, Graph.FrameBox.LineColor, Graph.FrameBox.LineStyle);

                drawLine(Graph.FrameBox.X, Graph.FrameBox.Y, Graph.FrameBox.X, Graph.FrameBox.Y + Graph.FrameBox.Height,
                                Graph.FrameBox.LineWidth, Graph.FrameBox.LineColor, Graph.FrameBox.LineStyle);

                drawLine(Graph.FrameBox.X + Graph.FrameBox.Width, Graph.FrameBox.Y, Graph.FrameBox.X + Graph.FrameBox.Width, Graph.FrameBox.Y + Graph.FrameBox.Height,
                                Graph.FrameBox.LineWidth, Graph.FrameBox.LineColor, Graph.FrameBox.LineStyle);

                // 横軸目盛りは速度グラフ下端と距離グラフ上端の間に描写する
                double dScaleUpperY = SpeedGraph.FrameStartPY;                                      // 目盛り上端(速度グラフ下端)
                // The tick band lies between the speed frame's bottom (135 mm) and the distance
                // frame's top (163 − 17 = 146 mm); ticks grow down from 135 and up from 146, and
                // their labels sit at 138.3 mm.
                double dScaleLowerY = DistGraph.FrameStartPY - DistGraph.FrameHeight;               // 目盛り下端(距離グラフ上端)
                double dScaleLabelY = SpeedGraph.FrameStartPY + 3.3;                                // 目盛り文字Y座標
                // Major tick spacing: 144 / 8 = 18 mm for both hour modes, 144 / 12 = 12 mm for
                // 12-minute pages and 144 / 4 = 36 mm for 4-minute pages.
                double dScaleInterval = SpeedGraph.FrameWidth / iScope;                             // 目盛り間隔

                // 計測方法（24時間、8時間、12分、4分）によってグラフは横軸の値が異なる
                int iStartTimeScope = iStartTimePosition;                                           // ページ先頭時刻
                // The loop runs iScope + 1 times: iScope labelled major ticks, then a final pass
                // that draws only the closing tick at 274 mm and the unit label, after which it
                // breaks.
                for (int iCounter = 0; iCounter <= iScope; iCounter++)                              // チャート横軸制御()
                {
                    double dScalePX = SpeedGraph.FrameStartPX + SpeedGraph.FrameWidth / iScope * iCounter;   // 目盛りX座標

                    if (Mode == GraphMode.TwentyFourHour)                                           // 24時間の視点表示
                    {
                        // On the final pass, 時 replaces a number, and the break skips the
                        // sub-ticks, which would otherwise fall to the right of the frame.
                        if(iCounter == iScope)
                        {
                            drawLine(dScalePX, dScaleUpperY, dScalePX, dScaleUpperY + Graph.Scale.Width.Long, 	// 長目盛り
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);
                        
                            drawLine(dScalePX, dScaleLowerY, dScalePX, dScaleLowerY - Graph.Scale.Width.Long,
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                            drawString("時", 2,
                                    Graph.Scale.String.Font, dScalePX - 2, dScaleLabelY);
                           
                            break;
                        }

                        // Labels start 2 mm left of the tick and are right-aligned to 2 bytes, so
                        // "3" prints as " 3" and one- and two-digit hours end in the same place.
                        drawString(iStartTimeScope.ToString(), 2,
                                Graph.Scale.String.Font, dScalePX - 2, dScaleLabelY);   // チャート横軸制御表示
                        
                        drawLine(dScalePX, dScaleUpperY, dScalePX, dScaleUpperY + Graph.Scale.Width.Long, 	// 長目盛り
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        drawLine(dScalePX, dScaleLowerY, dScalePX, dScaleLowerY - Graph.Scale.Width.Long,
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        // Each 18 mm, 3-hour interval is split into twelfths of 1.5 mm (15
                        // minutes): long ticks at 4/12 and 8/12 mark the hours, middle ticks at
                        // 2/12, 6/12 and 10/12 the half hours, and short ticks at the odd twelfths
                        // the quarter hours.
                        drawLine(dScalePX + dScaleInterval * 1 / 12, dScaleUpperY, dScalePX + dScaleInterval * 1 / 12, dScaleUpperY + Graph.Scale.Width.Short,	// 短目盛り
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        drawLine(dScalePX + dScaleInterval * 1 / 12, dScaleLowerY, dScalePX + dScaleInterval * 1 / 12, dScaleLowerY - Graph.Scale.Width.Short,
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        drawLine(dScalePX + dScaleInterval * 2 / 12, dScaleUpperY, dScalePX + dScaleInterval * 2 / 12, dScaleUpperY + Graph.Scale.Width.Middle,	// 中目盛り
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        drawLine(dScalePX + dScaleInterval * 2 / 12, dScaleLowerY, dScalePX + dScaleInterval * 2 / 12, dScaleLowerY - Graph.Scale.Width.Middle,
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style); 

                        drawLine(dScalePX + dScaleInterval * 3 / 12, dScaleUpperY, dScalePX + dScaleInterval * 3 / 12, dScaleUpperY + Graph.Scale.Width.Short,	// 短目盛り
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        drawLine(dScalePX + dScaleInterval * 3 / 12, dScaleLowerY, dScalePX + dScaleInterval * 3 / 12, dScaleLowerY - Graph.Scale.Width.Short,
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        drawLine(dScalePX + dScaleInterval * 4 / 12, dScaleUpperY, dScalePX + dScaleInterval * 4 / 12, dScaleUpperY + Graph.Scale.Width.Long,      // 長目盛り
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        drawLine(dScalePX + dScaleInterval * 4 / 12, dScaleLowerY, dScalePX + dScaleInterval * 4 / 12, dScaleLowerY - Graph.Scale.Width.Long,           
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        drawLine(dScalePX + dScaleInterval * 5 / 12, dScaleUpperY, dScalePX + dScaleInterval * 5 / 12, dScaleUpperY + Graph.Scale.Width.Short,      // 短目盛り
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);   

                        drawLine(dScalePX + dScaleInterval * 5 / 12, dScaleLowerY, dScalePX + dScaleInterval * 5 / 12, dScaleLowerY - Graph.Scale.Width.Short,         
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);     

                        drawLine(dScalePX + dScaleInterval * 6 / 12, dScaleUpperY, dScalePX + dScaleInterval * 6 / 12, dScaleUpperY + Graph.Scale.Width.Middle,      // 中目盛り
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);    

                        drawLine(dScalePX + dScaleInterval * 6 / 12, dScaleLowerY, dScalePX + dScaleInterval * 6 / 12, dScaleLowerY - Graph.Scale.Width.Middle,        
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);       

                        drawLine(dScalePX + dScaleInterval * 7 / 12, dScaleUpperY, dScalePX + dScaleInterval * 7 / 12, dScaleUpperY + Graph.Scale.Width.Short,      // 短目盛り
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);   

                        drawLine(dScalePX + dScaleInterval * 7 / 12, dScaleLowerY, dScalePX + dScaleInterval * 7 / 12, dScaleLowerY - Graph.Scale.Width.Short,                     
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);      

                        drawLine(dScalePX + dScaleInterval * 8 / 12, dScaleUpperY, dScalePX + dScaleInterval * 8 / 12, dScaleUpperY + Graph.Scale.Width.Long,      // 長目盛り
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);   

                        drawLine(dScalePX + dScaleInterval * 8 / 12, dScaleLowerY, dScalePX + dScaleInterval * 8 / 12, dScaleLowerY - Graph.Scale.Width.Long,        
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);       

                        drawLine(dScalePX + dScaleInterval * 9 / 12, dScaleUpperY, dScalePX + dScaleInterval * 9 / 12, dScaleUpperY + Graph.Scale.Width.Short,	// 短目盛り
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        drawLine(dScalePX + dScaleInterval * 9 / 12, dScaleLowerY, dScalePX + dScaleInterval * 9 / 12, dScaleLowerY - Graph.Scale.Width.Short,
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        drawLine(dScalePX + dScaleInterval * 10 / 12, dScaleUpperY, dScalePX + dScaleInterval * 10 / 12, dScaleUpperY + Graph.Scale.Width.Middle,	// 中目盛り
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        drawLine(dScalePX + dScaleInterval * 10 / 12, dScaleLowerY, dScalePX + dScaleInterval * 10 / 12, dScaleLowerY - Graph.Scale.Width.Middle,
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        drawLine(dScalePX + dScaleInterval * 11 / 12, dScaleLowerY, dScalePX + dScaleInterval * 11 / 12, dScaleLowerY - Graph.Scale.Width.Short,          
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);           	
                        
                        drawLine(dScalePX + dScaleInterval * 11 / 12, dScaleUpperY, dScalePX + dScaleInterval * 11 / 12, dScaleUpperY + Graph.Scale.Width.Short,	// 短目盛り
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        // With a start of 0, the labels run 0, 3, 6, …, 21, followed by 時 at the
                        // right edge.
                        iStartTimeScope += 3;                                                     // 表示は3時間刻みなので3時間加算する
                    }
                    else if (Mode == GraphMode.EightHour)                                           // 8時間の視点表示
                    {
                        // Same closing step as the 24-hour branch: a closing long tick pair and 時,
                        // with no half-hour tick after the last hour.
                        if (iCounter == iScope)
                        {
                            drawLine(dScalePX, dScaleUpperY, dScalePX, dScaleUpperY + Graph.Scale.Width.Long,
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);
                            
                            drawLine(dScalePX, dScaleLowerY, dScalePX, dScaleLowerY - Graph.Scale.Width.Long,
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                            drawString("時", 2,
                                    Graph.Scale.String.Font, dScalePX - 2, dScaleLabelY);

                            break;
                        }

                        // Labels count up from the page hour, e.g. 8 to 15 on a page starting at
                        // 08:00, followed by 時.
                        drawString(iStartTimeScope.ToString(), 2,
                                Graph.Scale.String.Font, dScalePX - 2, dScaleLabelY); 
                        
                        drawLine(dScalePX, dScaleUpperY, dScalePX, dScaleUpperY + Graph.Scale.Width.Long,
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        drawLine(dScalePX, dScaleLowerY, dScalePX, dScaleLowerY - Graph.Scale.Width.Long,
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        // One middle tick at the midpoint of each 18 mm hour marks the half hour,
                        // on both edges of the band.
                        drawLine(dScalePX + dScaleInterval * 1 / 2, dScaleLowerY, dScalePX + dScaleInterval * 1 / 2, dScaleLowerY - Graph.Scale.Width.Middle,		// 8時間用中目盛り
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        drawLine(dScalePX + dScaleInterval * 1 / 2, dScaleUpperY, dScalePX + dScaleInterval * 1 / 2, dScaleUpperY + Graph.Scale.Width.Middle,		// 8時間用中目盛り
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);   

                        iStartTimeScope += 1;
                    }
                    else                                                                            // 12分、4分の視点表示
                    {
                        if (iCounter == iScope)
                        {
                            drawLine(dScalePX, dScaleUpperY, dScalePX, dScaleUpperY + Graph.Scale.Width.Long,
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);
                            
                            drawLine(dScalePX, dScaleLowerY, dScalePX, dScaleLowerY - Graph.Scale.Width.Long,
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                            drawString("分", 2,
                                    Graph.Scale.String.Font, dScalePX - 2, dScaleLabelY);

                            break;
                        }

                        // The label is rebuilt as a time, midnight plus iStartTimeScope minutes,
                        // so 612 prints as 10:12; being 5 characters wide, it starts 4 mm left of
                        // the tick.
                        DateTime date = printStartPageDate.Date;                    // 秒が[0]の時刻を表示
                        date = date.AddMinutes(iStartTimeScope);
                 
                        drawString(date.ToString("HH:mm"), 0,
                                Graph.Scale.String.Font, dScalePX - 4, dScaleLabelY);

                        drawLine(dScalePX, dScaleUpperY, dScalePX, dScaleUpperY + Graph.Scale.Width.Long,
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        drawLine(dScalePX, dScaleLowerY, dScalePX, dScaleLowerY - Graph.Scale.Width.Long,
                                Graph.Scale.Line.Width, Graph.Scale.Line.Color, Graph.Scale.Line.Style);

                        // Both minute modes step one minute per interval, so a 12-minute page
                        // starting at 10:12 is labelled 10:12 through 10:23, then 分.
                        iStartTimeScope += 1;
                    }
                }

                // 速度
                drawString("速度" + Environment.NewLine + CommonLib.ChangeBrackets("[km/h]"), 0,
                        Graph.LblFont, SpeedGraph.LblPX, SpeedGraph.LblPY);

                // グラフ線
                drawLine(SpeedGraph.FrameStartPX, SpeedGraph.FrameStartPY - SpeedGraph.FrameHeight, 
                            SpeedGraph.FrameStartPX + SpeedGraph.FrameWidth, SpeedGraph.FrameStartPY - SpeedGraph.FrameHeight,
                                Graph.FrameLine.Width, Graph.FrameLine.Color, Graph.FrameLine.Style);

                // The top edge at 45 mm was drawn just above; these add the bottom at 135 mm, then
                // the left and right sides.
                drawLine(SpeedGraph.FrameStartPX, SpeedGraph.FrameStartPY, 
                            SpeedGraph.FrameStartPX + SpeedGraph.FrameWidth, SpeedGraph.FrameStartPY,
                                Graph.FrameLine.Width, Graph.FrameLine.Color, Graph.FrameLine.Style);

                drawLine(SpeedGraph.FrameStartPX, SpeedGraph.FrameStartPY,
                            SpeedGraph.FrameStartPX, SpeedGraph.FrameStartPY - SpeedGraph.FrameHeight,
                                Graph.FrameLine.Width, Graph.FrameLine.Color, Graph.FrameLine.Style);

                drawLine(SpeedGraph.FrameStartPX + SpeedGraph.FrameWidth, SpeedGraph.FrameStartPY,
                            SpeedGraph.FrameStartPX + SpeedGraph.FrameWidth, SpeedGraph.FrameStartPY - SpeedGraph.FrameHeight,
                                Graph.FrameLine.Width, Graph.FrameLine.Color, Graph.FrameLine.Style);

                /* 速度グリッド線 横線14本 */
                /*---------------*/
                for (int i = 1; i <= 14; i++)
                {
                    // Horizontal grid lines every 6 mm (10 km/h) from 129 mm up to 51 mm; the
                    // frame edges complete the 15 rows. The labels that follow are placed at rows
                    // i/100, so 200 → 12 mm up, each lifted 2 mm and reading 0 to 140.
                    drawLine(SpeedGraph.FrameStartPX, SpeedGraph.FrameStartPY - SpeedGraph.GridOffsetHeight * i,
                            SpeedGraph.FrameStartPX + SpeedGraph.FrameWidth, SpeedGraph.FrameStartPY - SpeedGraph.GridOffsetHeight * i,
                                Graph.GridLine.Width, Graph.GridLine.Color, Graph.GridLine.Style);
                }

                /* 速度 左部目盛り表示 */
                /*------------------*/
                for (int i = 0; i <= SpeedGraph.HeightCount; i += 200)
                {
                    // 目盛りはkm/h単位の整数で表示
                    drawString(((i) / 10).ToString(), 4,
                            Graph.Scale.String.Font, SpeedGraph.FrameStartPX - Graph.Scale.String.OffsetX, SpeedGraph.FrameStartPY - SpeedGraph.GridOffsetHeight * (i / 100) - 2.0);
                }

                /* 速度グリッド線 縦線 */
                /*-------------------*/
                for (int i = 1; i <= iScope - 1; i++)
                {
                    drawLine(SpeedGraph.FrameStartPX + SpeedGraph.FrameWidth / iScope * i, SpeedGraph.FrameStartPY,
                                SpeedGraph.FrameStartPX + SpeedGraph.FrameWidth / iScope * i, SpeedGraph.FrameStartPY - SpeedGraph.FrameHeight,
                                        Graph.GridLine.Width, Graph.GridLine.Color, Graph.GridLine.Style);
                }

                // 距離
                drawString("距離" + Environment.NewLine + CommonLib.ChangeBrackets("[km]"), 0,                                     // タイトル表示
                                Graph.LblFont, DistGraph.LblPX, DistGraph.LblPY);
                // Distance frame from 146 to 163 mm, the same X range as the speed frame.
                drawLine(DistGraph.FrameStartPX, DistGraph.FrameStartPY - DistGraph.FrameHeight,                                    // グラフ枠
                                DistGraph.FrameStartPX + DistGraph.FrameWidth, DistGraph.FrameStartPY - DistGraph.FrameHeight,
                                        Graph.FrameLine.Width, Graph.FrameLine.Color, Graph.FrameLine.Style);
                drawLine(DistGraph.FrameStartPX, DistGraph.FrameStartPY,
                                DistGraph.FrameStartPX + DistGraph.FrameWidth, DistGraph.FrameStartPY,
                                        Graph.FrameLine.Width, Graph.FrameLine.Color, Graph.FrameLine.Style);
                drawLine(DistGraph.FrameStartPX, DistGraph.FrameStartPY,
                                DistGraph.FrameStartPX, DistGraph.FrameStartPY - DistGraph.FrameHeight,
                                        Graph.FrameLine.Width, Graph.FrameLine.Color, Graph.FrameLine.Style);
                drawLine(DistGraph.FrameStartPX + DistGraph.FrameWidth, DistGraph.FrameStartPY,
                                DistGraph.FrameStartPX + DistGraph.FrameWidth, DistGraph.FrameStartPY - DistGraph.FrameHeight,
                                        Graph.FrameLine.Width, Graph.FrameLine.Color, Graph.FrameLine.Style);

                // 距離グリッド線 横線
                for (int i = 1; i <= 4; i++)
                {
                    drawLine(DistGraph.FrameStartPX, DistGraph.FrameStartPY - DistGraph.GridOffsetHeight * i,
                            DistGraph.FrameStartPX + DistGraph.FrameWidth, DistGraph.FrameStartPY - DistGraph.GridOffsetHeight * i,
                                Graph.GridLine.Width, Graph.GridLine.Color, Graph.GridLine.Style);
                }

                // 距離 左表示目盛り表示
                for (int i = 0; i <= DistGraph.HeightCount; i += 50)
                {
                    // i/10 picks the grid row, so i = 50 gives row 5 at the top edge (146 mm),
                    // labelled 5; the − 2.0 mm starts the text 2 mm above its line.
                    drawString(((i) / 10).ToString(), 4,
                            Graph.Scale.String.Font, DistGraph.FrameStartPX - Graph.Scale.String.OffsetX, 
                                DistGraph.FrameStartPY - DistGraph.GridOffsetHeight * (i / 10) - 2.0);
                }

                // 距離グリッド線 縦線 
                for (int i = 1; i <= iScope - 1; i++)
                {
                    // Vertical grid lines share the speed chart's X positions, so time ticks line
                    // up across all three charts.
                    drawLine(DistGraph.FrameStartPX + DistGraph.FrameWidth / iScope * i, DistGraph.FrameStartPY,
                                DistGraph.FrameStartPX + DistGraph.FrameWidth / iScope * i, DistGraph.FrameStartPY - DistGraph.FrameHeight,
                                        Graph.GridLine.Width, Graph.GridLine.Color, Graph.GridLine.Style);
                }

                // 回転数
                drawString("回転数" + Environment.NewLine + CommonLib.ChangeBrackets("[rpm]"), 0,                                       // タイトル表示
                                Graph.LblFont, RevoGraph.LblPX, RevoGraph.LblPY);
                // Revolution frame from 166 to 183 mm, drawn the same way as the distance frame.
                drawLine(RevoGraph.FrameStartPX, RevoGraph.FrameStartPY - RevoGraph.FrameHeight,                                  // グラフ枠
                                RevoGraph.FrameStartPX + RevoGraph.FrameWidth, RevoGraph.FrameStartPY - RevoGraph.FrameHeight,
                                        Graph.FrameLine.Width, Graph.FrameLine.Color, Graph.FrameLine.Style);
                drawLine(RevoGraph.FrameStartPX, RevoGraph.FrameStartPY,
                                RevoGraph.FrameStartPX + RevoGraph.FrameWidth, RevoGraph.FrameStartPY,
                                        Graph.FrameLine.Width, Graph.FrameLine.Color, Graph.FrameLine.Style);
                drawLine(RevoGraph.FrameStartPX, RevoGraph.FrameStartPY,
                                RevoGraph.FrameStartPX, RevoGraph.FrameStartPY - RevoGraph.FrameHeight,
                                        Graph.FrameLine.Width, Graph.FrameLine.Color, Graph.FrameLine.Style);
                drawLine(RevoGraph.FrameStartPX + RevoGraph.FrameWidth, RevoGraph.FrameStartPY,
                                RevoGraph.FrameStartPX + RevoGraph.FrameWidth, RevoGraph.FrameStartPY - RevoGraph.FrameHeight,
                                        Graph.FrameLine.Width, Graph.FrameLine.Color, Graph.FrameLine.Style);

                // 回転数グリッド線 横線
                for (int i = 1; i <= 4; i++)
                {
                    drawLine(RevoGraph.FrameStartPX, RevoGraph.FrameStartPY - RevoGraph.GridOffsetHeight * i,
                            RevoGraph.FrameStartPX + RevoGraph.FrameWidth, RevoGraph.FrameStartPY - RevoGraph.GridOffsetHeight * i,
                                Graph.GridLine.Width, Graph.GridLine.Color, Graph.GridLine.Style);
                }

                // 回転数 左部目盛り表示
                for (int i = 0; i <= RevoGraph.HeightCount; i += 20)
                {
                    // Labels 0, 2000 and 4000 land at 183, 176.2 and 169.4 mm before the 2 mm
                    // lift; the top row (5000) gets no label because the loop steps by 20.
                    drawString((i * 100).ToString(), 4,
                            Graph.Scale.String.Font, RevoGraph.FrameStartPX - Graph.Scale.String.OffsetX,
                                RevoGraph.FrameStartPY - RevoGraph.GridOffsetHeight * (i / 10) - 2.0);
                }

                // 回転グリッド線 縦線 
                for (int i = 1; i <= iScope - 1; i++)
                {
                    drawLine(RevoGraph.FrameStartPX + RevoGraph.FrameWidth / iScope * i, RevoGraph.FrameStartPY,
                                RevoGraph.FrameStartPX + RevoGraph.FrameWidth / iScope * i, RevoGraph.FrameStartPY - RevoGraph.FrameHeight,
                                        Graph.GridLine.Width, Graph.GridLine.Color, Graph.GridLine.Style);
                }

                // グラフデータ作成条件
                DrawGraphCondition drawGraphCondition = new DrawGraphCondition
                {
                    Target = DrawTarget.Report,                               // グラフターゲット
                    PrintStartPageDate = printStartPageDate,                 // ページ先頭時刻
                    StartTimePosition = iStartTimePosition,                     // 項目:ページ先頭の時間を渡す
                    GraphMode = Mode,                                           // グラフモード
                    StopTimeInfoList = StopTimeInfoList,                        // 停止情報リスト
                };

                // GraphWidth matches iWidthCount, which the marker code below uses for X. Scope
                // gets 120, 40, 3 or 1 by mode and is only passed on to CreateDigiGraphData.
                double dDataLineWidth = 0.0;            // データ線の太さ
                if (Mode == GraphMode.TwentyFourHour)
                {
                    drawGraphCondition.GraphWidth = Graph.WidthCount24H;
                    drawGraphCondition.Scope = 120;
                    dDataLineWidth = Graph.DataLine.Width24H;
                }
                else if (Mode == GraphMode.EightHour)
                {
                    drawGraphCondition.GraphWidth = Graph.WidthCount8H;
                    drawGraphCondition.Scope = 40;
                    dDataLineWidth = Graph.DataLine.Width8H;
                }
                else if (Mode == GraphMode.TwelveMinute)
                {
                    drawGraphCondition.GraphWidth = Graph.WidthCount12m;
                    drawGraphCondition.Scope = 3;
                    dDataLineWidth = Graph.DataLine.Width12m;
                }
                else
                {
                    drawGraphCondition.GraphWidth = Graph.WidthCount4m;
                    drawGraphCondition.Scope = 1;
                    dDataLineWidth = Graph.DataLine.Width4m;
                }

                // データ線の作成
                PrintGraphData.CreateDigiGraphData(drawGraphCondition);

                // データ線の挿入
                for (int i = 0; i < drawGraphCondition.SpeedChartData.Count(); i++)                 // 速度カウンタ
                {
                    // 速度
                    int iSpeedStartX = drawGraphCondition.SpeedChartData[i].Item1[0];              // 始点
                    // CreateDigiGraphData fills SpeedChartData, DistanceChartData and
                    // EngineChartData. In each entry, Item1 holds the start and end X in data
                    // units and Item2 the start and end Y in axis units.
                    double dSpeedStartY = drawGraphCondition.SpeedChartData[i].Item2[0];

                    int iSpeedEndX = drawGraphCondition.SpeedChartData[i].Item1[1];                // 終点
                    double dSpeedEndY = drawGraphCondition.SpeedChartData[i].Item2[1];

                    // Data units map to mm as X = 130 + 144 / GraphWidth × x and Y = 135 − 90 /
                    // 1500 × y; for example, on a 24-hour page x = 720, y = 600 gives (202 mm, 99
                    // mm). Index i is also read from the distance and engine lists, so they must
                    // hold at least as many segments as the speed list.
                    drawLine(SpeedGraph.FrameStartPX + SpeedGraph.FrameWidth / drawGraphCondition.GraphWidth * iSpeedStartX, SpeedGraph.FrameStartPY - SpeedGraph.FrameHeight / SpeedGraph.HeightCount * dSpeedStartY,
                                SpeedGraph.FrameStartPX + SpeedGraph.FrameWidth / drawGraphCondition.GraphWidth * iSpeedEndX, SpeedGraph.FrameStartPY - SpeedGraph.FrameHeight / SpeedGraph.HeightCount * dSpeedEndY,
                                    dDataLineWidth, SpeedGraph.DataLineColor, Graph.DataLine.Style);

                    // 距離
                    drawLine(DistGraph.FrameStartPX + DistGraph.FrameWidth / drawGraphCondition.GraphWidth * drawGraphCondition.DistanceChartData[i].Item1[0], DistGraph.FrameStartPY - DistGraph.FrameHeight / DistGraph.HeightCount * drawGraphCondition.DistanceChartData[i].Item2[0], 
                                DistGraph.FrameStartPX + DistGraph.FrameWidth / drawGraphCondition.GraphWidth * drawGraphCondition.DistanceChartData[i].Item1[1], DistGraph.FrameStartPY - DistGraph.FrameHeight / DistGraph.HeightCount * drawGraphCondition.DistanceChartData[i].Item2[1],
                                    dDataLineWidth, DistGraph.DataLineColor, Graph.DataLine.Style);

                    // 回転
                    drawLine(RevoGraph.FrameStartPX + RevoGraph.FrameWidth / drawGraphCondition.GraphWidth * drawGraphCondition.EngineChartData[i].Item1[0], RevoGraph.FrameStartPY - RevoGraph.FrameHeight / RevoGraph.HeightCount * drawGraphCondition.EngineChartData[i].Item2[0],
                                RevoGraph.FrameStartPX + RevoGraph.FrameWidth / drawGraphCondition.GraphWidth * drawGraphCondition.EngineChartData[i].Item1[1], RevoGraph.FrameStartPY - RevoGraph.FrameHeight / RevoGraph.HeightCount * drawGraphCondition.EngineChartData[i].Item2[1],
                                    dDataLineWidth, RevoGraph.DataLineColor, Graph.DataLine.Style);
                }

                // 最高速度表示
                if (drawGraphCondition.MaxSpeedEnabled)
                {
                    // The triangle's points are relative to its X/Y: the base lies 2.2 mm above
                    // the anchor and the tip 0.2 mm above it, so it points down at the
                    // maximum-speed point.
                    RenderPolygon renderPolygon = new RenderPolygon()
                    {
                        Line =
                        {
                            Points = new UnitPoint[]
                            {
                                new UnitPoint((Unit)"-2.0mm", (Unit)"-2.2mm"),		// 左
                                new UnitPoint((Unit)"2.0mm", (Unit)"-2.2mm"),		// 右
                                new UnitPoint((Unit)"0.0mm", (Unit)"-0.2mm"),		// 下
                            },
                            Closed = true,
                        },
                        Style =
                        {
                            ShapeFillColor = System.Drawing.Color.Blue              // 逆三角
                        }
                    };

                    double dPosX = 0.0;
                    double dPosY = 0.0;
                    int iMaxSpeedMarkPosY = 0;

                    // Only the marker's height is clamped at 1400 units; the printed text below
                    // still uses the unclamped MaxSpeedPositionY.
                    if (drawGraphCondition.MaxSpeedPositionY <= Graph.LimitMaxSpeed)
                    {
                        iMaxSpeedMarkPosY = drawGraphCondition.MaxSpeedPositionY;
                    }
                    else
                    {
                        iMaxSpeedMarkPosY = Graph.LimitMaxSpeed;                                // 上限を超えているときは、上限の位置に描写する
                    }

                    // X uses iWidthCount, the same width as GraphWidth; for example,
                    // MaxSpeedPositionX 720 on a 24-hour page gives 130 + 0.1 × 720 = 202 mm.
                    dPosX = SpeedGraph.FrameStartPX + SpeedGraph.FrameWidth / iWidthCount * drawGraphCondition.MaxSpeedPositionX;
                    renderPolygon.X = (Unit)(dPosX + "mm");
                    dPosY = SpeedGraph.FrameStartPY - SpeedGraph.FrameHeight / SpeedGraph.HeightCount * iMaxSpeedMarkPosY;
                    renderPolygon.Y = (Unit)(dPosY + "mm");
                    printDocument.Body.Children.Add(renderPolygon);

                    // 当日の最高速度
                    string strTimeFormat = "H時m分s秒";
                    // A non-zero millisecond part appends a literal .5 after the seconds, e.g.
                    // 10時5分3.5秒; the millisecond value itself is never printed.
                    if (drawGraphCondition.MaxSpeedTimestamp.Millisecond > 0)
                    {
                        strTimeFormat = "H時m分s.5秒";                                           // 0.5秒単位
                    }
                    // The speed text is MaxSpeedPositionY floored to whole km/h; for example, 1523
                    // gives "152km/h " followed by the time.
                    string strMaxSpeed = Math.Floor(drawGraphCondition.MaxSpeedPositionY / 10.0).ToString("##0")
                                                        + "km/h "
                                                        + drawGraphCondition.MaxSpeedTimestamp.ToString(strTimeFormat);

                    RenderText renderText = new RenderText()
                    {
                        Text = strMaxSpeed,
                        Style =
                        {
                            Font = Graph.LblFont,
                        }
                    };

                    /* 表示位置制御  */
                    /*---------------------------*/
                    if (drawGraphCondition.MaxSpeedPositionX > iWidthCount / 2)					// 最高速度位置がグラフ右半分の場合
                    {
                        // On the right half of the chart, the text is right-aligned to a 24-byte
                        // width and starts 53.5 mm left of the mark, so it ends just before the
                        // mark; on the left half it starts 2.5 mm right of the mark. Either way it
                        // sits 5 mm above the mark.
                        int iPadLength = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(strMaxSpeed) - strMaxSpeed.Length;		// PadLeft set bype
                        renderText.Text = renderText.Text.PadLeft(24 - iPadLength);					// 右詰めにしてマークの左側に表示
                        renderText.X = (Unit)(dPosX - 53.5 + "mm");
                        renderText.Y = (Unit)(dPosY - 5.0 + "mm");
                    }
                    else
                    {
                        renderText.X = (Unit)(dPosX + 2.5 + "mm");
                        renderText.Y = (Unit)(dPosY - 5.0 + "mm");

                    }
                    printDocument.Body.Children.Add(renderText);
                }

                // 停止
                if (drawGraphCondition.StopMarkEnabled)
                {
                    // One upward triangle per stop position, drawn only when StopMarkEnabled is
                    // set.
                    for (int i = 0; i < drawGraphCondition.StopMarkPositionList.Count(); i++)
                    {
                        RenderPolygon renderPolygon = new RenderPolygon()
                        {
                            Line =
                            {
                                Points = new UnitPoint[]
                                {
                                    new UnitPoint((Unit)"-0.2mm", (Unit)"0.2mm"),		// 上
                                    new UnitPoint((Unit)"-2.2mm", (Unit)"2.2mm"),		// 左下
                                    new UnitPoint((Unit)"1.8mm", (Unit)"2.2mm"),		// 右下
                                },
                                Closed = true,
                            },
                            Style =
                            {
                                ShapeFillColor = System.Drawing.Color.Blue              // 三角
                            }
                        };

                        double dPosX = 0.0;
                        double dPosY = 0.0;
                        // Only X comes from the stop position, on the same 144 / iWidthCount scale
                        // as the data lines. Y is fixed at the speed frame's bottom edge, and the
                        // points 0.2–2.2 mm below it make the triangle hang under the baseline,
                        // pointing up.
                        dPosX = SpeedGraph.FrameStartPX + SpeedGraph.FrameWidth / iWidthCount * drawGraphCondition.StopMarkPositionList[i].X;
                        renderPolygon.X = (Unit)(dPosX + "mm");
                        dPosY = SpeedGraph.FrameStartPY;
                        renderPolygon.Y = (Unit)(dPosY + "mm");
                        printDocument.Body.Children.Add(renderPolygon);
                    }
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッド
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintPreviewForm));
            this.c1PrintPreviewControl1 = new C1.Win.C1Preview.C1PrintPreviewControl();
            this.printDocument = new C1.C1Preview.C1PrintDocument();
            ((System.ComponentModel.ISupportInitialize)(this.c1PrintPreviewControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1PrintPreviewControl1.PreviewPane)).BeginInit();
            this.c1PrintPreviewControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printDocument)).BeginInit();
            this.SuspendLayout();
            // 
            // c1PrintPreviewControl1
            // 
            this.c1PrintPreviewControl1.AvailablePreviewActions = ((C1.Win.C1Preview.C1PreviewActionFlags)(7467040L));
            this.c1PrintPreviewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1PrintPreviewControl1.Location = new System.Drawing.Point(0, 0);
            this.c1PrintPreviewControl1.Name = "c1PrintPreviewControl1";
            this.c1PrintPreviewControl1.NavigationPanelVisible = false;
            // 
            // c1PrintPreviewControl1.PreviewPane
            // 
            this.c1PrintPreviewControl1.PreviewPane.Continuous = false;
            this.c1PrintPreviewControl1.PreviewPane.Document = this.printDocument;
            this.c1PrintPreviewControl1.PreviewPane.HideMargins = C1.Win.C1Preview.HideMarginsFlags.None;
            this.c1PrintPreviewControl1.PreviewPane.IntegrateExternalTools = true;
            this.c1PrintPreviewControl1.PreviewPane.MaxZoomFactor = 2D;
            this.c1PrintPreviewControl1.PreviewPane.MinZoomFactor = 0.5D;
            this.c1PrintPreviewControl1.PreviewPane.ShowRulers = C1.Win.C1Preview.ShowRulersFlags.None;
            this.c1PrintPreviewControl1.PreviewPane.TabIndex = 0;
            this.c1PrintPreviewControl1.Size = new System.Drawing.Size(1008, 682);
            this.c1PrintPreviewControl1.TabIndex = 0;
            this.c1PrintPreviewControl1.Text = "c1PrintPreviewControl1";
            // 
            // 
            // 
            this.c1PrintPreviewControl1.ToolBars.File.Open.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Open.Image")));
            this.c1PrintPreviewControl1.ToolBars.File.Open.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1PrintPreviewControl1.ToolBars.File.Open.Name = "btnFileOpen";
            this.c1PrintPreviewControl1.ToolBars.File.Open.Size = new System.Drawing.Size(32, 22);
            this.c1PrintPreviewControl1.ToolBars.File.Open.Tag = "C1PreviewActionEnum.FileOpen";
            this.c1PrintPreviewControl1.ToolBars.File.Open.ToolTipText = "ファイルを開く";
            this.c1PrintPreviewControl1.ToolBars.File.Open.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.File.PageSetup.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.PageSetup.Image")));
            this.c1PrintPreviewControl1.ToolBars.File.PageSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1PrintPreviewControl1.ToolBars.File.PageSetup.Name = "btnPageSetup";
            this.c1PrintPreviewControl1.ToolBars.File.PageSetup.Size = new System.Drawing.Size(23, 22);
            this.c1PrintPreviewControl1.ToolBars.File.PageSetup.Tag = "C1PreviewActionEnum.PageSetup";
            this.c1PrintPreviewControl1.ToolBars.File.PageSetup.ToolTipText = "ページ設定";
            this.c1PrintPreviewControl1.ToolBars.File.PageSetup.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.File.Reflow.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Reflow.Image")));
            this.c1PrintPreviewControl1.ToolBars.File.Reflow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1PrintPreviewControl1.ToolBars.File.Reflow.Name = "btnReflow";
            this.c1PrintPreviewControl1.ToolBars.File.Reflow.Size = new System.Drawing.Size(23, 22);
            this.c1PrintPreviewControl1.ToolBars.File.Reflow.Tag = "C1PreviewActionEnum.Reflow";
            this.c1PrintPreviewControl1.ToolBars.File.Reflow.ToolTipText = "リフロー";
            this.c1PrintPreviewControl1.ToolBars.File.Reflow.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.File.Save.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Save.Image")));
            this.c1PrintPreviewControl1.ToolBars.File.Save.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1PrintPreviewControl1.ToolBars.File.Save.Name = "btnFileSave";
            this.c1PrintPreviewControl1.ToolBars.File.Save.Size = new System.Drawing.Size(23, 22);
            this.c1PrintPreviewControl1.ToolBars.File.Save.Tag = "C1PreviewActionEnum.FileSave";
            this.c1PrintPreviewControl1.ToolBars.File.Save.ToolTipText = "ファイルの保存";
            this.c1PrintPreviewControl1.ToolBars.File.Save.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.Image")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.Name = "btnHistoryNext";
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.Size = new System.Drawing.Size(32, 22);
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.Tag = "C1PreviewActionEnum.HistoryNext";
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.ToolTipText = "次の画面";
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.Image")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.Name = "btnHistoryPrev";
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.Size = new System.Drawing.Size(32, 22);
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.Tag = "C1PreviewActionEnum.HistoryPrev";
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.ToolTipText = "前の画面";
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Page.Continuous.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Page.Continuous.Image")));
            this.c1PrintPreviewControl1.ToolBars.Page.Continuous.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1PrintPreviewControl1.ToolBars.Page.Continuous.Name = "btnPageContinuous";
            this.c1PrintPreviewControl1.ToolBars.Page.Continuous.Size = new System.Drawing.Size(23, 22);
            this.c1PrintPreviewControl1.ToolBars.Page.Continuous.Tag = "C1PreviewActionEnum.PageContinuous";
            this.c1PrintPreviewControl1.ToolBars.Page.Continuous.ToolTipText = "連続ページ";
            this.c1PrintPreviewControl1.ToolBars.Page.Continuous.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Page.Facing.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Page.Facing.Image")));
            this.c1PrintPreviewControl1.ToolBars.Page.Facing.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1PrintPreviewControl1.ToolBars.Page.Facing.Name = "btnPageFacing";
            this.c1PrintPreviewControl1.ToolBars.Page.Facing.Size = new System.Drawing.Size(23, 22);
            this.c1PrintPreviewControl1.ToolBars.Page.Facing.Tag = "C1PreviewActionEnum.PageFacing";
            this.c1PrintPreviewControl1.ToolBars.Page.Facing.ToolTipText = "見開きページ";
            this.c1PrintPreviewControl1.ToolBars.Page.Facing.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.Image")));
            this.c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.Name = "btnPageFacingContinuous";
            this.c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.Size = new System.Drawing.Size(23, 22);
            this.c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.Tag = "C1PreviewActionEnum.PageFacingContinuous";
            this.c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.ToolTipText = "連続見開きページ";
            this.c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Page.Single.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Page.Single.Image")));
            this.c1PrintPreviewControl1.ToolBars.Page.Single.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1PrintPreviewControl1.ToolBars.Page.Single.Name = "btnPageSingle";
            this.c1PrintPreviewControl1.ToolBars.Page.Single.Size = new System.Drawing.Size(23, 22);
            this.c1PrintPreviewControl1.ToolBars.Page.Single.Tag = "C1PreviewActionEnum.PageSingle";
            this.c1PrintPreviewControl1.ToolBars.Page.Single.ToolTipText = "単一ページ";
            this.c1PrintPreviewControl1.ToolBars.Page.Single.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Search.CloseSearch.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Search.CloseSearch.Image")));
            this.c1PrintPreviewControl1.ToolBars.Search.CloseSearch.Name = "btnCloseSearch";
            this.c1PrintPreviewControl1.ToolBars.Search.CloseSearch.Size = new System.Drawing.Size(23, 22);
            this.c1PrintPreviewControl1.ToolBars.Search.CloseSearch.Tag = "C1PreviewActionEnum.CloseSearch";
            this.c1PrintPreviewControl1.ToolBars.Search.CloseSearch.ToolTipText = "閉じる";
            this.c1PrintPreviewControl1.ToolBars.Search.CloseSearch.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Search.MatchCase.Name = "btnMatchCase";
            this.c1PrintPreviewControl1.ToolBars.Search.MatchCase.Size = new System.Drawing.Size(60, 22);
            this.c1PrintPreviewControl1.ToolBars.Search.MatchCase.Tag = "C1PreviewActionEnum.MatchCase";
            this.c1PrintPreviewControl1.ToolBars.Search.MatchCase.Text = "一致する";
            this.c1PrintPreviewControl1.ToolBars.Search.MatchCase.ToolTipText = "大文字と小文字を区別して検索";
            this.c1PrintPreviewControl1.ToolBars.Search.MatchCase.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Search.MatchWholeWord.Name = "btnMatchWholeWord";
            this.c1PrintPreviewControl1.ToolBars.Search.MatchWholeWord.Size = new System.Drawing.Size(60, 22);
            this.c1PrintPreviewControl1.ToolBars.Search.MatchWholeWord.Tag = "C1PreviewActionEnum.MatchWholeWord";
            this.c1PrintPreviewControl1.ToolBars.Search.MatchWholeWord.Text = "単語全体";
            this.c1PrintPreviewControl1.ToolBars.Search.MatchWholeWord.ToolTipText = "単語全体に一致する";
            this.c1PrintPreviewControl1.ToolBars.Search.MatchWholeWord.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Search.SearchLabel.Name = "lblSearch";
            this.c1PrintPreviewControl1.ToolBars.Search.SearchLabel.Size = new System.Drawing.Size(37, 22);
            this.c1PrintPreviewControl1.ToolBars.Search.SearchLabel.Tag = "C1PreviewActionEnum.SearchLabel";
            this.c1PrintPreviewControl1.ToolBars.Search.SearchLabel.Text = "検索:";
            this.c1PrintPreviewControl1.ToolBars.Search.SearchLabel.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Search.SearchNext.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Search.SearchNext.Image")));
            this.c1PrintPreviewControl1.ToolBars.Search.SearchNext.Name = "btnSearchNext";
            this.c1PrintPreviewControl1.ToolBars.Search.SearchNext.Size = new System.Drawing.Size(23, 22);
            this.c1PrintPreviewControl1.ToolBars.Search.SearchNext.Tag = "C1PreviewActionEnum.SearchNext";
            this.c1PrintPreviewControl1.ToolBars.Search.SearchNext.ToolTipText = "次を検索";
            this.c1PrintPreviewControl1.ToolBars.Search.SearchNext.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Search.SearchPrevious.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Search.SearchPrevious.Image")));
            this.c1PrintPreviewControl1.ToolBars.Search.SearchPrevious.Name = "btnSearchPrevious";
            this.c1PrintPreviewControl1.ToolBars.Search.SearchPrevious.Size = new System.Drawing.Size(23, 22);
            this.c1PrintPreviewControl1.ToolBars.Search.SearchPrevious.Tag = "C1PreviewActionEnum.SearchPrevious";
            this.c1PrintPreviewControl1.ToolBars.Search.SearchPrevious.ToolTipText = "前を検索";
            this.c1PrintPreviewControl1.ToolBars.Search.SearchPrevious.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Search.SearchText.Name = "txtSearchText";
            this.c1PrintPreviewControl1.ToolBars.Search.SearchText.Size = new System.Drawing.Size(200, 25);
            this.c1PrintPreviewControl1.ToolBars.Search.SearchText.Tag = "C1PreviewActionEnum.SearchText";
            this.c1PrintPreviewControl1.ToolBars.Search.SearchText.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Text.Find.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Text.Find.Image")));
            this.c1PrintPreviewControl1.ToolBars.Text.Find.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1PrintPreviewControl1.ToolBars.Text.Find.Name = "btnFind";
            this.c1PrintPreviewControl1.ToolBars.Text.Find.Size = new System.Drawing.Size(23, 22);
            this.c1PrintPreviewControl1.ToolBars.Text.Find.Tag = "C1PreviewActionEnum.Find";
            this.c1PrintPreviewControl1.ToolBars.Text.Find.ToolTipText = "テキストの検索";
            this.c1PrintPreviewControl1.ToolBars.Text.Find.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Text.Hand.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Text.Hand.Image")));
            this.c1PrintPreviewControl1.ToolBars.Text.Hand.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1PrintPreviewControl1.ToolBars.Text.Hand.Name = "btnHandTool";
            this.c1PrintPreviewControl1.ToolBars.Text.Hand.Size = new System.Drawing.Size(23, 22);
            this.c1PrintPreviewControl1.ToolBars.Text.Hand.Tag = "C1PreviewActionEnum.HandTool";
            this.c1PrintPreviewControl1.ToolBars.Text.Hand.ToolTipText = "ハンドツール";
            this.c1PrintPreviewControl1.ToolBars.Text.Hand.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Text.SelectText.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Text.SelectText.Image")));
            this.c1PrintPreviewControl1.ToolBars.Text.SelectText.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1PrintPreviewControl1.ToolBars.Text.SelectText.Name = "btnSelectTextTool";
            this.c1PrintPreviewControl1.ToolBars.Text.SelectText.Size = new System.Drawing.Size(23, 22);
            this.c1PrintPreviewControl1.ToolBars.Text.SelectText.Tag = "C1PreviewActionEnum.SelectTextTool";
            this.c1PrintPreviewControl1.ToolBars.Text.SelectText.ToolTipText = "テキスト選択ツール";
            this.c1PrintPreviewControl1.ToolBars.Text.SelectText.Visible = false;
            this.c1PrintPreviewControl1.ToolBars.Zoom.ToolTipZoomFactor = null;
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.Image")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.Name = "itemZoomInTool";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.Size = new System.Drawing.Size(153, 22);
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.Tag = "C1PreviewActionEnum.ZoomInTool";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.Text = "ズームインツール";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.ToolTipText = "ズームインツール";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.Image")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.Name = "itemZoomOutTool";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.Size = new System.Drawing.Size(153, 22);
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.Tag = "C1PreviewActionEnum.ZoomOutTool";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.Text = "ズームアウトツール";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.ToolTipText = "ズームアウトツール";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool,
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool});
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.Image")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.Name = "btnZoomTool";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.Size = new System.Drawing.Size(32, 22);
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.Tag = "C1PreviewActionEnum.ZoomInTool";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.ToolTipText = "ズームインツール";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.Visible = false;
            // 
            // PrintPreviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 682);
            this.Controls.Add(this.c1PrintPreviewControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintPreviewForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "運行データの印刷 - ディジタル式運行記録計 利用者ソフト";
            this.Load += new System.EventHandler(this.PrintPreviewForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1PrintPreviewControl1.PreviewPane)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1PrintPreviewControl1)).EndInit();
            this.c1PrintPreviewControl1.ResumeLayout(false);
            this.c1PrintPreviewControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printDocument)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
