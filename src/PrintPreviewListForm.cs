/*
 * Builds and shows an A4 landscape print preview of drive records, with a page header, a
 * page-number footer, one subtotal row per page and a grand total row. The caller sets
 * DriveDataList and SearchCondition before the form loads. The Load handler then calls
 * CreatePrintDocument, reflows the document and hands it to the preview control.
 * CreatePrintDocument creates blank rows in multiples of MaxRowCount and fills them with records
 * sorted by recording start time, summing an Aggregate for each page. It then inserts the heading
 * row, the subtotal rows and the total row. Two helper methods build the header's period text and
 * search condition text from the record list and SearchCondition, and the two fonts are shared by
 * every text object until Dispose releases them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing.Printing;

namespace TaltaNia
{
    /// <summary>
    /// フォーム[検索結果データ一覧の印刷]クラスです。
    /// </summary>
    public partial class PrintPreviewListForm : System.Windows.Forms.Form
    {
        #region メンバー変数
        /// <summary>
        /// Assigned to the header title; the 9-point font below is assigned to the other header
        /// lines, the footer and the table style, and Dispose releases both.
        /// </summary>
        private System.Drawing.Font docTitleFont = new System.Drawing.Font("ＭＳ Ｐゴシック", 18, System.Drawing.FontStyle.Underline);  //タイトル行印字用フォント
        private System.Drawing.Font docFont = new System.Drawing.Font("ＭＳ Ｐゴシック", 9);     //一般行印字用フォント
        #endregion

        #region プロパティー
        /// <summary>運転者データ一覧を取得・設定します。</summary>
        public List<DriveData> DriveDataList { get; set; }
        /// <summary>検索条件を取得・設定します。</summary>
        public SearchCondition SearchCondition { get; set; }
        #endregion

        #region 定数定義
        /// <summary>[列名]印刷テーブルの列を定義します。</summary>
        private enum Columns
        {
            /// <summary>
            /// Each member's numeric value is used directly as a table column index. The
            /// declaration order is therefore the printed column order, and the 13 members are the
            /// number of cells filled in each row.
            /// </summary>
            Number,              //番号
            DriverName,          //運転者名
            CarName,             //車名
            RecStartTimestamp,   //記録開始日時
            RecStopTimestamp,    //記録終了日時
            ReadTimestamp,       //読込日時
            DriveDistance,       //運行距離
            MaxSpeed,            //最高速度
            DriveDaySpan,        //運行日数
            ElapsedTimeSpan,     //前回記録からの経過時間
            RecTimeSpan,      //記録時間
            DriveTimeSpan,       //走行時間
            MaxDriveTimeSpan,    //最大連続走行時間
        }
        /// <summary>
        /// Detail rows per printed page. Each page also gets one subtotal row, so subtotal
        /// positions are computed with MaxRowCount + 1 rows per page.
        /// </summary>
        private const int MaxRowCount = 35;                           //１ページの最大明細行数
        #endregion

        #region 内部構造体定義
        /// <summary>小計用構造体です。</summary>
        private struct Aggregate
        {
            /// <summary>
            /// One value of this struct is kept per page and one more as the grand total. Distance
            /// adds the already rounded per-row values, and the time fields hold whole minutes.
            /// </summary>
            public int DriveDaySpan;       //運行日数小計（日）
            public int RecTimeSpan;   //記録時間小計（分）
            public double DriveDistance;   //運行距離小計（km）
            public int DriveTimeSpan;      //走行時間小計（分）
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 新たなPrintPreviewListFormクラスのインスタンスを初期化します。
        /// </summary>
        public PrintPreviewListForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// リソースをクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The fonts are released whether or not disposing is true. Setting them to null makes
            // a second Dispose call skip this block. docFont is released under the same check
            // because both fonts are created together as fields.
            if (docTitleFont != null)
            {
                docTitleFont.Dispose();
                docTitleFont = null;
                docFont.Dispose();
                docFont = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Loadイベント処理
        /// </summary>
        private void PrintPreviewListForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                Log.MethodStart();
                //印刷文書作成
                CreatePrintDocument();
                // Reflow lays the render objects out into pages. It runs after CreatePrintDocument
                // has added all content and before the document is handed to the preview control.
                doc.Reflow();
                printPreCtrl.Document = doc.Document;
                //印刷プレビュー表示
                printPreCtrl.PreviewPane.UpdatePreview();
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 印刷文書作成処理
        /// </summary>
        private void CreatePrintDocument()
        {
            try
            {
                Log.MethodStart();
                // Clearing first means the document holds only what this call adds, even if
                // content was added before.
                doc.Clear();

                doc.PageLayout.PageSettings.PaperKind = PaperKind.A4;               //用紙サイズ
                doc.PageLayout.PageSettings.Landscape = true;                       //印刷の向き
                doc.PageLayout.PageSettings.TopMargin = "10mm";                     //ページの上方
                doc.PageLayout.PageSettings.BottomMargin = "10mm";                  //ページの下方
                doc.PageLayout.PageSettings.LeftMargin = "10mm";                    //ページの左方【用紙規格最小:6.35mm】
                doc.PageLayout.PageSettings.RightMargin = "0mm";                    //ページの右方

                #region ヘッダー
                // The header is an area whose children are placed by their X and Y offsets. The
                // title sits at the top, the period and the administrator name share the 8 mm
                // line, the print time sits at 234 mm on that line, and the search condition is on
                // the 12 mm line.
                C1.C1Preview.RenderArea header = new C1.C1Preview.RenderArea();
                header.Style.Padding.Left = "10mm";                                 //ヘッダーを左に10mm空ける
                header.Style.Padding.Bottom = "2mm";                                //ヘッダーの下に2mm空ける

                C1.C1Preview.RenderText hederTitle = new C1.C1Preview.RenderText(doc);
                hederTitle.Style.Font = docTitleFont;                               //ヘッダーのタイトルフォント
                header.Children.Add(hederTitle);

                C1.C1Preview.RenderText headerAggregateSpan = new C1.C1Preview.RenderText(doc);
                headerAggregateSpan.Style.Font = docFont;                           //ヘッダーの文字フォント
                headerAggregateSpan.Y = "8mm";
                header.Children.Add(headerAggregateSpan);

                C1.C1Preview.RenderText headerSearchCondition = new C1.C1Preview.RenderText(doc);
                headerSearchCondition.Style.Font = docFont;                         //ヘッダーの文字フォント
                headerSearchCondition.Y = "12mm";
                header.Children.Add(headerSearchCondition);

                C1.C1Preview.RenderText headerAdminName = new C1.C1Preview.RenderText(doc);
                headerAdminName.Style.Font = docFont;                               //ヘッダーの文字フォント
                headerAdminName.X = "70mm";
                headerAdminName.Y = "8mm";
                header.Children.Add(headerAdminName);

                C1.C1Preview.RenderText headerPrintTime = new C1.C1Preview.RenderText(doc);
                headerPrintTime.Style.Font = docFont;                               //ヘッダーの文字フォント
                headerPrintTime.X = "234mm";
                headerPrintTime.Y = "8mm";
                header.Children.Add(headerPrintTime);

                hederTitle.Text = "検索結果データ一覧表　　　";
                // Both helper calls read DriveDataList or SearchCondition, so those properties
                // must be set before the form loads.
                headerAggregateSpan.Text = "集計期間：" + createAggregateSpan();
                headerSearchCondition.Text = "検索条件：" + createSearchCondition();
                // If no administrator is logged in, the null-conditional operator passes null to
                // ChangeBrackets instead of throwing here.
                headerAdminName.Text = "管理者名：" + CommonLib.ChangeBrackets(AdminData.LoginAdminData?.Name);
                // The print time is read once while the document is built, so every page shows the
                // same moment.
                headerPrintTime.Text = "印刷日時：" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

                // As the page layout's header, this area is drawn on every page of the document.
                doc.PageLayout.PageHeader = header;
                #endregion

                #region フッター設定
                C1.C1Preview.RenderText footer = new C1.C1Preview.RenderText(doc);
                // The bracketed PageNo and PageCount tags are replaced by the print document with
                // the current page number and the page total.
                footer.Text = "- [PageNo] / [PageCount] -";
                footer.Style.Font = docFont;
                footer.Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
                doc.PageLayout.PageFooter = footer;
                #endregion

                #region テーブル設定

                //テーブル設定
                C1.C1Preview.RenderTable table = new C1.C1Preview.RenderTable(doc);
                table.Style.GridLines.All = C1.C1Preview.LineDef.Default;                  //グリッドの外線と内線
                table.Style.Font = docFont;                                 //テーブルの文字フォント

                //列の幅設定
                table.Cols[(int)Columns.Number].Width = "50mm";
                table.Cols[(int)Columns.DriverName].Width = "240mm";
                table.Cols[(int)Columns.CarName].Width = "200mm";
                table.Cols[(int)Columns.RecStartTimestamp].Width = "200mm";
                table.Cols[(int)Columns.RecStopTimestamp].Width = "200mm";
                table.Cols[(int)Columns.ReadTimestamp].Width = "200mm";
                table.Cols[(int)Columns.DriveDistance].Width = "100mm";
                table.Cols[(int)Columns.MaxSpeed].Width = "100mm";
                table.Cols[(int)Columns.DriveDaySpan].Width = "50mm";
                table.Cols[(int)Columns.ElapsedTimeSpan].Width = "120mm";
                table.Cols[(int)Columns.RecTimeSpan].Width = "100mm";
                table.Cols[(int)Columns.DriveTimeSpan].Width = "100mm";
                table.Cols[(int)Columns.MaxDriveTimeSpan].Width = "100mm";


                //予め行を生成する（1ページあたりの最大行数に満たない分は、空行を印刷する）
                int pageCount = (DriveDataList.Count - 1) / MaxRowCount + 1;  //印刷ページ数
                // pageCount above is a ceiling division. For example, 70 records give 69 / 35 + 1
                // = 2 pages and 71 records give 70 / 35 + 1 = 3 pages. One row more than pageCount
                // * MaxRowCount is created, for example 71 rows for 2 pages. That extra row stays
                // last through every later insertion.
                int rowCount = (pageCount * MaxRowCount) + 1;
                for (int iDrawRow = 0; iDrawRow < rowCount; iDrawRow++)
                {
                    //行設定
                    table.Rows[iDrawRow].Height = "4mm";                         //行の高さ

                    //列設定
                    for (int iColumns = 0; iColumns < Enum.GetValues(typeof(Columns)).Length; iColumns++)
                    {
                        // Wrapping is turned off in every pre-created cell, so a long name or
                        // timestamp stays on one line. The single space fills the cells that no
                        // record reaches on the last page.
                        table.Cells[iDrawRow, iColumns].Style.WordWrap = false;    //自動改行の禁止
                        table.Cells[iDrawRow, iColumns].Text = " ";
                    }
                }
                // Struct array elements start at zero, one per page. Writing aggregates[row /
                // MaxRowCount].Field below updates the element in place, because an array element
                // of struct type is a variable and not a copy.
                var aggregates = new Aggregate[pageCount];
                var total = new Aggregate();
                // Records are printed in ascending order of recording start time, whatever order
                // the list has. The foreach runs the deferred query once.
                var driveDataList = from d in DriveDataList orderby d.OptionData.RecStartTimestamp select d;
                // row is the zero-based record index before the heading row is inserted. It
                // decides both the printed item number and the page subtotal the record is added
                // to. For example, row 35 prints as item 36 and is summed into aggregates[1].
                int row = 0;
                foreach (var driveData in driveDataList)
                {
                    var optionData = driveData.OptionData;
                    
                    //項
                    table.Cells[row, (int)Columns.Number].Text = (row + 1).ToString();

                    //運転者名
                    var crewData = new CrewData() { Code = optionData.DriverCode, Name = optionData.DriverName };
                    // A CrewData is built from the code and name so that its ToString supplies the
                    // cell text, which then passes through ChangeBrackets.
                    table.Cells[row, (int)Columns.DriverName].Text = CommonLib.ChangeBrackets(crewData.ToString());

                    //車名
                    var carData = new CarData() { Code = optionData.CarCode, Name = optionData.CarName };
                    table.Cells[row, (int)Columns.CarName].Text = CommonLib.ChangeBrackets(carData.ToString(optionData.DigiTachoType));

                    //記録開始日時
                    table.Cells[row, (int)Columns.RecStartTimestamp].Text = optionData.RecStartTimestamp.ToString("yyyy/MM/dd HH:mm:ss");

                    //記録終了日時
                    table.Cells[row, (int)Columns.RecStopTimestamp].Text = optionData.RecStopTimestamp.ToString("yyyy/MM/dd HH:mm:ss");

                    //読込日時
                    table.Cells[row, (int)Columns.ReadTimestamp].Text = optionData.ReadTimestamp.ToString("yyyy/MM/dd HH:mm:ss");

                    //運行距離
                    var distance = Math.Round(optionData.DriveDistance / 100.0, 1, MidpointRounding.AwayFromZero);
                    // distance above divides the raw value by 100 and rounds halves away from zero
                    // to one decimal. For example, 12346 becomes 123.46 and then 123.5. The same
                    // rounded value is printed and summed. The format adds thousands separators
                    // and always shows one decimal, so 1234.5 prints as 1,234.5.
                    table.Cells[row, (int)Columns.DriveDistance].Text = distance.ToString("#,###,##0.0");

                    //最高速度
                    table.Cells[row, (int)Columns.MaxSpeed].Text = (optionData.MaxSpeed / 10).ToString();

                    //運行日数
                    table.Cells[row, (int)Columns.DriveDaySpan].Text = optionData.DriveDaySpan.Days.ToString();

                    //前回記録からの経過時間
                    table.Cells[row, (int)Columns.ElapsedTimeSpan].Text = CommonLib.ConvertTimeFormat((int)optionData.ElapsedTimeSpan.TotalMinutes);

                    //記録時間
                    table.Cells[row, (int)Columns.RecTimeSpan].Text = CommonLib.ConvertTimeFormat((int)optionData.RecTimeSpan.TotalMinutes);

                    //走行時間
                    table.Cells[row, (int)Columns.DriveTimeSpan].Text = CommonLib.ConvertTimeFormat((int)optionData.DriveTimeSpan.TotalMinutes);

                    //最大連続走行時間
                    table.Cells[row, (int)Columns.MaxDriveTimeSpan].Text = CommonLib.ConvertTimeFormat((int)optionData.MaxDriveTimeSpan.TotalMinutes);

                    //小計計算
                    aggregates[row / MaxRowCount].DriveDaySpan += optionData.DriveDaySpan.Days;
                    // Days counts only whole days, and casting TotalMinutes to int drops any
                    // fractional minute, so 90.7 minutes counts as 90. The printed time cells
                    // above use the same truncation.
                    aggregates[row / MaxRowCount].RecTimeSpan += (int)optionData.RecTimeSpan.TotalMinutes;
                    aggregates[row / MaxRowCount].DriveDistance += distance;
                    aggregates[row / MaxRowCount].DriveTimeSpan += (int)optionData.DriveTimeSpan.TotalMinutes;

                    #region 各セル整形
                    //Row 値設定
                    table.Cells[row, (int)Columns.Number].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                    // Numeric columns are right-aligned with 0.5 mm right padding, and timestamps
                    // are centred. This styling is set only on rows that hold a record, so padding
                    // rows keep the table defaults.
                    table.Cells[row, (int)Columns.Number].CellStyle.Padding.Right = "0.5mm";
                    table.Cells[row, (int)Columns.DriverName].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Left;
                    table.Cells[row, (int)Columns.CarName].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Left;
                    table.Cells[row, (int)Columns.RecStartTimestamp].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
                    table.Cells[row, (int)Columns.RecStopTimestamp].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
                    table.Cells[row, (int)Columns.ReadTimestamp].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
                    table.Cells[row, (int)Columns.DriveDistance].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                    table.Cells[row, (int)Columns.DriveDistance].CellStyle.Padding.Right = "0.5mm";
                    table.Cells[row, (int)Columns.MaxSpeed].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                    table.Cells[row, (int)Columns.MaxSpeed].CellStyle.Padding.Right = "0.5mm";
                    table.Cells[row, (int)Columns.DriveDaySpan].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                    table.Cells[row, (int)Columns.DriveDaySpan].CellStyle.Padding.Right = "0.5mm";
                    table.Cells[row, (int)Columns.ElapsedTimeSpan].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                    table.Cells[row, (int)Columns.ElapsedTimeSpan].CellStyle.Padding.Right = "0.5mm";
                    table.Cells[row, (int)Columns.RecTimeSpan].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                    table.Cells[row, (int)Columns.RecTimeSpan].CellStyle.Padding.Right = "0.5mm";
                    table.Cells[row, (int)Columns.DriveTimeSpan].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                    table.Cells[row, (int)Columns.DriveTimeSpan].CellStyle.Padding.Right = "0.5mm";
                    table.Cells[row, (int)Columns.MaxDriveTimeSpan].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                    table.Cells[row, (int)Columns.MaxDriveTimeSpan].CellStyle.Padding.Right = "0.5mm";
                    #endregion

                    row++;
                }

                // Inserting the heading at index 0 moves every detail row down by one, which is
                // why the subtotal positions below are counted with the heading included.
                table.Rows.Insert(0, 1);    //ヘッダー行の挿入
                // Marking row 0 as a header with TableHeaderEnum.All repeats the heading at the
                // top of each page the table spans.
                table.RowGroups[0, 1].Header = C1.C1Preview.TableHeaderEnum.All;       //見出し属性
                table.RowGroups[0, 1].Style.BackColor = System.Drawing.Color.FromArgb(150, 255, 150);   //見出し色
                table.RowGroups[0, 1].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
                table.RowGroups[0, 1].Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Center;
                table.Cells[0, (int)Columns.Number].Text = "項";
                table.Cells[0, (int)Columns.DriverName].Text = "運転者名";
                table.Cells[0, (int)Columns.CarName].Text = "車両名";
                table.Cells[0, (int)Columns.RecStartTimestamp].Text = "記録開始日時";
                table.Cells[0, (int)Columns.RecStopTimestamp].Text = "記録終了日時";
                table.Cells[0, (int)Columns.ReadTimestamp].Text = "読込日時";
                table.Cells[0, (int)Columns.DriveDistance].Text = "運行距離\r\n　　(km)";
                table.Cells[0, (int)Columns.MaxSpeed].Text = "最高速度\r\n　(km/h)";
                table.Cells[0, (int)Columns.DriveDaySpan].Text = "運行\r\n日数";
                table.Cells[0, (int)Columns.ElapsedTimeSpan].Text = "前回記録から\r\nの経過時間";
                table.Cells[0, (int)Columns.RecTimeSpan].Text = "記録時間";
                table.Cells[0, (int)Columns.DriveTimeSpan].Text = "走行時間";
                table.Cells[0, (int)Columns.MaxDriveTimeSpan].Text = "最大連続\r\n走行時間";

                //印刷フッターに小計を印刷する
                for (int page = 1; page <= pageCount; page++)
                {
                    // Page p's subtotal goes at p * 36. For page 1 that is row 36, right after
                    // detail rows 1 to 35. For page 2 it is row 72, after page 1's subtotal at 36
                    // and detail rows 37 to 71.
                    row = page * (MaxRowCount + 1); //行数は[小計行＋明細行]

                    // Keeps the insert index inside the table by falling back to the last row, so
                    // the subtotal would then land just before that row.
                    if(row >= table.Rows.Count)
                    {
                        row = table.Rows.Count - 1; //table.Rows.Countは 0 スタート
                    }

                    // Insert pushes the row now at this index, and every row after it, down by
                    // one. The subtotal row fills only the day, record time, distance and drive
                    // time columns.
                    table.Rows.Insert(row, 1);    //小計行の挿入
                    table.Rows[row].Height = "4mm";                        //行の高さ
                    table.Cells[row, (int)Columns.DriverName].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
                    table.Cells[row, (int)Columns.DriverName].Text = "小　計";
                    table.Cells[row, (int)Columns.DriveDaySpan].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                    table.Cells[row, (int)Columns.DriveDaySpan].CellStyle.Padding.Right = "0.5mm";
                    // Index page - 1 matches the page index row / MaxRowCount that was used while
                    // summing.
                    table.Cells[row, (int)Columns.DriveDaySpan].Text = aggregates[page - 1].DriveDaySpan.ToString();
                    table.Cells[row, (int)Columns.RecTimeSpan].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                    table.Cells[row, (int)Columns.RecTimeSpan].CellStyle.Padding.Right = "0.5mm";
                    table.Cells[row, (int)Columns.RecTimeSpan].Text = CommonLib.ConvertTimeFormat(aggregates[page - 1].RecTimeSpan);
                    table.Cells[row, (int)Columns.DriveDistance].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                    table.Cells[row, (int)Columns.DriveDistance].CellStyle.Padding.Right = "0.5mm";
                    table.Cells[row, (int)Columns.DriveDistance].Text = aggregates[page - 1].DriveDistance.ToString("#,###,##0.0");
                    table.Cells[row, (int)Columns.DriveTimeSpan].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                    table.Cells[row, (int)Columns.DriveTimeSpan].CellStyle.Padding.Right = "0.5mm";
                    table.Cells[row, (int)Columns.DriveTimeSpan].Text = CommonLib.ConvertTimeFormat(aggregates[page - 1].DriveTimeSpan);
                    
                    //合計計算
                    total.DriveDaySpan += aggregates[page - 1].DriveDaySpan;
                    total.RecTimeSpan += aggregates[page - 1].RecTimeSpan;
                    total.DriveDistance += aggregates[page - 1].DriveDistance;
                    total.DriveTimeSpan += aggregates[page - 1].DriveTimeSpan;
                }

                // Inserts a row just before the extra row created at the start. The cells below
                // read Rows.Count - 1 again after the insert, so they refer to that extra last
                // row, which also gets the TableFooterEnum.All setting.
                table.Rows.Insert(table.Rows.Count - 1, 1);  //合計行の挿入
                table.RowGroups[(table.Rows.Count - 1), 1].Footer = C1.C1Preview.TableFooterEnum.All;   //フッター属性
                table.Cells[(table.Rows.Count - 1), (int)Columns.DriverName].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
                table.Cells[(table.Rows.Count - 1), (int)Columns.DriverName].Text = "合　計";
                table.Cells[(table.Rows.Count - 1), (int)Columns.DriveDaySpan].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                table.Cells[(table.Rows.Count - 1), (int)Columns.DriveDaySpan].CellStyle.Padding.Right = "0.5mm";
                table.Cells[(table.Rows.Count - 1), (int)Columns.DriveDaySpan].Text = total.DriveDaySpan.ToString();
                table.Cells[(table.Rows.Count - 1), (int)Columns.RecTimeSpan].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                table.Cells[(table.Rows.Count - 1), (int)Columns.RecTimeSpan].CellStyle.Padding.Right = "0.5mm";
                table.Cells[(table.Rows.Count - 1), (int)Columns.RecTimeSpan].Text = CommonLib.ConvertTimeFormat(total.RecTimeSpan);
                table.Cells[(table.Rows.Count - 1), (int)Columns.DriveDistance].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                table.Cells[(table.Rows.Count - 1), (int)Columns.DriveDistance].CellStyle.Padding.Right = "0.5mm";
                table.Cells[(table.Rows.Count - 1), (int)Columns.DriveDistance].Text = total.DriveDistance.ToString("#,###,##0.0");
                table.Cells[(table.Rows.Count - 1), (int)Columns.DriveTimeSpan].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                table.Cells[(table.Rows.Count - 1), (int)Columns.DriveTimeSpan].CellStyle.Padding.Right = "0.5mm";
                table.Cells[(table.Rows.Count - 1), (int)Columns.DriveTimeSpan].Text = CommonLib.ConvertTimeFormat(total.DriveTimeSpan);

                // The table is added to the body only after all insertions, so the reflow in the
                // Load handler paginates the finished table.
                doc.Body.Children.Add(table);
                #endregion

            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 集計期間の生成
        /// </summary>
        /// <returns>集計期間</returns>
        private string createAggregateSpan()
        {            
            try
            {
                Log.MethodStart();
                // Both bounds come from RecStartTimestamp, so the period runs from the earliest to
                // the latest recording start. Enumerable.Min and Max throw
                // InvalidOperationException on an empty sequence, so DriveDataList must hold at
                // least one record.
                DateTime min = DriveDataList.Min(d => d.OptionData.RecStartTimestamp);
                DateTime max = DriveDataList.Max(d => d.OptionData.RecStartTimestamp);
                // Comparing the short date strings ignores the time of day. Records that started
                // at 08:00 and 17:00 on the same day give a single date instead of a range.
                if (min.ToShortDateString() == max.ToShortDateString())
                {
                    return min.ToString("yyyy年MM月dd日");
                }
                else
                {
                    return min.ToString("yyyy年MM月dd日") + " ～ " + max.ToString("yyyy年MM月dd日");
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 検索条件の生成
        /// </summary>
        /// <returns>検索条件</returns>
        private string createSearchCondition()
        {
            try
            {
                Log.MethodStart();
                string driverName = "(指定しない)";
                // A negative DriverCode means no driver was chosen. Otherwise First throws
                // InvalidOperationException if CrewData.List has no entry with that code.
                if (this.SearchCondition.DriverCode >= 0)
                {
                    driverName = CrewData.List.First(d => d.Code == this.SearchCondition.DriverCode).Name;
                }

                string carName = "(指定しない)";
                // A car filter is recognised by a non-empty CarCode, but the text printed is
                // CarName from the same condition.
                if (!string.IsNullOrEmpty(this.SearchCondition.CarCode))
                {
                    carName = this.SearchCondition.CarName;
                }

                string span = "(指定しない)";
                DateTime beginTimestamp = this.SearchCondition.BeginTimestamp;
                DateTime endTimestamp = this.SearchCondition.EndTimestamp;
                bool enableSearchBegin = this.SearchCondition.EnableSearchBegin;
                bool enableSearchEnd = this.SearchCondition.EnableSearchEnd;
                // There are four cases. Only a begin date gives an open-ended range, only an end
                // date gives a range with no start, both give a range or a single date, and
                // neither keeps the default text.
                if (enableSearchBegin && !enableSearchEnd)   //期間始のみ指定された時
                {
                    span = beginTimestamp.ToString("yyyy年MM月dd日") + " ～ ";
                }
                else if (!enableSearchBegin && enableSearchEnd)  //期間終のみ指定された時
                {
                    span = " ～ " + endTimestamp.ToString("yyyy年MM月dd日");
                }
                else if (enableSearchBegin && enableSearchEnd)  //期間始と終が指定された時
                {
                    // This compares full DateTime values including the time, so the same date with
                    // different times still prints as a range with that date on both sides.
                    if (beginTimestamp == endTimestamp)
                    {
                        span = beginTimestamp.ToString("yyyy年MM月dd日");
                    }
                    else
                    {
                        span = beginTimestamp.ToString("yyyy年MM月dd日") + " ～ " + endTimestamp.ToString("yyyy年MM月dd日");
                    }

                }
                // Only the driver and car names pass through ChangeBrackets; the period text is
                // inserted as built.
                return string.Format("運転者名 {0}  車両名 {1}  日付 {2}", CommonLib.ChangeBrackets(driverName), CommonLib.ChangeBrackets(carName), span);
            }
            finally
            {
                Log.MethodEnd();
            }

        }
        #endregion
    }
}
