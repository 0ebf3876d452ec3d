using System;
using System.Collections.Generic;

namespace TaltaNia.Data
{
    /// <summary>
    /// 管理対象フォルダの情報
    /// </summary>
    public class ManagedFolder
    {
        public string Path { get; set; }
        public DateTime LastWriteTime { get; set; }
        public int FilesCount { get; set; }
        public List<ManagedFolder> Children { get; set; }

        /// <summary>
        /// パス、最終更新日時、ファイル数が同じなら等しい（子フォルダは呼び出し元で比較する）
        /// </summary>
        public override bool Equals(object obj)
        {
            ManagedFolder other = obj as ManagedFolder;
            return other != null && Path == other.Path && LastWriteTime == other.LastWriteTime && FilesCount == other.FilesCount;
        }

        public override int GetHashCode()
        {
            return (Path ?? string.Empty).GetHashCode() ^ LastWriteTime.GetHashCode() ^ FilesCount;
        }
    }
}
