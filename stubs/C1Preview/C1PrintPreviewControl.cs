// Stand-in for ComponentOne's print-preview library (namespace C1.Win.C1Preview), written from this
// project's callers (the designers of PrintPreviewForm and PrintPreviewListForm). Only the members
// they use exist. The preview shows one page at a time with page turning, zoom within
// MinZoomFactor..MaxZoomFactor, and printing through System.Drawing.Printing.
// 印刷プレビューコントロール(ツールバー、プレビュー枠、ステータスバー)。
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.C1Preview;

namespace C1.Win.C1Preview
{
    /// <summary>使えるプレビュー操作(値は保持するだけ)</summary>
    [Flags]
    public enum C1PreviewActionFlags : long { None = 0 }

    /// <summary>余白を隠す指定(値は保持するだけ)</summary>
    [Flags]
    public enum HideMarginsFlags { None = 0 }

    /// <summary>ルーラー表示の指定(値は保持するだけ)</summary>
    [Flags]
    public enum ShowRulersFlags { None = 0 }

    /// <summary>デザイナーが設定するファイル操作の項目(ツールバーには出さない)</summary>
    public class FileToolBar
    {
        public ToolStripButton Open { get; } = new ToolStripButton();
        public ToolStripButton PageSetup { get; } = new ToolStripButton();
        public ToolStripButton Reflow { get; } = new ToolStripButton();
        public ToolStripButton Save { get; } = new ToolStripButton();
    }

    /// <summary>デザイナーが設定する履歴移動の項目(ツールバーには出さない)</summary>
    public class NavigationToolBar
    {
        public ToolStripButton HistoryNext { get; } = new ToolStripButton();
        public ToolStripButton HistoryPrev { get; } = new ToolStripButton();
    }

    /// <summary>デザイナーが設定するページ表示方法の項目(ツールバーには出さない)</summary>
    public class PageToolBar
    {
        public ToolStripButton Continuous { get; } = new ToolStripButton();
        public ToolStripButton Facing { get; } = new ToolStripButton();
        public ToolStripButton FacingContinuous { get; } = new ToolStripButton();
        public ToolStripButton Single { get; } = new ToolStripButton();
    }

    /// <summary>デザイナーが設定する検索の項目(ツールバーには出さない)</summary>
    public class SearchToolBar
    {
        public ToolStripButton CloseSearch { get; } = new ToolStripButton();
        public ToolStripButton MatchCase { get; } = new ToolStripButton();
        public ToolStripButton MatchWholeWord { get; } = new ToolStripButton();
        public ToolStripLabel SearchLabel { get; } = new ToolStripLabel();
        public ToolStripButton SearchNext { get; } = new ToolStripButton();
        public ToolStripButton SearchPrevious { get; } = new ToolStripButton();
        public ToolStripTextBox SearchText { get; } = new ToolStripTextBox();
    }

    /// <summary>デザイナーが設定するテキスト操作の項目(ツールバーには出さない)</summary>
    public class TextToolBar
    {
        public ToolStripButton Find { get; } = new ToolStripButton();
        public ToolStripButton Hand { get; } = new ToolStripButton();
        public ToolStripButton SelectText { get; } = new ToolStripButton();
    }

    /// <summary>デザイナーが設定するズームツールの項目(ツールバーには出さない)</summary>
    public class ZoomToolBar
    {
        public string ToolTipZoomFactor { get; set; }
        public ToolStripMenuItem ZoomInTool { get; } = new ToolStripMenuItem();
        public ToolStripMenuItem ZoomOutTool { get; } = new ToolStripMenuItem();
        public ToolStripSplitButton ZoomTool { get; } = new ToolStripSplitButton();
    }

