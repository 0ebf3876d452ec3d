// ComponentOne のチャートライブラリ (C1.Win.C1Chart) の代替 (stand-in)。
// 製品のコードではなく、本プロジェクトの呼び出し元 (DriveDetailForm) が使う部分だけを
// 呼び出し元から書き起こしたもの。
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.Win.C1Chart
{
    /// <summary>
    /// XY 折れ線チャート
    ///  - プロット領域・軸 (Min/Max)・値ラベル・主グリッド・系列の折れ線を描画した後に Paint イベントを発生させる
    ///  - 画面座標とデータ座標の変換 (ChartGroup.CoordToDataCoord / DataCoordToCoord) は描画と同じ写像を使う
    /// </summary>
    public class C1Chart : Control, ISupportInitialize
    {
        /// <summary>目盛り線の長さ (TickFactor 1 あたりのピクセル数)</summary>
        private const int TickUnit = 3;

        /// <summary>ラベルと目盛りの間隔 (ピクセル)</summary>
        private const int LabelGap = 2;

        /// <summary>文字の計測・描画方法</summary>
        private const TextFormatFlags TextFlags = TextFormatFlags.NoPadding | TextFormatFlags.SingleLine;

        /// <summary>BeginUpdate の入れ子数</summary>
        private int updateCount;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public C1Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            ChartArea = new Area();
            ChartGroups = new ChartGroups(this);
        }

        /// <summary>デザイナが設定する設定文字列 (保持のみ)</summary>
        public string PropBag { get; set; }

        /// <summary>チャート領域 (軸・プロット領域)</summary>
        public Area ChartArea { get; private set; }

        /// <summary>チャートグループ</summary>
        public ChartGroups ChartGroups { get; private set; }

        /// <summary>
        /// 更新開始 (EndUpdate まで再描画しない)
        /// </summary>
        public void BeginUpdate()
        {
            updateCount++;
        }

        /// <summary>
        /// 更新終了 (最後の EndUpdate で再描画)
        /// </summary>
        public void EndUpdate()
        {
            if (updateCount > 0)
            {
                updateCount--;
            }
            if (updateCount == 0)
            {
                Invalidate();
            }
        }

        /// <summary>初期化開始</summary>
        void ISupportInitialize.BeginInit()
        {
            BeginUpdate();
        }

        /// <summary>初期化終了</summary>
        void ISupportInitialize.EndInit()
        {
            EndUpdate();
        }

        /// <summary>
        /// 矢印キーはフォーカス移動に使わずチャートで受ける (押し続けてもフォーカスが外れない)
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    return true;
                default:
                    return base.IsInputKey(keyData);
            }
        }

        /// <summary>
        /// 系列の追加・データ変更時の再描画
        /// </summary>
        internal void OnDataChanged(object sender, EventArgs e)
        {
            if (updateCount == 0)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// プロット領域 (データの Min..Max が Left..Left+Width, Top+Height..Top に対応)
        ///  - チャート領域は幅・高さの小さい方の 1/10 だけ内側
        ///  - 左に Y 値ラベルと目盛り、下に X 目盛りと値ラベル、右に X 軸 Max 位置の値ラベルの半分、上下に Y 値ラベルの半分の余白
        /// </summary>
        internal Rectangle GetPlotRect()
        {
            Axis axisX = ChartArea.AxisX;
            Axis axisY = ChartArea.AxisY;
            Rectangle area = GetAreaRect();
            int textHalf = Font.Height / 2;
            int labelWidthY = MaxLabelWidth(axisY, false);
            int labelWidthX = MaxLabelWidth(axisX, false);

            int left = area.Left + TickLength(axisY) + (labelWidthY > 0 ? labelWidthY + LabelGap : 0);
            int right = area.Right - 1 - MaxLabelWidth(axisX, true) / 2;
            int top = area.Top + (labelWidthY > 0 ? textHalf : 0);
            int bottomSpace = TickLength(axisX) + (labelWidthX > 0 ? LabelGap + Font.Height : 0);
            int bottom = area.Bottom - 1 - Math.Max(bottomSpace, labelWidthY > 0 ? textHalf : 0);
            return new Rectangle(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// データ座標 → 画面座標 (描画と DataCoordToCoord で共通)
        /// </summary>
        internal static Point ToPixel(Rectangle plot, Axis axisX, Axis axisY, double x, double y)
        {
            return new Point(
                (int)Math.Floor(plot.Left + (x - axisX.Min) * plot.Width / (axisX.Max - axisX.Min) + 0.5),
                (int)Math.Floor(plot.Top + (axisY.Max - y) * plot.Height / (axisY.Max - axisY.Min) + 0.5));
        }

        /// <summary>
        /// 座標変換ができるか (プロット領域に大きさがあり、軸の範囲が 0 でない)
        /// </summary>
        internal bool CanMap(Rectangle plot)
        {
            return plot.Width > 0 && plot.Height > 0
                && ChartArea.AxisX.Max != ChartArea.AxisX.Min && ChartArea.AxisY.Max != ChartArea.AxisY.Min;
        }

        /// <summary>
        /// 描画 (チャートを描いた後に Paint イベントを発生させる)
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Axis axisX = ChartArea.AxisX;
            Axis axisY = ChartArea.AxisY;
            Rectangle plot = GetPlotRect();
            // Max の線も見えるよう右端・下端を 1 ピクセル含める
            Rectangle plotFill = new Rectangle(plot.Left, plot.Top, plot.Width + 1, plot.Height + 1);

            if (!ChartArea.Style.BackColor.IsEmpty)
            {
                using (var brush = new SolidBrush(ChartArea.Style.BackColor))
                {
                    g.FillRectangle(brush, GetAreaRect());
                }
            }

            if (CanMap(plot))
            {
                if (!ChartArea.PlotArea.BackColor.IsEmpty)
                {
                    using (var brush = new SolidBrush(ChartArea.PlotArea.BackColor))
                    {
                        g.FillRectangle(brush, plotFill);
                    }
                }

                GraphicsState state = g.Save();
                g.SetClip(plotFill, CombineMode.Intersect);
                DrawGrid(g, plot, axisX, true);
                DrawGrid(g, plot, axisY, false);
                foreach (ChartDataSeries series in ChartGroups.Group0.ChartData.SeriesList)
                {
                    DrawSeries(g, plot, series);
                }
                g.Restore(state);

                DrawAxis(g, plot, axisX, true);
                DrawAxis(g, plot, axisY, false);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// チャート領域 (コントロールの幅・高さの小さい方の 1/10 だけ内側)
        /// </summary>
        private Rectangle GetAreaRect()
        {
            int inset = Math.Min(Width, Height) / 10;
            return new Rectangle(inset, inset, Width - 2 * inset, Height - 2 * inset);
        }

        /// <summary>
        /// 軸の目盛り線の長さ (軸を描かない場合は 0)
        /// </summary>
        private static int TickLength(Axis axis)
        {
            return axis.Thickness > 0 ? Math.Max(axis.TickFactorMajor, axis.TickFactorMinor) * TickUnit : 0;
        }

        /// <summary>
        /// 軸範囲内の空白でない値ラベルの最大幅
        /// </summary>
        /// <param name="axis">軸</param>
        /// <param name="atMaxOnly">true：軸の Max 位置の値ラベルのみ</param>
        private int MaxLabelWidth(Axis axis, bool atMaxOnly)
        {
            int width = 0;
            foreach (ValueLabel label in axis.ValueLabels)
            {
                if (IsShown(axis, label) && (!atMaxOnly || label.NumericValue == axis.Max))
                {
                    width = Math.Max(width, TextRenderer.MeasureText(label.Text, Font, Size.Empty, TextFlags).Width);
                }
            }
            return width;
        }

        /// <summary>
        /// 値ラベルを描くか (軸範囲内で空白でない)
        /// </summary>
        private static bool IsShown(Axis axis, ValueLabel label)
        {
            return !string.IsNullOrWhiteSpace(label.Text) && InRange(axis, label.NumericValue);
        }

        /// <summary>
        /// 値が軸範囲内か
        /// </summary>
        private static bool InRange(Axis axis, double value)
        {
            return value >= Math.Min(axis.Min, axis.Max) && value <= Math.Max(axis.Min, axis.Max);
        }

        /// <summary>
        /// Min から step 毎の値 (Max まで)
        /// </summary>
        private static double[] Steps(Axis axis, double step)
        {
            if (step <= 0)
            {
                return new double[0];
            }
            int count = (int)Math.Floor((axis.Max - axis.Min) / step + 1e-9) + 1;
            var values = new double[Math.Max(count, 0)];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = axis.Min + i * step;
            }
            return values;
        }

        /// <summary>
        /// 値ラベルの位置
        /// </summary>
        private static double[] LabelValues(Axis axis)
        {
            var values = new double[axis.ValueLabels.Count];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = axis.ValueLabels[i].NumericValue;
            }
            return values;
        }

        /// <summary>
        /// 主グリッド (間隔未指定なら値ラベルの位置) を点線で描く
        /// </summary>
        private void DrawGrid(Graphics g, Rectangle plot, Axis axis, bool isX)
        {
            double[] values = axis.GridMajor.Spacing > 0 ? Steps(axis, axis.GridMajor.Spacing) : LabelValues(axis);
            using (var pen = new Pen(axis.GridMajor.Color) { DashStyle = DashStyle.Dot })
            {
                foreach (double value in values)
                {
                    if (!InRange(axis, value))
                    {
                        continue;
                    }
                    Point p = isX ? ToPixel(plot, axis, ChartArea.AxisY, value, ChartArea.AxisY.Min)
                        : ToPixel(plot, ChartArea.AxisX, axis, ChartArea.AxisX.Min, value);
                    if (isX)
                    {
                        g.DrawLine(pen, p.X, plot.Top, p.X, plot.Bottom);
                    }
                    else
                    {
                        g.DrawLine(pen, plot.Left, p.Y, plot.Right, p.Y);
                    }
                }
            }
        }

        /// <summary>
        /// 系列を折れ線で描く
        /// </summary>
        private void DrawSeries(Graphics g, Rectangle plot, ChartDataSeries series)
        {
            double[] xs = series.X.Values;
            double[] ys = series.Y.Values;
            int count = Math.Min(xs.Length, ys.Length);
            if (series.LineStyle.Thickness <= 0 || count < 2)
            {
                return;
            }
            var points = new Point[count];
            for (int i = 0; i < count; i++)
            {
                points[i] = ToPixel(plot, ChartArea.AxisX, ChartArea.AxisY, xs[i], ys[i]);
            }
            using (var pen = new Pen(series.LineStyle.Color, series.LineStyle.Thickness))
            {
                // 全点が同じピクセルになる短い線 (例: 高さ1の棒) も1点として見えるようにする
                if (Array.TrueForAll(points, p => p == points[0]))
                {
                    g.FillRectangle(pen.Brush, points[0].X, points[0].Y, series.LineStyle.Thickness, series.LineStyle.Thickness);
                    return;
                }
                g.DrawLines(pen, points);
            }
        }

        /// <summary>
        /// 軸線・目盛り・値ラベルを描く (X 軸は下端、Y 軸は左端)
        /// </summary>
        private void DrawAxis(Graphics g, Rectangle plot, Axis axis, bool isX)
        {
            Axis axisX = ChartArea.AxisX;
            Axis axisY = ChartArea.AxisY;
            if (axis.Thickness > 0)
            {
                using (var pen = new Pen(ForeColor, axis.Thickness))
                {
                    if (isX)
                    {
                        g.DrawLine(pen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
                    }
                    else
                    {
                        g.DrawLine(pen, plot.Left, plot.Top, plot.Left, plot.Bottom);
                    }
                }
                using (var pen = new Pen(ForeColor))
                {
                    DrawTicks(g, pen, plot, axis, isX, axis.UnitMinor > 0 ? Steps(axis, axis.UnitMinor) : new double[0], axis.TickFactorMinor * TickUnit);
                    DrawTicks(g, pen, plot, axis, isX, axis.UnitMajor > 0 ? Steps(axis, axis.UnitMajor) : LabelValues(axis), axis.TickFactorMajor * TickUnit);
                }
            }

            int tick = TickLength(axis);
            foreach (ValueLabel label in axis.ValueLabels)
            {
                if (!IsShown(axis, label))
                {
                    continue;
                }
                Size size = TextRenderer.MeasureText(label.Text, Font, Size.Empty, TextFlags);
                Color color = label.Color.IsEmpty ? ForeColor : label.Color;
                Point location;
                if (isX)
                {
                    Point p = ToPixel(plot, axisX, axisY, label.NumericValue, axisY.Min);
                    location = new Point(p.X - size.Width / 2, plot.Bottom + tick + LabelGap);
                }
                else
                {
                    Point p = ToPixel(plot, axisX, axisY, axisX.Min, label.NumericValue);
                    location = new Point(plot.Left - tick - LabelGap - size.Width, p.Y - size.Height / 2);
                }
                TextRenderer.DrawText(g, label.Text, Font, location, color, TextFlags);
            }
        }

        /// <summary>
        /// 目盛り線を外側に描く
        /// </summary>
        private void DrawTicks(Graphics g, Pen pen, Rectangle plot, Axis axis, bool isX, double[] values, int length)
        {
            if (length <= 0)
            {
                return;
            }
            foreach (double value in values)
            {
                if (!InRange(axis, value))
                {
                    continue;
                }
                if (isX)
                {
                    Point p = ToPixel(plot, axis, ChartArea.AxisY, value, ChartArea.AxisY.Min);
                    g.DrawLine(pen, p.X, plot.Bottom, p.X, plot.Bottom + length);
                }
                else
                {
                    Point p = ToPixel(plot, ChartArea.AxisX, axis, ChartArea.AxisX.Min, value);
                    g.DrawLine(pen, plot.Left - length, p.Y, plot.Left, p.Y);
                }
            }
        }
    }
}
