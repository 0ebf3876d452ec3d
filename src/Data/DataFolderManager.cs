/*
 * Detects whether a folder or any of its direct subfolders changed since a snapshot was last
 * stored. SearchManagedFolder takes a fresh snapshot of the root and its immediate children (full
 * path, last write time, direct file count), with children sorted by path. Load and Save keep the
 * last known snapshot in InternalManagedRoot and read or write it through IManagedFileAccessable,
 * which is a CSV file unless another accessor is injected. IsModifies compares a fresh snapshot
 * with the kept one, root first and then children by position. A caller would typically Load, take
 * a snapshot, ask IsModifies, and then Save the new snapshot.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace TaltaNia.Data
{
    public class DataFolderManager
    {
        /// <summary>
        /// Only the folder path is required. A null accessor falls back to the CSV reader/writer or
        /// to direct file-system access, which lets a caller substitute either one. The path is not
        /// checked for existence here.
        /// </summary>
        public DataFolderManager(
            string managedFolderPath, 
            IManagedFileAccessable managedFileAccessor = null,
            IFolderAccessable folderAccessor = null)
        {
            try
            {
                Log.MethodStart();

                if(managedFolderPath == null)
                {
                    throw new ArgumentNullException(nameof(managedFolderPath));
                }

                ManagedFileAccessor = managedFileAccessor ?? new CsvManagedFileAccessor();
                FolderAccessor = folderAccessor ?? new FolderAccesor();

                ManagedFolderPath = managedFolderPath;

            }
            finally
            {
                Log.MethodEnd();
            }
        }

        public string ManagedFolderPath { get; private set; }

        /// <summary>
        /// Last known snapshot. It is null until Load finds a file or Save runs, and IsModifies
        /// treats null as changed.
        /// </summary>
        private ManagedFolder InternalManagedRoot { get; set; }
        private IManagedFileAccessable ManagedFileAccessor { get; set; }
        private IFolderAccessable FolderAccessor { get; set; }
        
        public void Load(string managedFilePath)
        {
            try
            {
                Log.MethodStart();

                if (managedFilePath == null)
                {
                    throw new ArgumentNullException(nameof(managedFilePath));
                }

                // A missing file leaves InternalManagedRoot as it was, so an earlier snapshot is
                // kept rather than cleared.
                if(FolderAccessor.FileExists(managedFilePath))
                {
                    InternalManagedRoot = ManagedFileAccessor.ReadAll(managedFilePath);
                }
                
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        public void Save(string managedFilePath, ManagedFolder managedFolder)
        {
            try
            {
                Log.MethodStart();

                if (managedFilePath == null)
                {
                    throw new ArgumentNullException(nameof(managedFilePath));
                }

                if(managedFolder == null)
                {
                    throw new ArgumentNullException(nameof(managedFolder));
                }

                // The file is written before the cache is replaced, so if WriteAll throws, the
                // previous snapshot stays in memory.
                ManagedFileAccessor.WriteAll(managedFilePath, managedFolder);

                InternalManagedRoot = managedFolder;

            }
            finally
            {
                Log.MethodEnd();
            }
        }

        public ManagedFolder SearchManagedFolder()
        {
            try
            {
                Log.MethodStart();

                DirectoryInfo rootDir = new DirectoryInfo(ManagedFolderPath);

                // Only direct subfolders are listed. They are sorted by full path to give
                // IsModifies a stable order for its index comparison, and the query runs lazily
                // when the list is built below.
                var childQuery =  FolderAccessor
                                    .GetDirectories(rootDir, System.IO.SearchOption.TopDirectoryOnly)
                                    .OrderBy(d => d.FullName)
                                    .Select(d =>
                                        new ManagedFolder
                                        {
                                            Path = d.FullName,
                                            LastWriteTime = d.LastWriteTime,
                                            FilesCount = d.GetFiles().Length
                                        }
                                    );

                // FilesCount counts only files directly inside each folder. Changes further down a
                // subfolder tree are seen only through what they do to these values.
                return new ManagedFolder
                {
                    Path = rootDir.FullName,
                    LastWriteTime = rootDir.LastWriteTime,
                    FilesCount = rootDir.GetFiles().Length,
                    Children = new System.Collections.Generic.List<ManagedFolder>( childQuery ),
                };
                
            }
            finally
            {
                Log.MethodEnd();
            }
        }


        public bool IsModifies(ManagedFolder managedFolder)
        {            
            try
            {
                Log.MethodStart();

                if (managedFolder == null)
                {
                    throw new ArgumentNullException(nameof(managedFolder));
                }

                if (InternalManagedRoot == null)
                {
                    return true;
                }

                // The root entries are compared first with ManagedFolder's equality. If they
                // differ, no child is examined.
                if (!ManagedFolder.Equals(InternalManagedRoot, managedFolder))
                {
                    return true;
                }

                // A null child list on either side counts as a change. So does a different count,
                // such as 3 stored children against 4 found, and no entries are compared in either
                // case.
                if (
                    InternalManagedRoot.Children == null ||
                    managedFolder.Children == null ||
                    InternalManagedRoot.Children.Count != managedFolder.Children.Count )
                {
                    return true;
                }
                // Children are matched by position. This works only because both lists are in the
                // same path order: SearchManagedFolder sorts them, and the CSV file keeps the
                // order it was written in.
                for (int i = 0, end = InternalManagedRoot.Children.Count; i < end; i++)
                {
                    ManagedFolder actual = InternalManagedRoot.Children[i];
                    ManagedFolder search = managedFolder.Children[i];

                    if(!ManagedFolder.Equals(actual, search))
                    {
                        return true;
                    }
                }

                return false;
            }
            finally
            {
                Log.MethodEnd();
            }    
        }

        /// <summary>
        /// Stores a snapshot as CSV with one row per folder: a level 0 row for the root, followed
        /// by level 1 rows for its children.
        /// </summary>
        class CsvManagedFileAccessor : IManagedFileAccessable
        {
            public ManagedFolder ReadAll(string managedFilePath)
            {
                try
                {
                    Log.MethodStart();

                    ManagedFolder root = null;

                    // The file is read as UTF-8 without a byte order mark, matching WriteAll. The
                    // parser honours quoted fields, so a path quoted on write may contain commas.
                    using (TextFieldParser parser = new TextFieldParser(managedFilePath, new UTF8Encoding(false)))
                    {
                        parser.TextFieldType = FieldType.Delimited;
                        parser.SetDelimiters(","); // ヘッダーは存在しないものとし、セパレーター１種類のみ対応。
                        // Rows starting with # are skipped, which is how the header line written
                        // by WriteAll is ignored.
                        parser.CommentTokens = new string[] { "#" }; // コメント行を指定します。

                        while (!parser.EndOfData)
                        {
                            string[] fields = parser.ReadFields();

                            string level = fields[0];
                            string path = fields[1];
                            // Each row needs at least four fields. Fewer fields, or a timestamp or
                            // count that does not parse, throws out of ReadAll.
                            DateTime lastWriteTime = DateTime.Parse(fields[2]);
                            int fiilesCount = int.Parse(fields[3]);

                            // A level 0 row starts a new root and drops any children read before
                            // it. Every other level is added to the current root, so a level 0 row
                            // must come first or root is still null here.
                            if ("0" == level)
                            {
                                root = new ManagedFolder
                                {
                                    Path = path,
                                    LastWriteTime = lastWriteTime,
                                    FilesCount = fiilesCount,
                                    Children = new System.Collections.Generic.List<ManagedFolder>() // 子供数は可変だからね。
                                };
                            }
                            else
                            {
                                root.Children.Add(
                                    new ManagedFolder
                                    {
                                        Path = path,
                                        LastWriteTime = lastWriteTime,
                                        FilesCount = fiilesCount
                                    }
                                );
                            }


                        }
                        parser.Close();
                    }

                    // The result is null when the file held no data rows, which leaves the manager
                    // as if nothing had been loaded.
                    return root;

                }
                finally
                {
                    Log.MethodEnd();
                }
            }


            public void WriteAll(string managedFilePath, ManagedFolder managedFolder)
            {
                try
                {
                    Log.MethodStart();

                    using (StreamWriter sw = new StreamWriter(managedFilePath, false, new UTF8Encoding(false)))
                    {
                        int level = 0;
                        // The header begins with # so that ReadAll treats it as a comment.
                        sw.WriteLine("# Level, Path, LastWriteTime, File Count");

                        sw.WriteLine(ConvertToCsv(managedFolder, level));
                        // Children are written in list order at level 1; managedFolder.Children
                        // must not be null.
                        foreach( var s in managedFolder.Children)
                        {
                            sw.WriteLine(ConvertToCsv(s, level + 1));
                        }

                        sw.Close();
                    }

                }
                finally
                {
                    Log.MethodEnd();
                }
            }

            /// <summary>
            /// Builds one row as level, quoted path, quoted timestamp and file count. For example,
            /// a child folder holding five files gives 1,"&lt;path&gt;","&lt;timestamp&gt;",5.
            /// </summary>
            private string ConvertToCsv(ManagedFolder dir, int level)
            {
                try
                {
                    Log.MethodStart();

                    // 階層,パス,LastWriteTime,ファイル数
                    StringBuilder appendStr = new StringBuilder();

                    // 階層
                    appendStr.AppendFormat("{0}", level);
                    appendStr.Append(",");

                    // パスがカンマ区切りの場合があるため「"」でくくる
                    appendStr.AppendFormat("\"{0}\"", dir.Path);
                    appendStr.Append(",");

                    // フォルダの最終更新日時     
                    appendStr.AppendFormat("\"{0:O}\"", dir.LastWriteTime);
                    appendStr.Append(",");

                    // フォルダ内のファイル数
                    appendStr.AppendFormat("{0}", dir.FilesCount);

                    return appendStr.ToString();
                }
                finally
                {
                    Log.MethodEnd();
                }
            }

        }
        /// <summary>
        /// Lists subfolders and checks file existence for DataFolderManager; it can be replaced
        /// through that class's constructor.
        /// </summary>
        public interface IFolderAccessable
        {
            System.Collections.Generic.IEnumerable<DirectoryInfo>  GetDirectories(DirectoryInfo root, System.IO.SearchOption option = System.IO.SearchOption.TopDirectoryOnly);

            bool FileExists(string path);
        }

        class FolderAccesor : IFolderAccessable
        {
            public System.Collections.Generic.IEnumerable<DirectoryInfo> GetDirectories(DirectoryInfo root, System.IO.SearchOption option = System.IO.SearchOption.TopDirectoryOnly)
            {
                try
                {
                    Log.MethodStart();
                    // EnumerateDirectories is lazy, so this returns before any folder is read.
                    // Access errors surface later, while the caller enumerates.
                    return root.EnumerateDirectories("*", option);
                }
                finally
                {
                    Log.MethodEnd();
                }
            }

            public bool FileExists(string path)
            {
                try
                {
                    Log.MethodStart();
                    return File.Exists(path);
                }
                finally
                {
                    Log.MethodEnd();
                }
            }
        }

        /// <summary>
        /// Loads and stores a complete snapshot file; DataFolderManager passes WriteAll only a
        /// non-null folder.
        /// </summary>
        public interface IManagedFileAccessable
        {
            ManagedFolder ReadAll(string managedFilePath);
            void WriteAll(string managedFilePath, ManagedFolder managedFolder);
        }
    }
}
