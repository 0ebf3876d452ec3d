/*
 * Builds byte images of online-folder .hudf files, and of the raw speed and engine dumps inside
 * them, from HudfTrip values. Tests feed these images to the reader and compare what it saves.
 * Hudf wraps each trip's SpeedDump, plus EngineDump when Engine is non-empty, in 82-byte blocks
 * made by Block. Both dumps share the 32-byte Header and differ only in the sample kind that
 * Samples writes. Every multi-byte number goes through BE, so the whole image is big-endian.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TaltaNia.Tests
{
    /// <summary>
    /// テスト用の1運行（デジタコが記録したものとして組み立てる値）
    /// </summary>
    internal sealed class HudfTrip
    {
        /// <summary>
        /// Header writes DriveNo as 2 big-endian bytes, and DriverCode, Serial and StartDistance as
        /// 4 bytes each.
        /// </summary>
        public uint DriveNo = 1;
        public DateTime Start = new DateTime(2024, 5, 10, 8, 0, 0);
        public uint DriverCode = 123;
        /// <summary>デジタコID（車載器番号、英数字8文字）</summary>
        public string Id = "AB12CD34";
        public uint Serial = 1;
        /// <summary>記録開始時の走行距離（10m単位）</summary>
        public uint StartDistance;
        /// <summary>速度（0.1km/h）と続いた0.5秒の数</summary>
        public (int Speed, int Count)[] Speed = new (int, int)[0];
        /// <summary>エンジン回転数と続いた0.5秒の数（なければエンジンデータを作らない）</summary>
        public (int Rpm, int Count)[] Engine = new (int, int)[0];
        /// <summary>
        /// Hudf writes each name as Shift_JIS bytes after a 2-byte length, so an empty name is just
        /// a zero length.
        /// </summary>
        public string DriverName = "", CarName = "", AreaName = "";
    }

    /// <summary>
    /// オンラインフォルダの .hudf と、1運行分の速度・エンジンの生データを組み立てる
    /// </summary>
    internal static class HudfBuilder
    {
        /// <summary>
        /// Code page 932, the Windows Shift_JIS page, used only for the three names.
        /// </summary>
        private static readonly Encoding Sjis = Encoding.GetEncoding(932);

        /// <summary>
        /// 運行ごとに1レコードの .hudf（名前3つ、88888888、速度ブロック、エンジンブロック）
        /// </summary>
        public static byte[] Hudf(params HudfTrip[] trips)
        {
            var file = new List<byte>();
            foreach (HudfTrip t in trips)
            {
                // The length written next counts only these blocks, not the names or the four 0x88
                // bytes placed before them in the record.
                byte[] blocks = Block(0xFA, SpeedDump(t)).Concat(t.Engine.Length > 0 ? Block(0xFB, EngineDump(t)) : new byte[0]).ToArray();
                file.AddRange(BE(blocks.Length, 4));
                foreach (string name in new[] { t.DriverName, t.CarName, t.AreaName })
                {
                    byte[] bytes = Sjis.GetBytes(name);
                    file.AddRange(BE(bytes.Length, 2));
                    file.AddRange(bytes);
                }
                file.AddRange(new byte[] { 0x88, 0x88, 0x88, 0x88 });
                file.AddRange(blocks);
            }
            return file.ToArray();
        }

        /// <summary>
        /// 速度データ：ヘッダ1と、1kmごとに速度の第15ビットを立てたサンプル
        /// </summary>
        public static byte[] SpeedDump(HudfTrip t)
        {
            return Header(t).Concat(Samples(0x00, t.Speed, true)).ToArray();
        }

        /// <summary>
        /// エンジンデータ：速度と同じヘッダ1と、回転数のサンプル
        /// </summary>
        public static byte[] EngineDump(HudfTrip t)
        {
            return Header(t).Concat(Samples(0x10, t.Engine, false)).ToArray();
        }

        /// <summary>
        /// ヘッダ1（32バイト、ビッグエンディアン）
        /// </summary>
        private static byte[] Header(HudfTrip t)
        {
            // Whole seconds from the fixed base date in the code; the cast drops any fraction of a
            // second.
            uint cTime = (uint)(t.Start - new DateTime(2013, 1, 1)).TotalSeconds;
            // The layout is 2 fixed bytes, DriveNo (2), cTime (4), DriverCode (4), Id in ASCII,
            // Serial (4), StartDistance (4) and 4 zero bytes, which totals 32 only when Id has
            // exactly 8 characters.
            return new byte[] { 0xF0, 0x00 }.Concat(BE(t.DriveNo, 2)).Concat(BE(cTime, 4)).Concat(BE(t.DriverCode, 4))
                .Concat(Encoding.ASCII.GetBytes(t.Id)).Concat(BE(t.Serial, 4)).Concat(BE(t.StartDistance, 4)).Concat(new byte[4]).ToArray();
        }

        /// <summary>
        /// 4バイトのサンプル（種別、0.5秒の数、値）。読み取り側はサンプル内を前の値から補間するので、
        /// 値が変わった最初の0.5秒は単独のサンプルにして、組み立てた値がそのまま読まれるようにする。
        /// </summary>
        private static byte[] Samples(byte kind, (int Value, int Count)[] segments, bool kmPulse)
        {
            // Expands each (value, count) pair into one entry per half-second, e.g. (720, 3)
            // becomes 720, 720, 720.
            int[] steps = segments.SelectMany(s => Enumerable.Repeat(s.Value, s.Count)).ToArray();
            var samples = new List<byte>();
            // last starts at 0, so a leading run of zeros is not treated as a new value; run
            // counts the half-seconds not yet written.
            int last = 0, run = 0;
            long cm = 0;
            for (int i = 0; i < steps.Length; i++)
            {
                run++;
                long before = cm;
                // The value is in 0.1 km/h, so one half-second covers value*100/72 cm: 720 gives
                // 1000 cm and 360 gives 500 cm; for other values the integer division drops the
                // remainder on each step.
                cm += steps[i] * 100L / 72;                             // 0.5秒の走行距離（cm）
                // Compares whole kilometres (100000 cm) before and after the step; at 720 the
                // 100th step lands exactly on 100000 and carries the pulse.
                bool km = kmPulse && cm / 100000 > before / 100000;    // この0.5秒で1kmを越えた
                bool newValue = run == 1 && steps[i] != last;
                // The run is extended only while the next value is equal, no pulse or new value
                // forces a split, and run is below 255 so it fits the count byte. For example,
                // (0,20),(720,300) gives a sample of 20 zeros, a lone 720, then 720 runs of 99 and
                // 100 that end on each km pulse.
                if (i + 1 < steps.Length && steps[i + 1] == steps[i] && !km && !newValue && run < 255)
                {
                    continue;
                }
                samples.Add(kind);
                samples.Add((byte)run);
                // The value occupies 2 bytes with bit 15 as the pulse, so it must stay below
                // 0x8000 to read back unchanged.
                samples.AddRange(BE(steps[i] | (km ? 0x8000 : 0), 2));
                last = steps[i];
                run = 0;
            }
            return samples.ToArray();
        }

        /// <summary>
        /// データブロック：PU情報9バイト（40 04）、44バイト、データ種別、24バイト、長さ、データ
        /// </summary>
        private static byte[] Block(byte type, byte[] dump)
        {
            // The header is 82 bytes: 9 bytes starting 40 04, then 44 bytes, the type at offset
            // 53, 24 bytes, and the dump length at 78–81. The dump starts at 82, and every other
            // header byte stays zero.
            byte[] block = new byte[82 + dump.Length];
            block[0] = 0x40;
            block[1] = 0x04;
            block[53] = type;
            BE(dump.Length, 4).CopyTo(block, 78);
            dump.CopyTo(block, 82);
            return block;
        }

        /// <summary>
        /// Writes the low size bytes of value, most significant first: BE(0x1234, 2) gives 12 34,
        /// and any bits above size bytes are dropped.
        /// </summary>
        private static byte[] BE(long value, int size)
        {
            return Enumerable.Range(0, size).Select(i => (byte)(value >> (8 * (size - 1 - i)))).ToArray();
        }
    }
}
