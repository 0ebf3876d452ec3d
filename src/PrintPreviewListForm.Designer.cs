namespace TaltaNia
{
    partial class PrintPreviewListForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintPreviewListForm));
            this.printPreCtrl = new C1.Win.C1Preview.C1PrintPreviewControl();
            this.doc = new C1.C1Preview.C1PrintDocument();
            ((System.ComponentModel.ISupportInitialize)(this.printPreCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printPreCtrl.PreviewPane)).BeginInit();
            this.printPreCtrl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.doc)).BeginInit();
            this.SuspendLayout();
            // 
            // printPreCtrl
            // 
            this.printPreCtrl.AvailablePreviewActions = ((C1.Win.C1Preview.C1PreviewActionFlags)(7467040L));
            this.printPreCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printPreCtrl.Location = new System.Drawing.Point(0, 0);
            this.printPreCtrl.Name = "printPreCtrl";
            this.printPreCtrl.NavigationPanelVisible = false;
            // 
            // printPreCtrl.PreviewPane
            // 
            this.printPreCtrl.PreviewPane.IntegrateExternalTools = true;
            this.printPreCtrl.PreviewPane.MaxZoomFactor = 2D;
            this.printPreCtrl.PreviewPane.MinZoomFactor = 0.5D;
            this.printPreCtrl.PreviewPane.ShowRulers = default(C1.Win.C1Preview.ShowRulersFlags);
            this.printPreCtrl.PreviewPane.TabIndex = 0;
            this.printPreCtrl.Size = new System.Drawing.Size(1008, 682);
            this.printPreCtrl.StatusBarVisible = false;
            this.printPreCtrl.TabIndex = 1;
            this.printPreCtrl.Text = "c1PrintPreviewControl1";
            // 
            // printPreCtrl.ToolBars.File.Open
            // 
            this.printPreCtrl.ToolBars.File.Open.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.File.Open.Image")));
            this.printPreCtrl.ToolBars.File.Open.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreCtrl.ToolBars.File.Open.Name = "btnFileOpen";
            this.printPreCtrl.ToolBars.File.Open.Size = new System.Drawing.Size(32, 22);
            this.printPreCtrl.ToolBars.File.Open.Tag = "C1PreviewActionEnum.FileOpen";
            this.printPreCtrl.ToolBars.File.Open.ToolTipText = "ファイルを開く";
            this.printPreCtrl.ToolBars.File.Open.Visible = false;
            // 
            // printPreCtrl.ToolBars.File.PageSetup
            // 
            this.printPreCtrl.ToolBars.File.PageSetup.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.File.PageSetup.Image")));
            this.printPreCtrl.ToolBars.File.PageSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreCtrl.ToolBars.File.PageSetup.Name = "btnPageSetup";
            this.printPreCtrl.ToolBars.File.PageSetup.Size = new System.Drawing.Size(23, 22);
            this.printPreCtrl.ToolBars.File.PageSetup.Tag = "C1PreviewActionEnum.PageSetup";
            this.printPreCtrl.ToolBars.File.PageSetup.ToolTipText = "ページ設定";
            this.printPreCtrl.ToolBars.File.PageSetup.Visible = false;
            // 
            // printPreCtrl.ToolBars.File.Reflow
            // 
            this.printPreCtrl.ToolBars.File.Reflow.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.File.Reflow.Image")));
            this.printPreCtrl.ToolBars.File.Reflow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreCtrl.ToolBars.File.Reflow.Name = "btnReflow";
            this.printPreCtrl.ToolBars.File.Reflow.Size = new System.Drawing.Size(23, 22);
            this.printPreCtrl.ToolBars.File.Reflow.Tag = "C1PreviewActionEnum.Reflow";
            this.printPreCtrl.ToolBars.File.Reflow.ToolTipText = "リフロー";
            this.printPreCtrl.ToolBars.File.Reflow.Visible = false;
            // 
            // printPreCtrl.ToolBars.File.Save
            // 
            this.printPreCtrl.ToolBars.File.Save.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.File.Save.Image")));
            this.printPreCtrl.ToolBars.File.Save.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreCtrl.ToolBars.File.Save.Name = "btnFileSave";
            this.printPreCtrl.ToolBars.File.Save.Size = new System.Drawing.Size(23, 22);
            this.printPreCtrl.ToolBars.File.Save.Tag = "C1PreviewActionEnum.FileSave";
            this.printPreCtrl.ToolBars.File.Save.ToolTipText = "ファイルの保存";
            this.printPreCtrl.ToolBars.File.Save.Visible = false;
            // 
            // printPreCtrl.ToolBars.Navigation.HistoryNext
            // 
            this.printPreCtrl.ToolBars.Navigation.HistoryNext.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.Navigation.HistoryNext.Image")));
            this.printPreCtrl.ToolBars.Navigation.HistoryNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreCtrl.ToolBars.Navigation.HistoryNext.Name = "btnHistoryNext";
            this.printPreCtrl.ToolBars.Navigation.HistoryNext.Size = new System.Drawing.Size(32, 22);
            this.printPreCtrl.ToolBars.Navigation.HistoryNext.Tag = "C1PreviewActionEnum.HistoryNext";
            this.printPreCtrl.ToolBars.Navigation.HistoryNext.ToolTipText = "次の画面";
            this.printPreCtrl.ToolBars.Navigation.HistoryNext.Visible = false;
            // 
            // printPreCtrl.ToolBars.Navigation.HistoryPrev
            // 
            this.printPreCtrl.ToolBars.Navigation.HistoryPrev.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.Navigation.HistoryPrev.Image")));
            this.printPreCtrl.ToolBars.Navigation.HistoryPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreCtrl.ToolBars.Navigation.HistoryPrev.Name = "btnHistoryPrev";
            this.printPreCtrl.ToolBars.Navigation.HistoryPrev.Size = new System.Drawing.Size(32, 22);
            this.printPreCtrl.ToolBars.Navigation.HistoryPrev.Tag = "C1PreviewActionEnum.HistoryPrev";
            this.printPreCtrl.ToolBars.Navigation.HistoryPrev.ToolTipText = "前の画面";
            this.printPreCtrl.ToolBars.Navigation.HistoryPrev.Visible = false;
            // 
            // printPreCtrl.ToolBars.Page.Continuous
            // 
            this.printPreCtrl.ToolBars.Page.Continuous.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.Page.Continuous.Image")));
            this.printPreCtrl.ToolBars.Page.Continuous.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreCtrl.ToolBars.Page.Continuous.Name = "btnPageContinuous";
            this.printPreCtrl.ToolBars.Page.Continuous.Size = new System.Drawing.Size(23, 22);
            this.printPreCtrl.ToolBars.Page.Continuous.Tag = "C1PreviewActionEnum.PageContinuous";
            this.printPreCtrl.ToolBars.Page.Continuous.ToolTipText = "連続ページ";
            this.printPreCtrl.ToolBars.Page.Continuous.Visible = false;
            // 
            // printPreCtrl.ToolBars.Page.Facing
            // 
            this.printPreCtrl.ToolBars.Page.Facing.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.Page.Facing.Image")));
            this.printPreCtrl.ToolBars.Page.Facing.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreCtrl.ToolBars.Page.Facing.Name = "btnPageFacing";
            this.printPreCtrl.ToolBars.Page.Facing.Size = new System.Drawing.Size(23, 22);
            this.printPreCtrl.ToolBars.Page.Facing.Tag = "C1PreviewActionEnum.PageFacing";
            this.printPreCtrl.ToolBars.Page.Facing.ToolTipText = "見開きページ";
            this.printPreCtrl.ToolBars.Page.Facing.Visible = false;
            // 
            // printPreCtrl.ToolBars.Page.FacingContinuous
            // 
            this.printPreCtrl.ToolBars.Page.FacingContinuous.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.Page.FacingContinuous.Image")));
            this.printPreCtrl.ToolBars.Page.FacingContinuous.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreCtrl.ToolBars.Page.FacingContinuous.Name = "btnPageFacingContinuous";
            this.printPreCtrl.ToolBars.Page.FacingContinuous.Size = new System.Drawing.Size(23, 22);
            this.printPreCtrl.ToolBars.Page.FacingContinuous.Tag = "C1PreviewActionEnum.PageFacingContinuous";
            this.printPreCtrl.ToolBars.Page.FacingContinuous.ToolTipText = "連続見開きページ";
            this.printPreCtrl.ToolBars.Page.FacingContinuous.Visible = false;
            // 
            // printPreCtrl.ToolBars.Page.Single
            // 
            this.printPreCtrl.ToolBars.Page.Single.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.Page.Single.Image")));
            this.printPreCtrl.ToolBars.Page.Single.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreCtrl.ToolBars.Page.Single.Name = "btnPageSingle";
            this.printPreCtrl.ToolBars.Page.Single.Size = new System.Drawing.Size(23, 22);
            this.printPreCtrl.ToolBars.Page.Single.Tag = "C1PreviewActionEnum.PageSingle";
            this.printPreCtrl.ToolBars.Page.Single.ToolTipText = "単一ページ";
            this.printPreCtrl.ToolBars.Page.Single.Visible = false;
            // 
            // printPreCtrl.ToolBars.Search.CloseSearch
            // 
            this.printPreCtrl.ToolBars.Search.CloseSearch.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.Search.CloseSearch.Image")));
            this.printPreCtrl.ToolBars.Search.CloseSearch.Name = "btnCloseSearch";
            this.printPreCtrl.ToolBars.Search.CloseSearch.Size = new System.Drawing.Size(23, 22);
            this.printPreCtrl.ToolBars.Search.CloseSearch.Tag = "C1PreviewActionEnum.CloseSearch";
            this.printPreCtrl.ToolBars.Search.CloseSearch.ToolTipText = "閉じる";
            this.printPreCtrl.ToolBars.Search.CloseSearch.Visible = false;
            // 
            // printPreCtrl.ToolBars.Search.MatchCase
            // 
            this.printPreCtrl.ToolBars.Search.MatchCase.Name = "btnMatchCase";
            this.printPreCtrl.ToolBars.Search.MatchCase.Size = new System.Drawing.Size(60, 22);
            this.printPreCtrl.ToolBars.Search.MatchCase.Tag = "C1PreviewActionEnum.MatchCase";
            this.printPreCtrl.ToolBars.Search.MatchCase.Text = "一致する";
            this.printPreCtrl.ToolBars.Search.MatchCase.ToolTipText = "大文字と小文字を区別して検索";
            this.printPreCtrl.ToolBars.Search.MatchCase.Visible = false;
            // 
            // printPreCtrl.ToolBars.Search.MatchWholeWord
            // 
            this.printPreCtrl.ToolBars.Search.MatchWholeWord.Name = "btnMatchWholeWord";
            this.printPreCtrl.ToolBars.Search.MatchWholeWord.Size = new System.Drawing.Size(60, 22);
            this.printPreCtrl.ToolBars.Search.MatchWholeWord.Tag = "C1PreviewActionEnum.MatchWholeWord";
            this.printPreCtrl.ToolBars.Search.MatchWholeWord.Text = "単語全体";
            this.printPreCtrl.ToolBars.Search.MatchWholeWord.ToolTipText = "単語全体に一致する";
            this.printPreCtrl.ToolBars.Search.MatchWholeWord.Visible = false;
            // 
            // printPreCtrl.ToolBars.Search.SearchLabel
            // 
            this.printPreCtrl.ToolBars.Search.SearchLabel.Name = "lblSearch";
            this.printPreCtrl.ToolBars.Search.SearchLabel.Size = new System.Drawing.Size(37, 22);
            this.printPreCtrl.ToolBars.Search.SearchLabel.Tag = "C1PreviewActionEnum.SearchLabel";
            this.printPreCtrl.ToolBars.Search.SearchLabel.Text = "検索:";
            this.printPreCtrl.ToolBars.Search.SearchLabel.Visible = false;
            // 
            // printPreCtrl.ToolBars.Search.SearchNext
            // 
            this.printPreCtrl.ToolBars.Search.SearchNext.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.Search.SearchNext.Image")));
            this.printPreCtrl.ToolBars.Search.SearchNext.Name = "btnSearchNext";
            this.printPreCtrl.ToolBars.Search.SearchNext.Size = new System.Drawing.Size(23, 22);
            this.printPreCtrl.ToolBars.Search.SearchNext.Tag = "C1PreviewActionEnum.SearchNext";
            this.printPreCtrl.ToolBars.Search.SearchNext.ToolTipText = "次を検索";
            this.printPreCtrl.ToolBars.Search.SearchNext.Visible = false;
            // 
            // printPreCtrl.ToolBars.Search.SearchPrevious
            // 
            this.printPreCtrl.ToolBars.Search.SearchPrevious.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.Search.SearchPrevious.Image")));
            this.printPreCtrl.ToolBars.Search.SearchPrevious.Name = "btnSearchPrevious";
            this.printPreCtrl.ToolBars.Search.SearchPrevious.Size = new System.Drawing.Size(23, 22);
            this.printPreCtrl.ToolBars.Search.SearchPrevious.Tag = "C1PreviewActionEnum.SearchPrevious";
            this.printPreCtrl.ToolBars.Search.SearchPrevious.ToolTipText = "前を検索";
            this.printPreCtrl.ToolBars.Search.SearchPrevious.Visible = false;
            // 
            // printPreCtrl.ToolBars.Search.SearchText
            // 
            this.printPreCtrl.ToolBars.Search.SearchText.Name = "txtSearchText";
            this.printPreCtrl.ToolBars.Search.SearchText.Size = new System.Drawing.Size(200, 25);
            this.printPreCtrl.ToolBars.Search.SearchText.Tag = "C1PreviewActionEnum.SearchText";
            this.printPreCtrl.ToolBars.Search.SearchText.Visible = false;
            // 
            // printPreCtrl.ToolBars.Text.Find
            // 
            this.printPreCtrl.ToolBars.Text.Find.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.Text.Find.Image")));
            this.printPreCtrl.ToolBars.Text.Find.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreCtrl.ToolBars.Text.Find.Name = "btnFind";
            this.printPreCtrl.ToolBars.Text.Find.Size = new System.Drawing.Size(23, 22);
            this.printPreCtrl.ToolBars.Text.Find.Tag = "C1PreviewActionEnum.Find";
            this.printPreCtrl.ToolBars.Text.Find.ToolTipText = "テキストの検索";
            this.printPreCtrl.ToolBars.Text.Find.Visible = false;
            // 
            // printPreCtrl.ToolBars.Text.Hand
            // 
            this.printPreCtrl.ToolBars.Text.Hand.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.Text.Hand.Image")));
            this.printPreCtrl.ToolBars.Text.Hand.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreCtrl.ToolBars.Text.Hand.Name = "btnHandTool";
            this.printPreCtrl.ToolBars.Text.Hand.Size = new System.Drawing.Size(23, 22);
            this.printPreCtrl.ToolBars.Text.Hand.Tag = "C1PreviewActionEnum.HandTool";
            this.printPreCtrl.ToolBars.Text.Hand.ToolTipText = "ハンドツール";
            this.printPreCtrl.ToolBars.Text.Hand.Visible = false;
            // 
            // printPreCtrl.ToolBars.Text.SelectText
            // 
            this.printPreCtrl.ToolBars.Text.SelectText.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.Text.SelectText.Image")));
            this.printPreCtrl.ToolBars.Text.SelectText.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreCtrl.ToolBars.Text.SelectText.Name = "btnSelectTextTool";
            this.printPreCtrl.ToolBars.Text.SelectText.Size = new System.Drawing.Size(23, 22);
            this.printPreCtrl.ToolBars.Text.SelectText.Tag = "C1PreviewActionEnum.SelectTextTool";
            this.printPreCtrl.ToolBars.Text.SelectText.ToolTipText = "テキスト選択ツール";
            this.printPreCtrl.ToolBars.Text.SelectText.Visible = false;
            // 
            // printPreCtrl.ToolBars.Zoom
            // 
            this.printPreCtrl.ToolBars.Zoom.ToolTipZoomFactor = null;
            // 
            // printPreCtrl.ToolBars.Zoom.ZoomInTool
            // 
            this.printPreCtrl.ToolBars.Zoom.ZoomInTool.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.Zoom.ZoomInTool.Image")));
            this.printPreCtrl.ToolBars.Zoom.ZoomInTool.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreCtrl.ToolBars.Zoom.ZoomInTool.Name = "itemZoomInTool";
            this.printPreCtrl.ToolBars.Zoom.ZoomInTool.Size = new System.Drawing.Size(184, 22);
            this.printPreCtrl.ToolBars.Zoom.ZoomInTool.Tag = "C1PreviewActionEnum.ZoomInTool";
            this.printPreCtrl.ToolBars.Zoom.ZoomInTool.Text = "ズームインツール";
            this.printPreCtrl.ToolBars.Zoom.ZoomInTool.ToolTipText = "ズームインツール";
            // 
            // printPreCtrl.ToolBars.Zoom.ZoomOutTool
            // 
            this.printPreCtrl.ToolBars.Zoom.ZoomOutTool.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.Zoom.ZoomOutTool.Image")));
            this.printPreCtrl.ToolBars.Zoom.ZoomOutTool.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreCtrl.ToolBars.Zoom.ZoomOutTool.Name = "itemZoomOutTool";
            this.printPreCtrl.ToolBars.Zoom.ZoomOutTool.Size = new System.Drawing.Size(184, 22);
            this.printPreCtrl.ToolBars.Zoom.ZoomOutTool.Tag = "C1PreviewActionEnum.ZoomOutTool";
            this.printPreCtrl.ToolBars.Zoom.ZoomOutTool.Text = "ズームアウトツール";
            this.printPreCtrl.ToolBars.Zoom.ZoomOutTool.ToolTipText = "ズームアウトツール";
            // 
            // printPreCtrl.ToolBars.Zoom.ZoomTool
            // 
            this.printPreCtrl.ToolBars.Zoom.ZoomTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printPreCtrl.ToolBars.Zoom.ZoomInTool,
            this.printPreCtrl.ToolBars.Zoom.ZoomOutTool});
            this.printPreCtrl.ToolBars.Zoom.ZoomTool.Image = ((System.Drawing.Image)(resources.GetObject("printPreCtrl.ToolBars.Zoom.ZoomTool.Image")));
            this.printPreCtrl.ToolBars.Zoom.ZoomTool.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreCtrl.ToolBars.Zoom.ZoomTool.Name = "btnZoomTool";
            this.printPreCtrl.ToolBars.Zoom.ZoomTool.Size = new System.Drawing.Size(32, 22);
            this.printPreCtrl.ToolBars.Zoom.ZoomTool.Tag = "C1PreviewActionEnum.ZoomInTool";
            this.printPreCtrl.ToolBars.Zoom.ZoomTool.ToolTipText = "ズームインツール";
            this.printPreCtrl.ToolBars.Zoom.ZoomTool.Visible = false;
            // 
            // PrintPreviewListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 682);
            this.Controls.Add(this.printPreCtrl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintPreviewListForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "検索結果データ一覧の印刷 - ディジタル式運行記録計 利用者ソフト";
            this.Load += new System.EventHandler(this.PrintPreviewListForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.printPreCtrl.PreviewPane)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printPreCtrl)).EndInit();
            this.printPreCtrl.ResumeLayout(false);
            this.printPreCtrl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.doc)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1Preview.C1PrintPreviewControl printPreCtrl;
        private C1.C1Preview.C1PrintDocument doc;
    }
}