    /// <summary>デザイナーが設定するツールバー項目の集まり</summary>
    public class PreviewToolBars
    {
        public FileToolBar File { get; } = new FileToolBar();
        public NavigationToolBar Navigation { get; } = new NavigationToolBar();
        public PageToolBar Page { get; } = new PageToolBar();
        public SearchToolBar Search { get; } = new SearchToolBar();
        public TextToolBar Text { get; } = new TextToolBar();
        public ZoomToolBar Zoom { get; } = new ZoomToolBar();
    }

    /// <summary>
    /// プレビュー枠。ドキュメントの割り付け済みページを1ページずつ、拡大率に合わせて描く。
    /// </summary>
    public class C1PreviewPane : Panel, ISupportInitialize
    {
        private const int Gap = 10;              // ページの周りの余白(ピクセル)
        private int pageIndex;
        private double zoomFactor = 1.0;

        public C1PreviewPane()
        {
            AutoScroll = true;
            BackColor = Color.DarkGray;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        /// <summary>表示・ページ・拡大率が変わった</summary>
        internal event EventHandler ViewChanged;

        /// <summary>連続表示(保持するだけ。常に1ページずつ表示する)</summary>
        public bool Continuous { get; set; }

        public C1PrintDocument Document { get; set; }

        /// <summary>
        /// Only stored; margins are never hidden here, while the library's pane hides them as
        /// flagged.
        /// </summary>
        public HideMarginsFlags HideMargins { get; set; }

        public bool IntegrateExternalTools { get; set; }

        public double MaxZoomFactor { get; set; } = 2.0;

        public double MinZoomFactor { get; set; } = 0.5;

        /// <summary>
        /// Only stored; no rulers are drawn here, while the library's pane shows rulers as flagged.
        /// </summary>
        public ShowRulersFlags ShowRulers { get; set; }

        internal int PageCount
        {
            get { return Document == null ? 0 : Document.PageCount; }
        }

        /// <summary>表示中のページ(0 から)</summary>
        internal int PageIndex
        {
            get { return pageIndex; }
            set
            {
                pageIndex = Math.Max(0, Math.Min(value, PageCount - 1));
                AutoScrollPosition = new Point(0, 0);
                Changed();
            }
        }

        /// <summary>拡大率(1 で実寸)。MinZoomFactor..MaxZoomFactor に収める。</summary>
        internal double ZoomFactor
        {
            get { return zoomFactor; }
            set
            {
                zoomFactor = Math.Max(MinZoomFactor, Math.Min(value, MaxZoomFactor));
                Changed();
            }
        }

        /// <summary>ドキュメントのページを最初のページから、枠に収まる拡大率で表示し直す</summary>
        public void UpdatePreview()
        {
            pageIndex = 0;
            double fit = 1.0;
            if (PageCount > 0)
            {
                PreviewPage page = Document.Pages[0];
                using (Graphics g = CreateGraphics())
                {
                    fit = Math.Min((ClientSize.Width - 2 * Gap) / (page.Width * g.DpiX / 25.4),
                                   (ClientSize.Height - 2 * Gap) / (page.Height * g.DpiY / 25.4));
                }
            }
            ZoomFactor = fit;
        }

        /// <summary>印刷ダイアログを出し、OK なら全ページを印刷する</summary>
        internal void Print()
        {
            if (PageCount == 0)
            {
                return;
            }
            using (var printDocument = Document.MakePrintDocument())
            using (var dialog = new PrintDialog { Document = printDocument, UseEXDialog = true })
            {
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    printDocument.Print();
                }
            }
        }

