using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;


namespace TaltaNia
{
    public partial class DriveDetailForm : BaseForm
    {
        /// <summary>データ修正可能か</summary>
        public bool AllowDataModification { get; set; }

        /// <summary>運行データ</summary>
        public DriveData DriveData { get; set; }

        //画面表示情報の作成クラス
        private GraphData graphData;           //GraphDataクラスの実態

        //停車情報リスト
        private List<StopTimeInfo> stopTimeInfoList;

        // ガイドラインのX座標
        private int positionX = -1;

        /// <summary>1グラフの幅 項目46</summary>
        private const int GraphWidth = 480;

        /// <summary>速度ガイドライン表示の最大速度 項目46</summary>
        private const int MaxSpeed = 1400;

        /// <summary>ガイドライン位置</summary>
        private decimal secondsOfGuideLinePosition = default(decimal);

        /// <summary>表示範囲切替中フラグ</summary>
        private bool isChangingRange;

        /// <summary>
        /// 最高速度時刻取得
        /// </summary>
        private DateTime maxSpeedTimeStamp;

        /// <summary>
        /// 速度グラフ-最高速度X座標
        /// </summary>
        private int mxSpeedIndexX;

        /// <summary>
        /// 速度グラフ-最高速度Y座標
        /// </summary>
        private int maxSpeedIndexY;

        /// <summary>
        /// 最高速度マーク有効・無効フラグ
        /// </summary>
        private bool isEnabledMaxSpeedMark;

        /// <summary>
        /// 速度グラフ-停車停止マーク　座標リスト
        /// </summary>
        private List<Point> stopPositionList;

        /// <summary>
        /// 速度グラフ-停車停止マーク有効無効フラグ
        /// </summary>
        private bool isEnabledStopMark;

        /// <summary>
        /// [IsFontBold](設定) 標準
        /// </summary>
        private Font selectedRdoButtonFont = new Font("ＭＳ Ｐゴシック", 11.0F, FontStyle.Bold);

        /// <summary>
        /// [IsFontRegular](設定) 標準
        /// </summary>
        private Font regularRdoButtonFont = new Font("ＭＳ Ｐゴシック", 11.0F, FontStyle.Regular);

        /// <summary>
        /// ガイドライン：デフォルト設定
        /// </summary>
        private bool isVisibleGuideLine = true;

        /// <summary>
        /// 運行記録画面(保存/印刷) 運行データ 初期化
        /// </summary>
        public DriveDetailForm()
        {
            // Only builds the designer controls. Everything that reads DriveData or
            // AllowDataModification runs in DriveDetailForm_Load, so both properties can be set
            // after construction and before the form is shown.
            InitializeComponent();
        }

        /// <summary>
        /// 運行記録画面(保存/印刷) 破棄
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Designer-owned components, such as the container the context menu was created in,
            // are released only on the disposing path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The two radio-button fonts are created by this form rather than by the designer, so
            // they are disposed here. Setting them to null keeps a second Dispose call from
            // disposing them again.
            if (selectedRdoButtonFont != null)
            {
                selectedRdoButtonFont.Dispose();
                selectedRdoButtonFont = null;
            }

            if (regularRdoButtonFont != null)
            {
                regularRdoButtonFont.Dispose();
                regularRdoButtonFont = null;
            }

            // Base disposal runs last, after this form's own fonts and components are released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// 運行データ(保存/印刷) ロード
        /// </summary>
        private void DriveDetailForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Log.MethodStart and Log.MethodEnd bracket each handler in a try/finally, so the
                // end entry is written even on the early returns below.
                Log.MethodStart();

                // Mouse-wheel range switching is hooked up here rather than in the designer;
                // DriveDetailForm_MouseWheel holds the step order.
                this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.DriveDetailForm_MouseWheel);

                // Each range radio button and its context-menu item point at each other through
                // Tag. selectGraph uses the radio's Tag to tick the matching menu item, and
                // switchDisplayToolStripMenuItem_Click uses the item's Tag to check the radio, so
                // both controls stay in step whichever one is used.
                timeSelect24hRdoBox.Tag = switchDisplay24hToolStripMenuItem;
                timeSelect8hRdoBox.Tag = switchDisplay8hToolStripMenuItem;
                timeSelect12mRdoBox.Tag = switchDisplay12mToolStripMenuItem;
                timeSelect4mRdoBox.Tag = SwitchDisplay4mToolStripMenuItem;
                switchDisplay24hToolStripMenuItem.Tag = timeSelect24hRdoBox;
                switchDisplay8hToolStripMenuItem.Tag = timeSelect8hRdoBox;
                switchDisplay12mToolStripMenuItem.Tag = timeSelect12mRdoBox;
                SwitchDisplay4mToolStripMenuItem.Tag = timeSelect4mRdoBox;
                // The designer starts with the 24-hour radio button checked, so its menu item is
                // ticked here to match. Later switches keep the ticks in step through selectGraph.
                switchDisplay24hToolStripMenuItem.Checked = true;

                //グラフ色設定
                speedLabel.ForeColor = ConfigData.Settings.Color.FontSpeedTitleColor;
                // Each title and unit label takes the configured colour of the series it captions.
                // The panel and each chart's control, chart area and plot area all get the same
                // configured frame background colour.
                speedUnitLabel.ForeColor = ConfigData.Settings.Color.FontSpeedTitleColor;
                distLabel.ForeColor = ConfigData.Settings.Color.FontDistanceTitleColor;
                distUnitLabel.ForeColor = ConfigData.Settings.Color.FontDistanceTitleColor;
                revoLabel.ForeColor = ConfigData.Settings.Color.FontEngineTitleColor;
                revoUnitLabel.ForeColor = ConfigData.Settings.Color.FontEngineTitleColor;
                this.graphPanel.BackColor = ConfigData.Settings.Color.GraphFrameBackColor;
                this.speedGraphL.BackColor = ConfigData.Settings.Color.GraphFrameBackColor;
                this.speedGraphL.ChartArea.Style.BackColor = ConfigData.Settings.Color.GraphFrameBackColor;
                this.speedGraphL.ChartArea.PlotArea.BackColor = ConfigData.Settings.Color.GraphFrameBackColor;
                this.distGraphL.BackColor = ConfigData.Settings.Color.GraphFrameBackColor;
                this.distGraphL.ChartArea.Style.BackColor = ConfigData.Settings.Color.GraphFrameBackColor;
                this.distGraphL.ChartArea.PlotArea.BackColor = ConfigData.Settings.Color.GraphFrameBackColor;
                this.revoGraphL.BackColor = ConfigData.Settings.Color.GraphFrameBackColor;
                this.revoGraphL.ChartArea.Style.BackColor = ConfigData.Settings.Color.GraphFrameBackColor;
                this.revoGraphL.ChartArea.PlotArea.BackColor = ConfigData.Settings.Color.GraphFrameBackColor;
           
                // GraphData must exist before setupDriveInfoArea runs. Filling the date list
                // selects the first date, and that redraws the charts through graphData.
                graphData = new GraphData(this.DriveData);  // 運行データの表示情報を保持するクラスのインスタンス化（コンストラクタ は 運行データを保持している必要がある）
                // Loads the measurement data that every chart, readout and day summary below reads
                // from.
                var retV = graphData.ReadMeasurementData();        // 計測データファイルから1秒毎のデータ取得
                if (retV.ReturnCode != ErrorCode.Success) // データ展開失敗　:　1021.ディジタル式運行記録計からのデータ読み取りに失敗しました。再度読み込みを行ってください。
                {
                    // Failure mapping: ReadFailure shows 1021, NotFoundData and ExpandFailure show
                    // 1018, and any other code keeps 9999. The application then exits and the rest
                    // of Load is skipped.
                    var messageId = "9999";
                    switch (retV.ReturnCode)
                    {
                        case ErrorCode.ReadFailure: messageId = "1021"; break;    // 読み取り ERROR　:　1021.ディジタル式運行記録計からのデータ読み取りに失敗しました。再度読み込みを行ってください。
                        case ErrorCode.NotFoundData:
                        case ErrorCode.ExpandFailure: messageId = "1018"; break; // データ展開 ERROR　:　1018.予期しない障害が発生しました。運用窓口にご連絡ください。
                    }
                    Message.Show(messageId, Constants.DisplayID.DriveDetailForm, retV.OriginReturnLocation.ClassID, retV.OriginReturnLocation.FileLineNumber, MessageBoxButtons.OK);
                    System.Windows.Forms.Application.Exit(); 
                    return;
                }

                //停車と停止-データ
                stopTimeInfoList = new List<StopTimeInfo>();

                // Stop periods are collected by chaining searches. Each GetStopTime call starts
                // where the previous stop ended, the first call starts at the record start, and
                // the first non-success result ends the loop. The list feeds the stop marks on
                // screen and is handed to the print preview.
                var startTime = DriveData.OptionData.RecStartTimestamp;
                do
                {
                    ReturnValue<StopTimeInfo> retV2 = graphData.GetStopTime(startTime);
                    if (retV2.ReturnCode != ErrorCode.Success)
                    {
                        break; // 見つからない場合は終了
                    }

                    stopTimeInfoList.Add(retV2.Value);
                    startTime = retV2.Value.EndTimestamp; // 次の検索位置

                } while (true);


                // Fills the detail panel and the date list. Selecting the first date inside it
                // triggers the first chart draw, where the guide line defaults to the centre
                // column 240 because positionX is still -1.
                setupDriveInfoArea();  // 運行情報表示処理 ＋ 運転者名選択処理

                // Moving the guide scroll bar from 0 to the centre column 240 fires
                // guideLineScrollBar_ValueChanged. isChangingRange is false here, so that handler
                // sets positionX and redraws instead of reverting the move.
                this.guideLineScrollBar.Value = 240;
                // The 24-hour range shows the whole day and never scrolls, so the range scroll bar
                // starts hidden. selectGraph shows it for the other three ranges.
                graphScrollBar.Visible = false;

                // 印刷プレビュー作成中のメッセージ非表示
                msgLabel.Visible = false;

            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// Asks whether to save only when Save is enabled, which happens once a crew, car or area
        /// button's text has changed since loading or the last save. Otherwise the form closes
        /// without a prompt.
        /// </summary>
        private void DriveDetailForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                Log.MethodStart();

                //保存が有効でなかった場合は何もしない
                if (!saveButton.Enabled)
                {
                    // Save is disabled after loading and after every successful save, so this
                    // return covers both an unchanged form and one that was already saved.
                    return;
                    
                }

