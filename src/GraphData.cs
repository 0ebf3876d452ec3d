/*
 * Turns the half-second measurement samples of one recording into vertical bar segments for the
 * speed, distance and engine charts, plus the positions of the maximum-speed and stop markers.
 * ReadMeasurementData must run first, because every other method reads the samples it stores.
 * CreateDigiGraphData maps the page date and chosen window to a range of sample indexes and splits
 * it into one block per column. For each block it asks GetDispRangeGraphData for the minimum and
 * maximum, converts them to chart coordinates and joins each bar to the one before it. Summary
 * values such as distance, maximum speed, drive time and stops are handed to DigiTachoUtils with
 * the same samples.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using TaltaNia;

namespace TaltaNia
{
    /// <summary>
    /// グラフデータクラス．
    /// </summary>
    public class GraphData : BaseData
    {
        /// <summary>
        /// Upper limit for plotted speeds; larger readings are drawn at this height, while the
        /// maximum-speed marker keeps the raw value.
        /// </summary>
        private const ushort MaxSpeed = 1400;

        /// <summary>
        /// Null until ReadMeasurementData succeeds; a failed read keeps the previous samples.
        /// </summary>
        private MeasurementDataInfo measurementDataInfo;

        private readonly DriveData driveData;

        /// <summary>
        /// コンストラクタ．
        /// </summary>
        /// <param name="data">運行データ.</param>
        public GraphData(DriveData data)
        {
            this.driveData = data;
        }

        /// <summary>
        /// 表示グラフ範囲クラス．
        /// </summary>
        public enum DisplayScope
        {
            /// <summary>
            /// Each value is the number of samples in one block, and one sample covers 500 ms, so
            /// Sec60's 120 samples span 60 seconds.
            /// </summary>
            Sec0_5 = 1, // 500ms: 0.5(s)
            Sec1_5 = 3, // 1500ms:1.5(s)
            Sec60 = 120,
            Sec360 = 360
        }

        /// <summary>
        /// 計測データ読込.
        /// </summary>
        /// <returns>結果値．</returns>
        public ReturnValue<Void> ReadMeasurementData()
        {
            try
            {
                Log.MethodStart();

                ReturnValue<MeasurementDataInfo> ret = driveData.GetMeasurementData(driveData);
                if (ret.ReturnCode == ErrorCode.None)
                {
                    measurementDataInfo = ret.Value;
                }

                return ret.WrapDefalut<Void>(2);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// オフセット位置からデータを取得し、最小値、最大値を求めて返す
        /// </summary>
        /// <param name="offset">開始データ取得オフセット</param>
        /// <param name="scope">表示範囲</param>
        /// <returns>最小値、最大値情報</returns>
        public ReturnValue<DispRangeGraphData> GetDispRangeGraphData(long offset, DisplayScope scope)
        {
            // The result starts as None and becomes NotFoundData when the block's first sample is
            // unrecorded; any later recorded sample sets it back, so NotFoundData means the whole
            // block is unrecorded.
            ErrorCode errorCode = ErrorCode.None;
            DispRangeGraphData rangeData = new DispRangeGraphData();

            // 有効なポジションかチェック
            if (offset >= measurementDataInfo.DataList.LongLength)
            {
                // A block starting past the last sample returns NotFoundData with zero speeds, so
                // callers can probe beyond the data without an index error.
                rangeData = new DispRangeGraphData();
                rangeData.Max.Speed = 0;
                rangeData.Min.Speed = 0;

                return ReturnValue.Create(ErrorCode.NotFoundData, rangeData);
            }

            // A recorded first sample seeds both minimum and maximum, and the start distance is
            // taken only from this sample.
            if (Constants.UnrecordedSpeed != measurementDataInfo.DataList[offset].Speed)
            {
                rangeData.Min.Speed = measurementDataInfo.DataList[offset].Speed;
                rangeData.Max.Speed = measurementDataInfo.DataList[offset].Speed;
                rangeData.Min.Engine = measurementDataInfo.DataList[offset].Engine;
                rangeData.Max.Engine = measurementDataInfo.DataList[offset].Engine;
                rangeData.Min.Distance = measurementDataInfo.DataList[offset].Distance;
            }
            else
            {
                errorCode = ErrorCode.NotFoundData;
                // Otherwise the minimums start at 65535 and the maximums at 0, so the first
                // recorded sample in the loop replaces both. Min.Distance stays 0 for such a
                // block, which CreateDigiGraphData treats as missing.
                rangeData.Min.Speed = 65535;
                rangeData.Max.Speed = 0;
                rangeData.Min.Engine = 65535;
                rangeData.Max.Engine = 0;
                rangeData.Min.Distance = 0;
            }

            // The loop reads up to offset + scope - 1, but stops at the end of the array, so a block
            // that starts near the end reads only the samples that exist.
            long endOffset = Math.Min(offset + (int)scope, measurementDataInfo.DataList.LongLength);
            // Example: offset 10 with Sec1_5 reads samples 10, 11 and 12; with only 12 samples in
            // the array, endOffset is 12 and only samples 10 and 11 are read.
            for (int i = 1; offset + i < endOffset; i++)
            {
                // Unrecorded samples are ignored for speed and engine.
                if (Constants.UnrecordedSpeed != measurementDataInfo.DataList[offset + i].Speed)
                {
                    errorCode = ErrorCode.None;

                    if (rangeData.Min.Speed > measurementDataInfo.DataList[offset + i].Speed)
                    {
                        rangeData.Min.Speed = measurementDataInfo.DataList[offset + i].Speed;
                    }

                    if (rangeData.Max.Speed < measurementDataInfo.DataList[offset + i].Speed)
                    {
                        rangeData.Max.Speed = measurementDataInfo.DataList[offset + i].Speed;
                    }

                    if (rangeData.Min.Engine > measurementDataInfo.DataList[offset + i].Engine)
                    {
                        rangeData.Min.Engine = measurementDataInfo.DataList[offset + i].Engine;
                    }

                    if (rangeData.Max.Engine < measurementDataInfo.DataList[offset + i].Engine)
                    {
                        rangeData.Max.Engine = measurementDataInfo.DataList[offset + i].Engine;
                    }
                }
            }

            // パルス値は加算値なので終了点のデータを設定
            rangeData.Max.Distance = measurementDataInfo.DataList[endOffset - 1].Distance;

            // Max.Distance came from the block's last existing sample, whether or not that
            // sample's speed was recorded.
            return ReturnValue.Create(errorCode, rangeData);
        }

        /// <summary>
        /// 指定した時刻間の走行距離を求めて返す
        /// </summary>
        /// <param name="start">取得開始時刻</param>
        /// <param name="end">取得終了時刻</param>
        /// <returns>距離</returns>
        public int GetDriveDistance(DateTime start, DateTime end)
        {
            try
            {
                Log.MethodStart(start, end);
                // These summary methods pass the stored samples to DigiTachoUtils unchanged, so
                // they too depend on a prior successful ReadMeasurementData.
                return DigiTachoUtils.GetDriveDistance(measurementDataInfo, start, end);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 指定した時刻間の最大速度を求めて返す
        /// </summary>
        /// <param name="start">取得開始時刻</param>
        /// <param name="end">取得終了時刻</param>
        /// <returns>最大速度</returns>
        public MaxSpeedInfo GetMaxSpeed(DateTime start, DateTime end)
        {
            try
            {
                Log.MethodStart(start, end);
                return DigiTachoUtils.GetMaxSpeed(measurementDataInfo, start, end);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 指定した時刻間の走行時間を求めて返す
        /// </summary>
        /// <param name="start">取得開始時刻</param>
        /// <param name="end">取得終了時刻</param>
        /// <returns>走行時間</returns>
        public TimeSpan GetDriveTimeSpan(DateTime start, DateTime end)
        {
            try
            {
                Log.MethodStart(start, end);
                return DigiTachoUtils.GetDriveTimeSpan(measurementDataInfo, start, end);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 指定した時刻からの停車時刻を求めて返す
        /// </summary>
        /// <param name="start">基準時刻</param>
        /// <returns>停車情報</returns>
        public ReturnValue<StopTimeInfo> GetStopTime(DateTime start)
        {
            try
            {
                Log.MethodStart(start);
                return DigiTachoUtils.GetStopTime(measurementDataInfo, start);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// デジタコグラフデータ作成
        /// </summary>
        /// <param name="condition">条件</param>
        public void CreateDigiGraphData(DrawGraphCondition condition)
        {
            try
            {
                Log.MethodStart(condition);

                int gridWidth;
                DateTime end;
                end = new DateTime();

                int drawScope = 0;
                int startDataOffset = 0;
                int utcOffset = 0;
                int drawWidth = 0;

                // The last* values keep the previous column's bar ends, so the next bar can be
                // stretched to touch it; the distance values start at 50, the fold point of its
                // zigzag.
                long lastSpeedLo = 0;
                long lastSpeedHi = 0;
                long lastDistance = 0;
                long lastEngineLo = 0;
                long lastEngineHi = 0;

                long lastDistanceLo = 50;
                long lastDistanceHi = 50;

                long displayStartTimestamp = 0;
                long displayEndTimestamp = 0;

                bool isDistanceRising = true;
                bool isDistanceFound = false;

                DateTime displayStartTime;
                DateTime displayEndTime;
                displayStartTime = new DateTime();
                displayEndTime = new DateTime();

                // The three chart lists are replaced on every call; each entry is one column's
                // vertical segment, with x = {i, i} and y = {low, high}.
                condition.SpeedChartData = new List<Tuple<int[], double[]>>();
                condition.DistanceChartData = new List<Tuple<int[], double[]>>();
                condition.EngineChartData = new List<Tuple<int[], double[]>>();

                int[] x;
                double[] y;

                bool isFirstComplete = false;
                bool maxSpeedFlg = false;

                DateTime startDate;
                DateTime endDate;

                DateTime pageStartDate;
                DateTime pageEndDate;

                int i;

                DateTime stopTime;

                MaxSpeedInfo maxSpeed;

                // startDate is the page's midnight, and endDate is set to the recording start
                // time.
                DateTime passedTimestamp = condition.PrintStartPageDate;
                startDate = passedTimestamp.Date;
                endDate = this.driveData.OptionData.RecStartTimestamp;

                // 一日24時間グラフ描画
                // グラフ幅
                // 表示日付
                if (condition.GraphMode == GraphMode.TwentyFourHour)
                {
                    // The 24-hour window ends at 23:59:59.500 of the page day, the last
                    // half-second sample of that day.
                    passedTimestamp = condition.PrintStartPageDate;
                    passedTimestamp = passedTimestamp.Date;
                    passedTimestamp = passedTimestamp.AddDays(1);
                    passedTimestamp = passedTimestamp.AddSeconds(-1);
                    end = passedTimestamp.AddMilliseconds(500);

                    // In this mode gridWidth is seconds per column; for example, 86400 / 720 = 120
                    // seconds when GraphWidth is 720.
                    gridWidth = 24 * 60 * 60 / condition.GraphWidth;
                    // This is the sample index of the page day's midnight: the day difference from
                    // CommonLib.DateDiff times 172800 samples a day. The 24-hour window starts at
                    // that midnight, so utcOffset equals startDataOffset.
                    utcOffset = CommonLib.DateDiff(endDate, startDate) * 2 * 24 * 60 * 60;

                    startDataOffset = utcOffset;                // データポジション取得用オフセット
                }

                // 八時間グラフ描画
                // グラフ幅
                // 表示日付
                else if (condition.GraphMode == GraphMode.EightHour)
                {
                    // StartTimePosition counts hours in this mode, and an 8-hour window running
                    // past midnight is clipped to 23:59:59.500 of its start day.
                    startDate = startDate.AddHours(condition.StartTimePosition);
                    end = startDate.AddHours(8);

                    // 表示時間が翌日にかかる場合
                    if (startDate.Date < end.Date)
                    {
                        passedTimestamp = startDate.Date;
                        passedTimestamp = passedTimestamp.AddDays(1);
                        passedTimestamp = passedTimestamp.AddSeconds(-1);
                        end = passedTimestamp.AddMilliseconds(500);
                    }

                    gridWidth = 8 * 60 * 60 / condition.GraphWidth;
                    // utcOffset adds StartTimePosition hours at 7200 samples each to the day's
                    // base index held in startDataOffset; for example, position 8 adds 57600.
                    utcOffset = condition.StartTimePosition * 60 * 60 * 2 + CommonLib.DateDiff(endDate, startDate) * 2 * 24 * 60 * 60;

                    startDataOffset = CommonLib.DateDiff(endDate, startDate) * 2 * 24 * 60 * 60;
                }

                // 十二分、四分グラフ描画
                // グラフ幅
                // 表示日付
                else
                {
                    // The four- and twelve-minute views use StartTimePosition as minutes.
                    int scope = condition.GraphMode == GraphMode.FourMinute ? 4 : 12; // 小分割数

                    startDate = startDate.AddMinutes(condition.StartTimePosition);
                    end = startDate.AddMinutes(scope);

                    if (startDate.Date < end.Date)
                    {
                        passedTimestamp = startDate.Date;
                        passedTimestamp = passedTimestamp.AddDays(1);
                        passedTimestamp = passedTimestamp.AddSeconds(-1);
                        end = passedTimestamp.AddMilliseconds(500);
                    }

                    // Here gridWidth counts half-second samples per column (1 or 3), unlike the
                    // seconds used by the longer views; the marker loop below converts each unit
                    // accordingly.
                    gridWidth = condition.GraphMode == GraphMode.FourMinute ? 1 : 3;
                    // Each minute of StartTimePosition adds 120 samples.
                    utcOffset = condition.StartTimePosition * 2 * 60 + CommonLib.DateDiff(endDate, startDate) * 2 * 24 * 60 * 60;

                    startDataOffset = CommonLib.DateDiff(endDate, startDate) * 2 * 24 * 60 * 60;
                }

                // These copies keep the window bounds for the stop markers, because startDate and
                // end are changed later.
                displayStartTime = startDate;
                displayEndTime = end;

                // 運行開始
                displayStartTimestamp = 0;

                passedTimestamp = this.driveData.OptionData.RecStartTimestamp;
                // On or after the recording's start date, the drawn range begins at the recording
                // start time; otherwise it begins at the window's start time. The time of day
                // becomes a sample index; for example, 08:30:15 is 30615 seconds, giving index
                // 61230.
                if (passedTimestamp.Date >= startDate.Date)
                {
                    passedTimestamp = this.driveData.OptionData.RecStartTimestamp;
                    displayStartTimestamp = passedTimestamp.Hour * 60 * 60;

                    displayStartTimestamp += passedTimestamp.Minute * 60;
                    displayStartTimestamp += passedTimestamp.Second;
                }
                else
                {
                    displayStartTimestamp = startDate.Hour * 60 * 60;
                    displayStartTimestamp += startDate.Minute * 60;
                    displayStartTimestamp += startDate.Second;
                }
                displayStartTimestamp *= 2;

                // 終了時刻
                displayEndTimestamp = 0;
                // When the recording start date lies after the window's end date, the window's end
                // time is used; otherwise the recording stop time of day is used. Either way it is
                // converted to samples as above.
                if (endDate.Date > end.Date)
                {
                    displayEndTimestamp = end.Hour * 60 * 60;
                    displayEndTimestamp += end.Minute * 60;
                    displayEndTimestamp += end.Second;
                }
                else
                {
                    passedTimestamp = this.driveData.OptionData.RecStopTimestamp;
                    displayEndTimestamp = passedTimestamp.Hour * 60 * 60;
                    displayEndTimestamp += passedTimestamp.Minute * 60;
                    displayEndTimestamp += passedTimestamp.Second;
                }
                displayEndTimestamp *= 2;

                drawScope = 0;
                drawWidth = condition.GraphWidth;

                passedTimestamp = this.driveData.OptionData.RecStopTimestamp;
                // If the recording stops on the window's last day, the columns after the stop are
                // dropped. 24-hour example with Scope 240 and a stop at 10:00:00: the stop is
                // sample 72000, and utcOffset minus startDataOffset is 0, so (72000 + 240 - 0) /
                // 240 = 301 columns.
                if (end.Date == passedTimestamp.Date)
                {
                    if (condition.GraphMode == GraphMode.TwentyFourHour)
                    {
                        drawWidth = (int)((displayEndTimestamp - displayEndTimestamp % condition.Scope + condition.Scope - (utcOffset - startDataOffset)) / condition.Scope);
                    }
                    else
                    {
                        // For the shorter views, the columns by which the window's end passes the
                        // stop column are subtracted from GraphWidth.
                        drawWidth = (int)(condition.GraphWidth - ((utcOffset - startDataOffset + condition.Scope * condition.GraphWidth - (displayEndTimestamp - displayEndTimestamp % condition.Scope + condition.Scope)) / condition.Scope));
                    }
                }

                // There are never more columns than the chart has.
                if (drawWidth > condition.GraphWidth)
                {
                    drawWidth = condition.GraphWidth;
                }

                // 開始調整.
                if (utcOffset - startDataOffset < displayStartTimestamp)
                {
                    // When the recording begins after the window starts, the first columns are
                    // skipped: drawScope becomes the column holding the recording start, and
                    // utcOffset jumps to that block's first sample. Example with Scope 240 and a
                    // start at 08:30:15: 61230 rounds down to 61200, so drawScope is 61200 / 240 =
                    // 255.
                    drawScope = (int)(displayStartTimestamp - displayStartTimestamp % condition.Scope - (utcOffset - startDataOffset));
                    drawScope /= condition.Scope;
                    utcOffset = (int)(displayStartTimestamp - displayStartTimestamp % condition.Scope + startDataOffset);
                }
                else
                {
                    drawScope = 0;
                }

                // 終了調整.
                if (condition.GraphMode < GraphMode.EightHour && drawWidth < condition.GraphWidth)
                {
                    // This applies only to the four- and twelve-minute views (GraphMode below
                    // EightHour) when the stop cuts them short. If the block just after the last
                    // column still holds a recorded sample, one more column is drawn.
                    DisplayScope dispScope = condition.GraphMode == GraphMode.FourMinute ? DisplayScope.Sec0_5 : DisplayScope.Sec1_5;
                    if (GetDispRangeGraphData(utcOffset + (drawWidth - drawScope) * condition.Scope, dispScope).ReturnCode == ErrorCode.None)
                    {
                        drawWidth++;
                    }
                }

                // Each pass reads the block at utcOffset and advances by Scope samples; a column
                // whose block is wholly unrecorded adds nothing, leaving a gap.
                for (i = drawScope; i <= drawWidth - 1; i++)
                {
                    ReturnValue<DispRangeGraphData> ret;

                    // グラフ 24時間
                    // 走行距離・エンジン・速度データ.
                    if (condition.GraphMode == GraphMode.TwentyFourHour)
                    {
                        ret = GetDispRangeGraphData(utcOffset, (DisplayScope)condition.Scope);
                        utcOffset += condition.Scope;
                    }

                    // グラフ 8時間
                    // 走行距離・エンジン・速度データ.
                    else if (condition.GraphMode == GraphMode.EightHour)
                    {
                        ret = GetDispRangeGraphData(utcOffset, (DisplayScope)condition.Scope);
                        utcOffset += condition.Scope;
                    }

                    // グラフ 12分
                    // 走行距離・エンジン・速度データ.
                    else if (condition.GraphMode == GraphMode.TwelveMinute)
                    {
                        // The short views read a fixed block of 3 or 1 samples while still
                        // stepping by condition.Scope.
                        ret = GetDispRangeGraphData(utcOffset, DisplayScope.Sec1_5);
                        utcOffset += condition.Scope;
                    }

                    // グラフ 4分
                    // 走行距離・エンジン・速度データ.
                    else
                    {
                        ret = GetDispRangeGraphData(utcOffset, DisplayScope.Sec0_5);
                        utcOffset += condition.Scope;
                    }

                    if (ret.ReturnCode == ErrorCode.None)
                    {
                        x = new int[2];
                        y = new double[2];

                        x[0] = i;
                        x[1] = i;
                        // Speeds are capped at MaxSpeed, and a bar shorter than minGap is raised
                        // at the top; for example, 40 to 42 on the display becomes 40 to 46.
                        y[0] = Math.Min(ret.Value.Min.Speed, MaxSpeed);
                        y[1] = Math.Min(ret.Value.Max.Speed, MaxSpeed);

                        int minGap = condition.Target == DrawTarget.Display ? 6 : 3;

                        if (y[1] - y[0] < minGap)
                        {
                            y[1] += minGap - (y[1] - y[0]);
                        }

                        long currentLo = (long)y[0];
                        long currentHi = (long)y[1];

                        // Every bar after the first is stretched to meet the previous one: if the
                        // previous bar lies wholly above, the top is raised to its bottom, and if
                        // wholly below, the bottom is lowered to its top. The ends saved for the
                        // next column are the unstretched ones.
                        if (isFirstComplete)
                        {
                            if (lastSpeedLo > currentHi)
                            {
                                y[1] = lastSpeedLo;
                            }
                            else if (lastSpeedHi < currentLo)
                            {
                                y[0] = lastSpeedHi;
                            }
                        }

                        condition.SpeedChartData.Add(Tuple.Create(x, y));
                        lastSpeedLo = currentLo;
                        lastSpeedHi = currentHi;

                        // 距離
                        x = new int[2];
                        y = new double[2];

                        x[0] = i;
                        x[1] = i;

                        // Once a non-zero distance has been seen, zero readings are replaced by
                        // the last known distance so the trace does not drop back; until then, a
                        // column with a zero start distance leaves lastDistance unset.
                        if (isDistanceFound)
                        {
                            if (ret.Value.Min.Distance == 0)
                            {
                                ret.Value.Min.Distance = (uint)lastDistance;
                            }

                            lastDistance = ret.Value.Min.Distance;

                            if (ret.Value.Max.Distance == 0)
                            {
                                ret.Value.Max.Distance = (uint)lastDistance;
                            }
                            else
                            {
                                lastDistance = ret.Value.Max.Distance;
                            }
                        }
                        else if (ret.Value.Min.Distance != 0)
                        {
                            isDistanceFound = true;
                            lastDistance = ret.Value.Max.Distance != 0 ? ret.Value.Max.Distance : ret.Value.Min.Distance;
                        }

                        // Distance becomes a position from 0 to 99 on a cycle of 1000 units; for
                        // example, 1230 gives 23. The branches below fold positions above 50 back
                        // as 100 minus the position, so the trace rises from 0 to 50 and falls
                        // back within each cycle.
                        int distanceStart = (int)Math.Round((ret.Value.Min.Distance / 10d) % 100d);
                        int distanceEnd = (int)Math.Round((ret.Value.Max.Distance / 10d) % 100d);

                        // This branch handles both ends in the same cycle. For example, 1230 to
                        // 1280 gives a rising segment from 23 to 28. From 1460 to 1540 the
                        // positions are 46 and 54, which cross the fold, so the segment runs from
                        // 46 to 50 and is marked falling.
                        if (ret.Value.Min.Distance / 1000 == ret.Value.Max.Distance / 1000)
                        {
                            if (distanceStart < 50)
                            {
                                if (distanceEnd <= 50)
                                {
                                    y[0] = distanceStart;
                                    y[1] = distanceEnd;
                                    isDistanceRising = true;
                                }
                                else
                                {
                                    if (100 - distanceEnd > distanceStart)
                                    {
                                        y[0] = distanceStart;
                                    }
                                    else
                                    {
                                        y[0] = 100 - distanceEnd;
                                    }

                                    y[1] = 50;
                                    isDistanceRising = false;
                                }
                            }
                            else
                            {
                                // 正方向
                                if (condition.Target == DrawTarget.Display)
                                {
                                    // On the display, a start past the fold is mirrored, with the
                                    // end checked against 50. Report targets mirror both ends
                                    // without further checks and mark the segment rising.
                                    if (distanceEnd >= 50)
                                    {
                                        y[1] = 100 - distanceStart;
                                        y[0] = 100 - distanceEnd;
                                        isDistanceRising = false;
                                    }
                                    else
                                    {
                                        if (distanceEnd > 100 - distanceStart)
                                        {
                                            y[1] = distanceEnd;
                                        }
                                        else
                                        {
                                            y[1] = 100 - distanceStart;
                                        }

                                        y[0] = 0;
                                        isDistanceRising = true;
                                    }
                                }

                                // 逆方向
                                else
                                {
                                    y[0] = 100 - distanceStart;
                                    y[1] = 100 - distanceEnd;
                                    isDistanceRising = true;
                                }
                            }
                        }
                        else
                        {
                            // Ends in different cycles span the fold. A start below 50, or an end
                            // at or above 50, gives a full 0 to 50 bar. Otherwise the bar runs
                            // from 0 to the larger of the end and the mirrored start.
                            if (distanceStart < 50)
                            {
                                y[0] = 0;
                                y[1] = 50;
                                isDistanceRising = true;
                            }
                            else if (distanceEnd >= 50)
                            {
                                y[0] = 0;
                                y[1] = 50;
                                isDistanceRising = false;
                            }
                            else
                            {
                                if (distanceEnd > 100 - distanceStart)
                                {
                                    y[1] = distanceEnd;
                                }
                                else
                                {
                                    y[1] = 100 - distanceStart;
                                }

                                y[0] = 0;
                                isDistanceRising = true;
                            }
                        }

                        // 過去の情報を反映
                        if (isFirstComplete)
                        {
                            // Joining depends on direction: a rising segment extends its bottom
                            // down to the previous top, and a falling one extends its top up to
                            // the previous bottom. Unlike speed, the saved ends include this
                            // extension, and the one-unit minimum height is added after saving.
                            if (isDistanceRising && lastDistanceHi < y[0])
                            {
                                y[0] = lastDistanceHi;
                            }
                            else if (!isDistanceRising && lastDistanceLo > y[1])
                            {
                                y[1] = lastDistanceLo;
                            }
                        }

                        lastDistanceLo = (long)y[0];
                        lastDistanceHi = (long)y[1];

                        if (y[0] == y[1])
                        {
                            y[1] += 1;
                        }

                        condition.DistanceChartData.Add(Tuple.Create(x, y));

                        // エンジン
                        x = new int[2];
                        y = new double[2];
                        x[0] = i;
                        x[1] = i;

                        // Engine readings are divided by 100 and capped at 50; for example, 2500
                        // gives 25. A zero-height bar gets one unit before its ends are saved, and
                        // it is then joined to the previous bar as speed is.
                        y[0] = ret.Value.Min.Engine / 100 > 50 ? 50 : ret.Value.Min.Engine / 100;
                        y[1] = ret.Value.Max.Engine / 100 > 50 ? 50 : ret.Value.Max.Engine / 100;

                        if (y[0] == y[1])
                        {
                            y[1] += 1;
                        }

                        currentLo = (long)y[0];
                        currentHi = (long)y[1];

                        if (isFirstComplete)
                        {
                            if (lastEngineLo > currentHi)
                            {
                                y[1] = lastEngineLo;
                            }
                            else if (lastEngineHi < currentLo)
                            {
                                y[0] = lastEngineHi;
                            }
                        }

                        condition.EngineChartData.Add(Tuple.Create(x, y));

                        lastEngineLo = currentLo;
                        lastEngineHi = currentHi;
                        // This is set only after a column is drawn, so the first drawn column is
                        // never stretched.
                        isFirstComplete = true;
                    }
                }

                pageStartDate = condition.PrintStartPageDate.Date;
                passedTimestamp = condition.PrintStartPageDate;
                passedTimestamp = passedTimestamp.Date;
                passedTimestamp = passedTimestamp.AddDays(1);
                pageEndDate = passedTimestamp.AddSeconds(-1);

                // The maximum speed is searched over the whole page day, 00:00:00 to 23:59:59, but
                // its marker is shown only if it lies inside the window and is above zero.
                maxSpeed = GetMaxSpeed(pageStartDate, pageEndDate);
                if (startDate <= maxSpeed.Time && end >= maxSpeed.Time && maxSpeed.Speed > 0)
                {
                    maxSpeedFlg = true;
                }

                condition.MaxSpeedTimestamp = maxSpeed.Time;

                condition.MaxSpeedEnabled = false;
                // The Y position is the raw speed, not capped at MaxSpeed.
                condition.MaxSpeedPositionY = maxSpeed.Speed;

                // 最大速度の該当位置
                for (i = 0; i <= condition.GraphWidth; i++)
                {
                    if (condition.GraphMode < GraphMode.EightHour)
                    {
                        end = startDate.AddMilliseconds((gridWidth - 1) * 500);
                    }
                    else
                    {
                        passedTimestamp = startDate.AddSeconds(gridWidth);
                        end = passedTimestamp.AddMilliseconds(-500);
                    }

                    if (maxSpeedFlg && startDate <= condition.MaxSpeedTimestamp && end >= condition.MaxSpeedTimestamp)
                    {
                        condition.MaxSpeedPositionX = i;
                        condition.MaxSpeedEnabled = true;
                    }

                    if (condition.GraphMode < GraphMode.EightHour)
                    {
                        startDate = startDate.AddMilliseconds(gridWidth * 500);
                    }
                    else
                    {
                        startDate = startDate.AddSeconds(gridWidth);
                    }
                }

                condition.StopMarkEnabled = false;
                condition.StopMarkPositionList = new List<Point>();

                // A stop is marked if it ends within [window start, window end), at X = elapsed
                // time divided by the time per column. 24-hour example with GraphWidth 720: a stop
                // ending at 10:05 is 605 minutes in, and 605 / 2 = 302.5, so X is 302. The long
                // views use whole minutes and the short ones seconds.
                for (i = 0; i < condition.StopTimeInfoList.Count; i++)
                {
                    stopTime = condition.StopTimeInfoList[i].EndTimestamp;

                    if (displayStartTime <= stopTime && stopTime < displayEndTime)
                    {
                        int withRatio = 0; // 幅倍率

                        if (condition.GraphMode == GraphMode.TwentyFourHour)
                        {
                            withRatio = (int)((int)(stopTime - displayStartTime).TotalMinutes / (60 * 24d / condition.GraphWidth));
                        }
                        else if (condition.GraphMode == GraphMode.EightHour)
                        {
                            withRatio = (int)((int)(stopTime - displayStartTime).TotalMinutes / (60 * 8d / condition.GraphWidth));
                        }
                        else if (condition.GraphMode == GraphMode.TwelveMinute)
                        {
                            withRatio = (int)((stopTime - displayStartTime).TotalSeconds / (60 * 12d / condition.GraphWidth));
                        }
                        else
                        {
                            withRatio = (int)((stopTime - displayStartTime).TotalSeconds / (60 * 4d / condition.GraphWidth));
                        }

                        condition.StopMarkPositionList.Add(new Point(withRatio, 0));
                        condition.StopMarkEnabled = true;
                    }
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        public enum GraphMode
        {
            TwentyFourHour = 1440,
            EightHour = 480,
            TwelveMinute = 12,
            FourMinute = 4
        }

        /// <summary>
        /// 画面描画.
        /// </summary>
        public enum DrawTarget
        {
            /// <summary>
            /// ディスプレイ.
            /// </summary>
            Display,

            /// <summary>
            /// レポート印刷.
            /// </summary>
            Report
        }
    }
}