        private void Changed()
        {
            if (PageCount > 0)
            {
                PreviewPage page = Document.Pages[pageIndex];
                using (Graphics g = CreateGraphics())
                {
                    AutoScrollMinSize = new Size((int)(page.Width * zoomFactor * g.DpiX / 25.4) + 2 * Gap,
                                                 (int)(page.Height * zoomFactor * g.DpiY / 25.4) + 2 * Gap);
                }
            }
            Invalidate();
            ViewChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (PageCount == 0)
            {
                return;
            }
            Graphics g = e.Graphics;
            PreviewPage page = Document.Pages[Math.Min(pageIndex, PageCount - 1)];
            float sx = (float)(zoomFactor * g.DpiX / 25.4);
            float sy = (float)(zoomFactor * g.DpiY / 25.4);
            float width = page.Width * sx;
            float height = page.Height * sy;
            float left = Math.Max(Gap, (ClientSize.Width - width) / 2) + AutoScrollPosition.X;
            float top = Gap + AutoScrollPosition.Y;
            g.FillRectangle(Brushes.White, left, top, width, height);
            g.DrawRectangle(Pens.Black, left, top, width, height);
            var state = g.Save();
            g.TranslateTransform(left, top);
            g.ScaleTransform(sx, sy);
            page.Draw(g);
            g.Restore(state);
        }

        public void BeginInit() { }

        public void EndInit() { }
    }

    /// <summary>
    /// 印刷プレビューコントロール。上に印刷・ページ送り・拡大縮小のツールバー、下にステータスバー。
    /// </summary>
    public class C1PrintPreviewControl : UserControl, ISupportInitialize
    {
        private readonly ToolStripLabel pageLabel = new ToolStripLabel();
        private readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();
        private readonly StatusStrip statusStrip = new StatusStrip();
        private bool statusBarVisible = true;

        public C1PrintPreviewControl()
        {
            PreviewPane = new C1PreviewPane { Dock = DockStyle.Fill };
            var toolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
            toolStrip.Items.Add(new ToolStripButton("印刷", null, (s, e) => PreviewPane.Print()));
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add(new ToolStripButton("|<", null, (s, e) => PreviewPane.PageIndex = 0) { ToolTipText = "最初のページ" });
            toolStrip.Items.Add(new ToolStripButton("<", null, (s, e) => PreviewPane.PageIndex--) { ToolTipText = "前のページ" });
            toolStrip.Items.Add(pageLabel);
            toolStrip.Items.Add(new ToolStripButton(">", null, (s, e) => PreviewPane.PageIndex++) { ToolTipText = "次のページ" });
            toolStrip.Items.Add(new ToolStripButton(">|", null, (s, e) => PreviewPane.PageIndex = PreviewPane.PageCount - 1) { ToolTipText = "最後のページ" });
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add(new ToolStripButton("縮小", null, (s, e) => PreviewPane.ZoomFactor /= 1.25));
            toolStrip.Items.Add(new ToolStripButton("拡大", null, (s, e) => PreviewPane.ZoomFactor *= 1.25));
            statusStrip.Items.Add(statusLabel);
            PreviewPane.ViewChanged += (s, e) => ShowState();
            Controls.Add(PreviewPane);
            Controls.Add(toolStrip);
            Controls.Add(statusStrip);
            ShowState();
        }

        public C1PreviewPane PreviewPane { get; }

        public PreviewToolBars ToolBars { get; } = new PreviewToolBars();

        public C1PreviewActionFlags AvailablePreviewActions { get; set; }

        /// <summary>ナビゲーションパネル(サムネイル等)は持たないので保持するだけ</summary>
        public bool NavigationPanelVisible { get; set; }

        public bool StatusBarVisible
        {
            get { return statusBarVisible; }
            set
            {
                statusBarVisible = value;
                statusStrip.Visible = value;
            }
        }

        /// <summary>PreviewPane.Document と同じ</summary>
        public C1PrintDocument Document
        {
            get { return PreviewPane.Document; }
            set { PreviewPane.Document = value; }
        }

        private void ShowState()
        {
            int count = PreviewPane.PageCount;
            pageLabel.Text = string.Format("{0} / {1}", count == 0 ? 0 : PreviewPane.PageIndex + 1, count);
            statusLabel.Text = string.Format("ページ {0}   {1:0}%", pageLabel.Text, PreviewPane.ZoomFactor * 100);
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
