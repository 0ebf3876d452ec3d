namespace TaltaNia
{
    partial class DriveDetailForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DriveDetailForm));
            this.guideLinePosition = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.titleOneDayMaxSpeedLabel = new System.Windows.Forms.Label();
            this.titleOneDayDriveDateLabel = new System.Windows.Forms.Label();
            this.titleOneDayDriveTimeLabel = new System.Windows.Forms.Label();
            this.titleOneDayDriveDistanceLabel = new System.Windows.Forms.Label();
            this.oneDayMaxSpeedLabel = new System.Windows.Forms.Label();
            this.oneDayDriveTimeLabel = new System.Windows.Forms.Label();
            this.oneDayDriveDateLabel = new System.Windows.Forms.Label();
            this.oneDayDriveDistanceLabel = new System.Windows.Forms.Label();
            this.msgLabel = new System.Windows.Forms.Label();
            this.printButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.returnButton = new System.Windows.Forms.Button();
            this.grpGuideLine = new System.Windows.Forms.GroupBox();
            this.lblGuideTime = new System.Windows.Forms.Label();
            this.lblGuideTimeMax = new System.Windows.Forms.Label();
            this.lblGuideDistMax = new System.Windows.Forms.Label();
            this.lblGuideEngineMax = new System.Windows.Forms.Label();
            this.lblGuideSpeedMax = new System.Windows.Forms.Label();
            this.lblGuideTimeMin = new System.Windows.Forms.Label();
            this.lblGuideDistMin = new System.Windows.Forms.Label();
            this.lblGuideEngineMin = new System.Windows.Forms.Label();
            this.lblGuideSpeedMin = new System.Windows.Forms.Label();
            this.lblGuide1 = new System.Windows.Forms.Label();
            this.lblGuide4 = new System.Windows.Forms.Label();
            this.lblGuide2 = new System.Windows.Forms.Label();
            this.lblGuide3 = new System.Windows.Forms.Label();
            this.lblGuideEngine = new System.Windows.Forms.Label();
            this.lblGuideDist = new System.Windows.Forms.Label();
            this.lblGuideSpeed = new System.Windows.Forms.Label();
            this.guideLineScrollBar = new System.Windows.Forms.HScrollBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblGuideLinePos = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.graphScrollBar = new System.Windows.Forms.HScrollBar();
            this.graphPanel = new System.Windows.Forms.Panel();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.switchDisplay24hToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.switchDisplay8hToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.switchDisplay12mToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SwitchDisplay4mToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.jumpRecStartTimestampToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jumpRecStopTimestampToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jumpMaxSpeedRecTimestampToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.visibleGuidLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.revoGraphL = new C1.Win.C1Chart.C1Chart();
            this.distUnitLabel = new System.Windows.Forms.Label();
            this.distLabel = new System.Windows.Forms.Label();
            this.revoUnitLabel = new System.Windows.Forms.Label();
            this.speedUnitLabel = new System.Windows.Forms.Label();
            this.speedLabel = new System.Windows.Forms.Label();
            this.revoLabel = new System.Windows.Forms.Label();
            this.distGraphL = new C1.Win.C1Chart.C1Chart();
            this.speedGraphL = new C1.Win.C1Chart.C1Chart();
            this.LblAttentionMsg = new System.Windows.Forms.Label();
            this.GrpHyouji_Degi = new System.Windows.Forms.GroupBox();
            this.timeSelect4mRdoBox = new System.Windows.Forms.RadioButton();
            this.dateSelectCmbBox = new System.Windows.Forms.ComboBox();
            this.timeSelect8hRdoBox = new System.Windows.Forms.RadioButton();
            this.timeSelect12mRdoBox = new System.Windows.Forms.RadioButton();
            this.LblTitle_DateSelect_Degi = new System.Windows.Forms.Label();
            this.LblTitle_TimeSelect_Degi = new System.Windows.Forms.Label();
            this.timeSelect24hRdoBox = new System.Windows.Forms.RadioButton();
            this.driveInfoGrpBox = new System.Windows.Forms.GroupBox();
            this.titleDigiIdLabel = new System.Windows.Forms.Label();
            this.titleCarLabel = new System.Windows.Forms.Label();
            this.titleMaxSpeedLabel = new System.Windows.Forms.Label();
            this.titleDriveDistanceLabel = new System.Windows.Forms.Label();
            this.digiIdLabel = new System.Windows.Forms.Label();
            this.titleCrewLabel = new System.Windows.Forms.Label();
            this.maxSpeedLabel = new System.Windows.Forms.Label();
            this.titleRecStartLabel = new System.Windows.Forms.Label();
            this.titleRecEndLabel = new System.Windows.Forms.Label();
            this.recStartLabel = new System.Windows.Forms.Label();
            this.recEndLabel = new System.Windows.Forms.Label();
            this.driveDistanceLabel = new System.Windows.Forms.Label();
            this.titleAssistantLabel = new System.Windows.Forms.Label();
            this.recTimeLabel = new System.Windows.Forms.Label();
            this.titleRecTimeLabel = new System.Windows.Forms.Label();
            this.titleDriveTimeLabel = new System.Windows.Forms.Label();
            this.driveTimeLabel = new System.Windows.Forms.Label();
            this.maxDriveTimeLabel = new System.Windows.Forms.Label();
            this.titleMaxDriveTimeLabel = new System.Windows.Forms.Label();
            this.titleDriveAreaLabel = new System.Windows.Forms.Label();
            this.area8Button = new System.Windows.Forms.Button();
            this.area7Button = new System.Windows.Forms.Button();
            this.area6Button = new System.Windows.Forms.Button();
            this.area5Button = new System.Windows.Forms.Button();
            this.area4Button = new System.Windows.Forms.Button();
            this.area3Button = new System.Windows.Forms.Button();
            this.area2Button = new System.Windows.Forms.Button();
            this.area1Button = new System.Windows.Forms.Button();
            this.carButton = new System.Windows.Forms.Button();
            this.assistantButton = new System.Windows.Forms.Button();
            this.area1Label = new System.Windows.Forms.Label();
            this.area7Label = new System.Windows.Forms.Label();
            this.area2Label = new System.Windows.Forms.Label();
            this.area3Label = new System.Windows.Forms.Label();
            this.area5Label = new System.Windows.Forms.Label();
            this.area4Label = new System.Windows.Forms.Label();
            this.area6Label = new System.Windows.Forms.Label();
            this.area8Label = new System.Windows.Forms.Label();
            this.assistantLabel = new System.Windows.Forms.Label();
            this.carLabel = new System.Windows.Forms.Label();
            this.driverButton = new System.Windows.Forms.Button();
            this.driverLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.guideLinePosition)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.grpGuideLine.SuspendLayout();
            this.panel1.SuspendLayout();
            this.graphPanel.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.revoGraphL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.distGraphL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.speedGraphL)).BeginInit();
            this.GrpHyouji_Degi.SuspendLayout();
            this.driveInfoGrpBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // guideLinePosition
            // 
            this.guideLinePosition.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.guideLinePosition.Location = new System.Drawing.Point(182, 0);
            this.guideLinePosition.Maximum = new decimal(new int[] { 140, 0, 0, 0 });
            this.guideLinePosition.Name = "guideLinePosition";
            this.guideLinePosition.Size = new System.Drawing.Size(60, 23);
            this.guideLinePosition.TabIndex = 3;
            this.guideLinePosition.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.guideLinePosition.Value = new decimal(new int[] { 60, 0, 0, 0 });
            this.guideLinePosition.ValueChanged += new System.EventHandler(this.guideLinePosition_ValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.titleOneDayMaxSpeedLabel);
            this.groupBox1.Controls.Add(this.titleOneDayDriveDateLabel);
            this.groupBox1.Controls.Add(this.titleOneDayDriveTimeLabel);
            this.groupBox1.Controls.Add(this.titleOneDayDriveDistanceLabel);
            this.groupBox1.Controls.Add(this.oneDayMaxSpeedLabel);
            this.groupBox1.Controls.Add(this.oneDayDriveTimeLabel);
            this.groupBox1.Controls.Add(this.oneDayDriveDateLabel);
            this.groupBox1.Controls.Add(this.oneDayDriveDistanceLabel);
            this.groupBox1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox1.ForeColor = System.Drawing.Color.DarkBlue;
            this.groupBox1.Location = new System.Drawing.Point(389, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(594, 47);
            this.groupBox1.TabIndex = 853;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "24時間毎のデータ";
            // 
            // titleOneDayMaxSpeedLabel
            // 
            this.titleOneDayMaxSpeedLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.titleOneDayMaxSpeedLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.titleOneDayMaxSpeedLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleOneDayMaxSpeedLabel.ForeColor = System.Drawing.Color.White;
            this.titleOneDayMaxSpeedLabel.Location = new System.Drawing.Point(152, 19);
            this.titleOneDayMaxSpeedLabel.Name = "titleOneDayMaxSpeedLabel";
            this.titleOneDayMaxSpeedLabel.Size = new System.Drawing.Size(75, 24);
            this.titleOneDayMaxSpeedLabel.TabIndex = 3;
            this.titleOneDayMaxSpeedLabel.Text = "最高速度";
            this.titleOneDayMaxSpeedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // titleOneDayDriveDateLabel
            // 
            this.titleOneDayDriveDateLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.titleOneDayDriveDateLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.titleOneDayDriveDateLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleOneDayDriveDateLabel.ForeColor = System.Drawing.Color.White;
            this.titleOneDayDriveDateLabel.Location = new System.Drawing.Point(6, 19);
            this.titleOneDayDriveDateLabel.Name = "titleOneDayDriveDateLabel";
            this.titleOneDayDriveDateLabel.Size = new System.Drawing.Size(75, 24);
            this.titleOneDayDriveDateLabel.TabIndex = 3;
            this.titleOneDayDriveDateLabel.Text = "運行年月日";
            this.titleOneDayDriveDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // titleOneDayDriveTimeLabel
            // 
            this.titleOneDayDriveTimeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.titleOneDayDriveTimeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.titleOneDayDriveTimeLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleOneDayDriveTimeLabel.ForeColor = System.Drawing.Color.White;
            this.titleOneDayDriveTimeLabel.Location = new System.Drawing.Point(444, 19);
            this.titleOneDayDriveTimeLabel.Name = "titleOneDayDriveTimeLabel";
            this.titleOneDayDriveTimeLabel.Size = new System.Drawing.Size(75, 24);
            this.titleOneDayDriveTimeLabel.TabIndex = 4;
            this.titleOneDayDriveTimeLabel.Text = "走行時間";
            this.titleOneDayDriveTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // titleOneDayDriveDistanceLabel
            // 
            this.titleOneDayDriveDistanceLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.titleOneDayDriveDistanceLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.titleOneDayDriveDistanceLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleOneDayDriveDistanceLabel.ForeColor = System.Drawing.Color.White;
            this.titleOneDayDriveDistanceLabel.Location = new System.Drawing.Point(298, 19);
            this.titleOneDayDriveDistanceLabel.Name = "titleOneDayDriveDistanceLabel";
            this.titleOneDayDriveDistanceLabel.Size = new System.Drawing.Size(75, 24);
            this.titleOneDayDriveDistanceLabel.TabIndex = 4;
            this.titleOneDayDriveDistanceLabel.Text = "運行距離";
            this.titleOneDayDriveDistanceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // oneDayMaxSpeedLabel
            // 
            this.oneDayMaxSpeedLabel.AutoEllipsis = true;
            this.oneDayMaxSpeedLabel.BackColor = System.Drawing.SystemColors.Control;
            this.oneDayMaxSpeedLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.oneDayMaxSpeedLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.oneDayMaxSpeedLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.oneDayMaxSpeedLabel.Location = new System.Drawing.Point(227, 19);
            this.oneDayMaxSpeedLabel.Name = "oneDayMaxSpeedLabel";
            this.oneDayMaxSpeedLabel.Size = new System.Drawing.Size(70, 24);
            this.oneDayMaxSpeedLabel.TabIndex = 5;
            this.oneDayMaxSpeedLabel.Text = "50km/h";
            this.oneDayMaxSpeedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // oneDayDriveTimeLabel
            // 
            this.oneDayDriveTimeLabel.AutoEllipsis = true;
            this.oneDayDriveTimeLabel.BackColor = System.Drawing.SystemColors.Control;
            this.oneDayDriveTimeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.oneDayDriveTimeLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.oneDayDriveTimeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.oneDayDriveTimeLabel.Location = new System.Drawing.Point(519, 19);
            this.oneDayDriveTimeLabel.Name = "oneDayDriveTimeLabel";
            this.oneDayDriveTimeLabel.Size = new System.Drawing.Size(70, 24);
            this.oneDayDriveTimeLabel.TabIndex = 6;
            this.oneDayDriveTimeLabel.Text = "23:59";
            this.oneDayDriveTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // oneDayDriveDateLabel
            // 
            this.oneDayDriveDateLabel.AutoEllipsis = true;
            this.oneDayDriveDateLabel.BackColor = System.Drawing.SystemColors.Control;
            this.oneDayDriveDateLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.oneDayDriveDateLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.oneDayDriveDateLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.oneDayDriveDateLabel.Location = new System.Drawing.Point(81, 19);
            this.oneDayDriveDateLabel.Name = "oneDayDriveDateLabel";
            this.oneDayDriveDateLabel.Size = new System.Drawing.Size(70, 24);
            this.oneDayDriveDateLabel.TabIndex = 5;
            this.oneDayDriveDateLabel.Text = "2015/01/01";
            this.oneDayDriveDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // oneDayDriveDistanceLabel
            // 
            this.oneDayDriveDistanceLabel.AutoEllipsis = true;
            this.oneDayDriveDistanceLabel.BackColor = System.Drawing.SystemColors.Control;
            this.oneDayDriveDistanceLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.oneDayDriveDistanceLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.oneDayDriveDistanceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.oneDayDriveDistanceLabel.Location = new System.Drawing.Point(373, 19);
            this.oneDayDriveDistanceLabel.Name = "oneDayDriveDistanceLabel";
            this.oneDayDriveDistanceLabel.Size = new System.Drawing.Size(70, 24);
            this.oneDayDriveDistanceLabel.TabIndex = 6;
            this.oneDayDriveDistanceLabel.Text = "100000km";
            this.oneDayDriveDistanceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // msgLabel
            // 
            this.msgLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.msgLabel.BackColor = System.Drawing.Color.White;
            this.msgLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.msgLabel.ForeColor = System.Drawing.Color.Black;
            this.msgLabel.Location = new System.Drawing.Point(268, 260);
            this.msgLabel.Name = "msgLabel";
            this.msgLabel.Size = new System.Drawing.Size(452, 80);
            this.msgLabel.TabIndex = 843;
            this.msgLabel.Text = "印刷プレビュー作成中です。\r\n暫くお待ちください。";
            this.msgLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.msgLabel.Visible = false;
            // 
            // printButton
            // 
            this.printButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.printButton.Image = ((System.Drawing.Image)(resources.GetObject("printButton.Image")));
            this.printButton.Location = new System.Drawing.Point(740, 595);
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(112, 80);
            this.printButton.TabIndex = 6;
            this.printButton.Text = "印刷(&P)";
            this.printButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Enabled = false;
            this.saveButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.saveButton.Image = ((System.Drawing.Image)(resources.GetObject("saveButton.Image")));
            this.saveButton.Location = new System.Drawing.Point(605, 595);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(112, 80);
            this.saveButton.TabIndex = 5;
            this.saveButton.Text = "保存(&S)";
            this.saveButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // returnButton
            // 
            this.returnButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.returnButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.returnButton.Image = ((System.Drawing.Image)(resources.GetObject("returnButton.Image")));
            this.returnButton.Location = new System.Drawing.Point(877, 595);
            this.returnButton.Name = "returnButton";
            this.returnButton.Size = new System.Drawing.Size(112, 80);
            this.returnButton.TabIndex = 7;
            this.returnButton.Text = "戻る(&E)";
            this.returnButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // grpGuideLine
            // 
            this.grpGuideLine.Controls.Add(this.lblGuideTime);
            this.grpGuideLine.Controls.Add(this.lblGuideTimeMax);
            this.grpGuideLine.Controls.Add(this.lblGuideDistMax);
            this.grpGuideLine.Controls.Add(this.lblGuideEngineMax);
            this.grpGuideLine.Controls.Add(this.lblGuideSpeedMax);
            this.grpGuideLine.Controls.Add(this.lblGuideTimeMin);
            this.grpGuideLine.Controls.Add(this.lblGuideDistMin);
            this.grpGuideLine.Controls.Add(this.lblGuideEngineMin);
            this.grpGuideLine.Controls.Add(this.lblGuideSpeedMin);
            this.grpGuideLine.Controls.Add(this.lblGuide1);
            this.grpGuideLine.Controls.Add(this.lblGuide4);
            this.grpGuideLine.Controls.Add(this.lblGuide2);
            this.grpGuideLine.Controls.Add(this.lblGuide3);
            this.grpGuideLine.Controls.Add(this.lblGuideEngine);
            this.grpGuideLine.Controls.Add(this.lblGuideDist);
            this.grpGuideLine.Controls.Add(this.lblGuideSpeed);
            this.grpGuideLine.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpGuideLine.ForeColor = System.Drawing.Color.DarkBlue;
            this.grpGuideLine.Location = new System.Drawing.Point(389, 521);
            this.grpGuideLine.Name = "grpGuideLine";
            this.grpGuideLine.Size = new System.Drawing.Size(594, 67);
            this.grpGuideLine.TabIndex = 4;
            this.grpGuideLine.TabStop = false;
            this.grpGuideLine.Text = "ガイドライン位置";
            // 
            // lblGuideTime
            // 
            this.lblGuideTime.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuideTime.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuideTime.Location = new System.Drawing.Point(6, 18);
            this.lblGuideTime.Name = "lblGuideTime";
            this.lblGuideTime.Size = new System.Drawing.Size(46, 24);
            this.lblGuideTime.TabIndex = 214;
            this.lblGuideTime.Text = "時刻：";
            this.lblGuideTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblGuideTimeMax
            // 
            this.lblGuideTimeMax.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuideTimeMax.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuideTimeMax.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblGuideTimeMax.Location = new System.Drawing.Point(194, 18);
            this.lblGuideTimeMax.Name = "lblGuideTimeMax";
            this.lblGuideTimeMax.Size = new System.Drawing.Size(109, 24);
            this.lblGuideTimeMax.TabIndex = 4;
            this.lblGuideTimeMax.Text = "12:59:59";
            this.lblGuideTimeMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGuideDistMax
            // 
            this.lblGuideDistMax.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuideDistMax.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuideDistMax.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblGuideDistMax.Location = new System.Drawing.Point(194, 37);
            this.lblGuideDistMax.Name = "lblGuideDistMax";
            this.lblGuideDistMax.Size = new System.Drawing.Size(109, 24);
            this.lblGuideDistMax.TabIndex = 4;
            this.lblGuideDistMax.Text = "5000000.00km";
            this.lblGuideDistMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGuideEngineMax
            // 
            this.lblGuideEngineMax.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuideEngineMax.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuideEngineMax.Location = new System.Drawing.Point(511, 37);
            this.lblGuideEngineMax.Name = "lblGuideEngineMax";
            this.lblGuideEngineMax.Size = new System.Drawing.Size(77, 24);
            this.lblGuideEngineMax.TabIndex = 4;
            this.lblGuideEngineMax.Text = "4000rpm";
            this.lblGuideEngineMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGuideSpeedMax
            // 
            this.lblGuideSpeedMax.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuideSpeedMax.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuideSpeedMax.Location = new System.Drawing.Point(508, 18);
            this.lblGuideSpeedMax.Name = "lblGuideSpeedMax";
            this.lblGuideSpeedMax.Size = new System.Drawing.Size(80, 24);
            this.lblGuideSpeedMax.TabIndex = 4;
            this.lblGuideSpeedMax.Text = "100.0km/h";
            this.lblGuideSpeedMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGuideTimeMin
            // 
            this.lblGuideTimeMin.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuideTimeMin.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuideTimeMin.Location = new System.Drawing.Point(50, 18);
            this.lblGuideTimeMin.Name = "lblGuideTimeMin";
            this.lblGuideTimeMin.Size = new System.Drawing.Size(106, 24);
            this.lblGuideTimeMin.TabIndex = 4;
            this.lblGuideTimeMin.Text = "12:59:59";
            this.lblGuideTimeMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblGuideDistMin
            // 
            this.lblGuideDistMin.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuideDistMin.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuideDistMin.Location = new System.Drawing.Point(47, 37);
            this.lblGuideDistMin.Name = "lblGuideDistMin";
            this.lblGuideDistMin.Size = new System.Drawing.Size(109, 24);
            this.lblGuideDistMin.TabIndex = 4;
            this.lblGuideDistMin.Text = "5000000.00km";
            this.lblGuideDistMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblGuideEngineMin
            // 
            this.lblGuideEngineMin.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuideEngineMin.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuideEngineMin.Location = new System.Drawing.Point(397, 37);
            this.lblGuideEngineMin.Name = "lblGuideEngineMin";
            this.lblGuideEngineMin.Size = new System.Drawing.Size(82, 24);
            this.lblGuideEngineMin.TabIndex = 4;
            this.lblGuideEngineMin.Text = "4000rpm";
            this.lblGuideEngineMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblGuideSpeedMin
            // 
            this.lblGuideSpeedMin.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuideSpeedMin.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuideSpeedMin.Location = new System.Drawing.Point(394, 18);
            this.lblGuideSpeedMin.Name = "lblGuideSpeedMin";
            this.lblGuideSpeedMin.Size = new System.Drawing.Size(85, 24);
            this.lblGuideSpeedMin.TabIndex = 4;
            this.lblGuideSpeedMin.Text = "100.0km/h";
            this.lblGuideSpeedMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblGuide1
            // 
            this.lblGuide1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuide1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuide1.Location = new System.Drawing.Point(157, 18);
            this.lblGuide1.Name = "lblGuide1";
            this.lblGuide1.Size = new System.Drawing.Size(31, 24);
            this.lblGuide1.TabIndex = 4;
            this.lblGuide1.Text = "～";
            this.lblGuide1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGuide4
            // 
            this.lblGuide4.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuide4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuide4.Location = new System.Drawing.Point(486, 38);
            this.lblGuide4.Name = "lblGuide4";
            this.lblGuide4.Size = new System.Drawing.Size(31, 24);
            this.lblGuide4.TabIndex = 4;
            this.lblGuide4.Text = "～";
            this.lblGuide4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGuide2
            // 
            this.lblGuide2.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuide2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuide2.Location = new System.Drawing.Point(157, 37);
            this.lblGuide2.Name = "lblGuide2";
            this.lblGuide2.Size = new System.Drawing.Size(31, 24);
            this.lblGuide2.TabIndex = 4;
            this.lblGuide2.Text = "～";
            this.lblGuide2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGuide3
            // 
            this.lblGuide3.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuide3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuide3.Location = new System.Drawing.Point(485, 18);
            this.lblGuide3.Name = "lblGuide3";
            this.lblGuide3.Size = new System.Drawing.Size(31, 24);
            this.lblGuide3.TabIndex = 4;
            this.lblGuide3.Text = "～";
            this.lblGuide3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGuideEngine
            // 
            this.lblGuideEngine.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuideEngine.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuideEngine.Location = new System.Drawing.Point(290, 37);
            this.lblGuideEngine.Name = "lblGuideEngine";
            this.lblGuideEngine.Size = new System.Drawing.Size(105, 24);
            this.lblGuideEngine.TabIndex = 4;
            this.lblGuideEngine.Text = "エンジン回転：";
            this.lblGuideEngine.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblGuideDist
            // 
            this.lblGuideDist.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuideDist.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuideDist.Location = new System.Drawing.Point(6, 37);
            this.lblGuideDist.Name = "lblGuideDist";
            this.lblGuideDist.Size = new System.Drawing.Size(46, 24);
            this.lblGuideDist.TabIndex = 4;
            this.lblGuideDist.Text = "距離：";
            this.lblGuideDist.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblGuideSpeed
            // 
            this.lblGuideSpeed.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuideSpeed.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuideSpeed.Location = new System.Drawing.Point(289, 18);
            this.lblGuideSpeed.Name = "lblGuideSpeed";
            this.lblGuideSpeed.Size = new System.Drawing.Size(105, 24);
            this.lblGuideSpeed.TabIndex = 4;
            this.lblGuideSpeed.Text = "速度：";
            this.lblGuideSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // guideLineScrollBar
            // 
            this.guideLineScrollBar.LargeChange = 1;
            this.guideLineScrollBar.Location = new System.Drawing.Point(522, 519);
            this.guideLineScrollBar.Maximum = 479;
            this.guideLineScrollBar.Name = "guideLineScrollBar";
            this.guideLineScrollBar.Size = new System.Drawing.Size(32, 19);
            this.guideLineScrollBar.TabIndex = 0;
            this.guideLineScrollBar.ValueChanged += new System.EventHandler(this.guideLineScrollBar_ValueChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblGuideLinePos);
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.guideLinePosition);
            this.panel1.Location = new System.Drawing.Point(679, 518);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(292, 23);
            this.panel1.TabIndex = 854;
            // 
            // lblGuideLinePos
            // 
            this.lblGuideLinePos.AutoSize = true;
            this.lblGuideLinePos.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGuideLinePos.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblGuideLinePos.Location = new System.Drawing.Point(2, 3);
            this.lblGuideLinePos.Name = "lblGuideLinePos";
            this.lblGuideLinePos.Size = new System.Drawing.Size(173, 15);
            this.lblGuideLinePos.TabIndex = 4;
            this.lblGuideLinePos.Text = "速度ガイドライン位置(&G) ：";
            this.lblGuideLinePos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label15.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label15.Location = new System.Drawing.Point(248, 3);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(41, 15);
            this.label15.TabIndex = 4;
            this.label15.Text = "km/h";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // graphScrollBar
            // 
            this.graphScrollBar.LargeChange = 1;
            this.graphScrollBar.Location = new System.Drawing.Point(389, 494);
            this.graphScrollBar.Maximum = 24;
            this.graphScrollBar.Name = "graphScrollBar";
            this.graphScrollBar.Size = new System.Drawing.Size(594, 19);
            this.graphScrollBar.TabIndex = 2;
            this.graphScrollBar.ValueChanged += new System.EventHandler(this.guideLineScrollBar_ValueChanged);
            // 
            // graphPanel
            // 
            this.graphPanel.BackColor = System.Drawing.Color.White;
            this.graphPanel.ContextMenuStrip = this.contextMenuStrip;
            this.graphPanel.Controls.Add(this.revoGraphL);
            this.graphPanel.Controls.Add(this.distGraphL);
            this.graphPanel.Controls.Add(this.distUnitLabel);
            this.graphPanel.Controls.Add(this.distLabel);
            this.graphPanel.Controls.Add(this.revoUnitLabel);
            this.graphPanel.Controls.Add(this.speedUnitLabel);
            this.graphPanel.Controls.Add(this.speedLabel);
            this.graphPanel.Controls.Add(this.revoLabel);
            this.graphPanel.Controls.Add(this.speedGraphL);
            this.graphPanel.Location = new System.Drawing.Point(389, 54);
            this.graphPanel.Name = "graphPanel";
            this.graphPanel.Size = new System.Drawing.Size(594, 440);
            this.graphPanel.TabIndex = 847;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.switchDisplay24hToolStripMenuItem,
            this.switchDisplay8hToolStripMenuItem,
            this.switchDisplay12mToolStripMenuItem,
            this.SwitchDisplay4mToolStripMenuItem,
            this.toolStripSeparator1,
            this.jumpRecStartTimestampToolStripMenuItem,
            this.jumpRecStopTimestampToolStripMenuItem,
            this.jumpMaxSpeedRecTimestampToolStripMenuItem,
            this.toolStripSeparator2,
            this.visibleGuidLineToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip1";
            this.contextMenuStrip.Size = new System.Drawing.Size(218, 192);
            // 
            // switchDisplay24hToolStripMenuItem
            // 
            this.switchDisplay24hToolStripMenuItem.Name = "switchDisplay24hToolStripMenuItem";
            this.switchDisplay24hToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.switchDisplay24hToolStripMenuItem.Text = "24時間表示(&2)";
            this.switchDisplay24hToolStripMenuItem.Click += new System.EventHandler(this.switchDisplayToolStripMenuItem_Click);
            // 
            // switchDisplay8hToolStripMenuItem
            // 
            this.switchDisplay8hToolStripMenuItem.Name = "switchDisplay8hToolStripMenuItem";
            this.switchDisplay8hToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.switchDisplay8hToolStripMenuItem.Text = "8時間表示(&8)";
            this.switchDisplay8hToolStripMenuItem.Click += new System.EventHandler(this.switchDisplayToolStripMenuItem_Click);
            // 
            // switchDisplay12mToolStripMenuItem
            // 
            this.switchDisplay12mToolStripMenuItem.Name = "switchDisplay12mToolStripMenuItem";
            this.switchDisplay12mToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.switchDisplay12mToolStripMenuItem.Text = "12分間表示(&1)";
            this.switchDisplay12mToolStripMenuItem.Click += new System.EventHandler(this.switchDisplayToolStripMenuItem_Click);
            // 
            // SwitchDisplay4mToolStripMenuItem
            // 
            this.SwitchDisplay4mToolStripMenuItem.Name = "SwitchDisplay4mToolStripMenuItem";
            this.SwitchDisplay4mToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.SwitchDisplay4mToolStripMenuItem.Text = "4分間表示(&4)";
            this.SwitchDisplay4mToolStripMenuItem.Click += new System.EventHandler(this.switchDisplayToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(214, 6);
            // 
            // jumpRecStartTimestampToolStripMenuItem
            // 
            this.jumpRecStartTimestampToolStripMenuItem.Name = "jumpRecStartTimestampToolStripMenuItem";
            this.jumpRecStartTimestampToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.jumpRecStartTimestampToolStripMenuItem.Text = "記録開始位置を表示(&F)";
            this.jumpRecStartTimestampToolStripMenuItem.Click += new System.EventHandler(this.jumpRecStartTimestampToolStripMenuItemToolStripMenuItem_Click);
            // 
            // jumpRecStopTimestampToolStripMenuItem
            // 
            this.jumpRecStopTimestampToolStripMenuItem.Name = "jumpRecStopTimestampToolStripMenuItem";
            this.jumpRecStopTimestampToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.jumpRecStopTimestampToolStripMenuItem.Text = "記録終了位置を表示(&E)";
            this.jumpRecStopTimestampToolStripMenuItem.Click += new System.EventHandler(this.jumpRecStopTimestampToolStripMenuItemToolStripMenuItem_Click);
            // 
            // jumpMaxSpeedRecTimestampToolStripMenuItem
            // 
            this.jumpMaxSpeedRecTimestampToolStripMenuItem.Name = "jumpMaxSpeedRecTimestampToolStripMenuItem";
            this.jumpMaxSpeedRecTimestampToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.jumpMaxSpeedRecTimestampToolStripMenuItem.Text = "最高速度記録位置を表示(&S)";
            this.jumpMaxSpeedRecTimestampToolStripMenuItem.Click += new System.EventHandler(this.jumpMaxSpeedRecTimestampToolStripMenuItemToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(214, 6);
            // 
            // visibleGuidLineToolStripMenuItem
            // 
            this.visibleGuidLineToolStripMenuItem.Name = "visibleGuidLineToolStripMenuItem";
            this.visibleGuidLineToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.visibleGuidLineToolStripMenuItem.Text = "ガイドラインの消去(&C)";
            this.visibleGuidLineToolStripMenuItem.Click += new System.EventHandler(this.visibleGuidLineToolStripMenuItemToolStripMenuItem_Click);
            // 
            // revoGraphL
            // 
            this.revoGraphL.BackColor = System.Drawing.Color.White;
            this.revoGraphL.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F);
            this.revoGraphL.Location = new System.Drawing.Point(45, 370);
            this.revoGraphL.Name = "revoGraphL";
            this.revoGraphL.PropBag = resources.GetString("revoGraphL.PropBag");
            this.revoGraphL.Size = new System.Drawing.Size(505, 69);
            this.revoGraphL.TabIndex = 848;
            this.revoGraphL.MouseClick += new System.Windows.Forms.MouseEventHandler(this.graph_MouseClick);
            this.revoGraphL.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.graph_PreviewKeyDown);
            // 
            // distUnitLabel
            // 
            this.distUnitLabel.AutoSize = true;
            this.distUnitLabel.BackColor = System.Drawing.Color.Transparent;
            this.distUnitLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.distUnitLabel.Location = new System.Drawing.Point(10, 356);
            this.distUnitLabel.Name = "distUnitLabel";
            this.distUnitLabel.Size = new System.Drawing.Size(32, 12);
            this.distUnitLabel.TabIndex = 837;
            this.distUnitLabel.Text = "[km]";
            this.distUnitLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // distLabel
            // 
            this.distLabel.AutoSize = true;
            this.distLabel.BackColor = System.Drawing.Color.Transparent;
            this.distLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.distLabel.Location = new System.Drawing.Point(10, 341);
            this.distLabel.Name = "distLabel";
            this.distLabel.Size = new System.Drawing.Size(31, 12);
            this.distLabel.TabIndex = 838;
            this.distLabel.Text = "距離";
            this.distLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // revoUnitLabel
            // 
            this.revoUnitLabel.AutoSize = true;
            this.revoUnitLabel.BackColor = System.Drawing.Color.Transparent;
            this.revoUnitLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.revoUnitLabel.Location = new System.Drawing.Point(7, 417);
            this.revoUnitLabel.Name = "revoUnitLabel";
            this.revoUnitLabel.Size = new System.Drawing.Size(37, 12);
            this.revoUnitLabel.TabIndex = 839;
            this.revoUnitLabel.Text = "[rpm]";
            this.revoUnitLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // speedUnitLabel
            // 
            this.speedUnitLabel.AutoSize = true;
            this.speedUnitLabel.BackColor = System.Drawing.Color.Transparent;
            this.speedUnitLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.speedUnitLabel.Location = new System.Drawing.Point(4, 162);
            this.speedUnitLabel.Name = "speedUnitLabel";
            this.speedUnitLabel.Size = new System.Drawing.Size(46, 12);
            this.speedUnitLabel.TabIndex = 840;
            this.speedUnitLabel.Text = "[km/h]";
            this.speedUnitLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // speedLabel
            // 
            this.speedLabel.AutoSize = true;
            this.speedLabel.BackColor = System.Drawing.Color.Transparent;
            this.speedLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.speedLabel.Location = new System.Drawing.Point(10, 145);
            this.speedLabel.Name = "speedLabel";
            this.speedLabel.Size = new System.Drawing.Size(31, 12);
            this.speedLabel.TabIndex = 841;
            this.speedLabel.Text = "速度";
            this.speedLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // revoLabel
            // 
            this.revoLabel.AutoSize = true;
            this.revoLabel.BackColor = System.Drawing.Color.Transparent;
            this.revoLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.revoLabel.Location = new System.Drawing.Point(5, 401);
            this.revoLabel.Name = "revoLabel";
            this.revoLabel.Size = new System.Drawing.Size(44, 12);
            this.revoLabel.TabIndex = 842;
            this.revoLabel.Text = "回転数";
            this.revoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // distGraphL
            // 
            this.distGraphL.BackColor = System.Drawing.Color.White;
            this.distGraphL.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F);
            this.distGraphL.Location = new System.Drawing.Point(63, 307);
            this.distGraphL.Name = "distGraphL";
            this.distGraphL.PropBag = resources.GetString("distGraphL.PropBag");
            this.distGraphL.Size = new System.Drawing.Size(488, 72);
            this.distGraphL.TabIndex = 847;
            this.distGraphL.MouseClick += new System.Windows.Forms.MouseEventHandler(this.graph_MouseClick);
            this.distGraphL.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.graph_PreviewKeyDown);
            // 
            // speedGraphL
            // 
            this.speedGraphL.BackColor = System.Drawing.Color.White;
            this.speedGraphL.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F);
            this.speedGraphL.Location = new System.Drawing.Point(24, -28);
            this.speedGraphL.Name = "speedGraphL";
            this.speedGraphL.PropBag = resources.GetString("speedGraphL.PropBag");
            this.speedGraphL.Size = new System.Drawing.Size(565, 368);
            this.speedGraphL.TabIndex = 846;
            this.speedGraphL.Paint += new System.Windows.Forms.PaintEventHandler(this.speedGraph_Paint);
            this.speedGraphL.MouseClick += new System.Windows.Forms.MouseEventHandler(this.graph_MouseClick);
            this.speedGraphL.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.graph_PreviewKeyDown);
            // 
            // LblAttentionMsg
            // 
            this.LblAttentionMsg.AutoSize = true;
            this.LblAttentionMsg.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblAttentionMsg.ForeColor = System.Drawing.Color.Red;
            this.LblAttentionMsg.Location = new System.Drawing.Point(20, 622);
            this.LblAttentionMsg.Name = "LblAttentionMsg";
            this.LblAttentionMsg.Size = new System.Drawing.Size(562, 45);
            this.LblAttentionMsg.TabIndex = 837;
            this.LblAttentionMsg.Text = "運転者名が未設定のときは、運転者名を設定し、保存ボタンをクリックしてください。\r\n※運転者名の選択欄に運転者を追加したいときは、運行リスト画面に戻り、\r\n運転者を登録してください。";
            // 
            // GrpHyouji_Degi
            // 
            this.GrpHyouji_Degi.Controls.Add(this.timeSelect4mRdoBox);
            this.GrpHyouji_Degi.Controls.Add(this.dateSelectCmbBox);
            this.GrpHyouji_Degi.Controls.Add(this.timeSelect8hRdoBox);
            this.GrpHyouji_Degi.Controls.Add(this.timeSelect12mRdoBox);
            this.GrpHyouji_Degi.Controls.Add(this.LblTitle_DateSelect_Degi);
            this.GrpHyouji_Degi.Controls.Add(this.LblTitle_TimeSelect_Degi);
            this.GrpHyouji_Degi.Controls.Add(this.timeSelect24hRdoBox);
            this.GrpHyouji_Degi.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.GrpHyouji_Degi.ForeColor = System.Drawing.Color.DarkBlue;
            this.GrpHyouji_Degi.Location = new System.Drawing.Point(23, 503);
            this.GrpHyouji_Degi.Name = "GrpHyouji_Degi";
            this.GrpHyouji_Degi.Size = new System.Drawing.Size(360, 112);
            this.GrpHyouji_Degi.TabIndex = 1;
            this.GrpHyouji_Degi.TabStop = false;
            this.GrpHyouji_Degi.Text = "表示切替";
            // 
            // timeSelect4mRdoBox
            // 
            this.timeSelect4mRdoBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.timeSelect4mRdoBox.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.timeSelect4mRdoBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.timeSelect4mRdoBox.Location = new System.Drawing.Point(221, 75);
            this.timeSelect4mRdoBox.Name = "timeSelect4mRdoBox";
            this.timeSelect4mRdoBox.Size = new System.Drawing.Size(100, 24);
            this.timeSelect4mRdoBox.TabIndex = 4;
            this.timeSelect4mRdoBox.Text = "4分間表示";
            this.timeSelect4mRdoBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.timeSelect4mRdoBox.UseVisualStyleBackColor = true;
            this.timeSelect4mRdoBox.CheckedChanged += new System.EventHandler(this.rdoBox_CheckedChanged);
            // 
            // dateSelectCmbBox
            // 
            this.dateSelectCmbBox.DropDownHeight = 66;
            this.dateSelectCmbBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dateSelectCmbBox.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.dateSelectCmbBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.dateSelectCmbBox.IntegralHeight = false;
            this.dateSelectCmbBox.ItemHeight = 15;
            this.dateSelectCmbBox.Location = new System.Drawing.Point(120, 24);
            this.dateSelectCmbBox.MaxDropDownItems = 4;
            this.dateSelectCmbBox.Name = "dateSelectCmbBox";
            this.dateSelectCmbBox.Size = new System.Drawing.Size(176, 23);
            this.dateSelectCmbBox.TabIndex = 0;
            this.dateSelectCmbBox.SelectedIndexChanged += new System.EventHandler(this.dateSelectCmbBox_SelectedIndexChanged);
            // 
            // timeSelect8hRdoBox
            // 
            this.timeSelect8hRdoBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.timeSelect8hRdoBox.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.timeSelect8hRdoBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.timeSelect8hRdoBox.Location = new System.Drawing.Point(221, 50);
            this.timeSelect8hRdoBox.Name = "timeSelect8hRdoBox";
            this.timeSelect8hRdoBox.Size = new System.Drawing.Size(100, 24);
            this.timeSelect8hRdoBox.TabIndex = 2;
            this.timeSelect8hRdoBox.Text = "8時間表示";
            this.timeSelect8hRdoBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.timeSelect8hRdoBox.UseVisualStyleBackColor = true;
            this.timeSelect8hRdoBox.CheckedChanged += new System.EventHandler(this.rdoBox_CheckedChanged);
            // 
            // timeSelect12mRdoBox
            // 
            this.timeSelect12mRdoBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.timeSelect12mRdoBox.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.timeSelect12mRdoBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.timeSelect12mRdoBox.Location = new System.Drawing.Point(120, 75);
            this.timeSelect12mRdoBox.Name = "timeSelect12mRdoBox";
            this.timeSelect12mRdoBox.Size = new System.Drawing.Size(100, 24);
            this.timeSelect12mRdoBox.TabIndex = 3;
            this.timeSelect12mRdoBox.Text = "12分間表示";
            this.timeSelect12mRdoBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.timeSelect12mRdoBox.UseVisualStyleBackColor = true;
            this.timeSelect12mRdoBox.CheckedChanged += new System.EventHandler(this.rdoBox_CheckedChanged);
            // 
            // LblTitle_DateSelect_Degi
            // 
            this.LblTitle_DateSelect_Degi.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblTitle_DateSelect_Degi.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LblTitle_DateSelect_Degi.Location = new System.Drawing.Point(8, 24);
            this.LblTitle_DateSelect_Degi.Name = "LblTitle_DateSelect_Degi";
            this.LblTitle_DateSelect_Degi.Size = new System.Drawing.Size(112, 24);
            this.LblTitle_DateSelect_Degi.TabIndex = 3;
            this.LblTitle_DateSelect_Degi.Text = "表示日付選択：";
            this.LblTitle_DateSelect_Degi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LblTitle_TimeSelect_Degi
            // 
            this.LblTitle_TimeSelect_Degi.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblTitle_TimeSelect_Degi.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LblTitle_TimeSelect_Degi.Location = new System.Drawing.Point(8, 50);
            this.LblTitle_TimeSelect_Degi.Name = "LblTitle_TimeSelect_Degi";
            this.LblTitle_TimeSelect_Degi.Size = new System.Drawing.Size(112, 24);
            this.LblTitle_TimeSelect_Degi.TabIndex = 3;
            this.LblTitle_TimeSelect_Degi.Text = "表示切り替え：";
            this.LblTitle_TimeSelect_Degi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timeSelect24hRdoBox
            // 
            this.timeSelect24hRdoBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.timeSelect24hRdoBox.Checked = true;
            this.timeSelect24hRdoBox.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.timeSelect24hRdoBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.timeSelect24hRdoBox.Location = new System.Drawing.Point(120, 50);
            this.timeSelect24hRdoBox.Name = "timeSelect24hRdoBox";
            this.timeSelect24hRdoBox.Size = new System.Drawing.Size(100, 24);
            this.timeSelect24hRdoBox.TabIndex = 1;
            this.timeSelect24hRdoBox.TabStop = true;
            this.timeSelect24hRdoBox.Text = "24時間表示";
            this.timeSelect24hRdoBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.timeSelect24hRdoBox.UseVisualStyleBackColor = true;
            this.timeSelect24hRdoBox.CheckedChanged += new System.EventHandler(this.rdoBox_CheckedChanged);
            // 
            // driveInfoGrpBox
            // 
            this.driveInfoGrpBox.Controls.Add(this.titleDigiIdLabel);
            this.driveInfoGrpBox.Controls.Add(this.titleCarLabel);
            this.driveInfoGrpBox.Controls.Add(this.titleMaxSpeedLabel);
            this.driveInfoGrpBox.Controls.Add(this.titleDriveDistanceLabel);
            this.driveInfoGrpBox.Controls.Add(this.digiIdLabel);
            this.driveInfoGrpBox.Controls.Add(this.titleCrewLabel);
            this.driveInfoGrpBox.Controls.Add(this.maxSpeedLabel);
            this.driveInfoGrpBox.Controls.Add(this.titleRecStartLabel);
            this.driveInfoGrpBox.Controls.Add(this.titleRecEndLabel);
            this.driveInfoGrpBox.Controls.Add(this.recStartLabel);
            this.driveInfoGrpBox.Controls.Add(this.recEndLabel);
            this.driveInfoGrpBox.Controls.Add(this.driveDistanceLabel);
            this.driveInfoGrpBox.Controls.Add(this.titleAssistantLabel);
            this.driveInfoGrpBox.Controls.Add(this.recTimeLabel);
            this.driveInfoGrpBox.Controls.Add(this.titleRecTimeLabel);
            this.driveInfoGrpBox.Controls.Add(this.titleDriveTimeLabel);
            this.driveInfoGrpBox.Controls.Add(this.driveTimeLabel);
            this.driveInfoGrpBox.Controls.Add(this.maxDriveTimeLabel);
            this.driveInfoGrpBox.Controls.Add(this.titleMaxDriveTimeLabel);
            this.driveInfoGrpBox.Controls.Add(this.titleDriveAreaLabel);
            this.driveInfoGrpBox.Controls.Add(this.area8Button);
            this.driveInfoGrpBox.Controls.Add(this.area7Button);
            this.driveInfoGrpBox.Controls.Add(this.area6Button);
            this.driveInfoGrpBox.Controls.Add(this.area5Button);
            this.driveInfoGrpBox.Controls.Add(this.area4Button);
            this.driveInfoGrpBox.Controls.Add(this.area3Button);
            this.driveInfoGrpBox.Controls.Add(this.area2Button);
            this.driveInfoGrpBox.Controls.Add(this.area1Button);
            this.driveInfoGrpBox.Controls.Add(this.carButton);
            this.driveInfoGrpBox.Controls.Add(this.assistantButton);
            this.driveInfoGrpBox.Controls.Add(this.area1Label);
            this.driveInfoGrpBox.Controls.Add(this.area7Label);
            this.driveInfoGrpBox.Controls.Add(this.area2Label);
            this.driveInfoGrpBox.Controls.Add(this.area3Label);
            this.driveInfoGrpBox.Controls.Add(this.area5Label);
            this.driveInfoGrpBox.Controls.Add(this.area4Label);
            this.driveInfoGrpBox.Controls.Add(this.area6Label);
            this.driveInfoGrpBox.Controls.Add(this.area8Label);
            this.driveInfoGrpBox.Controls.Add(this.assistantLabel);
            this.driveInfoGrpBox.Controls.Add(this.carLabel);
            this.driveInfoGrpBox.Controls.Add(this.driverButton);
            this.driveInfoGrpBox.Controls.Add(this.driverLabel);
            this.driveInfoGrpBox.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.driveInfoGrpBox.ForeColor = System.Drawing.Color.DarkBlue;
            this.driveInfoGrpBox.Location = new System.Drawing.Point(23, 6);
            this.driveInfoGrpBox.Name = "driveInfoGrpBox";
            this.driveInfoGrpBox.Size = new System.Drawing.Size(360, 491);
            this.driveInfoGrpBox.TabIndex = 0;
            this.driveInfoGrpBox.TabStop = false;
            this.driveInfoGrpBox.Text = "運行情報";
            // 
            // titleDigiIdLabel
            // 
            this.titleDigiIdLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.titleDigiIdLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.titleDigiIdLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleDigiIdLabel.ForeColor = System.Drawing.Color.White;
            this.titleDigiIdLabel.Location = new System.Drawing.Point(8, 96);
            this.titleDigiIdLabel.Name = "titleDigiIdLabel";
            this.titleDigiIdLabel.Size = new System.Drawing.Size(144, 24);
            this.titleDigiIdLabel.TabIndex = 1;
            this.titleDigiIdLabel.Text = "ディジタル式運行記録計ID";
            this.titleDigiIdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // titleCarLabel
            // 
            this.titleCarLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.titleCarLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.titleCarLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleCarLabel.ForeColor = System.Drawing.Color.White;
            this.titleCarLabel.Location = new System.Drawing.Point(8, 72);
            this.titleCarLabel.Name = "titleCarLabel";
            this.titleCarLabel.Size = new System.Drawing.Size(144, 24);
            this.titleCarLabel.TabIndex = 1;
            this.titleCarLabel.Text = "車両名";
            this.titleCarLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // titleMaxSpeedLabel
            // 
            this.titleMaxSpeedLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.titleMaxSpeedLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.titleMaxSpeedLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleMaxSpeedLabel.ForeColor = System.Drawing.Color.White;
            this.titleMaxSpeedLabel.Location = new System.Drawing.Point(8, 240);
            this.titleMaxSpeedLabel.Name = "titleMaxSpeedLabel";
            this.titleMaxSpeedLabel.Size = new System.Drawing.Size(144, 24);
            this.titleMaxSpeedLabel.TabIndex = 1;
            this.titleMaxSpeedLabel.Text = "最高速度";
            this.titleMaxSpeedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // titleDriveDistanceLabel
            // 
            this.titleDriveDistanceLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.titleDriveDistanceLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.titleDriveDistanceLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleDriveDistanceLabel.ForeColor = System.Drawing.Color.White;
            this.titleDriveDistanceLabel.Location = new System.Drawing.Point(8, 192);
            this.titleDriveDistanceLabel.Name = "titleDriveDistanceLabel";
            this.titleDriveDistanceLabel.Size = new System.Drawing.Size(144, 24);
            this.titleDriveDistanceLabel.TabIndex = 1;
            this.titleDriveDistanceLabel.Text = "運行距離";
            this.titleDriveDistanceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // digiIdLabel
            // 
            this.digiIdLabel.AutoEllipsis = true;
            this.digiIdLabel.BackColor = System.Drawing.Color.White;
            this.digiIdLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.digiIdLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.digiIdLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.digiIdLabel.Location = new System.Drawing.Point(152, 96);
            this.digiIdLabel.Name = "digiIdLabel";
            this.digiIdLabel.Size = new System.Drawing.Size(202, 24);
            this.digiIdLabel.TabIndex = 2;
            this.digiIdLabel.Text = " 00000001";
            this.digiIdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // titleCrewLabel
            // 
            this.titleCrewLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.titleCrewLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.titleCrewLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleCrewLabel.ForeColor = System.Drawing.Color.White;
            this.titleCrewLabel.Location = new System.Drawing.Point(8, 24);
            this.titleCrewLabel.Name = "titleCrewLabel";
            this.titleCrewLabel.Size = new System.Drawing.Size(144, 24);
            this.titleCrewLabel.TabIndex = 1;
            this.titleCrewLabel.Text = "運転者名";
            this.titleCrewLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // maxSpeedLabel
            // 
            this.maxSpeedLabel.BackColor = System.Drawing.Color.White;
            this.maxSpeedLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.maxSpeedLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.maxSpeedLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.maxSpeedLabel.Location = new System.Drawing.Point(152, 240);
            this.maxSpeedLabel.Name = "maxSpeedLabel";
            this.maxSpeedLabel.Size = new System.Drawing.Size(202, 24);
            this.maxSpeedLabel.TabIndex = 2;
            this.maxSpeedLabel.Text = " 68km/h";
            this.maxSpeedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // titleRecStartLabel
            // 
            this.titleRecStartLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.titleRecStartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.titleRecStartLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleRecStartLabel.ForeColor = System.Drawing.Color.White;
            this.titleRecStartLabel.Location = new System.Drawing.Point(8, 120);
            this.titleRecStartLabel.Name = "titleRecStartLabel";
            this.titleRecStartLabel.Size = new System.Drawing.Size(144, 24);
            this.titleRecStartLabel.TabIndex = 1;
            this.titleRecStartLabel.Text = "記録開始";
            this.titleRecStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // titleRecEndLabel
            // 
            this.titleRecEndLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.titleRecEndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.titleRecEndLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleRecEndLabel.ForeColor = System.Drawing.Color.White;
            this.titleRecEndLabel.Location = new System.Drawing.Point(8, 144);
            this.titleRecEndLabel.Name = "titleRecEndLabel";
            this.titleRecEndLabel.Size = new System.Drawing.Size(144, 24);
            this.titleRecEndLabel.TabIndex = 1;
            this.titleRecEndLabel.Text = "記録終了";
            this.titleRecEndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // recStartLabel
            // 
            this.recStartLabel.AutoEllipsis = true;
            this.recStartLabel.BackColor = System.Drawing.Color.White;
            this.recStartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.recStartLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.recStartLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.recStartLabel.Location = new System.Drawing.Point(152, 120);
            this.recStartLabel.Name = "recStartLabel";
            this.recStartLabel.Size = new System.Drawing.Size(202, 24);
            this.recStartLabel.TabIndex = 2;
            this.recStartLabel.Text = " 2005/11/20 06:25";
            this.recStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // recEndLabel
            // 
            this.recEndLabel.AutoEllipsis = true;
            this.recEndLabel.BackColor = System.Drawing.Color.White;
            this.recEndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.recEndLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.recEndLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.recEndLabel.Location = new System.Drawing.Point(152, 144);
            this.recEndLabel.Name = "recEndLabel";
            this.recEndLabel.Size = new System.Drawing.Size(202, 24);
            this.recEndLabel.TabIndex = 2;
            this.recEndLabel.Text = " 2005/11/20 16:48";
            this.recEndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // driveDistanceLabel
            // 
            this.driveDistanceLabel.AutoEllipsis = true;
            this.driveDistanceLabel.BackColor = System.Drawing.Color.White;
            this.driveDistanceLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.driveDistanceLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.driveDistanceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.driveDistanceLabel.Location = new System.Drawing.Point(152, 192);
            this.driveDistanceLabel.Name = "driveDistanceLabel";
            this.driveDistanceLabel.Size = new System.Drawing.Size(202, 24);
            this.driveDistanceLabel.TabIndex = 2;
            this.driveDistanceLabel.Text = " 768km";
            this.driveDistanceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // titleAssistantLabel
            // 
            this.titleAssistantLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.titleAssistantLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.titleAssistantLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleAssistantLabel.ForeColor = System.Drawing.Color.White;
            this.titleAssistantLabel.Location = new System.Drawing.Point(8, 48);
            this.titleAssistantLabel.Name = "titleAssistantLabel";
            this.titleAssistantLabel.Size = new System.Drawing.Size(144, 24);
            this.titleAssistantLabel.TabIndex = 1;
            this.titleAssistantLabel.Text = "同乗者名";
            this.titleAssistantLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // recTimeLabel
            // 
            this.recTimeLabel.AutoEllipsis = true;
            this.recTimeLabel.BackColor = System.Drawing.Color.White;
            this.recTimeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.recTimeLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.recTimeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.recTimeLabel.Location = new System.Drawing.Point(152, 168);
            this.recTimeLabel.Name = "recTimeLabel";
            this.recTimeLabel.Size = new System.Drawing.Size(202, 24);
            this.recTimeLabel.TabIndex = 2;
            this.recTimeLabel.Text = " 9:37";
            this.recTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // titleRecTimeLabel
            // 
            this.titleRecTimeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.titleRecTimeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.titleRecTimeLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleRecTimeLabel.ForeColor = System.Drawing.Color.White;
            this.titleRecTimeLabel.Location = new System.Drawing.Point(8, 168);
            this.titleRecTimeLabel.Name = "titleRecTimeLabel";
            this.titleRecTimeLabel.Size = new System.Drawing.Size(144, 24);
            this.titleRecTimeLabel.TabIndex = 1;
            this.titleRecTimeLabel.Text = "記録時間";
            this.titleRecTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // titleDriveTimeLabel
            // 
            this.titleDriveTimeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.titleDriveTimeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.titleDriveTimeLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleDriveTimeLabel.ForeColor = System.Drawing.Color.White;
            this.titleDriveTimeLabel.Location = new System.Drawing.Point(8, 216);
            this.titleDriveTimeLabel.Name = "titleDriveTimeLabel";
            this.titleDriveTimeLabel.Size = new System.Drawing.Size(144, 24);
            this.titleDriveTimeLabel.TabIndex = 1;
            this.titleDriveTimeLabel.Text = "走行時間";
            this.titleDriveTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // driveTimeLabel
            // 
            this.driveTimeLabel.AutoEllipsis = true;
            this.driveTimeLabel.BackColor = System.Drawing.Color.White;
            this.driveTimeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.driveTimeLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.driveTimeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.driveTimeLabel.Location = new System.Drawing.Point(152, 216);
            this.driveTimeLabel.Name = "driveTimeLabel";
            this.driveTimeLabel.Size = new System.Drawing.Size(202, 24);
            this.driveTimeLabel.TabIndex = 2;
            this.driveTimeLabel.Text = " 9:37";
            this.driveTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // maxDriveTimeLabel
            // 
            this.maxDriveTimeLabel.AutoEllipsis = true;
            this.maxDriveTimeLabel.BackColor = System.Drawing.Color.White;
            this.maxDriveTimeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.maxDriveTimeLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.maxDriveTimeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.maxDriveTimeLabel.Location = new System.Drawing.Point(152, 264);
            this.maxDriveTimeLabel.Name = "maxDriveTimeLabel";
            this.maxDriveTimeLabel.Size = new System.Drawing.Size(202, 24);
            this.maxDriveTimeLabel.TabIndex = 2;
            this.maxDriveTimeLabel.Text = " 9:37";
            this.maxDriveTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // titleMaxDriveTimeLabel
            // 
            this.titleMaxDriveTimeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.titleMaxDriveTimeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.titleMaxDriveTimeLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleMaxDriveTimeLabel.ForeColor = System.Drawing.Color.White;
            this.titleMaxDriveTimeLabel.Location = new System.Drawing.Point(8, 264);
            this.titleMaxDriveTimeLabel.Name = "titleMaxDriveTimeLabel";
            this.titleMaxDriveTimeLabel.Size = new System.Drawing.Size(144, 24);
            this.titleMaxDriveTimeLabel.TabIndex = 1;
            this.titleMaxDriveTimeLabel.Text = "最大連続走行時間";
            this.titleMaxDriveTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // titleDriveAreaLabel
            // 
            this.titleDriveAreaLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.titleDriveAreaLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.titleDriveAreaLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleDriveAreaLabel.ForeColor = System.Drawing.Color.White;
            this.titleDriveAreaLabel.Location = new System.Drawing.Point(8, 288);
            this.titleDriveAreaLabel.Name = "titleDriveAreaLabel";
            this.titleDriveAreaLabel.Size = new System.Drawing.Size(144, 192);
            this.titleDriveAreaLabel.TabIndex = 1;
            this.titleDriveAreaLabel.Text = "運行区域";
            this.titleDriveAreaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // area8Button
            // 
            this.area8Button.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.area8Button.ForeColor = System.Drawing.SystemColors.ControlText;
            this.area8Button.Location = new System.Drawing.Point(151, 456);
            this.area8Button.Name = "area8Button";
            this.area8Button.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.area8Button.Size = new System.Drawing.Size(203, 24);
            this.area8Button.TabIndex = 10;
            this.area8Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.area8Button.UseVisualStyleBackColor = true;
            this.area8Button.TextChanged += new System.EventHandler(this.button_TextChanged);
            this.area8Button.Click += new System.EventHandler(this.area_Click);
            // 
            // area7Button
            // 
            this.area7Button.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.area7Button.ForeColor = System.Drawing.SystemColors.ControlText;
            this.area7Button.Location = new System.Drawing.Point(151, 432);
            this.area7Button.Name = "area7Button";
            this.area7Button.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.area7Button.Size = new System.Drawing.Size(203, 24);
            this.area7Button.TabIndex = 9;
            this.area7Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.area7Button.UseVisualStyleBackColor = true;
            this.area7Button.TextChanged += new System.EventHandler(this.button_TextChanged);
            this.area7Button.Click += new System.EventHandler(this.area_Click);
            // 
            // area6Button
            // 
            this.area6Button.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.area6Button.ForeColor = System.Drawing.SystemColors.ControlText;
            this.area6Button.Location = new System.Drawing.Point(151, 408);
            this.area6Button.Name = "area6Button";
            this.area6Button.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.area6Button.Size = new System.Drawing.Size(203, 24);
            this.area6Button.TabIndex = 8;
            this.area6Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.area6Button.UseVisualStyleBackColor = true;
            this.area6Button.TextChanged += new System.EventHandler(this.button_TextChanged);
            this.area6Button.Click += new System.EventHandler(this.area_Click);
            // 
            // area5Button
            // 
            this.area5Button.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.area5Button.ForeColor = System.Drawing.SystemColors.ControlText;
            this.area5Button.Location = new System.Drawing.Point(151, 384);
            this.area5Button.Name = "area5Button";
            this.area5Button.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.area5Button.Size = new System.Drawing.Size(203, 24);
            this.area5Button.TabIndex = 7;
            this.area5Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.area5Button.UseVisualStyleBackColor = true;
            this.area5Button.TextChanged += new System.EventHandler(this.button_TextChanged);
            this.area5Button.Click += new System.EventHandler(this.area_Click);
            // 
            // area4Button
            // 
            this.area4Button.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.area4Button.ForeColor = System.Drawing.SystemColors.ControlText;
            this.area4Button.Location = new System.Drawing.Point(151, 360);
            this.area4Button.Name = "area4Button";
            this.area4Button.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.area4Button.Size = new System.Drawing.Size(203, 24);
            this.area4Button.TabIndex = 6;
            this.area4Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.area4Button.UseVisualStyleBackColor = true;
            this.area4Button.TextChanged += new System.EventHandler(this.button_TextChanged);
            this.area4Button.Click += new System.EventHandler(this.area_Click);
            // 
            // area3Button
            // 
            this.area3Button.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.area3Button.ForeColor = System.Drawing.SystemColors.ControlText;
            this.area3Button.Location = new System.Drawing.Point(151, 336);
            this.area3Button.Name = "area3Button";
            this.area3Button.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.area3Button.Size = new System.Drawing.Size(203, 24);
            this.area3Button.TabIndex = 5;
            this.area3Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.area3Button.UseVisualStyleBackColor = true;
            this.area3Button.TextChanged += new System.EventHandler(this.button_TextChanged);
            this.area3Button.Click += new System.EventHandler(this.area_Click);
            // 
            // area2Button
            // 
            this.area2Button.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.area2Button.ForeColor = System.Drawing.SystemColors.ControlText;
            this.area2Button.Location = new System.Drawing.Point(151, 312);
            this.area2Button.Name = "area2Button";
            this.area2Button.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.area2Button.Size = new System.Drawing.Size(203, 24);
            this.area2Button.TabIndex = 4;
            this.area2Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.area2Button.UseVisualStyleBackColor = true;
            this.area2Button.TextChanged += new System.EventHandler(this.button_TextChanged);
            this.area2Button.Click += new System.EventHandler(this.area_Click);
            // 
            // area1Button
            // 
            this.area1Button.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.area1Button.ForeColor = System.Drawing.SystemColors.ControlText;
            this.area1Button.Location = new System.Drawing.Point(151, 288);
            this.area1Button.Name = "area1Button";
            this.area1Button.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.area1Button.Size = new System.Drawing.Size(203, 24);
            this.area1Button.TabIndex = 3;
            this.area1Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.area1Button.UseVisualStyleBackColor = true;
            this.area1Button.TextChanged += new System.EventHandler(this.button_TextChanged);
            this.area1Button.Click += new System.EventHandler(this.area_Click);
            // 
            // carButton
            // 
            this.carButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.carButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.carButton.Location = new System.Drawing.Point(151, 71);
            this.carButton.Name = "carButton";
            this.carButton.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.carButton.Size = new System.Drawing.Size(203, 24);
            this.carButton.TabIndex = 2;
            this.carButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.carButton.UseVisualStyleBackColor = true;
            this.carButton.TextChanged += new System.EventHandler(this.button_TextChanged);
            this.carButton.Click += new System.EventHandler(this.carButton_Click);
            // 
            // assistantButton
            // 
            this.assistantButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.assistantButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.assistantButton.Location = new System.Drawing.Point(151, 47);
            this.assistantButton.Name = "assistantButton";
            this.assistantButton.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.assistantButton.Size = new System.Drawing.Size(203, 24);
            this.assistantButton.TabIndex = 1;
            this.assistantButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.assistantButton.UseVisualStyleBackColor = true;
            this.assistantButton.TextChanged += new System.EventHandler(this.button_TextChanged);
            this.assistantButton.Click += new System.EventHandler(this.assistantButton_Click);
            // 
            // area1Label
            // 
            this.area1Label.AutoEllipsis = true;
            this.area1Label.BackColor = System.Drawing.Color.White;
            this.area1Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.area1Label.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.area1Label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.area1Label.Location = new System.Drawing.Point(152, 288);
            this.area1Label.Name = "area1Label";
            this.area1Label.Size = new System.Drawing.Size(202, 24);
            this.area1Label.TabIndex = 2;
            this.area1Label.Text = " 川崎市幸区";
            this.area1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // area7Label
            // 
            this.area7Label.BackColor = System.Drawing.Color.White;
            this.area7Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.area7Label.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.area7Label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.area7Label.Location = new System.Drawing.Point(152, 432);
            this.area7Label.Name = "area7Label";
            this.area7Label.Size = new System.Drawing.Size(202, 24);
            this.area7Label.TabIndex = 2;
            this.area7Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // area2Label
            // 
            this.area2Label.AutoEllipsis = true;
            this.area2Label.BackColor = System.Drawing.Color.White;
            this.area2Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.area2Label.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.area2Label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.area2Label.Location = new System.Drawing.Point(152, 312);
            this.area2Label.Name = "area2Label";
            this.area2Label.Size = new System.Drawing.Size(202, 24);
            this.area2Label.TabIndex = 2;
            this.area2Label.Text = " 川崎市中原区";
            this.area2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // area3Label
            // 
            this.area3Label.AutoEllipsis = true;
            this.area3Label.BackColor = System.Drawing.Color.White;
            this.area3Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.area3Label.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.area3Label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.area3Label.Location = new System.Drawing.Point(152, 336);
            this.area3Label.Name = "area3Label";
            this.area3Label.Size = new System.Drawing.Size(202, 24);
            this.area3Label.TabIndex = 2;
            this.area3Label.Text = " 川崎市川崎区";
            this.area3Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // area5Label
            // 
            this.area5Label.AutoEllipsis = true;
            this.area5Label.BackColor = System.Drawing.Color.White;
            this.area5Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.area5Label.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.area5Label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.area5Label.Location = new System.Drawing.Point(152, 384);
            this.area5Label.Name = "area5Label";
            this.area5Label.Size = new System.Drawing.Size(202, 24);
            this.area5Label.TabIndex = 2;
            this.area5Label.Text = " 川崎市港北区";
            this.area5Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // area4Label
            // 
            this.area4Label.AutoEllipsis = true;
            this.area4Label.BackColor = System.Drawing.Color.White;
            this.area4Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.area4Label.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.area4Label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.area4Label.Location = new System.Drawing.Point(152, 360);
            this.area4Label.Name = "area4Label";
            this.area4Label.Size = new System.Drawing.Size(202, 24);
            this.area4Label.TabIndex = 2;
            this.area4Label.Text = " 川崎市都筑区";
            this.area4Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // area6Label
            // 
            this.area6Label.AutoEllipsis = true;
            this.area6Label.BackColor = System.Drawing.Color.White;
            this.area6Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.area6Label.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.area6Label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.area6Label.Location = new System.Drawing.Point(152, 408);
            this.area6Label.Name = "area6Label";
            this.area6Label.Size = new System.Drawing.Size(202, 24);
            this.area6Label.TabIndex = 2;
            this.area6Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // area8Label
            // 
            this.area8Label.AutoEllipsis = true;
            this.area8Label.BackColor = System.Drawing.Color.White;
            this.area8Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.area8Label.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.area8Label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.area8Label.Location = new System.Drawing.Point(152, 456);
            this.area8Label.Name = "area8Label";
            this.area8Label.Size = new System.Drawing.Size(202, 24);
            this.area8Label.TabIndex = 2;
            this.area8Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // assistantLabel
            // 
            this.assistantLabel.AutoEllipsis = true;
            this.assistantLabel.BackColor = System.Drawing.Color.White;
            this.assistantLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.assistantLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.assistantLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.assistantLabel.Location = new System.Drawing.Point(152, 48);
            this.assistantLabel.Name = "assistantLabel";
            this.assistantLabel.Size = new System.Drawing.Size(202, 24);
            this.assistantLabel.TabIndex = 2;
            this.assistantLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // carLabel
            // 
            this.carLabel.AutoEllipsis = true;
            this.carLabel.BackColor = System.Drawing.Color.White;
            this.carLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.carLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.carLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.carLabel.Location = new System.Drawing.Point(152, 72);
            this.carLabel.Name = "carLabel";
            this.carLabel.Size = new System.Drawing.Size(202, 24);
            this.carLabel.TabIndex = 2;
            this.carLabel.Text = " トラン号";
            this.carLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // driverButton
            // 
            this.driverButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.driverButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.driverButton.Location = new System.Drawing.Point(151, 23);
            this.driverButton.Name = "driverButton";
            this.driverButton.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.driverButton.Size = new System.Drawing.Size(203, 24);
            this.driverButton.TabIndex = 0;
            this.driverButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.driverButton.UseVisualStyleBackColor = true;
            this.driverButton.TextChanged += new System.EventHandler(this.button_TextChanged);
            this.driverButton.Click += new System.EventHandler(this.driverButton_Click);
            // 
            // driverLabel
            // 
            this.driverLabel.AutoEllipsis = true;
            this.driverLabel.BackColor = System.Drawing.Color.White;
            this.driverLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.driverLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.driverLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.driverLabel.Location = new System.Drawing.Point(152, 24);
            this.driverLabel.Name = "driverLabel";
            this.driverLabel.Size = new System.Drawing.Size(202, 24);
            this.driverLabel.TabIndex = 2;
            this.driverLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DriveDetailForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(1008, 682);
            this.Controls.Add(this.guideLineScrollBar);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.msgLabel);
            this.Controls.Add(this.printButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.returnButton);
            this.Controls.Add(this.grpGuideLine);
            this.Controls.Add(this.graphScrollBar);
            this.Controls.Add(this.LblAttentionMsg);
            this.Controls.Add(this.GrpHyouji_Degi);
            this.Controls.Add(this.driveInfoGrpBox);
            this.Controls.Add(this.graphPanel);
            this.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DriveDetailForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "運行データ - ディジタル式運行記録計 利用者ソフト";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DriveDetailForm_FormClosing);
            this.Load += new System.EventHandler(this.DriveDetailForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.guideLinePosition)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.grpGuideLine.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.graphPanel.ResumeLayout(false);
            this.graphPanel.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.revoGraphL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.distGraphL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.speedGraphL)).EndInit();
            this.GrpHyouji_Degi.ResumeLayout(false);
            this.driveInfoGrpBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button driverButton;
        private System.Windows.Forms.Button assistantButton;
        private System.Windows.Forms.Button area1Button;
        private System.Windows.Forms.GroupBox driveInfoGrpBox;
        private System.Windows.Forms.Label titleDigiIdLabel;
        private System.Windows.Forms.Label titleCarLabel;
        private System.Windows.Forms.Label titleMaxSpeedLabel;
        private System.Windows.Forms.Label titleDriveDistanceLabel;
        private System.Windows.Forms.Label digiIdLabel;
        private System.Windows.Forms.Label titleCrewLabel;
        private System.Windows.Forms.Label maxSpeedLabel;
        private System.Windows.Forms.Label titleRecStartLabel;
        private System.Windows.Forms.Label titleRecEndLabel;
        private System.Windows.Forms.Label recStartLabel;
        private System.Windows.Forms.Label recEndLabel;
        private System.Windows.Forms.Label driveDistanceLabel;
        private System.Windows.Forms.Label titleAssistantLabel;
        private System.Windows.Forms.Label driverLabel;
        private System.Windows.Forms.Label carLabel;
        private System.Windows.Forms.Label recTimeLabel;
        private System.Windows.Forms.Label titleRecTimeLabel;
        private System.Windows.Forms.Label titleDriveTimeLabel;
        private System.Windows.Forms.Label driveTimeLabel;
        private System.Windows.Forms.Label maxDriveTimeLabel;
        private System.Windows.Forms.Label titleMaxDriveTimeLabel;
        private System.Windows.Forms.Label titleDriveAreaLabel;
        private System.Windows.Forms.Label assistantLabel;
        private System.Windows.Forms.GroupBox GrpHyouji_Degi;
        private System.Windows.Forms.ComboBox dateSelectCmbBox;
        private System.Windows.Forms.Label LblTitle_DateSelect_Degi;
        private System.Windows.Forms.Label LblTitle_TimeSelect_Degi;
        private System.Windows.Forms.Label LblAttentionMsg;
        private System.Windows.Forms.Panel graphPanel;
        private System.Windows.Forms.Label distUnitLabel;
        private System.Windows.Forms.Label distLabel;
        private System.Windows.Forms.Label revoUnitLabel;
        private System.Windows.Forms.Label speedUnitLabel;
        private System.Windows.Forms.Label speedLabel;
        private System.Windows.Forms.Label revoLabel;
        private System.Windows.Forms.HScrollBar graphScrollBar;
        private System.Windows.Forms.GroupBox grpGuideLine;
        private System.Windows.Forms.Label lblGuideTimeMax;
        private System.Windows.Forms.HScrollBar guideLineScrollBar;
        private System.Windows.Forms.Label lblGuideDistMax;
        private System.Windows.Forms.Label lblGuideEngineMax;
        private System.Windows.Forms.Label lblGuideSpeedMax;
        private System.Windows.Forms.Label lblGuideTimeMin;
        private System.Windows.Forms.Label lblGuideDistMin;
        private System.Windows.Forms.Label lblGuideEngineMin;
        private System.Windows.Forms.Label lblGuideSpeedMin;
        private System.Windows.Forms.Label lblGuide1;
        private System.Windows.Forms.Label lblGuide4;
        private System.Windows.Forms.Label lblGuide2;
        private System.Windows.Forms.Label lblGuide3;
        private System.Windows.Forms.Label lblGuideEngine;
        private System.Windows.Forms.Label lblGuideDist;
        private System.Windows.Forms.Label lblGuideLinePos;
        private System.Windows.Forms.Label lblGuideSpeed;
        private System.Windows.Forms.Button printButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button returnButton;
        private System.Windows.Forms.Label msgLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown guideLinePosition;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button carButton;
        private System.Windows.Forms.Label area1Label;
        private System.Windows.Forms.Label area7Label;
        private System.Windows.Forms.Label area2Label;
        private System.Windows.Forms.Label area3Label;
        private System.Windows.Forms.Label area5Label;
        private System.Windows.Forms.Label area4Label;
        private System.Windows.Forms.Label area6Label;
        private System.Windows.Forms.Label area8Label;
        private System.Windows.Forms.Button area8Button;
        private System.Windows.Forms.Button area7Button;
        private System.Windows.Forms.Button area6Button;
        private System.Windows.Forms.Button area5Button;
        private System.Windows.Forms.Button area4Button;
        private System.Windows.Forms.Button area3Button;
        private System.Windows.Forms.Button area2Button;
        private System.Windows.Forms.RadioButton timeSelect24hRdoBox;
        private System.Windows.Forms.RadioButton timeSelect8hRdoBox;
        private System.Windows.Forms.RadioButton timeSelect12mRdoBox;
        private System.Windows.Forms.RadioButton timeSelect4mRdoBox;
        internal System.Windows.Forms.Label lblGuideTime;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem switchDisplay24hToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem switchDisplay8hToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem switchDisplay12mToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SwitchDisplay4mToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem jumpRecStartTimestampToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem jumpRecStopTimestampToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem jumpMaxSpeedRecTimestampToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem visibleGuidLineToolStripMenuItem;
        private System.Windows.Forms.Label titleOneDayMaxSpeedLabel;
        private System.Windows.Forms.Label titleOneDayDriveDateLabel;
        private System.Windows.Forms.Label titleOneDayDriveTimeLabel;
        private System.Windows.Forms.Label titleOneDayDriveDistanceLabel;
        private System.Windows.Forms.Label oneDayMaxSpeedLabel;
        private System.Windows.Forms.Label oneDayDriveTimeLabel;
        private System.Windows.Forms.Label oneDayDriveDateLabel;
        private System.Windows.Forms.Label oneDayDriveDistanceLabel;
        private System.Windows.Forms.Panel panel1;
        private C1.Win.C1Chart.C1Chart speedGraphL;
        private C1.Win.C1Chart.C1Chart distGraphL;
        private C1.Win.C1Chart.C1Chart revoGraphL;
    }
}
