// ComponentOne のチャートライブラリ (C1.Win.C1Chart / C1.Win.C1ChartBase) の代替 (stand-in)。
// 製品のコードではなく、本プロジェクトの呼び出し元 (DriveDetailForm) が使う部分だけを
// 呼び出し元から書き起こしたもの。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
    /// <summary>チャートの種類</summary>
    public enum Chart2DTypeEnum
    {
        /// <summary>XY 折れ線</summary>
        XYPlot,
    }

    /// <summary>軸ラベルの付け方</summary>
    public enum AnnotationMethodEnum
    {
        /// <summary>ValueLabels の値ラベルを表示</summary>
        ValueLabels,
    }

    /// <summary>データ点の記号</summary>
    public enum SymbolShapeEnum
    {
        /// <summary>記号なし</summary>
        None,
    }

    /// <summary>
    /// チャート領域
    /// </summary>
    public class Area
    {
        /// <summary>チャート領域の背景</summary>
        public Style Style { get; } = new Style();

        /// <summary>プロット領域</summary>
        public PlotArea PlotArea { get; } = new PlotArea();

        /// <summary>X 軸 (下端)</summary>
        public Axis AxisX { get; } = new Axis();

        /// <summary>Y 軸 (左端)</summary>
        public Axis AxisY { get; } = new Axis();
    }

    /// <summary>
    /// プロット領域
    /// </summary>
    public class PlotArea
    {
        /// <summary>背景色 (Empty は塗らない)</summary>
        public Color BackColor { get; set; }
    }

    /// <summary>
    /// 軸
    /// </summary>
    public class Axis
    {
        /// <summary>他の軸と交わる値 (保持のみ。軸は常に下端・左端に描く)</summary>
        public double Origin { get; set; }

        /// <summary>最小値</summary>
        public double Min { get; set; }

        /// <summary>最大値</summary>
        public double Max { get; set; } = 100;

        /// <summary>軸線の太さ (0 は軸線・目盛りなし)</summary>
        public int Thickness { get; set; } = 1;

        /// <summary>主目盛りの長さの倍率</summary>
        public int TickFactorMajor { get; set; } = 1;

        /// <summary>副目盛りの長さの倍率</summary>
        public int TickFactorMinor { get; set; } = 1;

        /// <summary>主目盛りの間隔 (0 は値ラベルの位置)</summary>
        public double UnitMajor { get; set; }

        /// <summary>副目盛りの間隔 (0 は副目盛りなし)</summary>
        public double UnitMinor { get; set; }

        /// <summary>主グリッド</summary>
        public ChartGridStyle GridMajor { get; } = new ChartGridStyle();

        /// <summary>値ラベル</summary>
        public ValueLabelsCollection ValueLabels { get; } = new ValueLabelsCollection();

        /// <summary>ラベルの付け方</summary>
        public AnnotationMethodEnum AnnoMethod { get; set; }
    }

    /// <summary>
    /// グリッド (点線)
    /// </summary>
    public class ChartGridStyle
    {
        /// <summary>線の色</summary>
        public Color Color { get; set; } = Color.Gray;

        /// <summary>間隔 (0 は値ラベルの位置)</summary>
        public double Spacing { get; set; }
    }

    /// <summary>
    /// 値ラベル
    /// </summary>
    public class ValueLabel
    {
        /// <summary>位置 (軸の値)</summary>
        public double NumericValue { get; set; }

        /// <summary>文字列</summary>
        public string Text { get; set; }

        /// <summary>文字色 (Empty はチャートの ForeColor)</summary>
        public Color Color { get; set; }
    }

    /// <summary>
    /// 値ラベルの一覧
    /// </summary>
    public class ValueLabelsCollection : IEnumerable<ValueLabel>
    {
        private readonly List<ValueLabel> labels = new List<ValueLabel>();

        /// <summary>件数</summary>
        public int Count
        {
            get { return labels.Count; }
        }

        /// <summary>値ラベル</summary>
        public ValueLabel this[int index]
        {
            get { return labels[index]; }
        }

        /// <summary>
        /// 値ラベルを追加
        /// </summary>
        /// <returns>追加した値ラベルの位置</returns>
        public int Add(double value, string text)
        {
            labels.Add(new ValueLabel { NumericValue = value, Text = text });
            return labels.Count - 1;
        }

        /// <summary>全削除</summary>
        public void Clear()
        {
            labels.Clear();
        }

        /// <summary>列挙</summary>
        public IEnumerator<ValueLabel> GetEnumerator()
        {
            return labels.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return labels.GetEnumerator();
        }
    }

    /// <summary>
    /// チャートグループの一覧
    /// </summary>
    public class ChartGroups
    {
        /// <summary>コンストラクタ</summary>
        internal ChartGroups(C1Chart chart)
        {
            Group0 = new ChartGroup(chart);
        }

        /// <summary>グループ 0</summary>
        public ChartGroup Group0 { get; private set; }
    }

    /// <summary>
    /// チャートグループ (系列と座標変換)
    /// </summary>
    public class ChartGroup
    {
        private readonly C1Chart chart;

        /// <summary>コンストラクタ</summary>
        internal ChartGroup(C1Chart chart)
        {
            this.chart = chart;
            ChartData = new ChartData(chart);
        }

        /// <summary>チャートの種類 (XY 折れ線のみ)</summary>
        public Chart2DTypeEnum ChartType { get; set; }

        /// <summary>データ</summary>
        public ChartData ChartData { get; private set; }

        /// <summary>
        /// 画面座標 (コントロール内のピクセル) → データ座標
        ///  - DataCoordToCoord の逆 (変換できない場合は値を変えない)
        /// </summary>
        public void CoordToDataCoord(int x, int y, ref double dataX, ref double dataY)
        {
            Rectangle plot = chart.GetPlotRect();
            if (!chart.CanMap(plot))
            {
                return;
            }
            Axis axisX = chart.ChartArea.AxisX;
            Axis axisY = chart.ChartArea.AxisY;
            dataX = axisX.Min + (double)(x - plot.Left) * (axisX.Max - axisX.Min) / plot.Width;
            dataY = axisY.Max - (double)(y - plot.Top) * (axisY.Max - axisY.Min) / plot.Height;
        }

        /// <summary>
        /// データ座標 → 画面座標 (系列の描画と同じ位置)
        /// </summary>
        /// <returns>true：変換した / false：プロット領域がない</returns>
        public bool DataCoordToCoord(double dataX, double dataY, ref int x, ref int y)
        {
            Rectangle plot = chart.GetPlotRect();
            if (!chart.CanMap(plot))
            {
                return false;
            }
            Point p = C1Chart.ToPixel(plot, chart.ChartArea.AxisX, chart.ChartArea.AxisY, dataX, dataY);
            x = p.X;
            y = p.Y;
            return true;
        }
    }

    /// <summary>
    /// チャートデータ
    /// </summary>
    public class ChartData
    {
        /// <summary>コンストラクタ</summary>
        internal ChartData(C1Chart chart)
        {
            SeriesList = new ChartDataSeriesCollection(chart);
        }

        /// <summary>系列の一覧</summary>
        public ChartDataSeriesCollection SeriesList { get; private set; }
    }

    /// <summary>
    /// 系列の一覧 (追加・削除・データ変更でチャートを再描画)
    /// </summary>
    public class ChartDataSeriesCollection : IEnumerable<ChartDataSeries>
    {
        private readonly C1Chart chart;
        private readonly List<ChartDataSeries> list = new List<ChartDataSeries>();

        /// <summary>コンストラクタ</summary>
        internal ChartDataSeriesCollection(C1Chart chart)
        {
            this.chart = chart;
        }

        /// <summary>件数</summary>
        public int Count
        {
            get { return list.Count; }
        }

        /// <summary>
        /// 系列を追加 (同じ系列を複数のチャートに追加できる)
        /// </summary>
        public void Add(ChartDataSeries series)
        {
            list.Add(series);
            series.Changed += chart.OnDataChanged;
            chart.OnDataChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// 新しい系列を作って追加
        /// </summary>
        public ChartDataSeries AddNewSeries()
        {
            var series = new ChartDataSeries();
            Add(series);
            return series;
        }

        /// <summary>全削除</summary>
        public void Clear()
        {
            foreach (ChartDataSeries series in list)
            {
                series.Changed -= chart.OnDataChanged;
            }
            list.Clear();
            chart.OnDataChanged(this, EventArgs.Empty);
        }

        /// <summary>列挙</summary>
        public IEnumerator<ChartDataSeries> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    /// <summary>
    /// 系列 (X/Y データを線で結ぶ)
    /// </summary>
    public class ChartDataSeries
    {
        /// <summary>コンストラクタ</summary>
        public ChartDataSeries()
        {
            X = new ChartDataArray(this);
            Y = new ChartDataArray(this);
        }

        /// <summary>データ変更の通知 (系列を持つ全チャートへ)</summary>
        internal event EventHandler Changed;

        /// <summary>データ点の記号 (記号なしのみ)</summary>
        public ChartSymbolStyle SymbolStyle { get; } = new ChartSymbolStyle();

        /// <summary>線のスタイル</summary>
        public ChartLineStyle LineStyle { get; } = new ChartLineStyle();

        /// <summary>X 値</summary>
        public ChartDataArray X { get; private set; }

        /// <summary>Y 値</summary>
        public ChartDataArray Y { get; private set; }

        /// <summary>データ変更を通知</summary>
        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// 系列のデータ配列
    /// </summary>
    public class ChartDataArray
    {
        private readonly ChartDataSeries owner;

        /// <summary>コンストラクタ</summary>
        internal ChartDataArray(ChartDataSeries owner)
        {
            this.owner = owner;
        }

        /// <summary>値</summary>
        internal double[] Values { get; private set; } = new double[0];

        /// <summary>
        /// 数値の配列 (int[], double[], decimal[] など) を取り込む
        /// </summary>
        public void CopyDataIn(Array data)
        {
            var values = new double[data.Length];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = Convert.ToDouble(data.GetValue(i));
            }
            Values = values;
            owner.OnChanged();
        }
    }

    /// <summary>
    /// 線のスタイル
    /// </summary>
    public class ChartLineStyle
    {
        /// <summary>色</summary>
        public Color Color { get; set; } = Color.Black;

        /// <summary>太さ (0 は描かない)</summary>
        public int Thickness { get; set; } = 1;
    }

    /// <summary>
    /// データ点の記号のスタイル
    /// </summary>
    public class ChartSymbolStyle
    {
        /// <summary>記号の形</summary>
        public SymbolShapeEnum Shape { get; set; }
    }
}

namespace C1.Win.C1ChartBase
{
    /// <summary>
    /// 領域のスタイル
    /// </summary>
    public class Style
    {
        /// <summary>背景色 (Empty は塗らない)</summary>
        public Color BackColor { get; set; }
    }
}
