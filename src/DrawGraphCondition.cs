using System;
using System.Collections.Generic;
using System.Drawing;

namespace TaltaNia
{
    /// <summary>
    ///  運転記録表サポート機能用の描画条件クラス。
    /// </summary>
    public class DrawGraphCondition
    {
        /// <summary>
        /// 対象日  
        /// </summary>
        public GraphData.DrawTarget Target { get; set; }

        // 開始時間(分を0~1439の値で指定)
        public int StartTimePosition { get; set; }

        // 描画時間長(24時間×60分なら1440)
        public int Scope { get; set; }

        // 通常、24時間グラフ
        public GraphData.GraphMode GraphMode { get; set; }

        // [印刷開始ページ]に入力した値(主に24時間グラフでセットする)(24時間グラフ以外の場合は、無視)
        public DateTime PrintStartPageDate { get; set; }

        // 描画幅
        public int GraphWidth { get; set; }

        public List<StopTimeInfo> StopTimeInfoList { get; set; }

        // 描画するための速度データ
        public List<Tuple<Int32[], Double[]>> SpeedChartData { get; set; }
        // 描画するための距離データ
        public List<Tuple<Int32[], Double[]>> DistanceChartData { get; set; }
        // 描画するためのエンジンデータ
        public List<Tuple<Int32[], Double[]>> EngineChartData { get; set; }

        public bool MaxSpeedEnabled { get; set; }

        // 最高速度グラフX座標
        public int MaxSpeedPositionX { get; set; }

        // 最高速度グラフY座標
        public int MaxSpeedPositionY { get; set; }

        public DateTime MaxSpeedTimestamp { get; set; }

        public bool StopMarkEnabled { get; set; }

        // 停止マーク座標リスト
        public List<Point> StopMarkPositionList { get; set; }
    }
}
