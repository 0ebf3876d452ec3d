using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace TaltaNia.Data
{
    /// <summary>
    /// 車載器番号と車両番号の関連
    /// </summary>
    public class CarCodeRelation
    {
        public string CarCode { get; set; }
        public string CarName { get; set; }

        public override bool Equals(object obj)
        {
            CarCodeRelation other = obj as CarCodeRelation;
            return other != null && CarCode == other.CarCode && CarName == other.CarName;
        }

        public override int GetHashCode()
        {
            return (CarCode ?? string.Empty).GetHashCode() ^ (CarName ?? string.Empty).GetHashCode();
        }
    }

    /// <summary>
    /// リレーションファイル（UTF-8、1行に「車載器番号,車両番号」）の読み書き
    /// </summary>
    public static class CarCodeRelationFileAccessor
    {
        /// <summary>
        /// 読み込み（ファイルがなければ空のリスト）
        /// </summary>
        public static List<CarCodeRelation> Read(string path)
        {
            try
            {
                Log.MethodStart(path);

                if (!File.Exists(path))
                {
                    return new List<CarCodeRelation>();
                }
                return File.ReadAllLines(path, new UTF8Encoding(false))
                           .Where(line => line.Contains(","))
                           .Select(line => new CarCodeRelation { CarCode = line.Substring(0, line.IndexOf(',')), CarName = line.Substring(line.IndexOf(',') + 1) })
                           .ToList();
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 書き込み
        /// </summary>
        public static void Write(string path, List<CarCodeRelation> list)
        {
            try
            {
                Log.MethodStart(path);

                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
                File.WriteAllLines(path, list.Select(r => r.CarCode + "," + r.CarName), new UTF8Encoding(false));
            }
            finally
            {
                Log.MethodEnd();
            }
        }
    }

    /// <summary>
    /// オプション情報ファイル（.aif）の読み込み
    /// </summary>
    public static class OptionDataReader
    {
        /// <summary>
        /// .aifから車載器番号と車両番号の関連を取得する
        /// </summary>
        public static CarCodeRelation GetCarCodeRelation(string aifPath)
        {
            try
            {
                Log.MethodStart(aifPath);

                OptionData optData = DriveData.readOptionFile(aifPath).Value;
                return new CarCodeRelation { CarCode = optData?.CarCode, CarName = optData?.CarName };
            }
            finally
            {
                Log.MethodEnd();
            }
        }
    }
}
