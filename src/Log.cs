/*
 * Writes comma-separated, double-quoted log records to daily-named files in a Log folder under the
 * application's startup directory. Initialize creates that folder and the two shared instances,
 * TraceLog and ErrorLog, and the debug window; the static MethodStart and MethodEnd helpers write
 * through TraceLog, so Initialize must run first. Each instance fixes its file name when FileName
 * is set, and removes old files with the same prefix whenever RetentionPeriod is set.
 * Write(String) adds a header line if the file does not exist yet, then builds one record of time,
 * process id, optional machine details, optional stack trace, caller class and message. The record
 * goes to the file through WriteInner and then to the debug window.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Net;

namespace TaltaNia
{
    /// <summary>
    /// ログ出力クラス
    /// </summary>
    public class Log
    {
        /// <summary>アプリケーションのパス</summary>
        private static String applicationPath = Application.StartupPath;
        /// <summary>アプリケーションのバージョン</summary>
        private static string version = Application.ProductVersion;

        // ディレクトリ名
        private const String LogDirectoryName = "Log";

        // 通常ログ用
        private const String TraceLogFileNamePrefix = "DigiUserSoft";
        /// <summary>
        /// Number of days the trace files are kept; it takes effect when Initialize assigns it to
        /// RetentionPeriod, which deletes older matching files at once.
        /// </summary>
        private const int TraceLogRetentionPeriod = 30;

        // エラーログ用
        private const String ErrorLogFileNamePrefix = "DigiUserSoftError";
        /// <summary>
        /// Same as the trace period, but applied to files starting with the error prefix.
        /// </summary>
        private const int ErrorLogRetentionPeriod = 30;


        /// <summary>
        /// Null until Initialize runs; MethodStart and MethodEnd dereference it without a check.
        /// </summary>
        public static Log TraceLog;
        public static Log ErrorLog;

        /// <summary>
        /// ログレベル（Write の skipFrames に渡す値。Info = 1 は呼び出し元のクラス名を出力する）
        /// </summary>
        public enum LOG_LEVEL
        {
            /// <summary>情報</summary>
            Info = 1
        }

        /// <summary>
        /// Created by Initialize; every Write(String) passes its finished record here after writing
        /// the file.
        /// </summary>
        private static DebugWindow debugWindow;

        /// <summary>
        /// ロック用オブジェクト。同期化のためlockを使用する。
        /// </summary>
        private readonly object syncObj = new object();

        /// <summary>
        /// ログファイル名接頭辞
        /// このプロパティに設定された値にyyyyMMddを付加したファイル名で実際にはログ出力する。
        /// </summary>
        private string fileNamePrefix;

        /// <summary>
        /// ログ出力のオンオフ
        /// </summary>
        private bool writeEnabled = true;

        /// <summary>
        /// ログ削除までの保存期間(日)
        /// </summary>
        private int retentionPeriod = 7;

        /// <summary>
        /// ログのフルパスとファイル名
        /// FileNameプロパティに値が設定されると、パスと、yyyyMMddを付加したファイル名が設定される。
        /// </summary>
        private string pathAndFileName;

        /// <summary>
        /// 例外発生時に、スタックトレースを出力するか。
        /// </summary>
        private bool stackTraceEnabled = true;

        /// <summary>
        /// ログ出力の際に原則出力する、システム情報、呼びだし元情報を出力するか。
        /// </summary>
        private bool detailInfoEnabled = true;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath">
        /// 出力先ファイルパス。
        /// FileNameプロパティと同様。
        /// </param>
        public Log(String filePath)
        {
            // pathプロパティの特性利用のため、代入する
            this.FileName = filePath;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath">
        /// 出力先ファイルパス。
        /// FileNameプロパティと同様。
        /// </param>
        public Log(String filePath, bool isWriteEnabled)
        {
            // Setting FileName alone never deletes files, because deleteOldFile runs only from the
            // RetentionPeriod setter; the default retentionPeriod of 7 therefore removes nothing
            // unless it is assigned.
            this.FileName = filePath;
            this.WriteEnbled = isWriteEnabled;
        }

        /// <summary>
        /// ログの初期化を行う
        /// </summary>
        public static void Initialize()
        {
            // Calling Initialize again replaces both shared instances; the date in each file name
            // is taken at this moment.
            string dir = Path.Combine(applicationPath, LogDirectoryName);

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            TraceLog = new Log(Path.Combine(dir, TraceLogFileNamePrefix));
            // This assignment also deletes trace-prefixed files last written more than 30 days
            // ago, except today's trace file.
            TraceLog.RetentionPeriod = TraceLogRetentionPeriod;
            // With details and stack traces off, trace records hold only time, PID, class name and
            // message, and the header written for a new file matches that.
            TraceLog.DetailInfoEnabled = false;
            TraceLog.StackTraceEnabled = false;

            ErrorLog = new Log(Path.Combine(dir, ErrorLogFileNamePrefix));
            ErrorLog.RetentionPeriod = ErrorLogRetentionPeriod;

            // Write(String) uses debugWindow after the file write, so it has to exist before any
            // logging happens.
            debugWindow = new DebugWindow();
            debugWindow.DebugWindowShowRequest();

        }

        /// <summary>
        /// プロセスIDを取得するプロパティ
        /// </summary>
        private int processID
        {
            get
            {
                try
                {
                    // The Process object is disposed right after reading Id, so each record makes
                    // a fresh lookup.
                    using (Process currentProcess = Process.GetCurrentProcess())
                    {
                        return currentProcess.Id;
                    }
                }
                catch (Exception ex)
                {
                    // The failure is logged to this same instance, and -1 then appears in the PID
                    // column.
                    Write(ex);
                    return -1; // プロセスIDが-1だったとしても、処理続行不能になるわけではないが・・・
                }
            }
        }

        /// <summary>
        /// ホスト名を特定するプロパティ
        /// </summary>
        private string hostName
        {
            // There is no catch here; a failure propagates to the catch-all in Write(String), and
            // that record is dropped.
            get { return Dns.GetHostName(); }
        }

        /// <summary>
        /// ホストのIPアドレスの配列を特定するプロパティ
        /// </summary>
        private string ipAddress
        {
            get
            {
                try
                {
                    // Only the first address returned for the host is logged; an empty result
                    // throws IndexOutOfRangeException and is handled by the catch below.
                    return Dns.GetHostAddresses(Dns.GetHostName())[0].ToString();
                }
                catch (Exception ex)
                {
                    // 詳細情報を出力しないトレースログに書く（このログに書くとまたここを通り、止まらない）
                    TraceLog.Write(ex);
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// ネットワーク上のコンピュータの名前を特定するプロパティ
        /// </summary>
        private string computerName
        {
            get { return SystemInformation.ComputerName; }
        }

        /// <summary>
        /// ネットワーク上でのドメインの名前またはコンピュータのワークグループ名を特定
        /// </summary>
        private string userDomainName
        {
            get
            {
                try
                {
                    return SystemInformation.UserDomainName;
                }
                catch(Exception ex)
                {
                    // 詳細情報を出力しないトレースログに書く（このログに書くとまたここを通り、止まらない）
                    TraceLog.Write(ex);
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// クライアント コンピュータがネットワークに接続している場合は True を特定する。
        /// </summary>
        private bool isNetwork
        {
            get { return SystemInformation.Network; }
        }

        /// <summary>
        /// ユーザの名前を特定するプロパティ
        /// </summary>
        private string userName
        {
            get { return SystemInformation.UserName; }
        }

        /// <summary>
        /// コンピュータが起動したモードを特定するプロパティ
        /// </summary>
        private string bootMode
        {
            // Logs the enum member name of SystemInformation.BootMode, such as Normal.
            get { return SystemInformation.BootMode.ToString(); }
        }

        /// <summary>
        /// ログ出力のオン/オフを指定するプロパティ
        /// falseが指定されると、このクラスのメソッドを実行しても、ログ出力しない。
        /// </summary>
        public bool WriteEnbled
        {
            // Checked only at the start of Write(String); WriteInner and deleteOldFile ignore it.
            get { return this.writeEnabled; }
            set { this.writeEnabled = value; }
        }

        /// <summary>
        /// ログ削除までの保存日数
        /// </summary>
        public int RetentionPeriod
        {
            get { return this.retentionPeriod; }
            set
            {
                // ログファイルが現存するなら、一旦、そのファイルは対象外として、それ以外、特に
                // 指定された保存日数を超過したファイルを削除する 
                this.retentionPeriod = value;
                // Deletion runs on every assignment, even if the value has not changed.
                DateTime now = DateTime.Now;
                deleteOldFile(this.fileNamePrefix, now, this.retentionPeriod);
            }
        }

        /// <summary>
        /// ログ出力ファイル名を指定するプロパティ。
        /// 設定値の最後に、アンダーバーと日付をつけて、log出力する。
        /// </summary>
        public string FileName
        {
            get { return this.pathAndFileName; }
            set
            {
                // ファイル名prefix、log出力先ファイル名を個別に保持しないと、log出力先ファイル名の翌日日付が
                // prefixの機能を持たせてて、毎日ログ出力することになる。
                DateTime now = DateTime.Now;
                // The date is taken once, at assignment, so a process running past midnight keeps
                // appending to the file named for the day FileName was set; the year, month and
                // day are zero-padded to four, two and two digits.
                this.pathAndFileName = value + string.Format("_{0:0000}{1:00}{2:00}.log", now.Year, now.Month, now.Day);
                // The bare prefix is kept apart from the dated name so that deleteOldFile can
                // match every day's file, not only today's.
                this.fileNamePrefix = value;
            }
        }

        public bool StackTraceEnabled
        {
            get { return this.stackTraceEnabled; }
            set { this.stackTraceEnabled = value; }
        }

        public bool DetailInfoEnabled
        {
            get { return this.detailInfoEnabled; }
            set { this.detailInfoEnabled = value; }
        }

        /// <summary>
        /// ログファイルに出力する文字列に変換する
        /// </summary>
        /// <param name="arg">変換するオブジェクト</param>
        /// <returns></returns>
        private static String ToLogString(object arg)
        {
            // Used only by MethodStart to render each argument: null becomes the word null, a
            // string gets wrapped in double quotes, and anything else uses its ToString.
            String str;

            // nullの場合
            if (arg == null)
            {
                str = "null";
            }
            else if (arg is String)
            {
                // 文字列だと"(２重引用符)で囲む（ログの項目に書くときに""になる）
                str = "\"" + arg + "\"";
            }
            else
            {
                str = arg.ToString();
            }

            return str;
        }

        /// <summary>
        /// 古いログファイルを削除する。
        /// </summary>
        /// <param name='originalFileName'>ログの基準ファイル名（prefix）。prefixを含んだファイル名を削除する。</param>
        /// <param name='baseDateTime'>日付基準日</param>
        /// <param name='keepDays'>保存日数</param>
        private void deleteOldFile(String originalFileName, DateTime baseDateTime, int keepDays)
        {
            // Today's file is the one excluded from deletion; the directory searched is taken from
            // its path.
            FileInfo logFileInfo = new FileInfo(this.pathAndFileName);                     // 現在ログ出力対象のFileInfo
            // Only the Name part of the prefix is compared, so with Initialize's prefixes the
            // trace prefix also matches the error log's files.
            FileInfo prefixFileInfo = new FileInfo(originalFileName);     // ログファイル名接頭辞のFileInfo
            DirectoryInfo logDirectoryInfo = new DirectoryInfo(logFileInfo.DirectoryName);

            try
            {
                // A matching file is deleted when its last write is strictly more than keepDays
                // before baseDateTime (with 30, a file written 31 days earlier goes and one
                // written exactly 30 days earlier stays), or whenever keepDays is 0.
                // Subdirectories are listed too, and any failure ends the loop at the catch.
                foreach (FileSystemInfo fsInfo in logDirectoryInfo.GetFileSystemInfos())
                {
                    // ログ出力先ファイルは対象外
                    if (fsInfo.FullName.Equals(logFileInfo.FullName))
                    {
                        continue;
                    }

                    // prefixを含むファイルのみ対象
                    // ※こうしないと、アプリケーションから出力したログその物を削除してしまう。
                    if (fsInfo.Name.StartsWith(prefixFileInfo.Name))
                    {
                        // 現在日時と、最終ファイル書き込み日時を比較して、保存期間以前のログは削除する。
                        if (((baseDateTime - fsInfo.LastWriteTime) > TimeSpan.FromDays(keepDays)) || (keepDays == 0))
                        {
                            // 該当ファイルを削除する。
                            fsInfo.Delete();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The error is written to this instance's own current file.
                Write(e);
            }

        }

        //-----------------------------
        // 内部メソッド
        //-----------------------------
        /// <summary>
        /// ログ書き込み
        /// </summary>
        /// <param name="logMessage">ログに書き込むメッセージ</param>
        protected void WriteInner(String logMessage)
        {
            // C# lock is re-entrant for the same thread, so Write(String) can call this while
            // already holding syncObj for the header check.
            lock (this.syncObj)
            {
                // FileShare.ReadWriteを指定しないと、他のアプリケーションから使用できないため（多重起動時の対策）
                using (Stream stream = new FileStream(
                                this.pathAndFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                using (StreamWriter sw = new StreamWriter(stream, Encoding.GetEncoding("Shift_JIS")))
                {
                    // FileMode.Append creates the file if it is missing; the file is opened and
                    // closed on every call, and text is encoded as Shift_JIS.
                    sw.Write(logMessage);
                }
            }
        }

        // -----------
        // 公開メソッド
        // -----------

        /// <summary>
        /// 例外オブジェクトを指定して、ログを出力する。Trace System。
        /// </summary>
        /// <param name="ex">Exception</param>
        public void Write(Exception ex)
        {
            // ex must not be null; nothing here catches the NullReferenceException. ex.ToString()
            // already carries the stack trace and inner exception, so those parts appear more than
            // once in the message.
            if (ex.InnerException != null)
            {
                // skipFrames 2 skips this method so that the class-name column shows whoever
                // called Write(Exception).
                this.Write(ex.ToString() + " STACK:" + ex.StackTrace + " Inner:" + ex.InnerException.ToString(), 2);
            }
            else
            {
                this.Write(ex.ToString() + " STACK:" + ex.StackTrace, 2);
            }
        }

        /// <summary>
        /// メッセージを指定して、ログを出力する。Trace System。
        /// </summary>
        /// <param name="sMsg"></param>
        /// <param name='skipFrames'>
        /// メソッドの第２階層からソースファイル名を取得したい場合、2を指定する。
        /// 通常は、直接のあらゆるメソッドからソースファイル名を取得するので、値は１(デフォルト)にする。
        /// </param>
        public void Write(String sMsg, int skipFrames=1)
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                // A disabled log returns before the file is touched, so no header is created
                // either.
                if (!this.WriteEnbled)
                {
                    return;
                }

                // The header is written only when the day's file does not exist yet, so its
                // columns follow the settings of the first write of the day; changing
                // DetailInfoEnabled or StackTraceEnabled later misaligns the columns.
                // 他のスレッドと同時に書くときもヘッダーが1度だけになるよう、確認と書き込みをロックの中で行う
                lock (this.syncObj)
                {
                    // The check and the header write share one lock, so concurrent writers in this
                    // process produce a single header; the later record write takes the lock again
                    // on its own.
                    if (!File.Exists(this.pathAndFileName))
                    {
                        // ヘッダー部
                        builder.Append("記録日時,PID,");

                        if (this.detailInfoEnabled)
                        {
                            builder.Append("ホスト名,IPアドレス,コンピュータ名,ドメイン名,ネットワーク接続,ユーザー名,ブートモード,パス,パージョン,");
                        }

                        if (this.stackTraceEnabled)
                        {
                            builder.Append("スタックトレース,");
                        }

                        builder.Append("クラス名,");

                        builder.Append("メッセージ");
                        builder.AppendLine();

                        this.WriteInner(builder.ToString());
                        // Starts a fresh builder so that the header text is not sent again with
                        // the record.
                        builder = new StringBuilder();
                    }
                }

                // メッセージ部
                builder.AppendFormat("\"{0}\"", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"));
                // Every field is wrapped in double quotes; only the message has its inner quotes
                // escaped.
                builder.AppendFormat(",\"{0}\"", processID);

                if (this.detailInfoEnabled)
                {
                    // These nine columns line up with the nine detail names in the header.
                    builder.AppendFormat(String.Format(",\"{0}\"", hostName));
                    builder.AppendFormat(",\"{0}\"", ipAddress);
                    builder.AppendFormat(",\"{0}\"", computerName);
                    builder.AppendFormat(",\"{0}\"", userDomainName);
                    builder.AppendFormat(",\"{0}\"", isNetwork);
                    builder.AppendFormat(",\"{0}\"", userName);
                    builder.AppendFormat(",\"{0}\"", bootMode);
                    builder.AppendFormat(",\"{0}\"", applicationPath);
                    builder.AppendFormat(",\"{0}\"", version);
                }

                if (this.stackTraceEnabled)
                {
                    // Captured from inside Write itself, so the trace also includes the logging
                    // frames, which skipFrames does not remove.
                    StackTrace st = new StackTrace();
                    builder.AppendFormat(",\"{0}\"", st.ToString());
                }

                // いつ出力してもいいように、ここでとる
                StackFrame sf = new StackFrame(skipFrames);
                // Frame 0 is this method. With skipFrames 1 the class is the direct caller's; with
                // 2, as passed from MethodStart or Write(Exception), it is the class one step
                // further out.
                String className = sf.GetMethod().ReflectedType.Name;

                builder.AppendFormat(",\"{0}\"", className);

                // 項目の中の引用符は重ねる
                builder.AppendFormat(",\"{0}\"", sMsg?.Replace("\"", "\"\""));

                // とくに、解析等を行わない限り、複数行のコードで、1行1レコードにしたほうが可読性が向上するので、くぎる。
                builder = builder.Replace(Environment.NewLine, "∠");
                // The line break is added after the NewLine replacement, so it is the only line
                // break left in the record; a multi-line message or stack trace is joined with ∠.
                builder.AppendLine();

                // If debugWindow is still null, the next call throws after the file is already
                // written, and the catch below discards it.
                this.WriteInner(builder.ToString());

                // デバッグウィンドウとして、接続されているとき and 接続要求があるとき
                debugWindow.DebugWindowSet(builder.ToString());
            }
            catch
            {
                // ロギング失敗したからといって、処理続行できないわけじゃないのでcatch
            }

        }

        /// <summary>
        /// メソッドの開始時に使用する。メソッド名のみの出力
        /// </summary>
        public static void MethodStart()
        {
            // Frame 1 is the method that called MethodStart; skipFrames 2 in the Write call below
            // points the class column at that same method's class.
            StackFrame sf = new StackFrame(1);
            TraceLog.Write(sf.GetMethod().Name + " start.", 2);
        }

        /// <summary>
        /// メソッドの開始時に使用する。メソッド名と引数の出力をする
        /// </summary>
        /// <param name="args">引数</param>
        public static void MethodStart(params object[] args)
        {
            // Calling MethodStart with no arguments picks the parameterless overload instead, so
            // this one is reached with at least one argument or an explicit array.
            StringBuilder builder = new StringBuilder();
            StackFrame sf = new StackFrame(1);
            builder.Append(sf.GetMethod().Name);
            builder.Append(" start.");

            int argsLen = args.Length;

            if (0 < argsLen)
            {
                builder.Append(" [");

                // Example: MethodStart(5, null, "a") called from Foo builds Foo start. [5, null,
                // "a"], and Write then doubles the quotes inside the message field.
                for (int i = 0; i < argsLen; i++)
                {
                    builder.Append(ToLogString(args[i]));

                    if ((i + 1) < argsLen)
                    {
                        builder.Append(", ");
                    }
                }

                builder.Append("]");
            }
            TraceLog.Write(builder.ToString(), 2);
        }

        /// <summary>
        ///  メソッドの終了時に使用する
        /// </summary>
        public static void MethodEnd()
        {
            // Mirrors MethodStart(): the calling method's name plus end. is written to TraceLog,
            // with its class in the class column.
            StackFrame sf = new StackFrame(1);
            TraceLog.Write(sf.GetMethod().Name + " end.", 2);
        }


    }
}
