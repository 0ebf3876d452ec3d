using System;
using System.Text;

namespace TaltaNia
{
    /// <summary>
    /// デジタコデータの共通処理
    /// </summary>
    /// <remarks>
    /// 計測データ（MeasurementDataInfo.DataList）は StartPreset から0.5秒毎のサンプルで、
    /// 速度 0xFFFF は未記録を表す。日時の範囲は開始・終了とも、その時刻のサンプルを含む。
    /// </remarks>
    public static class DigiTachoUtils
    {
        /// <summary>
        /// デジタコIDの文字数（8バイト）
        /// </summary>
        private const int DigiTachoIDLength = 8;

        /// <summary>
        /// 1サンプル（0.5秒）のTick数
        /// </summary>
        private const long TicksPerSample = TimeSpan.TicksPerMillisecond * 500;

        #region デジタコID

        /// <summary>
        /// デジタコIDを文字列に変換する
        /// </summary>
        /// <param name="digiTachoID">デジタコID（8文字のASCIIコード、ビッグエンディアン）</param>
        /// <returns>8文字の文字列（上位バイトが先頭の文字）</returns>
        public static string ConvertDigitachoIDToString(ulong digiTachoID)
        {
            try
            {
                Log.MethodStart(digiTachoID);

                StringBuilder builder = new StringBuilder(DigiTachoIDLength);
                for (int i = DigiTachoIDLength - 1; i >= 0; i--)
                {
                    // 1バイトを1文字とする（ConvertDigitachoIDToUint64 で元の値に戻る）
                    builder.Append((char)((digiTachoID >> (i * 8)) & 0xFF));
                }

                return builder.ToString();
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 文字列をデジタコIDに変換する（ConvertDigitachoIDToString の逆変換）
        /// </summary>
        /// <param name="digiTachoID">デジタコID文字列（先頭の文字が上位バイト）</param>
        /// <returns>デジタコID。8文字未満の場合は上位バイトが0になる。</returns>
        public static ulong ConvertDigitachoIDToUint64(string digiTachoID)
        {
            try
            {
                Log.MethodStart(digiTachoID);

                ulong value = 0;
                foreach (char c in digiTachoID)
                {
                    value = (value << 8) | (byte)c;
                }

                return value;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// デジタコIDが正常かどうかを判定する
        /// </summary>
        /// <param name="digiTachoID">デジタコID</param>
        /// <returns>8文字すべてが半角英数字（0-9, A-Z, a-z）なら true</returns>
        public static bool IsValidDigiTachoID(ulong digiTachoID)
        {
            try
            {
                Log.MethodStart(digiTachoID);

                for (int i = 0; i < DigiTachoIDLength; i++)
                {
                    byte b = (byte)((digiTachoID >> (i * 8)) & 0xFF);
                    bool isAlphanumeric = ('0' <= b && b <= '9') || ('A' <= b && b <= 'Z') || ('a' <= b && b <= 'z');
                    if (!isAlphanumeric)
                    {
                        return false;
                    }
                }

                return true;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        #endregion デジタコID

        #region 計測データの集計

        /// <summary>
        /// 指定した時刻間の走行距離を求める
        /// </summary>
        /// <param name="measurementDataInfo">計測データ</param>
        /// <param name="start">開始時刻（この時刻のサンプルを含む）</param>
        /// <param name="end">終了時刻（この時刻のサンプルを含む）</param>
        /// <returns>走行距離（10m単位）</returns>
        public static int GetDriveDistance(MeasurementDataInfo measurementDataInfo, DateTime start, DateTime end)
        {
            try
            {
                Log.MethodStart(measurementDataInfo, start, end);

                long startIndex;
                long endIndex;
                if (!getIndexRange(measurementDataInfo, start, end, out startIndex, out endIndex))
                {
                    return 0;
                }

                // 距離は累積値（各サンプルまでの走行距離）なので、終了サンプルの値から開始サンプル直前の値を引く
                uint startDistance = 0;
                if (startIndex > 0)
                {
                    startDistance = measurementDataInfo.DataList[startIndex - 1].Distance;
                }

                return (int)(measurementDataInfo.DataList[endIndex].Distance - startDistance);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 指定した時刻間の最高速度を求める
        /// </summary>
        /// <param name="measurementDataInfo">計測データ</param>
        /// <param name="start">開始時刻（この時刻のサンプルを含む）</param>
        /// <param name="end">終了時刻（この時刻のサンプルを含む）</param>
        /// <returns>最高速度情報。速度が記録されていない場合は速度0、時刻は開始時刻。</returns>
        public static MaxSpeedInfo GetMaxSpeed(MeasurementDataInfo measurementDataInfo, DateTime start, DateTime end)
        {
            try
            {
                Log.MethodStart(measurementDataInfo, start, end);

                MaxSpeedInfo maxSpeedInfo = new MaxSpeedInfo { Speed = 0, Time = start };

                long startIndex;
                long endIndex;
                if (!getIndexRange(measurementDataInfo, start, end, out startIndex, out endIndex))
                {
                    return maxSpeedInfo;
                }

                long maxIndex = -1;
                for (long i = startIndex; i <= endIndex; i++)
                {
                    ushort speed = measurementDataInfo.DataList[i].Speed;
                    // 未記録は除く。同じ速度なら最初のサンプルとする
                    if (speed != Constants.UnrecordedSpeed && speed > maxSpeedInfo.Speed)
                    {
                        maxSpeedInfo.Speed = speed;
                        maxIndex = i;
                    }
                }

                if (maxIndex >= 0)
                {
                    maxSpeedInfo.Time = toDateTime(measurementDataInfo, maxIndex);
                }

                return maxSpeedInfo;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 指定した時刻間の走行時間（速度が0より大きいサンプルの合計時間）を求める
        /// </summary>
        /// <param name="measurementDataInfo">計測データ</param>
        /// <param name="start">開始時刻（この時刻のサンプルを含む）</param>
        /// <param name="end">終了時刻（この時刻のサンプルを含む）</param>
        /// <returns>走行時間</returns>
        public static TimeSpan GetDriveTimeSpan(MeasurementDataInfo measurementDataInfo, DateTime start, DateTime end)
        {
            try
            {
                Log.MethodStart(measurementDataInfo, start, end);

                long startIndex;
                long endIndex;
                if (!getIndexRange(measurementDataInfo, start, end, out startIndex, out endIndex))
                {
                    return new TimeSpan();
                }

                long count = 0;
                for (long i = startIndex; i <= endIndex; i++)
                {
                    if (isDriving(measurementDataInfo.DataList[i].Speed))
                    {
                        count++;
                    }
                }

                return new TimeSpan(count * TicksPerSample);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 指定した時刻以降で最初の停車（速度0が Constants.Times.StopTimeSpan 以上続いたもの）を求める
        /// </summary>
        /// <param name="measurementDataInfo">計測データ</param>
        /// <param name="start">検索開始時刻（この時刻のサンプルから計測データの終了時刻まで検索する）</param>
        /// <returns>停車情報。停車終了日時は必ず start より後になる。見つからない場合は NotFoundData。</returns>
        public static ReturnValue<StopTimeInfo> GetStopTime(MeasurementDataInfo measurementDataInfo, DateTime start)
        {
            try
            {
                Log.MethodStart(measurementDataInfo, start);

                long startIndex;
                long endIndex;
                if (!getIndexRange(measurementDataInfo, start, measurementDataInfo.EndTime, out startIndex, out endIndex))
                {
                    return ReturnValue.CreateDefault<StopTimeInfo>(ErrorCode.NotFoundData);
                }

                long stopStartIndex = -1;   // 停車中の最初のサンプル（停車中でなければ -1）
                for (long i = startIndex; i <= endIndex + 1; i++)
                {
                    // 検索範囲の次は停車の終わりとして扱う
                    if (i <= endIndex && measurementDataInfo.DataList[i].Speed == 0)
                    {
                        if (stopStartIndex < 0)
                        {
                            stopStartIndex = i;
                        }
                        continue;
                    }

                    // 停車が規定時間以上続いていれば、このサンプルの時刻を停車終了とする
                    if (stopStartIndex >= 0 && isStopTimeSpan(i - stopStartIndex))
                    {
                        StopTimeInfo stopTimeInfo = new StopTimeInfo { EndTimestamp = toDateTime(measurementDataInfo, i) };
                        return ReturnValue.Create(ErrorCode.None, stopTimeInfo);
                    }
                    stopStartIndex = -1;
                }

                return ReturnValue.CreateDefault<StopTimeInfo>(ErrorCode.NotFoundData);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 最長連続走行時間を求めて判読結果に設定する
        /// </summary>
        /// <remarks>
        /// 記録開始から記録終了までを、停車（速度0が Constants.Times.StopTimeSpan 以上続いたもの）
        /// または未記録で区切り、区間毎の走行時間（速度が0より大きいサンプルの合計）の最大を設定する。
        /// 規定時間未満の停車は連続走行を区切らない。
        /// </remarks>
        /// <param name="parseData">判読結果（記録開始・終了日時を参照し、MaxDriveTimeSpan を設定する）</param>
        /// <param name="measurementDataInfo">計測データ</param>
        public static void SetMaxDriveTimeSpan(DigiTachoParseData parseData, MeasurementDataInfo measurementDataInfo)
        {
            try
            {
                Log.MethodStart(parseData, measurementDataInfo);

                long maxCount = 0;

                long startIndex;
                long endIndex;
                if (getIndexRange(measurementDataInfo, parseData.RecStartTimestamp, parseData.RecStopTimestamp, out startIndex, out endIndex))
                {
                    long driveCount = 0;        // 現在の連続走行区間の走行サンプル数
                    long lastDriveIndex = -1;   // 現在の連続走行区間の最後の走行サンプル（区間外なら -1）
                    for (long i = startIndex; i <= endIndex; i++)
                    {
                        ushort speed = measurementDataInfo.DataList[i].Speed;
                        if (isDriving(speed))
                        {
                            driveCount++;
                            lastDriveIndex = i;
                        }
                        else if (lastDriveIndex >= 0 && (speed == Constants.UnrecordedSpeed || isStopTimeSpan(i - lastDriveIndex)))
                        {
                            // 未記録、または規定時間以上の停車で連続走行区間が終わる
                            maxCount = Math.Max(maxCount, driveCount);
                            driveCount = 0;
                            lastDriveIndex = -1;
                        }
                    }
                    maxCount = Math.Max(maxCount, driveCount);
                }

                parseData.MaxDriveTimeSpan = new TimeSpan(maxCount * TicksPerSample);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        #endregion 計測データの集計

        #region 内部処理

        /// <summary>
        /// 時刻の範囲を DataList のインデックスの範囲（両端を含む）に変換する
        /// </summary>
        /// <param name="measurementDataInfo">計測データ</param>
        /// <param name="start">開始時刻</param>
        /// <param name="end">終了時刻</param>
        /// <param name="startIndex">開始インデックス</param>
        /// <param name="endIndex">終了インデックス</param>
        /// <returns>範囲内にサンプルがあれば true</returns>
        private static bool getIndexRange(MeasurementDataInfo measurementDataInfo, DateTime start, DateTime end,
                                          out long startIndex, out long endIndex)
        {
            try
            {
                Log.MethodStart(start, end);

                startIndex = Math.Max(0, toIndex(measurementDataInfo, start));
                endIndex = Math.Min(measurementDataInfo.DataList.LongLength - 1, toIndex(measurementDataInfo, end));

                return startIndex <= endIndex;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 時刻を DataList のインデックスに変換する（0.5秒未満は切り捨て）
        /// </summary>
        private static long toIndex(MeasurementDataInfo measurementDataInfo, DateTime time)
        {
            try
            {
                Log.MethodStart(time);

                long ticks = (time - measurementDataInfo.StartPreset).Ticks;
                long index = ticks / TicksPerSample;
                // 負の値も切り捨て（小さい方）にする
                if (ticks < 0 && ticks % TicksPerSample != 0)
                {
                    index--;
                }
                return index;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// DataList のインデックスを時刻に変換する
        /// </summary>
        private static DateTime toDateTime(MeasurementDataInfo measurementDataInfo, long index)
        {
            try
            {
                Log.MethodStart(index);

                return measurementDataInfo.StartPreset.AddTicks(index * TicksPerSample);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 走行中（速度が記録されていて0より大きい）かどうか
        /// </summary>
        /// <remarks>サンプル毎に呼ばれるため、ログは出力しない</remarks>
        private static bool isDriving(ushort speed)
        {
            return speed != 0 && speed != Constants.UnrecordedSpeed;
        }

        /// <summary>
        /// 停車のサンプル数が規定の停車時間（Constants.Times.StopTimeSpan）以上かどうか
        /// </summary>
        /// <remarks>サンプル毎に呼ばれるため、ログは出力しない</remarks>
        private static bool isStopTimeSpan(long sampleCount)
        {
            return sampleCount * TicksPerSample >= Constants.Times.StopTimeSpan.Ticks;
        }

        #endregion 内部処理
    }
}
