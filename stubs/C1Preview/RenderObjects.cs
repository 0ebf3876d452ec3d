// Stand-in for ComponentOne's print-preview library (namespace C1.C1Preview), written from this
// project's callers (PrintPreviewForm.cs, PrintPreviewListForm.cs). Only the members they use exist.
// 単位・スタイル・描画オブジェクト(テキスト、線、多角形、領域、表)。長さはすべてmmで保持する。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace C1.C1Preview
{
    /// <summary>単位の種類(呼び出し元はmmのみ使用)</summary>
    public enum UnitTypeEnum { Mm }

    /// <summary>水平方向の文字配置</summary>
    public enum AlignHorzEnum { Left, Center, Right }

    /// <summary>垂直方向の文字配置</summary>
    public enum AlignVertEnum { Top, Center, Bottom }

    /// <summary>オブジェクトの後の改ページ</summary>
    public enum BreakEnum { None, Page }

    /// <summary>表の行グループを見出しとして各ページの先頭に繰り返すか</summary>
    public enum TableHeaderEnum { None, All }

    /// <summary>表の行グループをフッターとして各ページの末尾に繰り返すか</summary>
    public enum TableFooterEnum { None, All }

    /// <summary>長さ。"10mm" のような文字列からも変換できる。</summary>
    public struct Unit
    {
        internal readonly double Mm;

        /// <summary>
        /// The units argument is ignored and the value is always taken as millimetres, whereas the
        /// ComponentOne Unit keeps the unit type it is given.
        /// </summary>
        public Unit(double value, UnitTypeEnum units)
        {
            Mm = value;
        }

        /// <summary>"数値mm" を変換する。数値は現在のカルチャ(double + "mm" で作られる)、だめなら不変カルチャで読む。</summary>
        public static implicit operator Unit(string text)
        {
            string s = (text ?? string.Empty).Trim();
            double value;
            // This stub accepts only text ending in mm and throws FormatException for anything
            // else, whereas the ComponentOne Unit also reads other units such as cm and in.
            if (!s.EndsWith("mm", StringComparison.OrdinalIgnoreCase)
                || !(double.TryParse(s.Substring(0, s.Length - 2), NumberStyles.Float, CultureInfo.CurrentCulture, out value)
                     || double.TryParse(s.Substring(0, s.Length - 2), NumberStyles.Float, CultureInfo.InvariantCulture, out value)))
            {
                throw new FormatException("Unit must be a number followed by mm: " + text);
            }
            return new Unit(value, UnitTypeEnum.Mm);
        }
    }

    /// <summary>オブジェクトの位置から見た点</summary>
    public struct UnitPoint
    {
        internal readonly Unit X;
        internal readonly Unit Y;

        public UnitPoint(Unit x, Unit y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>線の定義(太さ、色、線種)</summary>
    public class LineDef
    {
        internal readonly double WidthMm;
        internal readonly Color Color;
        internal readonly DashStyle DashStyle;

        public LineDef(Unit width, Color color) : this(width, color, DashStyle.Solid) { }

        public LineDef(Unit width, Color color, DashStyle dashStyle)
        {
            WidthMm = width.Mm;
            Color = color;
            DashStyle = dashStyle;
        }

        /// <summary>既定の線(黒 0.2mm 実線)</summary>
        public static LineDef Default { get; } = new LineDef(new Unit(0.2, UnitTypeEnum.Mm), Color.Black);

        internal Pen CreatePen()
        {
            return new Pen(Color, (float)WidthMm) { DashStyle = DashStyle };
        }
    }

    /// <summary>四辺の線(All のみ)</summary>
    public class Borders
    {
        public LineDef All { get; set; }
    }

    /// <summary>内側の余白</summary>
    public class PaddingDef
    {
        public Unit Left { get; set; }
        public Unit Right { get; set; }
        public Unit Bottom { get; set; }
    }

    /// <summary>
    /// スタイル。Font・文字配置・折り返し・背景色は未設定なら親(領域、表の行グループ、表)から受け継ぐ。
    /// </summary>
    public class Style
    {
        internal static readonly Font DefaultFont = new Font(FontFamily.GenericSansSerif, 10f);

        internal Style Parent;
        private Font font;
        private AlignHorzEnum? textAlignHorz;
        private AlignVertEnum? textAlignVert;
        private bool? wordWrap;
        private Color? backColor;

        public Font Font
        {
            get { return font ?? Parent?.Font ?? DefaultFont; }
            set { font = value; }
        }

        public AlignHorzEnum TextAlignHorz
        {
            get { return textAlignHorz ?? Parent?.TextAlignHorz ?? AlignHorzEnum.Left; }
            set { textAlignHorz = value; }
        }

        public AlignVertEnum TextAlignVert
        {
            get { return textAlignVert ?? Parent?.TextAlignVert ?? AlignVertEnum.Top; }
            set { textAlignVert = value; }
        }

        public bool WordWrap
        {
            get { return wordWrap ?? Parent?.WordWrap ?? true; }
            set { wordWrap = value; }
        }

        /// <summary>背景色(Color.Empty は塗らない)</summary>
        public Color BackColor
        {
            get { return backColor ?? Parent?.BackColor ?? Color.Empty; }
            set { backColor = value; }
        }

        /// <summary>外枠</summary>
        public Borders Borders { get; } = new Borders();

        /// <summary>表のセル罫線</summary>
        public Borders GridLines { get; } = new Borders();

        public PaddingDef Padding { get; } = new PaddingDef();

        /// <summary>線・多角形の線</summary>
        public LineDef ShapeLine { get; set; } = LineDef.Default;

        /// <summary>多角形の塗り色(Color.Empty は塗らない)</summary>
        public Color ShapeFillColor { get; set; }
    }

    /// <summary>描画オブジェクトの基底。X/Y は親(本文ならページの本文領域)の左上から。</summary>
    public abstract class RenderObject
    {
        internal Unit? x, y, width, height;

        public Unit X { get { return x ?? default(Unit); } set { x = value; } }
        public Unit Y { get { return y ?? default(Unit); } set { y = value; } }
        public Unit Width { get { return width ?? default(Unit); } set { width = value; } }
        public Unit Height { get { return height ?? default(Unit); } set { height = value; } }

        public Style Style { get; } = new Style();

        /// <summary>Page ならこのオブジェクトの後で改ページする</summary>
        public BreakEnum BreakAfter { get; set; }
    }

    /// <summary>子オブジェクトの並び。追加した子は親のスタイルを受け継ぐ。</summary>
    public class RenderObjectCollection
    {
        private readonly RenderObject owner;
        internal readonly List<RenderObject> List = new List<RenderObject>();

        internal RenderObjectCollection(RenderObject owner)
        {
            this.owner = owner;
        }

        public void Add(RenderObject child)
        {
            child.Style.Parent = owner.Style;
            List.Add(child);
        }
    }

    /// <summary>テキスト。幅は Width、X 指定時は文字の幅、それ以外は親の幅いっぱい。</summary>
    public class RenderText : RenderObject
    {
        public RenderText() { }

        public RenderText(C1PrintDocument document) { }

        public string Text { get; set; }
    }

    /// <summary>線。(X, Y) から (X + Width, Y + Height) まで。幅・高さは負でもよい。</summary>
    public class RenderLine : RenderObject
    {
    }

    /// <summary>多角形の頂点(オブジェクトの位置から)と閉じるか</summary>
    public class PolygonLine
    {
        public UnitPoint[] Points { get; set; }
        public bool Closed { get; set; }
    }

    /// <summary>多角形。Style.ShapeFillColor で塗り、Style.ShapeLine で縁取る。</summary>
    public class RenderPolygon : RenderObject
    {
        public PolygonLine Line { get; } = new PolygonLine();
    }

    /// <summary>子オブジェクトを持つ領域。Y 指定の子はその位置、それ以外は上から順に積む。</summary>
    public class RenderArea : RenderObject
    {
        public RenderArea()
        {
            Children = new RenderObjectCollection(this);
        }

        public RenderObjectCollection Children { get; }
    }

    /// <summary>表の列</summary>
    public class TableCol
    {
        internal Unit? width;

        /// <summary>列幅。合計が使える幅を超えるときは比率として扱う。</summary>
        public Unit Width { get { return width ?? default(Unit); } set { width = value; } }
    }

    /// <summary>表の行。セルを持つので行の挿入でセルも一緒にずれる。</summary>
    public class TableRow
    {
        internal Unit? height;
        internal readonly Dictionary<int, TableCell> Cells = new Dictionary<int, TableCell>();

        /// <summary>行の高さ(未設定なら中身の高さ)</summary>
        public Unit Height { get { return height ?? default(Unit); } set { height = value; } }
    }

    /// <summary>表のセル。Style は文字(配置・フォント・折り返し・背景)、CellStyle.Padding は文字の内側余白。</summary>
    public class TableCell
    {
        public string Text { get; set; }
        public Style Style { get; } = new Style();
        public Style CellStyle { get; } = new Style();
    }

    /// <summary>表の行グループ(見出し・フッター指定とスタイル)</summary>
    public class TableRowGroup
    {
        internal int Start;
        internal int Count;

        public TableHeaderEnum Header { get; set; }
        public TableFooterEnum Footer { get; set; }
        public Style Style { get; } = new Style();

        internal bool Contains(int row)
        {
            return Start <= row && row < Start + Count;
        }
    }

    /// <summary>列の並び(添字で自動的に作る)</summary>
    public class TableColCollection
    {
        internal readonly List<TableCol> List = new List<TableCol>();

        public TableCol this[int index]
        {
            get
            {
                while (List.Count <= index)
                {
                    List.Add(new TableCol());
                }
                return List[index];
            }
        }
    }

    /// <summary>行の並び(添字で自動的に作る)</summary>
    public class TableRowCollection
    {
        private readonly RenderTable table;
        internal readonly List<TableRow> List = new List<TableRow>();

        internal TableRowCollection(RenderTable table)
        {
            this.table = table;
        }

        public TableRow this[int index]
        {
            get
            {
                while (List.Count <= index)
                {
                    List.Add(new TableRow());
                }
                return List[index];
            }
        }

        public int Count
        {
            get { return List.Count; }
        }

        /// <summary>index の位置に空行を count 行挿入する。後ろの行と行グループはずれる。</summary>
        public void Insert(int index, int count)
        {
            if (index > List.Count)
            {
                TableRow unused = this[index - 1];
            }
            for (int i = 0; i < count; i++)
            {
                List.Insert(index, new TableRow());
            }
            foreach (TableRowGroup group in table.RowGroups.List)
            {
                if (group.Start >= index)
                {
                    group.Start += count;
                }
            }
        }
    }

    /// <summary>セルの並び [行, 列]</summary>
    public class TableCellCollection
    {
        private readonly RenderTable table;

        internal TableCellCollection(RenderTable table)
        {
            this.table = table;
        }

        public TableCell this[int row, int col]
        {
            get
            {
                TableRow tableRow = table.Rows[row];
                TableCell cell;
                if (!tableRow.Cells.TryGetValue(col, out cell))
                {
                    cell = new TableCell();
                    tableRow.Cells.Add(col, cell);
                }
                return cell;
            }
        }
    }

    /// <summary>行グループの並び [開始行, 行数]</summary>
    public class TableRowGroupCollection
    {
        private readonly RenderTable table;
        internal readonly List<TableRowGroup> List = new List<TableRowGroup>();

        internal TableRowGroupCollection(RenderTable table)
        {
            this.table = table;
        }

        public TableRowGroup this[int start, int count]
        {
            get
            {
                TableRowGroup group = List.Find(g => g.Start == start && g.Count == count);
                if (group == null)
                {
                    group = new TableRowGroup { Start = start, Count = count };
                    group.Style.Parent = table.Style;
                    List.Add(group);
                }
                return group;
            }
        }
    }

    /// <summary>
    /// 表。本文に流すと行単位でページをまたぎ、見出し(Header = All)の行を各ページの先頭に、
    /// フッター(Footer = All)の行を各ページの末尾に繰り返す。
    /// </summary>
    public class RenderTable : RenderObject
    {
        public RenderTable(C1PrintDocument document)
        {
            Cols = new TableColCollection();
            Rows = new TableRowCollection(this);
            Cells = new TableCellCollection(this);
            RowGroups = new TableRowGroupCollection(this);
        }

        public TableColCollection Cols { get; }
        public TableRowCollection Rows { get; }
        public TableCellCollection Cells { get; }
        public TableRowGroupCollection RowGroups { get; }

        /// <summary>行のスタイルの親(最後に作られたその行を含む行グループ、なければ表)</summary>
        internal Style RowStyle(int row)
        {
            TableRowGroup group = RowGroups.List.FindLast(g => g.Contains(row));
            return group != null ? group.Style : Style;
        }
    }
}
