// Stand-in for ComponentOne's print-preview library (namespace C1.C1Preview), written from this
// project's callers (PrintPreviewForm.cs, PrintPreviewListForm.cs). Only the members they use exist,
// plus Pages/PageCount/MakePrintDocument so the laid-out pages can be read, drawn and printed.
// 印刷ドキュメント: 本文の描画オブジェクトをページに割り付け、各ページを Graphics に描く。
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

namespace C1.C1Preview
{
    /// <summary>用紙設定</summary>
    public class C1PageSettings
    {
        public PaperKind PaperKind { get; set; } = PaperKind.A4;
        public bool Landscape { get; set; }
        public Unit TopMargin { get; set; } = new Unit(10, UnitTypeEnum.Mm);
        public Unit BottomMargin { get; set; } = new Unit(10, UnitTypeEnum.Mm);
        public Unit LeftMargin { get; set; } = new Unit(10, UnitTypeEnum.Mm);
        public Unit RightMargin { get; set; } = new Unit(10, UnitTypeEnum.Mm);

        /// <summary>用紙の大きさ(mm、向きを反映)</summary>
        internal SizeF PaperSizeMm()
        {
            if (PaperKind != PaperKind.A4)
            {
                // This stub supports A4 only and throws NotSupportedException for any other
                // PaperKind, whereas the real ComponentOne print document lays out pages on other
                // paper sizes as well.
                throw new NotSupportedException("Only A4 paper is supported: " + PaperKind);
            }
            return Landscape ? new SizeF(297f, 210f) : new SizeF(210f, 297f);
        }
    }

    /// <summary>ページレイアウト(用紙設定とページヘッダー・フッター)</summary>
    public class PageLayout
    {
        public C1PageSettings PageSettings { get; } = new C1PageSettings();

        /// <summary>各ページの上に置くオブジェクト。テキストの [PageNo] [PageCount] は置き換える。</summary>
        public RenderObject PageHeader { get; set; }

        /// <summary>各ページの下に置くオブジェクト。テキストの [PageNo] [PageCount] は置き換える。</summary>
        public RenderObject PageFooter { get; set; }
    }

    /// <summary>ページレイアウトの集まり(Default のみ)</summary>
    public class PageLayouts
    {
        public PageLayout Default { get; } = new PageLayout();
    }

    /// <summary>ページに置かれたものの種類</summary>
    public enum PageItemKind { Text, Line, Polygon, Rectangle }

    /// <summary>割り付け済みページに置かれたもの。座標は用紙左上からのmm。</summary>
    public class PageItem
    {
        internal Font Font;
        internal AlignHorzEnum AlignHorz;
        internal AlignVertEnum AlignVert;
        internal bool Wrap;
        internal bool Clip;
        internal Color Fill = Color.Empty;
        internal LineDef Line;
        internal bool Closed;

        public PageItemKind Kind { get; internal set; }

        /// <summary>テキスト([PageNo] [PageCount] は置き換え済み)。Text 以外は null。</summary>
        public string Text { get; internal set; }

        /// <summary>テキストの枠、矩形、線・多角形を囲む矩形</summary>
        public RectangleF Bounds { get; internal set; }

        /// <summary>線の両端、多角形の頂点(それ以外は null)</summary>
        public PointF[] Points { get; internal set; }
    }

    /// <summary>割り付け済みの1ページ</summary>
    public class PreviewPage
    {
        internal readonly List<PageItem> ItemList = new List<PageItem>();

        internal PreviewPage(SizeF size)
        {
            Width = size.Width;
            Height = size.Height;
        }

        /// <summary>用紙の幅(mm)</summary>
        public float Width { get; }

        /// <summary>用紙の高さ(mm)</summary>
        public float Height { get; }

        public ReadOnlyCollection<PageItem> Items
        {
            get { return ItemList.AsReadOnly(); }
        }