                // Yes saves when the input is valid, No closes without saving, and Cancel keeps
                // the form open. If validation or the save fails, closing is cancelled.
                switch (Message.Show("1008", Constants.DisplayID.DriveDetailForm, MessageBoxButtons.YesNoCancel, 1))
                {
                    case DialogResult.Yes:
                        Log.TraceLog.Write("保存確認ではいボタン押下", 1);
                        // validate runs first and || stops on its failure, so updateDriveData
                        // never reads a missing driver Tag. A failure in either one keeps the form
                        // open.
                        if (!validate() || !updateDriveData())
                        {
                            e.Cancel = true;
                            return;

                        }
                        break;

                    case DialogResult.No:
                        Log.TraceLog.Write("保存確認でいいえボタン押下", 1);

                        break;

                    case DialogResult.Cancel:
                        Log.TraceLog.Write("保存確認でキャンセルボタン押下", 1);
                        e.Cancel = true;
                        return; 
                }
            }
            finally
            {
                Log.MethodEnd();

            }
        }
        /// <summary>
        /// 運行記録画面(保存/印刷) マウスホイール アクション
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DriveDetailForm_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                Log.MethodStart();

                // A negative delta (wheel turned toward the user) steps to the next finer range,
                // 24 h to 8 h to 12 min to 4 min; any other delta steps back toward 24 h. At
                // either end nothing changes. Checking a radio button runs rdoBox_CheckedChanged,
                // which switches and redraws.
                if (e.Delta < 0)
                {
                    if (timeSelect4mRdoBox.Checked)
                    {
                        return;
                    }
                    else if (timeSelect12mRdoBox.Checked)
                    {
                        timeSelect4mRdoBox.Checked = true;
                    }
                    else if (timeSelect8hRdoBox.Checked)
                    {
                        timeSelect12mRdoBox.Checked = true;
                    }
                    else if (timeSelect24hRdoBox.Checked)
                    {
                        timeSelect8hRdoBox.Checked = true;
                    }
                }
                else
                {
                    if (timeSelect24hRdoBox.Checked)
                    {
                        return;
                    }
                    else if (timeSelect8hRdoBox.Checked)
                    {
                        timeSelect24hRdoBox.Checked = true;
                    }
                    else if (timeSelect12mRdoBox.Checked)
                    {
                        timeSelect8hRdoBox.Checked = true;
                    }
                    else if (timeSelect4mRdoBox.Checked)
                    {
                        timeSelect12mRdoBox.Checked = true;
                    }
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }
        /// <summary>
        /// 運行記録画面（保存/印刷）運転者名称 押下
        ///  - 運転者名称　表示画面
        /// </summary>
        private void driverButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart();

                // The button's Tag holds the currently chosen CrewData. It is null when the stored
                // driver code was out of range, and it is passed to the dialog as the starting
                // selection.
                var crew = (sender as Button).Tag as CrewData;

                using (ChangeForm form = new ChangeForm(DisplayType.ChangeDriver))
                {
                    form.ChangeCrewData = crew;

                    var rslt = form.ShowDialog();
                    //OKを選択された場合は戻ってきたデータをコントロールに連携
                    if (rslt != DialogResult.OK)
                    {
                        return;  // キャンセルの場合は何もせずに終了
                    }
                    // On OK the dialog's choice replaces both Text and Tag. Changing Text fires
                    // button_TextChanged, which enables Save; picking the same driver again leaves
                    // Text, and therefore Save, unchanged.
                    crew = form.ChangeCrewData;

                    //OKが押された時は、ChangeFormからの戻り値を設定
                    driverButton.Text = crew.ToString();
                    driverButton.Tag = crew;
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 運行記録画面（保存/印刷）同乗者名称 押下
        ///  - 同乗者名称　表示画面
        /// </summary>
        private void assistantButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart();
        
                // Unlike the driver, the assistant may be cleared. A null result is kept as a null
                // Tag, which updateDriveData stores as code -1 with an empty name.
                var crew = (sender as Button).Tag as CrewData;

                using (ChangeForm form = new ChangeForm(DisplayType.ChangeFellowPassenger))
                {
                    form.ChangeCrewData = crew;
                    var rslt = form.ShowDialog();

                    if (rslt != DialogResult.OK)
                    {
                        return; // キャンセルの場合は何もせずに終了
                    }
                    crew = form.ChangeCrewData;
                   
                    assistantButton.Tag = crew;
                    
                    // The placeholder only supplies display text for the cleared case; the Tag
                    // assigned above stays null.
                    if (crew == null)
                    {
                        crew = new CrewData { Code = -1, Name = string.Empty }; // 無しの場合の設定　コードは -1 で登録
                    }

                   assistantButton.Text = crew.ToString();
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 運行記録画面（保存/印刷）車両名称 押下
        ///  - 車両名称　表示画面
        /// </summary>
        private void carButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart();

                var car = (sender as Button).Tag as CarData;

                // A car whose code lies outside the range allowed for this recorder type cannot be
                // changed here: message 1047 is shown and the dialog is not opened. A null Tag
                // skips the check.
                var rangeError = car != null && !CarData.CheckCodeRange(car.Code, DriveData.OptionData.DigiTachoType);
                if (rangeError)
                {
                    Message.Show("1047", Constants.DisplayID.DriveDetailForm, MessageBoxButtons.OK, 1);
                    return;
                }

                using (ManagementForm form = new ManagementForm(DisplayType.ChangeCar))
                {
                    // The car choice comes from a ManagementForm in car-change mode that starts on
                    // the current car.
                    form.ChangeCarData = car;
                    var rslt = form.ShowDialog();


                    if (rslt != DialogResult.OK)
                    {
                        return;  // キャンセルの場合は何もせずに終了
                    }

                    car = form.ChangeCarData;

                    // Car text is formatted for the recorder type, the same way setupDriveInfoArea
                    // formats it.
                    carButton.Text = car.ToString(DriveData.OptionData.DigiTachoType);
                    carButton.Tag = car;
                }

            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 運行記録画面（保存/印刷）地区 押下
        /// </summary>
        private void area_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart();

                // One handler serves all eight area buttons, and sender identifies which button's
                // Tag and Text to update.
                var button = sender as Button;
                var area = button.Tag as AreaData;

                using (ChangeForm form = new ChangeForm(DisplayType.ChangeArea))
                {
                    form.ChangeAreaData = area;
                    var rslt = form.ShowDialog();
                    //OKを選択された場合は戻ってきたデータをコントロールに連携

                    if (rslt != DialogResult.OK)
                    {
                        return; // キャンセルの場合は何もせずに終了
                    }

                    area = form.ChangeAreaData;

                    button.Tag = area;
                    // A cleared area keeps a null Tag, which is saved later as code -1, and shows
                    // the text of an empty placeholder.
                    if (area == null)
                    {
                        area = new AreaData { Code = -1, Name = string.Empty };
                    }
                    button.Text = area.ToString();
                }
            }
            finally
            {
                Log.MethodEnd();
            }

        }
       

        /// <summary>
        /// 印刷ボタン押下
        /// 印刷プレビュー表示
        /// </summary>
        private void printButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart();
                // Unsaved edits must be saved before printing. Cancel stops the print, and a
                // failed validation or save also stops it.
                if (saveButton.Enabled)
                {
                    switch (Message.Show("1008", Constants.DisplayID.DriveDetailForm, MessageBoxButtons.OKCancel, 1))
                    {
                        case System.Windows.Forms.DialogResult.OK:
                            Log.TraceLog.Write("保存確認でOKボタン押下", 1);
                            if (!validate() || !updateDriveData())
                            {
                                return;
                            }
                            break;
                        case System.Windows.Forms.DialogResult.Cancel:
                            Log.TraceLog.Write("保存確認でキャンセルボタン押下", 1);
                            return;
                    }
                    // Disabling Save after a successful save also means closing the form no longer
                    // prompts.
                    saveButton.Enabled = false; // 保存ボタンを無効

                }
                // The print mode starts from the range currently on screen. FourMinute is the
                // fall-through when none of the other three radio buttons is checked.
                GraphData.GraphMode mode = GraphData.GraphMode.FourMinute;

                if (timeSelect24hRdoBox.Checked)
                {
                    mode = GraphData.GraphMode.TwentyFourHour;
                }
                else if (timeSelect8hRdoBox.Checked)
                {
                    mode = GraphData.GraphMode.EightHour;
                }
                else if (timeSelect12mRdoBox.Checked)
                {
                    mode = GraphData.GraphMode.TwelveMinute;
                }
                // The wait cursor is reset in finally on every path, including when the print-mode
                // dialog is cancelled.
                this.Cursor = Cursors.WaitCursor;

                DateTime day = DateTime.MinValue;
                List<Tuple<string, DateTime>> drivedateList = new List<Tuple<string, DateTime>>();
                // Every date in the list is passed as its yyyy/MM/dd text together with the parsed
                // DateTime. The dialog starts on the date currently shown, and the mode and date
                // chosen there override the screen's.
                foreach (string date in dateSelectCmbBox.Items)
                {
                    drivedateList.Add(Tuple.Create<string,DateTime>(date, DateTime.Parse(date)));
                }
                using (PrintModeForm printModeForm = new PrintModeForm())
                {
                    printModeForm.Mode = mode;
                    printModeForm.DriveDateList = drivedateList;
                    printModeForm.SelectPrintDate = DateTime.Parse(dateSelectCmbBox.Text);

                    if (printModeForm.ShowDialog() != DialogResult.OK)
                    {
                        this.Cursor = Cursors.Default;
                        return;
                    }

                    mode = printModeForm.Mode;
                    day = printModeForm.SelectPrintDate;
                }

                // プレビュー作成中のメッセージ表示 START
                msgLabel.Visible = true;
                // Refresh paints the waiting message at once instead of at the next paint cycle,
                // so it is visible while the preview is being prepared.
                this.Refresh();
                
                // 印刷プレビュー起動
                using (PrintPreviewForm printPreview = new PrintPreviewForm())
                {
                    printPreview.Mode = mode;
                    // The preview is given this form's GraphData instance and stop list rather
                    // than new ones, together with the range and day chosen in the dialog.
                    printPreview.PrintDriveData = this.DriveData;
                    printPreview.PrintGraphData = graphData;
                    printPreview.StopTimeInfoList = this.stopTimeInfoList;
                    printPreview.SelectedDate = day;

                    printPreview.ShowDialog();
                }
            }
            finally
            {
                // プレビュー作成中のメッセージ表示 END
                msgLabel.Visible = false;

                // msgLabel and the cursor are restored on every path, including the early returns
                // and exceptions.
                this.Cursor = Cursors.Default;
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 運行情報　表示 初期化
        /// </summary>
        private void clearDriveInfoAreaTexts()
        {
            try
            {
                Log.MethodStart();

                // Every detail label and button is emptied first, so the designer's sample texts
                // (dates, distances, names) cannot remain visible if OptionData is missing.
                driverLabel.Text = string.Empty;
                driverButton.Text = string.Empty;
                assistantLabel.Text = string.Empty;
                assistantButton.Text = string.Empty;
                carLabel.Text = string.Empty;
                carButton.Text = string.Empty;
                digiIdLabel.Text = string.Empty;
                recStartLabel.Text = string.Empty;
                recEndLabel.Text = string.Empty;
                recTimeLabel.Text = string.Empty;
                driveDistanceLabel.Text = string.Empty;
                driveTimeLabel.Text = string.Empty;
                maxSpeedLabel.Text = string.Empty;
                maxDriveTimeLabel.Text = string.Empty;
                area1Label.Text = string.Empty;
                area2Label.Text = string.Empty;
                area3Label.Text = string.Empty;
                area4Label.Text = string.Empty;
                area5Label.Text = string.Empty;
                area6Label.Text = string.Empty;
                area7Label.Text = string.Empty;
                area8Label.Text = string.Empty;

                area1Button.Text = string.Empty;
                area2Button.Text = string.Empty;
                area3Button.Text = string.Empty;
                area4Button.Text = string.Empty;
                area5Button.Text = string.Empty;
                area6Button.Text = string.Empty;
                area7Button.Text = string.Empty;
                area8Button.Text = string.Empty;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 運行情報　表示 可視・非可視
        /// </summary>
        private void updateDriveInfoAreaVisibilities()
        {
            try
            {
                Log.MethodStart();

                // Read-only mode shows the labels. Edit mode shows the buttons in the same places
                // instead, together with Save and the attention message about setting the driver.
                driverLabel.Visible = !AllowDataModification;
                driverButton.Visible = AllowDataModification;
                assistantLabel.Visible = !AllowDataModification;
                assistantButton.Visible = AllowDataModification;
                carLabel.Visible = !AllowDataModification;
                carButton.Visible = AllowDataModification;
                area1Label.Visible = !AllowDataModification;
                area2Label.Visible = !AllowDataModification;
                area3Label.Visible = !AllowDataModification;
                area4Label.Visible = !AllowDataModification;
                area5Label.Visible = !AllowDataModification;
                area6Label.Visible = !AllowDataModification;
                area7Label.Visible = !AllowDataModification;
                area8Label.Visible = !AllowDataModification;
                area1Button.Visible = AllowDataModification;


                area2Button.Visible = AllowDataModification;
                area3Button.Visible = AllowDataModification;
                area4Button.Visible = AllowDataModification;
                area5Button.Visible = AllowDataModification;
                area6Button.Visible = AllowDataModification;
                area7Button.Visible = AllowDataModification;
                area8Button.Visible = AllowDataModification;


                saveButton.Visible = AllowDataModification;
                LblAttentionMsg.Visible = AllowDataModification;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 運行情報　表示
        /// </summary>
        private void setupDriveInfoArea()
        {
            try
            {
                Log.MethodStart();

                // 初期化
                this.clearDriveInfoAreaTexts();
                this.updateDriveInfoAreaVisibilities();

                //operationDataが取得できていない場合は何もしない
                if (this.DriveData.OptionData == null)
                {
                    // Without OptionData the panel stays empty and the date list is never filled,
                    // so no chart is drawn either.
                    return;
                }
                OptionData dataInfo = this.DriveData.OptionData;

                // The driver's Tag is set only for a code within CrewData's range. An out-of-range
                // driver keeps its text but gets a null Tag, so validate blocks saving until a
                // driver is chosen.
                CrewData crewData = new CrewData { Code = dataInfo.DriverCode, Name = dataInfo.DriverName };

                this.driverLabel.Text = crewData.ToString();
                this.driverButton.Text = crewData.ToString();
                this.driverButton.Tag = CrewData.CheckCodeRange(dataInfo.DriverCode) ? crewData : null;

                // The same rule applies to the assistant, but a null assistant Tag is valid and is
                // saved as code -1.
                crewData = new CrewData { Code = dataInfo.AssistantCode, Name = dataInfo.AssistantName };
                this.assistantLabel.Text = crewData.ToString();
                this.assistantButton.Text = crewData.ToString();
                this.assistantButton.Tag = CrewData.CheckCodeRange(dataInfo.AssistantCode) ? crewData : null;

                var carData = new CarData { Code = dataInfo.CarCode, Name = dataInfo.CarName };
                carLabel.Text = carData.ToString(dataInfo.DigiTachoType);
                carButton.Text = carData.ToString(dataInfo.DigiTachoType);
                // The car Tag is always set, which updateDriveData relies on when it reads
                // carData.Code.
                carButton.Tag = carData;

                // An invalid recorder ID shows message 1022 but does not stop loading; the ID is
                // still converted and displayed.
                if (!DigiTachoUtils.IsValidDigiTachoID(dataInfo.DigiTachoID))
                {
                    Message.Show("1022", Constants.DisplayID.DriveDetailForm, MessageBoxButtons.OK, 1);
                }
                this.digiIdLabel.Text = DigiTachoUtils.ConvertDigitachoIDToString(dataInfo.DigiTachoID);
                

                //記録開始(ポップアップ4.)
                recStartLabel.Text = dataInfo.RecStartTimestamp.ToString("yyyy/MM/dd HH:mm:ss.f");

                //記録終了ポップアップ(ポップアップ5.)
                recEndLabel.Text = dataInfo.RecStopTimestamp.ToString("yyyy/MM/dd HH:mm:ss.f");

                //記録時間ポップアップ(ポップアップ6.)
                this.recTimeLabel.Text = CommonLib.TimespanToString(dataInfo.RecTimeSpan);

                // 運行距離ポップアップ(ポップアップ8)
                this.driveDistanceLabel.Text = Math.Round(dataInfo.DriveDistance / 100.0, 1, MidpointRounding.AwayFromZero).ToString("0.0") + "km";

                // 走行時間                       
                if (dataInfo.RecTimeSpan < dataInfo.DriveTimeSpan)
                {
                    // A recorded span shorter than the drive span wins. For example, a record time
                    // of 9:37 with a drive time of 9:40 shows 9:37.
                    driveTimeLabel.Text = CommonLib.TimespanToString(dataInfo.RecTimeSpan);  // 記録時間以上の場合は記録時間とする(ポップアップ9)
                }
                else
                {
                    driveTimeLabel.Text = CommonLib.TimespanToString(dataInfo.DriveTimeSpan);
                }

                // 最高速度  (ポップアップ10)
                this.maxSpeedLabel.Text = (dataInfo.MaxSpeed / 10).ToString() + "km/h";

                // 最大連続走行時間 (ポップアップ11)
                if (dataInfo.RecTimeSpan < dataInfo.MaxDriveTimeSpan)
                {
                    maxDriveTimeLabel.Text = CommonLib.TimespanToString(dataInfo.RecTimeSpan);  // 記録時間以上の場合は記録時間とする
                }
                else
                {
                    maxDriveTimeLabel.Text = CommonLib.TimespanToString(dataInfo.MaxDriveTimeSpan);
                }
                

                {
                    // Area slots use -1 as "no area". Such a slot shows the placeholder text and
                    // gets a null Tag, and updateDriveData writes a null Tag back as -1 with an
                    // empty name.
                    var areaData = new AreaData { Code = dataInfo.AreaCode1, Name = dataInfo.AreaName1 };
                    this.area1Label.Text = areaData.ToString();
                    this.area1Button.Text = areaData.ToString();
                    this.area1Button.Tag = dataInfo.AreaCode1 == -1 ? null : areaData;
                }
                {
                    var areaData = new AreaData { Code = dataInfo.AreaCode2, Name = dataInfo.AreaName2 };
                    this.area2Label.Text = areaData.ToString();
                    this.area2Button.Text = areaData.ToString();
                    this.area2Button.Tag = dataInfo.AreaCode2 == -1 ? null : areaData;
                }
                {
                    var areaData = new AreaData { Code = dataInfo.AreaCode3, Name = dataInfo.AreaName3 };
                    this.area3Label.Text = areaData.ToString();
                    this.area3Button.Text = areaData.ToString();
                    this.area3Button.Tag = dataInfo.AreaCode3 == -1 ? null : areaData;
                }
                {
                    var areaData = new AreaData { Code = dataInfo.AreaCode4, Name = dataInfo.AreaName4 };
                    this.area4Label.Text = areaData.ToString();
                    this.area4Button.Text = areaData.ToString();
                    this.area4Button.Tag = dataInfo.AreaCode4 == -1 ? null : areaData;
                }
                {
                    var areaData = new AreaData { Code = dataInfo.AreaCode5, Name = dataInfo.AreaName5 };
                    this.area5Label.Text = areaData.ToString();
                    this.area5Button.Text = areaData.ToString();
                    this.area5Button.Tag = dataInfo.AreaCode5 == -1 ? null : areaData;
                }
                {
                    var areaData = new AreaData { Code = dataInfo.AreaCode6, Name = dataInfo.AreaName6 };
                    this.area6Label.Text = areaData.ToString();
                    this.area6Button.Text = areaData.ToString();
                    this.area6Button.Tag = dataInfo.AreaCode6 == -1 ? null : areaData;
                }
                {
                    var areaData = new AreaData { Code = dataInfo.AreaCode7, Name = dataInfo.AreaName7 };
                    this.area7Label.Text = areaData.ToString();
                    this.area7Button.Text = areaData.ToString();
                    this.area7Button.Tag = dataInfo.AreaCode7 == -1 ? null : areaData;
                }
                {
                    var areaData = new AreaData { Code = dataInfo.AreaCode8, Name = dataInfo.AreaName8 };
                    this.area8Label.Text = areaData.ToString();
                    this.area8Button.Text = areaData.ToString();
                    this.area8Button.Tag = dataInfo.AreaCode8 == -1 ? null : areaData;
                }


                // 表示データ選択
                this.setSelectDateDisplay();

                // Setting the button texts above fired button_TextChanged and enabled Save, so
                // Save is turned off again once the initial values are in place.
                saveButton.Enabled = false;

            }
            finally
            {
                Log.MethodEnd();
            }
        }
        /// <summary>
        /// 運行記録画面(保存/印刷) 保存 ボタン
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart();

                // Save uses the same validate-then-update order as closing and printing, and
                // disables itself only when both succeed.
                if (!validate() || !updateDriveData())
                {
                    return;
                }
                saveButton.Enabled = false;

            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 表示データ選択
        /// </summary>
        private void setSelectDateDisplay()
        {
            try
            {
                Log.MethodStart();
                // The list gets one yyyy/MM/dd entry per calendar day from the record start to the
                // record stop, dateDiff + 1 entries in all; a dateDiff of 1 lists the start date
                // and the next day. Printing, drawing and the day summary parse these strings back
                // into dates, so the format must stay parseable.
                dateSelectCmbBox.Items.Clear();

                DateTime recStartTimestamp = DriveData.OptionData.RecStartTimestamp;
                DateTime recStopTimestamp = DriveData.OptionData.RecStopTimestamp;

                int dateDiff = CommonLib.DateDiff(recStartTimestamp, recStopTimestamp);               
                for (var i = 0; i <= dateDiff; i++) 
                {
                    dateSelectCmbBox.Items.Add(recStartTimestamp.AddDays(i).ToString("yyyy/MM/dd"));
                }
                // After Clear the index is -1, so selecting 0 changes the selection. That fires
                // dateSelectCmbBox_SelectedIndexChanged, which draws the first day.
                dateSelectCmbBox.SelectedIndex = 0;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// CheckedChanged fires for both the newly checked and the unchecked radio button. Only the
        /// checked one goes on, so selectGraph runs once per switch.
        /// </summary>
        private void rdoBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart();

                if (((sender as RadioButton)).Checked == false)
                {
                    return; 
                }

                //ここで選択されたRadioButtonに対して、切り替える
                selectGraph(sender as RadioButton);
            }
            finally
            {
                Log.MethodEnd();
            }
        }



        /// <summary>
        /// [IsGraphL(設定)] 速度グラフ 表示
        ///  選択したラジオボックスに応じて、表示設定をする
        ///   24時間表示/8時間表示/12分間表示/4分間表示/グラフ表示
        /// </summary>
        /// <param name="selectRdoBox"></param>
        private void selectGraph(RadioButton selectRdoBox)
        {
            try
            {
                Log.MethodStart(selectRdoBox);

                // ガイドライン位置を保持（グラフリサイズに伴うガイドライン位置を移動させないため)
                decimal tempSecondsOfGuideLinePosition = secondsOfGuideLinePosition;

                // [標準使用] ラジオボタンリストー初期化設定
                var rdoBoxList = new List<RadioButton>();
                // These are the four range buttons. The selected one gets the bold font and a
                // ticked menu item, and the other three get the regular font and unticked items.
                rdoBoxList.Add(timeSelect24hRdoBox);
                rdoBoxList.Add(timeSelect8hRdoBox);
                rdoBoxList.Add(timeSelect12mRdoBox);
                rdoBoxList.Add(timeSelect4mRdoBox);

                // [標準使用] ラジオボタン 使用設定
                selectRdoBox.Font = selectedRdoButtonFont;
                (selectRdoBox.Tag as ToolStripMenuItem).Checked = true;
                foreach (RadioButton rdoBox in rdoBoxList)
                {
                    if (rdoBox.Equals(selectRdoBox))
                    {
                        continue;
                    }
                    rdoBox.Font = regularRdoButtonFont;
                    (rdoBox.Tag as ToolStripMenuItem).Checked = false;
                }

                // 24時間表示
                if (selectRdoBox.Name == timeSelect24hRdoBox.Name)
                {
                    // In the 24-hour range one pixel is 86400 / 480 = 180 s and there is no
                    // horizontal scrolling. The loop finds the pixel whose start is at or before
                    // the guide seconds: 45100 s lies between pixel 250 (45000 s) and pixel 251
                    // (45180 s), giving 250. Past pixel 479's start (86220 s) without an exact
                    // match, the loop ends and positionX keeps its previous value.
                    decimal graphTickSecond = 24 * 60 * 60 / (decimal)GraphWidth;  // 24時間 x 60分 x 60秒 / 480

                    // ガイドラインの位置を元に 表示位置 計算
                    for (int i = 0; i < GraphWidth; i++)
                    {
                        var seconds = graphTickSecond * i;
                        if (secondsOfGuideLinePosition == seconds)
                        {
                            positionX = i;
                            break;
                        }
                        else if (secondsOfGuideLinePosition < seconds)
                        {
                            positionX = i - 1;
                            break;
                        }
                    }

                    // Clamps the column to 0–479, the range the guide scroll bar accepts.
                    if (positionX < 0)
                    {
                        positionX = 0;
                    }
                    else if (positionX >= GraphWidth)
                    {
                        positionX = GraphWidth - 1;
                    }

                    // From here until showDigiGraph's finally, isChangingRange makes
                    // guideLineScrollBar_ValueChanged (which graphScrollBar shares) put the guide
                    // scroll bar back to the new positionX instead of redrawing. Setting the
                    // scroll bars below therefore does not draw from a half-updated state.
                    isChangingRange = true;

                    // 表示グラフの先頭位置 
                    graphScrollBar.Value = 0;

                    // ガイドライン:表示
                    this.guideLineScrollBar.Value = positionX; // 保持したガイドライン位置を設定
                    this.graphScrollBar.Visible = false;
                }
                // 8時間表示
                else if (selectRdoBox.Name == timeSelect8hRdoBox.Name)
                {
                    // In the 8-hour range one pixel is 28800 / 480 = 60 s, and the window can
                    // start at any whole hour from 0 to 16. The outer loop tries window starts i
                    // until one contains the guide seconds. The inner loop finds the pixel as in
                    // the 24-hour case, with seconds = 60·j + 3600·i.
                    decimal graphTickSecond = 8 * 60 * 60 / (decimal)GraphWidth; // 8時間 x 60分 x 60秒 / 480

                    // 初期のスクロールバーの位置を指定
                    int convertCount = 0;
                    int seconds = 0;
                    int i;

                    // ガイドライン位置：位置設定
                    for (i = 0; i <= 16; i++)
                    {
                        for (int j = 0; j < GraphWidth; j++)
                        {
                            seconds = (int)graphTickSecond * j;    // 位置毎
                            seconds += i * (int)graphTickSecond * 60; // 左スクロール移動分の時間を加算
                            if (secondsOfGuideLinePosition == seconds)
                            {
                                positionX = j;
                                break;
                            }
                            else if (secondsOfGuideLinePosition < seconds)
                            {
                                positionX = j - 1;
                                break;
                            }
                        }
                        if (secondsOfGuideLinePosition <= seconds)
                        {

                            // If that pixel lies right of centre, the window moves later by whole
                            // hours, each hour moving the pixel 60 columns left, until the pixel
                            // would fall left of 240 or the window would pass hour 16. For 19800 s
                            // (5:30), window 0 gives pixel 330; one shift leaves 270 ≥ 240, a
                            // second would give 210, so convertCount becomes 2.
                            if (positionX > (GraphWidth / 2))
                            {
                                convertCount = 1;

                                //前から境界値(240)に比較(位置:0(480))
                                //1時間追加                        
                                for (int k = 1; k <= 16; k++)
                                {
                                    if (((positionX - (k * graphTickSecond)) < (GraphWidth / 2)) || (i + (k - 1) >= 16))
                                    {
                                        break;
                                    }
                                    convertCount = k + 1;

                                }
                            }
                            else
                            {
                                convertCount = 1;
                            }


                            break;
                        }
                    }

                    // クリックする前のガイドラインの位置取得(クリックした秒数）
                    i = i + convertCount - 1;
                    // convertCount counts the found window plus the extra hours, so convertCount -
                    // 1 hours are added to the start and 60 columns per hour are taken off the
                    // pixel. For 5:30 this gives window 1 and pixel 270. For 20:00 (72000 s),
                    // window 13 first holds it at pixel 420, and three shifts give window 16 and
                    // pixel 240.
                    positionX = positionX - ((convertCount - 1) * (int)graphTickSecond);    // 表示ポイントのオフセット分を減算



                    if (positionX < 0)
                    {
                        positionX = 0;
                    }
                    else if (positionX >= GraphWidth)
                    {
                        positionX = GraphWidth - 1;
                    }

                    isChangingRange = true;

                    //8時間表示グラフ
                    //表示位置設定(8時間表示)
                    graphScrollBar.Visible = true;
                    // Window starts run from hour 0 to 16, so an 8-hour window ends at hour 24 at
                    // the latest; each scroll step is one hour.
                    graphScrollBar.Maximum = 16;

                    graphScrollBar.SmallChange = 1;
                    graphScrollBar.LargeChange = 1;
                    graphScrollBar.Value = i;

                    // ガイドライン:表示
                    this.guideLineScrollBar.Value = positionX; // 保持したガイドライン位置を表示
                }
                else if (selectRdoBox.Name == timeSelect4mRdoBox.Name || selectRdoBox.Name == timeSelect12mRdoBox.Name)
                {
                    //4分間表示
                    int diffMin = (timeSelect4mRdoBox.Checked) ? 4 : 12;
                    // The 4- and 12-minute windows start at any whole minute from 0 to 1440 minus
                    // the window length (1436 or 1428). A pixel is 240 / 480 = 0.5 s or 720 / 480
                    // = 1.5 s. timeSplit is the pixels per minute (120 or 40), so
                    // i·graphTickSecond·timeSplit equals i minutes in seconds.
                    int diffMax = 24 * 60 - diffMin;
                    int timeSplit = (timeSelect4mRdoBox.Checked) ? 120 : 40;
                    decimal graphTickSecond = (timeSelect4mRdoBox.Checked) ?
                        (4 * 60) / (decimal)GraphWidth : (12 * 60) / (decimal)GraphWidth;
                    int convertCount = 0;
                    decimal seconds = 0;
                    int i;
                    // The search works as in the 8-hour range with minutes instead of hours,
                    // except that j runs up to 480 inclusive. At 4 minutes, 600.5 s first fits
                    // window 7 at pixel 361. One shift gives window 8 and pixel 241, and a second
                    // would give 121, so the guide lands at minute 8, pixel 241 (480 + 120.5 =
                    // 600.5 s).
                    for (i = 0; i <= diffMax; i++)
                    {
                        for (int j = 0; j <= GraphWidth; j++)
                        {
                            seconds = graphTickSecond * j;    // 位置毎
                            seconds += i * graphTickSecond * timeSplit; // 左スクロール移動分の時間を加算
                            if (secondsOfGuideLinePosition == seconds)
                            {
                                positionX = j;
                                break;
                            }
                            else if (secondsOfGuideLinePosition < seconds)
                            {
                                positionX = j - 1;
                                break;
                            }
                        }
                        if (!(secondsOfGuideLinePosition > seconds))
                        {
                            if (positionX > (GraphWidth / 2))
                            {
                                convertCount = 1;
                                //前から境界値(240)に比較(位置:0(480))
                                //1分追加                        
                                for (int k = 1; k <= diffMax; k++)
                                {
                                    // GraphWidth / diffMin is the pixels per minute (120 or 40),
                                    // the distance the guide moves left for each minute the window
                                    // moves right.
                                    if (((positionX - (k * (GraphWidth / diffMin))) < (GraphWidth / 2)) || (i + (k - 1) >= diffMax))
                                    {
                                        break;
                                    }
                                    convertCount = k + 1;

                                }
                            }
                            else
                            {
                                convertCount = 1;
                            }
                            break;
                        }
                    }
                    // クリックする前のガイドラインの位置取得(クリックした秒数）
                    i = i + convertCount - 1;
                    positionX = positionX - ((convertCount - 1) * (GraphWidth / diffMin));    // 表示ポイントのオフセット分を減算
                    if (positionX < 0)
                    {
                        positionX = 0;
                    }
                    else if (positionX >= GraphWidth)
                    {
                        positionX = GraphWidth - 1;
                    }

                    isChangingRange = true;

                    //4分間表示グラフ
                    //表示位置設定
                    graphScrollBar.Visible = true;
                    // For these ranges the scroll bar counts window starts in minutes, so its
                    // maximum is 1436 or 1428.
                    graphScrollBar.Maximum = diffMax;

                    graphScrollBar.SmallChange = 1;
                    graphScrollBar.LargeChange = 1;

                    graphScrollBar.Value = i;

                    // ガイドライン:表示
                    this.guideLineScrollBar.Value = positionX; // 保持したガイドライン位置を設定
                }

                // Redraws at the chosen window start. drawingDigiGraph recomputes
                // secondsOfGuideLinePosition from positionX and the window, which rounds it to the
                // new range's pixel size.
                showDigiGraph(graphScrollBar.Value);

                // Restoring the saved seconds keeps the exact guide time across switches. At 4
                // minutes, 600.5 s maps to pixel 3 in the 24-hour range, which the redraw turns
                // into 540 s; restoring 600.5 means that switching back to 4 minutes lands on
                // 600.5 again, not 540.
                secondsOfGuideLinePosition = tempSecondsOfGuideLinePosition;    // ガイドライン位置設定の保持を行います
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 速度グラフ 表示
        ///  - 選択したラジオボックスに応じて、グラフ表示
        /// </summary>
        /// <param name="startTimePoint"></param>
        private void showDigiGraph(int startTimePoint)
        {
            try
            {
                Log.MethodStart(startTimePoint);

                // splitTime is the spacing of the major grid in pixels: 60 for 24 and 8 hours, 40
                // for 12 minutes and 120 for 4 minutes. That is three hours at 24 hours (20 pixels
                // per hour), one hour at 8 hours, and one minute at 12 and 4 minutes.
                int splitTime = (timeSelect4mRdoBox.Checked) ? 120 : 60;
                if (timeSelect12mRdoBox.Checked)
                {
                    splitTime = 40;
                }

                // BeginUpdate is matched by EndUpdate in finally, so the speed chart repaints
                // once, with its marks, after all series and labels are replaced.
                speedGraphL.BeginUpdate();
                speedGraphL.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;

                speedGraphL.ChartGroups.Group0.ChartData.SeriesList.Clear();
                speedGraphL.ChartArea.AxisX.Origin = 0;
                speedGraphL.ChartArea.AxisY.Origin = 0;
                speedGraphL.ChartArea.AxisX.Min = 0;
                // X covers the 480 pixel columns plus the right edge, where the last label sits. Y
                // is in 0.1 km/h units, with headroom up to 1500 above the 1400 top label.
                speedGraphL.ChartArea.AxisX.Max = GraphWidth + 0; // 最右端の”0”を表示させる（480/480)
                speedGraphL.ChartArea.AxisY.Min = 0;
                speedGraphL.ChartArea.AxisY.Max = 1500;// 目盛りの都合上
                speedGraphL.ChartArea.AxisX.Thickness = 1;
                speedGraphL.ChartArea.AxisX.TickFactorMajor = 2;
                speedGraphL.ChartArea.AxisX.TickFactorMinor = 1;
                speedGraphL.ChartArea.AxisY.Thickness = 1;
                speedGraphL.ChartArea.AxisY.GridMajor.Color = ConfigData.Settings.Color.GraphFrameDotColor;

                // At 24 hours the minor and major ticks fall every 10 and 20 pixels, half an hour
                // and an hour. In the other ranges they fall every splitTime / 2 and splitTime
                // pixels.
                if (timeSelect24hRdoBox.Checked)
                {
                    speedGraphL.ChartArea.AxisX.UnitMajor = (splitTime / 3);
                    speedGraphL.ChartArea.AxisX.UnitMinor = (splitTime / 6);
                }
                else 
                {
                    speedGraphL.ChartArea.AxisX.UnitMajor = splitTime;
                    speedGraphL.ChartArea.AxisX.UnitMinor = splitTime / 2;
                }
                speedGraphL.ChartArea.AxisX.GridMajor.Spacing = splitTime;
                speedGraphL.ChartArea.AxisX.ValueLabels.Clear();

                DateTime dt;
                int convertCount = startTimePoint;
                if (timeSelect24hRdoBox.Checked)
                {
                    // 24-hour labels: the loop steps 20 pixels, one hour at a time, counting hours
                    // in convertCount (startTimePoint is 0 here because this range never scrolls).
                    // Only every third hour, where i is a multiple of 60, gets a number, so the
                    // axis reads 0, 3, 6 … 21, and 時 marks the right edge.
                    int textIndex = 0;
                    for (int i = 0; i < GraphWidth; i += (splitTime / 3))
                    {
                        //描画縦軸1時間単位
                        //i=0,左からの時間 1, 2, 3～,24
                        if (i % splitTime == 0)
                        {
                            textIndex = speedGraphL.ChartArea.AxisX.ValueLabels.Add(i, Convert.ToString(convertCount));
                            speedGraphL.ChartArea.AxisX.ValueLabels[textIndex].Color = ConfigData.Settings.Color.FontTimeColor;

                            textIndex = speedGraphL.ChartArea.AxisX.ValueLabels.Add(i, Convert.ToString(convertCount));
                            speedGraphL.ChartArea.AxisX.ValueLabels[textIndex].Color = ConfigData.Settings.Color.FontTimeColor;
                        }
                        else
                        {
                            speedGraphL.ChartArea.AxisX.ValueLabels.Add(i, " ");
                        }

                        convertCount++;
                    }

                    //表示縦軸1時間単位(0～24)追加
                    textIndex = speedGraphL.ChartArea.AxisX.ValueLabels.Add(GraphWidth, "時");
                    speedGraphL.ChartArea.AxisX.ValueLabels[textIndex].Color = ConfigData.Settings.Color.FontTimeTitleColor;
                }
                else if (timeSelect8hRdoBox.Checked)
                {
                    // 8-hour labels: one per 60 pixels, numbered from the window's start hour, so
                    // window 6 is labelled 6 to 13, with 時 at the right edge.
                    int textIndex = 0;
                    for (int i = 0; i < GraphWidth; i += splitTime)
                    {
                        //描画縦軸1時間単位
                        if (i % splitTime == 0)
                        {
                            textIndex = speedGraphL.ChartArea.AxisX.ValueLabels.Add(i, Convert.ToString(convertCount));
                            speedGraphL.ChartArea.AxisX.ValueLabels[textIndex].Color = ConfigData.Settings.Color.FontTimeColor;
  
                        }
                        convertCount++;
                    }

                    //表示縦軸1時間単位(0～24)追加
                    textIndex = speedGraphL.ChartArea.AxisX.ValueLabels.Add(GraphWidth, "時");
                    speedGraphL.ChartArea.AxisX.ValueLabels[textIndex].Color = ConfigData.Settings.Color.FontTimeTitleColor;
                }
                else
                {
                    int textIndex = 0;
                    // Minute labels: a DateTime at midnight plus convertCount minutes prints the
                    // window start and each following minute as HH:mm. Window 624 at 12 minutes is
                    // labelled 10:24 to 10:35 every 40 pixels, and 分 marks the right edge.
                    for (int i = 0; i < GraphWidth; i += splitTime)
                    {
                        dt = new DateTime();
                        dt = dt.AddMinutes(convertCount);

                        //描画縦軸(1分単位)
                        textIndex = speedGraphL.ChartArea.AxisX.ValueLabels.Add(i, dt.ToString("HH:mm"));
                        speedGraphL.ChartArea.AxisX.ValueLabels[textIndex].Color = ConfigData.Settings.Color.FontTimeColor;

                        convertCount++;
                    }
                    textIndex = speedGraphL.ChartArea.AxisX.ValueLabels.Add(GraphWidth, "分");
                    speedGraphL.ChartArea.AxisX.ValueLabels[textIndex].Color = ConfigData.Settings.Color.FontTimeTitleColor;
                }
                speedGraphL.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.ValueLabels;

                speedGraphL.ChartArea.AxisY.ValueLabels.Clear();
                // Speed values are tenths of km/h. Grid lines fall every 100 (10 km/h) up to
                // MaxSpeed 1400 and are numbered every 200, so the axis reads 0, 20 … 140.
                for (int i = 0; i <= MaxSpeed; i += 100)
                {
                    //描画横軸(20km/h)
                    if (i % (2 * 100) == 0)
                    {
                        int textIndex = speedGraphL.ChartArea.AxisY.ValueLabels.Add(i, (i / 10).ToString());
                        speedGraphL.ChartArea.AxisY.ValueLabels[textIndex].Color = ConfigData.Settings.Color.FontSpeedNumColor;
                    }
                    else
                    {
                        speedGraphL.ChartArea.AxisY.ValueLabels.Add(i, string.Empty);
                    }
                }
                speedGraphL.ChartArea.AxisY.AnnoMethod = AnnotationMethodEnum.ValueLabels;



                // The distance and engine charts share the speed chart's X grid. Their Y axes run
                // 0–50 chart units, labelled 0 and 5 for distance (0.1 per unit) and 0, 2000 and
                // 4000 for engine speed (100 rpm per unit).
                createGraphFrame(distGraphL, splitTime, 50, 0.1, ConfigData.Settings.Color.FontDistanceNumColor);
                createGraphFrame(revoGraphL, splitTime, 20, 100, ConfigData.Settings.Color.FontEngineNumColor);

                // The series must be drawn before the readouts below, because drawingDigiGraph
                // sets secondsOfGuideLinePosition for the current pixel and window, and the
                // readouts read it.
                drawingDigiGraph(startTimePoint);

                // convertScope is the number of half-second samples per pixel (360 = 180 s, 120 =
                // 60 s, 3 = 1.5 s, 1 = 0.5 s), the same values drawingDigiGraph passes as Scope.
                // displayScope is the matching GraphData range for the min/max lookup.
                int convertScope = 0;
                GraphData.DisplayScope displayScope = GraphData.DisplayScope.Sec360;
                if (timeSelect24hRdoBox.Checked)
                {
                    convertScope = 360;
                    displayScope = GraphData.DisplayScope.Sec360;
                }
                else if (timeSelect8hRdoBox.Checked)
                {
                    convertScope = 120;
                    displayScope = GraphData.DisplayScope.Sec60;
                }
                else if (timeSelect12mRdoBox.Checked)
                {
                    convertScope = 3;
                    displayScope = GraphData.DisplayScope.Sec1_5;
                }
                else
                {
                    convertScope = 1;
                    displayScope = GraphData.DisplayScope.Sec0_5;
                }


                // The readouts are reset to bare units first, so they stay that way when the guide
                // line is hidden or lies outside the record. At 4 minutes, where one pixel is one
                // sample, the max fields and separators are blanked. At 8 hours the time shows no
                // range; lblGuideTimeMax is filled below only at 24 hours and 12 minutes.
                lblGuideTimeMin.Text = string.Empty;
                lblGuideTimeMax.Text = string.Empty;
                lblGuide1.Text = convertScope == 1 || convertScope == 120 ? string.Empty : "～";
                lblGuideDistMin.Text = "km";
                lblGuideDistMax.Text = convertScope == 1 ? string.Empty : "km";
                lblGuide2.Text = convertScope == 1 ? string.Empty : "～";
                lblGuideSpeedMin.Text = "km/h";
                lblGuideSpeedMax.Text = convertScope == 1 ? string.Empty : "km/h";
                lblGuide3.Text = convertScope == 1 ? string.Empty : "～";
                lblGuideEngineMin.Text = "rpm";
                lblGuideEngineMax.Text = convertScope == 1 ? string.Empty : "rpm";
                lblGuide4.Text = convertScope == 1 ? string.Empty : "～";

                //ガイドラインの表示位置により-値を表示
                if (isVisibleGuideLine == false)
                {
                    return;
                }

                DateTime selectedDate = Convert.ToDateTime(dateSelectCmbBox.Text + " 00:00:00");

                // 記録開始日から選択日までのデータ数（1秒2データ）
                int dataCountToSelectedDate = CommonLib.DateDiff(DriveData.OptionData.RecStartTimestamp, selectedDate) * 60 * 60 * 48;

                //ガイドラインの値を1秒間のデータ変更する
                int convertedPosition = (int)(secondsOfGuideLinePosition * 2) + dataCountToSelectedDate;  // X座標　(2データ連続) + コンバート数
                // Asks GraphData for the samples at the guide position over displayScope; their
                // Min and Max fill the readouts. The index counts half-second samples: the day
                // count from the record start date (the same count setSelectDateDisplay uses)
                // times 172800, plus twice the guide seconds. One day in, with the guide at 3600
                // s, the index is 172800 + 7200 = 180000.
                ReturnValue<DispRangeGraphData> retV = graphData.GetDispRangeGraphData(convertedPosition, displayScope);

                // ガイドライン時刻
                DateTime guideLineTime = selectedDate.AddSeconds((double)secondsOfGuideLinePosition);

                if (convertScope == 1 || convertScope == 3)
                {
                    lblGuideTimeMin.Text = guideLineTime.ToString("HH:mm:ss.f");
                    var pixelMilliseconds = 0;
                    if (convertScope == 3)
                    {
                        // A 12-minute pixel covers 1.5 s, shown as start and start + 1.0 s.
                        // pixelMilliseconds = 3 * 500 = 1500 ms lets a pixel that begins just
                        // before the record start still show values.
                        lblGuideTimeMax.Text = guideLineTime.AddSeconds(1.0).ToString("HH:mm:ss.f");
                        pixelMilliseconds = convertScope * 500;
                    }

                    // Values are shown only while the guide time lies inside the record; at 12
                    // minutes the start test is widened by 1500 ms. Distance is stored in
                    // hundredths of a km and shown with two decimals (12345 becomes 123.45km).
                    // Speed is tenths of km/h floored to whole km/h (657 becomes 65km/h), and
                    // engine speed is shown as stored, in rpm.
                    if (DriveData.OptionData.RecStartTimestamp <= guideLineTime.AddMilliseconds(pixelMilliseconds) && DriveData.OptionData.RecStopTimestamp >= guideLineTime && retV.ReturnCode == ErrorCode.Success)
                    {
                        // 開始時刻-距離-速度-回転数
                        lblGuideDistMin.Text = ((decimal)retV.Value.Min.Distance / 100).ToString("0.00") + "km";
                        lblGuideSpeedMin.Text = (Math.Floor(retV.Value.Min.Speed / 10.0)).ToString("0") + "km/h";
                        lblGuideEngineMin.Text = retV.Value.Min.Engine + "rpm";

                        if (convertScope == 3)
                        {
                            // 終了時刻-距離-速度-回転数
                            lblGuideDistMax.Text = ((decimal)retV.Value.Max.Distance / 100).ToString("0.00") + "km";
                            lblGuideSpeedMax.Text = (Math.Floor(retV.Value.Max.Speed / 10.0)).ToString("0") + "km/h";
                            lblGuideEngineMax.Text = retV.Value.Max.Engine + "rpm";
                        }
                    }
                }
                else
                {

                    // At 24 and 8 hours the time shows hours and minutes only. A 24-hour pixel
                    // covers 180 s, so the end time is the start plus 179 s; a guide at 06:00:00
                    // reads 06:00 ~ 06:02.
                    lblGuideTimeMin.Text = guideLineTime.ToString("HH:mm");

                    if (convertScope == 360)
                    {
                        lblGuideTimeMax.Text = guideLineTime.AddSeconds((convertScope / 2) - 1).ToString("HH:mm");
                    }   

                    // The record start is rounded down to its pixel boundary (180 s or 60 s), so
                    // the pixel that contains it still shows values. At 24 hours a start of
                    // 06:25:10 is 23110 s; 23110 / 180 = 128 and 128 × 180 = 23040 s, which is
                    // 06:24:00. The index must also not exceed 30 × 24 × 3600 = 2,592,000.
                    dt = this.DriveData.OptionData.RecStartTimestamp.Date;

                    //走行期間外と走行期間内で値を変更する
                    if (dt.AddSeconds((int)(this.DriveData.OptionData.RecStartTimestamp - dt).TotalSeconds / (convertScope / 2) * (convertScope / 2))
                        <= guideLineTime && DriveData.OptionData.RecStopTimestamp >= guideLineTime && retV.ReturnCode == ErrorCode.Success
                        && convertedPosition <= 30 * 24 * 3600)
                    {
                        //距離
                        lblGuideDistMin.Text = ((decimal)retV.Value.Min.Distance / 100).ToString("0.00") + "km";
                        lblGuideDistMax.Text = ((decimal)retV.Value.Max.Distance / 100).ToString("0.00") + "km";

                        //速度
                        lblGuideSpeedMin.Text = (Math.Floor(retV.Value.Min.Speed / 10.0)).ToString("0") + "km/h";
                        this.lblGuideSpeedMax.Text = (Math.Floor(retV.Value.Max.Speed / 10.0)).ToString("0") + "km/h";

                        //回転数
                        lblGuideEngineMin.Text = retV.Value.Min.Engine + "rpm";
                        this.lblGuideEngineMax.Text = retV.Value.Max.Engine + "rpm";
                    }
                }
            
            }
            finally
            {
                // finally always ends the range-change mode and releases the BeginUpdate,
                // including on the early return taken when the guide line is hidden.
                isChangingRange = false;

                speedGraphL.EndUpdate();

                Log.MethodEnd();
            }

        }

        /// <summary>
        /// グラフ枠を作成
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="stepCount"></param>
        /// <param name="labelOffset"></param>
        /// <param name="valueOffset"></param>
        private void createGraphFrame(C1Chart graph, int stepCount, int labelOffset, double valueOffset, Color axisYColor)
        {
            try
            {
                Log.MethodStart(
                    graph,
                    stepCount,
                    labelOffset,
                    valueOffset,
                    axisYColor);
                
                // Resets one of the lower charts to an empty frame. It has no X ticks or X axis
                // line, the same X range and grid spacing as the speed chart so the vertical lines
                // line up, and a Y range of 0 to 50.
                graph.BeginUpdate();
                graph.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;

                graph.ChartGroups.Group0.ChartData.SeriesList.Clear();
                graph.ChartArea.AxisX.Origin = 0;
                graph.ChartArea.AxisY.Origin = 0;
                graph.ChartArea.AxisX.Min = 0;
                graph.ChartArea.AxisX.Max = GraphWidth + 0; // 480/480 右端に0 追加
                graph.ChartArea.AxisY.Min = 0;
                graph.ChartArea.AxisY.Max = 50;
                graph.ChartArea.AxisX.TickFactorMajor = 0;
                graph.ChartArea.AxisX.TickFactorMinor = 0;
                graph.ChartArea.AxisX.Thickness = 0;
                graph.ChartArea.AxisY.Thickness = 1;
                graph.ChartArea.AxisY.GridMajor.Color = ConfigData.Settings.Color.GraphFrameDotColor;
                if (timeSelect24hRdoBox.Checked)
                {
                    graph.ChartArea.AxisX.UnitMajor = (stepCount / 3);
                    graph.ChartArea.AxisX.UnitMinor = (stepCount / 6);
                }
                else
                {
                    graph.ChartArea.AxisX.UnitMajor = stepCount;
                    graph.ChartArea.AxisX.UnitMinor = stepCount / 2;
                }
                graph.ChartArea.AxisX.GridMajor.Spacing = stepCount;
                graph.ChartArea.AxisX.ValueLabels.Clear();
                // Blank X labels at every stepCount pixels, up to and including 480, place the
                // grid lines without printing times; only the speed chart prints times.
                for (int i = 0; i <= GraphWidth; i += stepCount)
                {
                    graph.ChartArea.AxisX.ValueLabels.Add(i, string.Empty);
                }
                graph.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.ValueLabels;


                graph.ChartArea.AxisY.ValueLabels.Clear();
                // i steps by labelOffset, so every value passes the modulo test. With 50 the
                // labels fall at 0 and 50, and with 20 at 0, 20 and 40.
                for (int i = 0; i <= 50; i += labelOffset)
                {
                    if (i % labelOffset == 0)
                    {
                        int textIndex = graph.ChartArea.AxisY.ValueLabels.Add(i, (i * valueOffset).ToString());
                        graph.ChartArea.AxisY.ValueLabels[textIndex].Color = axisYColor;
                    }
                }
                graph.ChartArea.AxisY.AnnoMethod = AnnotationMethodEnum.ValueLabels;
            }
            finally
            {
                graph.EndUpdate();
                Log.MethodEnd();
            }

        }
        /// <summary>
        /// 速度グラフ 表示
        /// </summary>
        /// <param name="startTimePoint"></param>
        private void drawingDigiGraph(int startTimePoint)
        {
            try
            {
                Log.MethodStart(startTimePoint);
                // The condition object carries the request into GraphData.CreateDigiGraphData and
                // comes back holding the chart series and the mark positions.
                DrawGraphCondition condition = new DrawGraphCondition();
                condition.Target = GraphData.DrawTarget.Display;
                
                // The drawn day is the one selected in the date list. StartTimePosition is the
                // window start: hours at 8 hours, minutes at 12 and 4 minutes, and 0 at 24 hours.
                condition.PrintStartPageDate = Convert.ToDateTime(dateSelectCmbBox.Text + " 0:00:00");                
                condition.StartTimePosition = startTimePoint;
                condition.GraphWidth = GraphWidth;
                //停車マーキングを追加
                condition.StopTimeInfoList = this.stopTimeInfoList;

                // Scope is the number of half-second samples per pixel, matching convertScope in
                // showDigiGraph.
                if (timeSelect24hRdoBox.Checked)
                {
                    condition.Scope = 360;
                    condition.GraphMode = GraphData.GraphMode.TwentyFourHour;
                }
                else if (timeSelect8hRdoBox.Checked)
                {
                    condition.Scope = 120;
                    condition.GraphMode = GraphData.GraphMode.EightHour;
                }
                else if (timeSelect12mRdoBox.Checked)
                {
                    condition.Scope = 3;
                    condition.GraphMode = GraphData.GraphMode.TwelveMinute;
                }
                else
                {
                    condition.Scope = 1;
                    condition.GraphMode = GraphData.GraphMode.FourMinute;
                }

                graphData.CreateDigiGraphData(condition);
                // The max-speed mark and the stop marks are copied into fields because
                // speedGraph_Paint draws them later, on each repaint of the speed chart.
                isEnabledMaxSpeedMark = condition.MaxSpeedEnabled;
                maxSpeedTimeStamp = condition.MaxSpeedTimestamp;
                mxSpeedIndexX = condition.MaxSpeedPositionX;
                maxSpeedIndexY = condition.MaxSpeedPositionY;

                isEnabledStopMark = condition.StopMarkEnabled;
                stopPositionList = condition.StopMarkPositionList;


                // Each index of SpeedChartData gets one series in each chart, taken from the same
                // index of DistanceChartData and EngineChartData, so those lists must hold at
                // least as many entries.
                for (int i = 0; i < condition.SpeedChartData.Count(); i++)
                {
                    var speedSeries = speedGraphL.ChartGroups.Group0.ChartData.SeriesList.AddNewSeries();
                    speedSeries.SymbolStyle.Shape = SymbolShapeEnum.None;
                    speedSeries.LineStyle.Color = ConfigData.Settings.Color.GraphSpeedColor;
                    speedSeries.LineStyle.Thickness = 1;
                    speedSeries.X.CopyDataIn(condition.SpeedChartData[i].Item1);
                    speedSeries.Y.CopyDataIn(condition.SpeedChartData[i].Item2);

                    var distSeries = distGraphL.ChartGroups.Group0.ChartData.SeriesList.AddNewSeries();
                    distSeries.SymbolStyle.Shape = SymbolShapeEnum.None;
                    distSeries.LineStyle.Color = ConfigData.Settings.Color.GraphDistanceColor;
                    distSeries.LineStyle.Thickness = 1;
                    distSeries.X.CopyDataIn(condition.DistanceChartData[i].Item1);
                    distSeries.Y.CopyDataIn(condition.DistanceChartData[i].Item2);
                    var revoSeries = revoGraphL.ChartGroups.Group0.ChartData.SeriesList.AddNewSeries();
                    revoSeries.SymbolStyle.Shape = SymbolShapeEnum.None;
                    revoSeries.LineStyle.Color = ConfigData.Settings.Color.GraphEngineColor;
                    revoSeries.LineStyle.Thickness = 1;
                    revoSeries.X.CopyDataIn(condition.EngineChartData[i].Item1);
                    revoSeries.Y.CopyDataIn(condition.EngineChartData[i].Item2);
                }

                // A horizontal speed reference line runs across the full width at the
                // NumericUpDown value in km/h times 10, the chart's 0.1 km/h unit; 60 km/h is
                // drawn at 600. It is added even when the vertical guide line is hidden.
                ChartDataSeries cds = new ChartDataSeries();
                cds = speedGraphL.ChartGroups.Group0.ChartData.SeriesList.AddNewSeries();
                cds.SymbolStyle.Shape = SymbolShapeEnum.None;
                cds.LineStyle.Color = ConfigData.Settings.Color.GraphSpeedGuideLineColor;
                cds.LineStyle.Thickness = 1;
                cds.X.CopyDataIn(new int[] { 0, GraphWidth });
                cds.Y.CopyDataIn(new decimal[] { (guideLinePosition.Value * 10), (guideLinePosition.Value * 10) });


                if (isVisibleGuideLine == false)
                {
                    // When the guide line is hidden and there are no data series, a white,
                    // zero-thickness two-point series is added, so the distance and engine charts
                    // each hold one series. Returning here also leaves secondsOfGuideLinePosition
                    // unchanged.
                    if (distGraphL.ChartGroups.Group0.ChartData.SeriesList.Count == 0)
                    {
                        ChartDataSeries blankSeries = new ChartDataSeries();
                        blankSeries.SymbolStyle.Shape = SymbolShapeEnum.None;
                        blankSeries.LineStyle.Color = Color.White;
                        blankSeries.LineStyle.Thickness = 0;
                        blankSeries.X.CopyDataIn(new int[2]);
                        blankSeries.Y.CopyDataIn(new double[2]);
                        distGraphL.ChartGroups.Group0.ChartData.SeriesList.Add(blankSeries);
                        revoGraphL.ChartGroups.Group0.ChartData.SeriesList.Add(blankSeries);
                    }

                    return;
                }


                //ガイドラインの表示位置により-値を表示
                decimal addSec = 0;
                // A column of -1 means none has been chosen yet (the field's initial value), and
                // it becomes the centre, 240.
                if (positionX < 0)
                {
                    positionX = GraphWidth / 2;
                }

                // The guide seconds from midnight of the shown day are derived from the column and
                // the window. At 24 hours each pixel is 180 s. At 8 hours each window hour adds
                // 3600 s and each pixel 60 s. At 4 and 12 minutes each window minute adds 60 s and
                // each pixel 0.5 or 1.5 s. At 8 hours, window 1 and pixel 270 give 3600 + 16200 =
                // 19800 s (5:30).
                if (timeSelect24hRdoBox.Checked)
                {
                    addSec = 180;
                    secondsOfGuideLinePosition = positionX * addSec;
                }
                else if (timeSelect8hRdoBox.Checked)
                {
                    addSec = 60;
                    secondsOfGuideLinePosition = graphScrollBar.Value * 60 * 60 + (positionX * addSec);
                }
                else
                {
                    addSec = ((timeSelect4mRdoBox.Checked ? (decimal)4 : (decimal)12) * 60) / GraphWidth;
                    secondsOfGuideLinePosition = graphScrollBar.Value * 60 + (positionX * addSec);
                }


                //ガイドライン
                var guideLineSeries = new ChartDataSeries();
                // The vertical guide line spans the speed chart's Y range 0–1500 at the chosen
                // column. The same series object is added to all three charts, so the line sits at
                // the same column in each.
                guideLineSeries.SymbolStyle.Shape = SymbolShapeEnum.None;
                guideLineSeries.LineStyle.Color = ConfigData.Settings.Color.GuideLineColor;
                guideLineSeries.LineStyle.Thickness = 1;
                guideLineSeries.X.CopyDataIn(new int[] { positionX, positionX });
                guideLineSeries.Y.CopyDataIn(new double[] { 0.0, 1500.0 });

                this.speedGraphL.ChartGroups.Group0.ChartData.SeriesList.Add(guideLineSeries);
                this.distGraphL.ChartGroups.Group0.ChartData.SeriesList.Add(guideLineSeries);
                this.revoGraphL.ChartGroups.Group0.ChartData.SeriesList.Add(guideLineSeries);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 運行地点コントロールの値が変わった時に、保存ボタンを有効にする
        /// </summary>
        private void button_TextChanged(object sender, EventArgs e)
        {
            // Fires for the crew, car and area buttons alike whenever their Text changes,
            // including when setupDriveInfoArea fills them; that is why setupDriveInfoArea
            // disables Save at its end.
            saveButton.Enabled = true;
        }

        /// <summary>
        /// 表示日付選択リスト
        /// </summary>
        private void dateSelectCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart();

                // 日付毎で表示する
                showOneDayData();
                // The charts are redrawn for the new day with the current window start and guide
                // column, so the guide points at the same time of day on the new date.
                showDigiGraph(graphScrollBar.Value);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 1日分のデータを表示
        /// </summary>
        private void showOneDayData()
        {
            try
            {
                Log.MethodStart();

                // The day runs from midnight to 23:59:59 of the selected date.
                DateTime selectedDate = Convert.ToDateTime(dateSelectCmbBox.Text);
                DateTime endOfDate = selectedDate.AddDays(1).AddSeconds(-1);

                // 日付
                oneDayDriveDateLabel.Text = dateSelectCmbBox.Text;
                
                // 運行距離
                int distance = graphData.GetDriveDistance(selectedDate, endOfDate);
                // Distance is in hundredths of a km. It is rounded to one decimal and then
                // floored, so 12394 becomes 123.9 and then 123km, but 12396 becomes 124.0 and then
                // 124km.
                this.oneDayDriveDistanceLabel.Text = Math.Floor(Math.Round(distance / 100.0, 1, MidpointRounding.AwayFromZero)).ToString("0") + "km";

                //最高速度        
                var maxSpeed = graphData.GetMaxSpeed(selectedDate, endOfDate);
                // Speed is in tenths of km/h and is floored to whole km/h.
                this.oneDayMaxSpeedLabel.Text = Math.Floor((double)maxSpeed.Speed / 10).ToString("0") + "km/h";

                // 走行時間
                TimeSpan driveTimeSpan = graphData.GetDriveTimeSpan(selectedDate, endOfDate.AddMilliseconds(500));

                // The drive-time query end is widened by 500 ms to 23:59:59.5, the last
                // half-second of the day. The result is capped at the total record time and shown
                // from its whole minutes.
                if (DriveData.OptionData.RecTimeSpan < driveTimeSpan)
                {
                    oneDayDriveTimeLabel.Text = CommonLib.ConvertTimeFormat((int)DriveData.OptionData.RecTimeSpan.TotalMinutes); // 記録時間以上の場合は記録時間とする
                }
                else
                {
                    oneDayDriveTimeLabel.Text = CommonLib.ConvertTimeFormat((int)driveTimeSpan.TotalMinutes);
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 速度グラフのクリックした個所のガイドラインの表示位置取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void graph_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                Log.MethodStart();

                // ガイドラインON
                isVisibleGuideLine = true;
                // Clicking any of the three charts turns the guide line back on and restores the
                // menu item, and its separator, that hides it.
                toolStripSeparator2.Visible = true;
                visibleGuidLineToolStripMenuItem.Visible = true;

                // CoordToDataCoord turns the click pixel into chart data coordinates, and only X
                // values from 0 to 479 move the guide. When the scroll bar value actually changes,
                // its ValueChanged handler also redraws before the explicit redraw below.
                double xvalue = 0.0, yvalue = 0.0;
                (sender as C1Chart).ChartGroups.Group0.CoordToDataCoord(e.X, e.Y, ref xvalue, ref yvalue);
                if (xvalue < GraphWidth && xvalue >= 0)
                {
                    positionX = (int)xvalue;
                    this.guideLineScrollBar.Value = positionX;

                    showDigiGraph(graphScrollBar.Value);
                }

            }
            finally
            {
                Log.MethodEnd();
            }
        }


        /// <summary>
        /// ガイドライン位置
        /// </summary>
        private void guideLineScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart();

                // This handler is shared by graphScrollBar and guideLineScrollBar. Normally it
                // takes the guide column from the guide scroll bar and redraws at the range scroll
                // bar's window. During a range switch it instead puts the guide scroll bar back to
                // the positionX that selectGraph computed, and setting the same value again raises
                // no further event.
                if(isChangingRange == false)
                {
                    //先にガイドラインを変更する
                    positionX = guideLineScrollBar.Value;
                    showDigiGraph(graphScrollBar.Value);
                    return; 
                }

                //表示範囲切替中はガイドライン位置を戻す
                this.guideLineScrollBar.Value = positionX;
            
            }
            finally
            {
                Log.MethodEnd();
            }
        }
        /// <summary>
        /// 速度グラフ 描画（最高速度・停車マーク）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void speedGraph_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Log.MethodStart();

                int dataCoordX = 0;
                int dataCoordY = 0;
                // Mark geometry is in pixels: triangles 12 wide and 7 tall with their tip on the
                // data point. The max-speed triangle sits above its point and the stop triangles
                // below theirs.
                int lineHalfWidth = 6;
                int lineHeight = 7;

                // 最高速度ポイントにマーキング---- >>>
                if (isEnabledMaxSpeedMark)
                {
                    Font font = new Font("ＭＳ Ｐゴシック", 10);
                    int maxSpeed = 0;
                    // The mark's Y is clamped to 1400 (140 km/h), so a higher speed is still drawn
                    // inside the labelled range, while the text keeps the real value.
                    if (maxSpeedIndexY <= MaxSpeed)
                    {
                        maxSpeed = maxSpeedIndexY;
                    }
                    else
                    {
                        maxSpeed = MaxSpeed;
                    }

                    // DataCoordToCoord maps chart data coordinates to control pixels. When it
                    // fails, the mark and its text are skipped.
                    if (speedGraphL.ChartGroups.Group0.DataCoordToCoord(mxSpeedIndexX, maxSpeed, ref dataCoordX, ref dataCoordY) == true)
                    {

                        Point[] point = new Point[3];
                        point[0] = new Point(dataCoordX, dataCoordY);
                        point[1] = new Point(dataCoordX - lineHalfWidth, dataCoordY - lineHeight);
                        point[2] = new Point(dataCoordX + lineHalfWidth, dataCoordY - lineHeight);

                        using (SolidBrush truckSolidBlush = new SolidBrush(ConfigData.Settings.Color.MaxSpeedMarkSolidColor))
                        {
                            e.Graphics.FillPolygon(truckSolidBlush, point);
                        }
                        using (Pen pen = new Pen(ConfigData.Settings.Color.MaxSpeedMarkLineColor))
                        {
                            e.Graphics.DrawPolygon(pen, point);
                        }
                        
                        // Times with a fractional second get a literal .5 after the seconds, so
                        // 10:30:15.500 reads 10時30分15.5秒.
                        var timpStampFormat = "H時m分s秒";
                        if (maxSpeedTimeStamp.Millisecond > 0)
                        {
                            timpStampFormat = "H時m分s.5秒";
                        }

                        // The text is the floored speed in km/h followed by the time. In the left
                        // half of the chart it is placed right of the mark; in the right half it
                        // is placed left of the mark using its MeasureString width, so it always
                        // extends toward the middle.
                        var maxSpeedStr = Math.Floor((double)maxSpeedIndexY / 10).ToString("##0") + " km/h " + maxSpeedTimeStamp.ToString(timpStampFormat);
                        int lblTextWidth = (int)e.Graphics.MeasureString(maxSpeedStr, font).Width;
                        Point lblPoint = (mxSpeedIndexX < (GraphWidth / 2)) ? new Point((dataCoordX + lineHalfWidth), (dataCoordY - lineHeight - 6))
                            : new Point((dataCoordX - lineHalfWidth - lblTextWidth), (dataCoordY - lineHeight - 6));

                        using (SolidBrush truckSolidBlush2 = new SolidBrush(ConfigData.Settings.Color.FontMaxSpeedColor))
                        {
                            e.Graphics.DrawString(maxSpeedStr, font, truckSolidBlush2, lblPoint);
                        }
                    }
                    font.Dispose();
                }

                // 10分以上停車停止位置にマーキング---- >>>
                if (isEnabledStopMark)
                {
                    // Stop marks use the positions CreateDigiGraphData returned for the current
                    // window; a point the chart cannot map is skipped.
                    foreach (var point in stopPositionList)
                    {
                        if (speedGraphL.ChartGroups.Group0.DataCoordToCoord(point.X, point.Y, ref dataCoordX, ref dataCoordY) == true)
                        {
                            Point[] stopMarkPoints = new Point[3];
                            stopMarkPoints[0] = new Point(dataCoordX, dataCoordY);
                            stopMarkPoints[1] = new Point(dataCoordX - lineHalfWidth, dataCoordY + lineHeight);
                            stopMarkPoints[2] = new Point(dataCoordX + lineHalfWidth, dataCoordY + lineHeight);

                            using (SolidBrush truckSolidBlush2 = new SolidBrush(ConfigData.Settings.Color.TenMinStopMarkSolidColor))
                            {
                                e.Graphics.FillPolygon(truckSolidBlush2, stopMarkPoints);
                            }
                            using (Pen pen = new Pen(ConfigData.Settings.Color.TenMinStopMarkLineColor))
                            {
                                e.Graphics.DrawPolygon(pen, stopMarkPoints);
                            }


                        }
                    }
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }
        /// <summary>
        /// キーを押下でガイドラインを移動させる
        /// </summary>
        private void graph_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                Log.MethodStart();

                // Arrow keys move the guide only while it is visible. Left and Right step one
                // column within the scroll bar's 0–479 range, and the scroll bar's ValueChanged
                // handler redraws.
                if (isVisibleGuideLine == false)
                {
                    return;
                }

                switch (e.KeyCode)
                {
                    case Keys.Left: if (this.guideLineScrollBar.Value > this.guideLineScrollBar.Minimum) { this.guideLineScrollBar.Value -= 1; } break;
                    case Keys.Right: if (this.guideLineScrollBar.Value < this.guideLineScrollBar.Maximum) { this.guideLineScrollBar.Value += 1; } break;
                    default: break;
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <returns>true：OK / false：NG</returns>
        private bool validate()
        {
            try
            {
                Log.MethodStart();

                // A driver is required. A null Tag (none chosen, or the stored code was out of
                // range) or an out-of-range code shows message 1023.
                var driverData = driverButton.Tag as CrewData;
                if (driverData == null || !CrewData.CheckCodeRange(driverData.Code))
                {
                    //3.運転者が選択されていません
                    Message.Show("1023", Constants.DisplayID.DriveDetailForm, MessageBoxButtons.OK, 1);
                    return false;
                }

                var assistantData = assistantButton.Tag as CrewData;

                // An assistant is optional but must not have the driver's code; message 1024 is
                // shown when the two match.
                if (assistantData != null && driverData.Code == assistantData.Code)
                {
                    //同乗者と運転者が一緒。運転者を選択し直してください。
                    Message.Show("1024", Constants.DisplayID.DriveDetailForm, MessageBoxButtons.OK, 1);
                    return false;
                }

                return true;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// DriveDataを更新
        /// </summary>
        /// <returns>保存できた場合 true</returns>
        private bool updateDriveData()
        {
            try
            {
                Log.MethodStart();
                
                // Every caller runs validate first, so driverData is not null here. carData comes
                // from the Tag that setupDriveInfoArea always sets.
                var driverData = driverButton.Tag as CrewData;
                var assistantData = assistantButton.Tag as CrewData;
                var carData = carButton.Tag as CarData;
                var area1Data = area1Button.Tag as AreaData;
                var area2Data = area2Button.Tag as AreaData;
                var area3Data = area3Button.Tag as AreaData;
                var area4Data = area4Button.Tag as AreaData;
                var area5Data = area5Button.Tag as AreaData;
                var area6Data = area6Button.Tag as AreaData;
                var area7Data = area7Button.Tag as AreaData;
                var area8Data = area8Button.Tag as AreaData;
                

                var operationData = DriveData.OptionData;
                // Whether the driver code changed is passed to UpdateOptionFile, and the old code
                // is kept so it can be put back on ExistsFile.
                bool driverCodeChanged = operationData.DriverCode != driverData.Code;
                int savedDriverCode = operationData.DriverCode;


                operationData.DriverCode = driverData.Code;
                operationData.DriverName = driverData.Name;
                // Null Tags become code -1 with an empty name, the same "none" value that
                // setupDriveInfoArea turns back into a null Tag.
                operationData.AssistantCode = assistantData != null ? assistantData.Code : -1;
                operationData.AssistantName = assistantData != null ? assistantData.Name : string.Empty;
                operationData.CarCode = carData.Code;
                operationData.CarName = carData.Name;
                operationData.AreaCode1 = area1Data != null ? area1Data.Code : -1;
                operationData.AreaName1 = area1Data != null ? area1Data.Name : string.Empty;
                operationData.AreaCode2 = area2Data != null ? area2Data.Code : -1;
                operationData.AreaName2 = area2Data != null ? area2Data.Name : string.Empty;
                operationData.AreaCode3 = area3Data != null ? area3Data.Code : -1;
                operationData.AreaName3 = area3Data != null ? area3Data.Name : string.Empty;
                operationData.AreaCode4 = area4Data != null ? area4Data.Code : -1;
                operationData.AreaName4 = area4Data != null ? area4Data.Name : string.Empty;
                operationData.AreaCode5 = area5Data != null ? area5Data.Code : -1;
                operationData.AreaName5 = area5Data != null ? area5Data.Name : string.Empty;
                operationData.AreaCode6 = area6Data != null ? area6Data.Code : -1;
                operationData.AreaName6 = area6Data != null ? area6Data.Name : string.Empty;
                operationData.AreaCode7 = area7Data != null ? area7Data.Code : -1;
                operationData.AreaName7 = area7Data != null ? area7Data.Name : string.Empty;
                operationData.AreaCode8 = area8Data != null ? area8Data.Code : -1;
                operationData.AreaName8 = area8Data != null ? area8Data.Name : string.Empty;

                var retV = DriveData.UpdateOptionFile(driverCodeChanged);
                // If the renamed files already exist, message 1025 is shown and the form stays open.
                // The fields above have already been changed in memory, except the driver code,
                // which is put back so that the next save renames the files again.
                if (retV.ReturnCode == ErrorCode.ExistsFile)
                {
                    //ファイルの内容を更新できませんでした。既にアクセス中（他アプリおよび同一端末の別アプリ）の可能性があります。
                    //他アプリケーションもしくは同一端末の別アプリケーションからアクセスされているか確認してください。
                    Message.Show("1025", Constants.DisplayID.DriveDetailForm, retV.OriginReturnLocation.ClassID, retV.OriginReturnLocation.FileLineNumber,MessageBoxButtons.OK);
                    operationData.DriverCode = savedDriverCode;
                    return false;
                }
                else if (retV.ReturnCode != ErrorCode.Success)
                {
                    // Any other failure shows message 1018 and exits the application; false is
                    // still returned to the caller.
                    Message.Show("1018", Constants.DisplayID.DriveDetailForm, retV.OriginReturnLocation.ClassID, retV.OriginReturnLocation.FileLineNumber, MessageBoxButtons.OK);
                    System.Windows.Forms.Application.Exit();
                }
                return retV.ReturnCode == ErrorCode.Success;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 速度ガイドライン位置の変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void guideLinePosition_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart();

                // The speed reference line is drawn at this value, so the charts are redrawn at
                // the current window.
                showDigiGraph(graphScrollBar.Value);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 右クリックメニューからグラフ表示を切り替える処理
        /// </summary>
        private void switchDisplayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            (((ToolStripMenuItem)sender).Tag as RadioButton).Checked = true;
        }

        /// <summary>
        /// 表示切り替え
        ///  - 画面表示から運転開始時刻/運転停止時刻/速度最大時刻へ移動
        /// </summary>
        private void jumpRecStartTimestampToolStripMenuItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Jumps to the record start; jumpRecPosition moves the date, window and guide.
            jumpRecPosition(this.DriveData.OptionData.RecStartTimestamp);
        }

        /// <summary>
        /// 表示切り替え
        ///  - 画面表示から運転開始時刻/運転停止時刻/速度最大時刻へ移動( → 記録終了位置を表示)
        /// </summary>
        private void jumpRecStopTimestampToolStripMenuItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            jumpRecPosition(this.DriveData.OptionData.RecStopTimestamp);
        }

        /// <summary>
        /// 表示切り替え
        ///  - 画面表示から運転開始時刻/運転停止時刻/速度最大時刻へ移動( → 最高速度記録位置を表示)
        /// </summary>
        private void jumpMaxSpeedRecTimestampToolStripMenuItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The max-speed time is the one taken from the most recent CreateDigiGraphData result
            // in drawingDigiGraph.
            jumpRecPosition(this.maxSpeedTimeStamp);
        }

        /// <summary>
        /// 表示切り替え
        ///  - グラフガイドラインの消去
        /// </summary>
        private void visibleGuidLineToolStripMenuItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Hiding the guide also hides this menu item and its separator until a chart is
            // clicked again. The redraw leaves out the vertical line and leaves the readouts as
            // bare units.
            isVisibleGuideLine = false;
            toolStripSeparator2.Visible = false;
            visibleGuidLineToolStripMenuItem.Visible = false;
            showDigiGraph(graphScrollBar.Value);
        }

        /// <summary>
        /// 画面表示から運転開始時刻/運転停止時刻/速度最大時刻へ移動
        /// </summary>
        /// <param name="timestamp"></param>
        private void jumpRecPosition(DateTime timestamp)
        {
            // Setting Text on the drop-down list selects the matching date. If that changes the
            // selection, the charts redraw for that day.
            dateSelectCmbBox.Text = timestamp.ToString("yyyy/MM/dd");

            if (timeSelect8hRdoBox.Checked)
            {
                // At 8 hours the window starts four hours before the target hour, clamped to 0–16,
                // to put the target near the middle; 10:30 gives window 6. Setting the range
                // scroll bar redraws through its ValueChanged handler.
                decimal position = timestamp.Hour - 4;
                if (position < graphScrollBar.Minimum)
                {
                    position = graphScrollBar.Minimum;
                }
                if (position > graphScrollBar.Maximum)
                {
                    position = graphScrollBar.Maximum;
                }
                graphScrollBar.Value = (int)position;
            }
            else if (timeSelect4mRdoBox.Checked || timeSelect12mRdoBox.Checked)
            {
                // At 12 and 4 minutes the window starts half its length (6 or 2 minutes) before
                // the target minute, clamped to the scroll bar range. 10:30:15 at 12 minutes gives
                // 630 - 6 = 624.
                int period = (timeSelect4mRdoBox.Checked) ? 2 : 6;
                decimal position = timestamp.Hour * 60 + timestamp.Minute - period;
                if (position < graphScrollBar.Minimum)
                {
                    position = graphScrollBar.Minimum;
                }
                if (position > graphScrollBar.Maximum)
                {
                    position = graphScrollBar.Maximum;
                }
                graphScrollBar.Value = (int)position;
            }

            //位置を設定
            if (timeSelect24hRdoBox.Checked)
            {
                // The guide column is the offset from the window start in half-second samples,
                // divided by the samples per pixel; at 24 hours, 10:30:15 is 37815 s and 75630 /
                // 360 = 210. After the redraw this triggers, secondsOfGuideLinePosition is set to
                // the exact time of day, which the next range switch uses instead of the
                // pixel-rounded value.
                int graphTickCount = 360;                               // 1ドットあたりのデータ数（1秒2データ）
                decimal offset = (int)((timestamp - timestamp.Date).TotalSeconds * 2) / graphTickCount;
                guideLineScrollBar.Value = (int)offset;
            }
            else if (timeSelect8hRdoBox.Checked)
            {
                // At 8 hours with window 6, 10:30:15 is 16215 s after the window start, and 32430
                // / 120 = 270.
                decimal offset = (int)((timestamp - timestamp.Date.AddHours(graphScrollBar.Value)).TotalSeconds * 2) / 120;
                guideLineScrollBar.Value = (int)offset;
            }
            else if (timeSelect12mRdoBox.Checked)
            {
                // At 12 minutes with window 624 (10:24), 10:30:15 is 375 s in, and 750 / 3 = 250.
                decimal offset = (int)((timestamp - timestamp.Date.AddMinutes(graphScrollBar.Value)).TotalSeconds * 2) / 3;
                guideLineScrollBar.Value = (int)offset;
            }
            else if (timeSelect4mRdoBox.Checked)
            {
                // At 4 minutes with window 628 (10:28), 10:30:15 is 135 s in, which is 270 samples
                // and pixel 270.
                decimal offset = (int)((timestamp - timestamp.Date.AddMinutes(graphScrollBar.Value)).TotalSeconds * 2) / 1;
                guideLineScrollBar.Value = (int)offset;
            }

            //ガイドライン変数に設定
            secondsOfGuideLinePosition = (decimal)(timestamp - timestamp.Date).TotalSeconds;
        }

        /// <summary>
        /// Same body as speedGraph_Paint: it draws the max-speed and stop marks onto speedGraphL
        /// with the same clamping, triangle geometry and text placement.
        /// </summary>
        private void speedGraphL_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Log.MethodStart();

                int dataCoordX = 0;
                int dataCoordY = 0;
                int lineHalfWidth = 6;
                int lineHeight = 7;

                // 最高速度ポイントにマーキング---- >>>
                if (isEnabledMaxSpeedMark)
                {
                    Font font = new Font("ＭＳ Ｐゴシック", 10);
                    int maxSpeed = 0;
                    if (maxSpeedIndexY <= MaxSpeed)
                    {
                        maxSpeed = maxSpeedIndexY;
                    }
                    else
                    {
                        maxSpeed = MaxSpeed;
                    }

                    if (speedGraphL.ChartGroups.Group0.DataCoordToCoord(mxSpeedIndexX, maxSpeed, ref dataCoordX, ref dataCoordY) == true)
                    {
                        Point[] point = new Point[3];
                        point[0] = new Point(dataCoordX, dataCoordY);
                        point[1] = new Point(dataCoordX - lineHalfWidth, dataCoordY - lineHeight);
                        point[2] = new Point(dataCoordX + lineHalfWidth, dataCoordY - lineHeight);

                        using (SolidBrush truckSolidBlush = new SolidBrush(ConfigData.Settings.Color.MaxSpeedMarkSolidColor))
                        {
                            e.Graphics.FillPolygon(truckSolidBlush, point);
                        }
                        using (Pen pen = new Pen(ConfigData.Settings.Color.MaxSpeedMarkLineColor))
                        {
                            e.Graphics.DrawPolygon(pen, point);
                        }

                        var timpStampFormat = "H時m分s秒";
                        if (maxSpeedTimeStamp.Millisecond > 0)
                        {
                            timpStampFormat = "H時m分s.5秒";
                        }
                        var maxSpeedStr = Math.Floor((double)maxSpeedIndexY / 10).ToString("##0") + " km/h " + maxSpeedTimeStamp.ToString(timpStampFormat);
                        int lblTextWidth = (int)e.Graphics.MeasureString(maxSpeedStr, font).Width;
                        Point lblPoint = (mxSpeedIndexX < (GraphWidth / 2)) ? new Point((dataCoordX + lineHalfWidth), (dataCoordY - lineHeight - 6))
                            : new Point((dataCoordX - lineHalfWidth - lblTextWidth), (dataCoordY - lineHeight - 6));

                        using (SolidBrush truckSolidBlush2 = new SolidBrush(ConfigData.Settings.Color.FontMaxSpeedColor))
                        {
                            e.Graphics.DrawString(maxSpeedStr, font, truckSolidBlush2, lblPoint);
                        }
                    }
                    font.Dispose();
                }

                // 10分以上停車停止位置にマーキング---- >>>
                if (isEnabledStopMark)
                {
                    foreach (var point in stopPositionList)
                    {
                        if (speedGraphL.ChartGroups.Group0.DataCoordToCoord(point.X, point.Y, ref dataCoordX, ref dataCoordY) == true)
                        {
                            Point[] stopMarkPoints = new Point[3];
                            stopMarkPoints[0] = new Point(dataCoordX, dataCoordY);
                            stopMarkPoints[1] = new Point(dataCoordX - lineHalfWidth, dataCoordY + lineHeight);
                            stopMarkPoints[2] = new Point(dataCoordX + lineHalfWidth, dataCoordY + lineHeight);

                            using (SolidBrush truckSolidBlush2 = new SolidBrush(ConfigData.Settings.Color.TenMinStopMarkSolidColor))
                            {
                                e.Graphics.FillPolygon(truckSolidBlush2, stopMarkPoints);
                            }
                            using (Pen pen = new Pen(ConfigData.Settings.Color.TenMinStopMarkLineColor))
                            {
                                e.Graphics.DrawPolygon(pen, stopMarkPoints);
                            }
                        }
                    }
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }
    }
}