        /// <summary>ページを描く。g のワールド座標 1 単位を 1mm として描く(例: PageUnit = Pixel で ScaleTransform(DpiX / 25.4, DpiY / 25.4))。</summary>
        public void Draw(Graphics g)
        {
            foreach (PageItem item in ItemList)
            {
                RectangleF r = item.Bounds;
                switch (item.Kind)
                {
                    case PageItemKind.Rectangle:
                        if (!item.Fill.IsEmpty)
                        {
                            using (var brush = new SolidBrush(item.Fill))
                            {
                                g.FillRectangle(brush, r);
                            }
                        }
                        if (item.Line != null)
                        {
                            using (Pen pen = item.Line.CreatePen())
                            {
                                g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                            }
                        }
                        break;
                    case PageItemKind.Line:
                        using (Pen pen = item.Line.CreatePen())
                        {
                            g.DrawLine(pen, item.Points[0], item.Points[1]);
                        }
                        break;
                    case PageItemKind.Polygon:
                        if (item.Closed && !item.Fill.IsEmpty)
                        {
                            using (var brush = new SolidBrush(item.Fill))
                            {
                                g.FillPolygon(brush, item.Points);
                            }
                        }
                        if (item.Line != null)
                        {
                            using (Pen pen = item.Line.CreatePen())
                            {
                                if (item.Closed)
                                {
                                    g.DrawPolygon(pen, item.Points);
                                }
                                else
                                {
                                    g.DrawLines(pen, item.Points);
                                }
                            }
                        }
                        break;
                    case PageItemKind.Text:
                        using (StringFormat format = PageBuilder.Format(item.AlignHorz, item.AlignVert, item.Wrap, item.Clip))
                        {
                            g.DrawString(PageBuilder.Plain(item.Text), item.Font, Brushes.Black, r, format);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 印刷ドキュメント。Body に入れたオブジェクトを Generate(Reflow) でページに割り付ける。
    /// </summary>
    public class C1PrintDocument : Component, ISupportInitialize
    {
        private List<PreviewPage> pages = new List<PreviewPage>();

        public C1PrintDocument()
        {
            Body = new RenderArea();
            PageLayouts = new PageLayouts();
        }

        /// <summary>本文</summary>
        public RenderArea Body { get; }

        public PageLayouts PageLayouts { get; }

        /// <summary>PageLayouts.Default と同じもの</summary>
        public PageLayout PageLayout
        {
            get { return PageLayouts.Default; }
        }

        /// <summary>プレビューに渡すドキュメント(自分自身)</summary>
        public C1PrintDocument Document
        {
            get { return this; }
        }

        /// <summary>割り付け済みのページ(Generate/Reflow の後)</summary>
        public ReadOnlyCollection<PreviewPage> Pages
        {
            get { return pages.AsReadOnly(); }
        }

        public int PageCount
        {
            get { return pages.Count; }
        }

        /// <summary>本文とページを空にする(用紙設定・ヘッダー・フッターは残す)</summary>
        public void Clear()
        {
            Body.Children.List.Clear();
            pages = new List<PreviewPage>();
        }

        /// <summary>本文をページに割り付ける</summary>
        public void Generate()
        {
            pages = new PageBuilder(PageLayout).Build(Body.Children.List);
        }

        /// <summary>Generate と同じ</summary>
        public void Reflow()
        {
            Generate();
        }

        /// <summary>割り付け済みのページを1枚ずつ印刷する PrintDocument を作る</summary>
        public PrintDocument MakePrintDocument()
        {
            var printDocument = new PrintDocument();
            C1PageSettings settings = PageLayout.PageSettings;
            printDocument.DefaultPageSettings.Landscape = settings.Landscape;
            if (printDocument.PrinterSettings.IsValid)
            {
                foreach (PaperSize size in printDocument.PrinterSettings.PaperSizes)
                {
                    if (size.Kind == settings.PaperKind)
                    {
                        printDocument.DefaultPageSettings.PaperSize = size;
                        break;
                    }
                }
            }
            int next = 0;
            printDocument.BeginPrint += (sender, e) => next = 0;
            printDocument.PrintPage += (sender, e) =>
            {
                if (next < pages.Count)
                {
                    Graphics g = e.Graphics;
                    // 1mm = 1 ワールド単位にする(PageUnit を Millimeter にすると文字の大きさを誤る環境があるため拡大変換で)
                    g.PageUnit = GraphicsUnit.Pixel;
                    g.ScaleTransform(g.DpiX / 25.4f, g.DpiY / 25.4f);
                    if (!printDocument.OriginAtMargins)
                    {
                        // 原点は印刷可能領域の左上なので、用紙左上に戻す(HardMargin は 1/100 インチ)
                        g.TranslateTransform(-e.PageSettings.HardMarginX * 0.254f, -e.PageSettings.HardMarginY * 0.254f);
                    }
                    pages[next].Draw(g);
                    next++;
                }
                e.HasMorePages = next < pages.Count;
            };
            return printDocument;
        }

        public void BeginInit() { }

        public void EndInit() { }
    }

    /// <summary>ページ割り付け処理</summary>
    internal class PageBuilder
    {
        private static Graphics measureGraphics;

        private readonly PageLayout layout;
        private const float MeasureScale = 100f;
        private readonly Dictionary<Font, Font> worldFonts = new Dictionary<Font, Font>();
        private readonly Dictionary<Font, Font> measureFonts = new Dictionary<Font, Font>();
        private readonly Dictionary<Font, Dictionary<string, SizeF>> measured = new Dictionary<Font, Dictionary<string, SizeF>>();
        private readonly List<PreviewPage> pages = new List<PreviewPage>();
        private SizeF paper;
        private float bodyX, bodyY, bodyW, bodyH;
        private float cursor;                    // 現在ページの本文上端からの流し込み位置(mm)

        internal PageBuilder(PageLayout layout)
        {
            this.layout = layout;
        }

        /// <summary>計測用 Graphics(ピクセル単位)</summary>
        private static Graphics Measure
        {
            get
            {
                if (measureGraphics == null)
                {
                    measureGraphics = Graphics.FromImage(new Bitmap(1, 1));
                    measureGraphics.PageUnit = GraphicsUnit.Pixel;
                }
                return measureGraphics;
            }
        }

        private List<PageItem> Items
        {
            get { return pages[pages.Count - 1].ItemList; }
        }

        /// <summary>改行コードを描画用にそろえる</summary>
        internal static string Plain(string text)
        {
            return (text ?? string.Empty).Replace("\r\n", "\n");
        }

        internal static StringFormat Format(AlignHorzEnum horz, AlignVertEnum vert, bool wrap, bool clip)
        {
            var format = new StringFormat();
            format.Alignment = horz == AlignHorzEnum.Center ? StringAlignment.Center
                             : horz == AlignHorzEnum.Right ? StringAlignment.Far : StringAlignment.Near;
            format.LineAlignment = vert == AlignVertEnum.Center ? StringAlignment.Center
                                 : vert == AlignVertEnum.Bottom ? StringAlignment.Far : StringAlignment.Near;
            if (!wrap)
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
            }
            if (!clip)
            {
                format.FormatFlags |= StringFormatFlags.NoClip;
            }
            return format;
        }

        internal List<PreviewPage> Build(List<RenderObject> body)
        {
            C1PageSettings settings = layout.PageSettings;
            paper = settings.PaperSizeMm();
            float left = (float)settings.LeftMargin.Mm;
            float top = (float)settings.TopMargin.Mm;
            float width = paper.Width - left - (float)settings.RightMargin.Mm;
            float height = paper.Height - top - (float)settings.BottomMargin.Mm;
            float headerH = layout.PageHeader == null ? 0f : Place(layout.PageHeader, left, top, width, new List<PageItem>());
            float footerH = layout.PageFooter == null ? 0f : Place(layout.PageFooter, left, top, width, new List<PageItem>());
            bodyX = left;
            bodyY = top + headerH;
            bodyW = width;
            bodyH = height - headerH - footerH;

            NewPage();
            foreach (RenderObject obj in body)
            {
                Flow(obj);
            }

            for (int i = 0; i < pages.Count; i++)
            {
                List<PageItem> items = pages[i].ItemList;
                if (layout.PageHeader != null)
                {
                    Place(layout.PageHeader, left, top, width, items);
                }
                if (layout.PageFooter != null)
                {
                    Place(layout.PageFooter, left, top + height - footerH, width, items);
                }
                foreach (PageItem item in items)
                {
                    if (item.Kind == PageItemKind.Text)
                    {
                        // タグを置き換えた後、エスケープされた角カッコ \[ \] を [ ] に戻す
                        item.Text = item.Text.Replace("[PageNo]", (i + 1).ToString())
                                             .Replace("[PageCount]", pages.Count.ToString())
                                             .Replace("\\[", "[").Replace("\\]", "]");
                    }
                }
            }
            return pages;
        }

        private void NewPage()
        {
            pages.Add(new PreviewPage(paper));
            cursor = 0f;
        }

        /// <summary>本文のオブジェクトを1つ置く。Y 指定は現在ページの本文からの位置、それ以外は流し込み。</summary>
        private void Flow(RenderObject obj)
        {
            float x = bodyX + Mm(obj.x);
            float availW = bodyW - Mm(obj.x);
            var table = obj as RenderTable;
            if (obj.y.HasValue)
            {
                Place(obj, x, bodyY + (float)obj.y.Value.Mm, availW, Items);
            }
            else if (table != null)
            {
                FlowTable(table, x, availW);
            }
            else
            {
                var placed = new List<PageItem>();
                float h = Place(obj, x, bodyY + cursor, availW, placed);
                if (cursor > 0f && cursor + h > bodyH)
                {
                    NewPage();
                    placed.Clear();
                    h = Place(obj, x, bodyY, availW, placed);
                }
                Items.AddRange(placed);
                cursor += h;
            }
            if (obj.BreakAfter == BreakEnum.Page)
            {
                NewPage();
            }
        }

        private static float Mm(Unit? unit)
        {
            return unit.HasValue ? (float)unit.Value.Mm : 0f;
        }

        /// <summary>オブジェクトを (x, y) に置いて高さを返す</summary>
        private float Place(RenderObject obj, float x, float y, float availW, List<PageItem> items)
        {
            if (obj is RenderText)
            {
                return PlaceText((RenderText)obj, x, y, availW, items);
            }
            if (obj is RenderArea)
            {
                return PlaceArea((RenderArea)obj, x, y, availW, items);
            }
            if (obj is RenderTable)
            {
                TableMetrics metrics = MeasureTable((RenderTable)obj, availW);
                float top = y;
                for (int row = 0; row < metrics.RowHeights.Length; row++)
                {
                    y += PlaceRow((RenderTable)obj, metrics, row, x, y, items);
                }
                return y - top;
            }
            LineDef line = obj.Style.ShapeLine;
            PointF[] points;
            var polygon = obj as RenderPolygon;
            if (polygon != null)
            {
                UnitPoint[] source = polygon.Line.Points ?? new UnitPoint[0];
                points = Array.ConvertAll(source, p => new PointF(x + (float)p.X.Mm, y + (float)p.Y.Mm));
            }
            else
            {
                points = new[] { new PointF(x, y), new PointF(x + Mm(obj.width), y + Mm(obj.height)) };
            }
            if (points.Length == 0)
            {
                return 0f;
            }
            float minX = points[0].X, minY = points[0].Y, maxX = minX, maxY = minY;
            foreach (PointF p in points)
            {
                minX = Math.Min(minX, p.X);
                minY = Math.Min(minY, p.Y);
                maxX = Math.Max(maxX, p.X);
                maxY = Math.Max(maxY, p.Y);
            }
            items.Add(new PageItem
            {
                Kind = polygon != null ? PageItemKind.Polygon : PageItemKind.Line,
                Points = points,
                Bounds = RectangleF.FromLTRB(minX, minY, maxX, maxY),
                Line = line,
                Fill = polygon != null ? obj.Style.ShapeFillColor : Color.Empty,
                Closed = polygon != null && polygon.Line.Closed,
            });
            return Math.Max(0f, maxY - y);
        }

        private Font WorldFont(Font font)
        {
            Font world;
            if (!worldFonts.TryGetValue(font, out world))
            {
                // ワールド単位(=mm)のフォントにすると、どの拡大率・出力先でも図形と同じ比率で描ける
                world = new Font(font.FontFamily, font.SizeInPoints * 25.4f / 72f, font.Style, GraphicsUnit.World);
                worldFonts.Add(font, world);
                // 計測用に100倍(1ピクセル = 0.01mm)のフォントも作る(計測結果が整数に丸められる環境があるため)
                measureFonts[world] = new Font(font.FontFamily, world.Size * MeasureScale, font.Style, GraphicsUnit.Pixel);
            }
            return world;
        }

        /// <summary>文字列の大きさ(mm)。width が 0 以下なら折り返さない。空文字列でも1行分の高さ。</summary>
        private SizeF MeasureText(string text, Font worldFont, float width, bool wrap)
        {
            string plain = Plain(text);
            string key = plain + "\u0001" + width + "\u0001" + wrap;
            Dictionary<string, SizeF> sizes;
            if (!measured.TryGetValue(worldFont, out sizes))
            {
                sizes = new Dictionary<string, SizeF>();
                measured.Add(worldFont, sizes);
            }
            SizeF size;
            if (!sizes.TryGetValue(key, out size))
            {
                Font font = measureFonts[worldFont];
                using (StringFormat format = Format(AlignHorzEnum.Left, AlignVertEnum.Top, wrap && width > 0f, true))
                {
                    size = width > 0f
                        ? Measure.MeasureString(plain.Length == 0 ? " " : plain, font, new SizeF(width * MeasureScale, 1e7f), format)
                        : Measure.MeasureString(plain.Length == 0 ? " " : plain, font, new PointF(0f, 0f), format);
                }
                size = new SizeF(plain.Length == 0 ? 0f : size.Width / MeasureScale, size.Height / MeasureScale);
                sizes.Add(key, size);
            }
            return size;
        }

        private static void AddBox(List<PageItem> items, RectangleF rect, Color fill, LineDef line)
        {
            if (!fill.IsEmpty || line != null)
            {
                items.Add(new PageItem { Kind = PageItemKind.Rectangle, Bounds = rect, Fill = fill, Line = line });
            }
        }

        private float PlaceText(RenderText text, float x, float y, float availW, List<PageItem> items)
        {
            Style style = text.Style;
            Font font = WorldFont(style.Font);
            float padL = (float)style.Padding.Left.Mm;
            float padR = (float)style.Padding.Right.Mm;
            float padB = (float)style.Padding.Bottom.Mm;
            bool natural = !text.width.HasValue && text.x.HasValue;     // X 指定で幅なし: 文字の幅
            bool wrap = style.WordWrap && !natural;
            float w = natural ? 0f : (text.width.HasValue ? (float)text.width.Value.Mm : availW);
            SizeF size = MeasureText(text.Text, font, natural ? 0f : w - padL - padR, wrap);
            if (natural)
            {
                w = size.Width + padL + padR;
            }
            float h = text.height.HasValue ? (float)text.height.Value.Mm : size.Height + padB;
            AddBox(items, new RectangleF(x, y, w, h), style.BackColor, style.Borders.All);
            if (!string.IsNullOrWhiteSpace(text.Text))
            {
                items.Add(new PageItem
                {
                    Kind = PageItemKind.Text,
                    Text = text.Text,
                    Bounds = new RectangleF(x + padL, y, Math.Max(0f, w - padL - padR), Math.Max(0f, h - padB)),
                    Font = font,
                    AlignHorz = style.TextAlignHorz,
                    AlignVert = style.TextAlignVert,
                    Wrap = wrap,
                    Clip = false,
                });
            }
            return h;
        }

        private float PlaceArea(RenderArea area, float x, float y, float availW, List<PageItem> items)
        {
            Style style = area.Style;
            float padL = (float)style.Padding.Left.Mm;
            float w = area.width.HasValue ? (float)area.width.Value.Mm : availW;
            float innerW = w - padL - (float)style.Padding.Right.Mm;
            var inner = new List<PageItem>();
            float flow = 0f, bottom = 0f;
            foreach (RenderObject child in area.Children.List)
            {
                float cx = x + padL + Mm(child.x);
                if (child.y.HasValue)
                {
                    float cy = (float)child.y.Value.Mm;
                    bottom = Math.Max(bottom, cy + Place(child, cx, y + cy, innerW - Mm(child.x), inner));
                }
                else
                {
                    flow += Place(child, cx, y + flow, innerW - Mm(child.x), inner);
                    bottom = Math.Max(bottom, flow);
                }
            }
            float h = area.height.HasValue ? (float)area.height.Value.Mm : bottom + (float)style.Padding.Bottom.Mm;
            AddBox(items, new RectangleF(x, y, w, h), style.BackColor, style.Borders.All);
            items.AddRange(inner);
            return h;
        }

        /// <summary>表の列位置・列幅・行の高さ(mm)</summary>
        private class TableMetrics
        {
            internal float[] ColX;
            internal float[] ColW;
            internal float[] RowHeights;
        }

        private TableMetrics MeasureTable(RenderTable table, float availW)
        {
            int cols = table.Cols.List.Count;
            foreach (TableRow row in table.Rows.List)
            {
                foreach (int col in row.Cells.Keys)
                {
                    cols = Math.Max(cols, col + 1);
                }
            }
            var m = new TableMetrics { ColX = new float[cols], ColW = new float[cols], RowHeights = new float[table.Rows.Count] };

            // 幅未設定の列は残りを等分する。合計が使える幅を超えるときは比率として縮める。
            float set = 0f;
            int unset = 0;
            for (int c = 0; c < cols; c++)
            {
                Unit? width = c < table.Cols.List.Count ? table.Cols.List[c].width : null;
                m.ColW[c] = Mm(width);
                set += m.ColW[c];
                unset += width.HasValue ? 0 : 1;
            }
            float total = set;
            for (int c = 0; c < cols && availW > set; c++)
            {
                if (!(c < table.Cols.List.Count && table.Cols.List[c].width.HasValue))
                {
                    m.ColW[c] = (availW - set) / unset;
                    total += m.ColW[c];
                }
            }
            float scale = total > availW && total > 0f ? availW / total : 1f;
            float left = 0f;
            for (int c = 0; c < cols; c++)
            {
                m.ColX[c] = left;
                m.ColW[c] *= scale;
                left += m.ColW[c];
            }

            for (int r = 0; r < table.Rows.Count; r++)
            {
                TableRow row = table.Rows.List[r];
                if (row.height.HasValue)
                {
                    m.RowHeights[r] = (float)row.height.Value.Mm;
                    continue;
                }
                float h = MeasureText(string.Empty, WorldFont(table.RowStyle(r).Font), 0f, false).Height;
                foreach (KeyValuePair<int, TableCell> pair in row.Cells)
                {
                    TableCell cell = pair.Value;
                    cell.Style.Parent = table.RowStyle(r);
                    float pad = (float)(cell.CellStyle.Padding.Left.Mm + cell.CellStyle.Padding.Right.Mm);
                    SizeF size = MeasureText(cell.Text, WorldFont(cell.Style.Font), m.ColW[pair.Key] - pad, cell.Style.WordWrap);
                    h = Math.Max(h, size.Height + (float)cell.CellStyle.Padding.Bottom.Mm);
                }
                m.RowHeights[r] = h;
            }
            return m;
        }

        /// <summary>表の1行を (x, y) に置いて高さを返す</summary>
        private float PlaceRow(RenderTable table, TableMetrics m, int r, float x, float y, List<PageItem> items)
        {
            TableRow row = table.Rows.List[r];
            float h = m.RowHeights[r];
            for (int c = 0; c < m.ColW.Length; c++)
            {
                TableCell cell;
                row.Cells.TryGetValue(c, out cell);
                Style style = cell != null ? cell.Style : table.RowStyle(r);
                if (cell != null)
                {
                    style.Parent = table.RowStyle(r);
                }
                var rect = new RectangleF(x + m.ColX[c], y, m.ColW[c], h);
                AddBox(items, rect, style.BackColor, table.Style.GridLines.All);
                if (cell != null && !string.IsNullOrWhiteSpace(cell.Text))
                {
                    PaddingDef pad = cell.CellStyle.Padding;
                    items.Add(new PageItem
                    {
                        Kind = PageItemKind.Text,
                        Text = cell.Text,
                        Bounds = new RectangleF(rect.X + (float)pad.Left.Mm, rect.Y,
                                                Math.Max(0f, rect.Width - (float)(pad.Left.Mm + pad.Right.Mm)),
                                                Math.Max(0f, rect.Height - (float)pad.Bottom.Mm)),
                        Font = WorldFont(style.Font),
                        AlignHorz = style.TextAlignHorz,
                        AlignVert = style.TextAlignVert,
                        Wrap = style.WordWrap,
                        Clip = true,
                    });
                }
            }
            return h;
        }

        /// <summary>
        /// 表を本文に流す。各ページに見出し行、入るだけの行、フッター行の順に置き、
        /// 残りがあれば改ページして続ける(1ページに最低1行は置く)。
        /// </summary>
        private void FlowTable(RenderTable table, float x, float availW)
        {
            TableMetrics m = MeasureTable(table, availW);
            var headers = new List<int>();
            var footers = new List<int>();
            var rows = new List<int>();
            float headerH = 0f, footerH = 0f;
            for (int r = 0; r < m.RowHeights.Length; r++)
            {
                if (table.RowGroups.List.Exists(g => g.Contains(r) && g.Header == TableHeaderEnum.All))
                {
                    headers.Add(r);
                    headerH += m.RowHeights[r];
                }
                else if (table.RowGroups.List.Exists(g => g.Contains(r) && g.Footer == TableFooterEnum.All))
                {
                    footers.Add(r);
                    footerH += m.RowHeights[r];
                }
                else
                {
                    rows.Add(r);
                }
            }

            int next = 0;
            do
            {
                float need = headerH + footerH + (next < rows.Count ? m.RowHeights[rows[next]] : 0f);
                if (cursor > 0f && cursor + need > bodyH)
                {
                    NewPage();
                }
                float y = bodyY + cursor;
                foreach (int r in headers)
                {
                    y += PlaceRow(table, m, r, x, y, Items);
                }
                int placed = 0;
                while (next < rows.Count && (placed == 0 || y - bodyY + m.RowHeights[rows[next]] + footerH <= bodyH))
                {
                    y += PlaceRow(table, m, rows[next], x, y, Items);
                    next++;
                    placed++;
                }
                foreach (int r in footers)
                {
                    y += PlaceRow(table, m, r, x, y, Items);
                }
                cursor = y - bodyY;
                if (next < rows.Count)
                {
                    NewPage();
                }
            }
            while (next < rows.Count);
        }
    }
}
