using System;

namespace TaltaNia
{
    /// <summary>
    /// ReturnValue生成用クラス
    /// </summary>
    public class ReturnValue
    {
        /// <summary>
        /// ReturnValueを生成する実装
        /// </summary>
        /// <typeparam name="T">戻り値の型</typeparam>
        /// <param name="errorCode">戻り値のエラーコード</param>
        /// <param name="value">戻り値</param>
        /// <returns>ReturnValue</returns>
        public static ReturnValue<T> Create<T>(ErrorCode errorCode, T value)
        {
            // Skip count 2 makes the recorded location the caller of Create instead of Create
            // itself.
            return new ReturnValue<T>(errorCode, value, 2);
        }

        /// <summary>
        /// デフォルト値をReturnValueで生成する実装
        /// </summary>
        public static ReturnValue<T> CreateDefault<T>(ErrorCode errorCode)
        {
            return new ReturnValue<T>(errorCode, default(T), 2);
        }

        /// <summary>
        /// 戻り値のないReturnValueを生成する実装
        /// </summary>
        public static ReturnValue<Void> CreateDefault(ErrorCode errorCode)
        {
            return new ReturnValue<Void>(errorCode, null, 2);
        }
    }

    /// <summary>
    /// メソッド情報のソースコードの場所を示すクラス
    /// </summary>
    public class SourceLocation
    {
        /// <summary>
        /// クラスID
        /// </summary>
        public Constants.ClassID ClassID { get; set; }

        /// <summary>
        /// ファイルの行番号
        /// </summary>
        public int FileLineNumber { get; set; }
    }

    /// <summary>
    /// メソッドの戻り値型のジェネリック型
    /// </summary>
    /// <typeparam name="T">戻り値の型</typeparam>
    public class ReturnValue<T>
    {
        /// <summary>
        /// ReturnValueオブジェクトを生成する
        /// </summary>
        /// <param name="errorCode">エラーコード</param>
        /// <param name="value">戻り値</param>
        /// <param name="skipFrames">ソースコードの場所スキップ数（スタック情報の数）</param>
        public ReturnValue(ErrorCode errorCode, T value, int skipFrames = 1)
        {
            ReturnCode = errorCode;
            Value = value;
            // One more frame is skipped for this constructor; with the default 1, the stored
            // location is the code that wrote "new ReturnValue".
            SourceLocation sourceLocation = CommonLib.GetSourceLocation(skipFrames + 1);
            ReturnHistory = new SourceLocation[] { sourceLocation };
        }

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        private ReturnValue()
        {
        }

        /// <summary>
        /// 戻り値エラーコード
        /// </summary>
        public ErrorCode ReturnCode { get; set; }

        /// <summary>
        /// 戻り値
        /// </summary>
        public T Value { get; set; }

        /// <summary>
        /// 戻り値のスタック状態
        /// </summary>
        private SourceLocation[] ReturnHistory { get; set; }

        /// <summary>
        /// 戻り値の場所（ReturnHistoryの0番目）
        /// </summary>
        public SourceLocation OriginReturnLocation
        {
            // Index 0 is always where the value was first made; Wrap only appends later locations.
            get { return ReturnHistory[0]; }
        }

        #region ラッピング
        /// <summary>
        /// ReturnValueをラッピングして、ReturnHistoryを拡張する
        /// </summary>
        /// <typeparam name="U">戻り値の型</typeparam>
        /// <param name="errorCode">エラーコード</param>
        /// <param name="value">戻り値</param>
        /// <param name="skipFrames">ソースコードの場所スキップ数（スタック情報の数）</param>
        public ReturnValue<U> Wrap<U>(ErrorCode errorCode, U value, int skipFrames = 1)
        {
            SourceLocation sourceLocation = CommonLib.GetSourceLocation(skipFrames + 1);

            // The old history is copied into a new array, so the wrapped value never changes the
            // array of the original.
            SourceLocation[] newReturnHistory = new SourceLocation[ReturnHistory.Length + 1];
            Array.Copy(ReturnHistory, newReturnHistory, ReturnHistory.Length);
            newReturnHistory[newReturnHistory.Length - 1] = sourceLocation;

            // 引数のReturenCodeとnullの組み合わせで戻り値を生成する
            return new ReturnValue<U> { ReturnCode = errorCode, Value = value, ReturnHistory = newReturnHistory, };
        }

        /// <summary>
        /// ReturnValueをラッピングして、ReturnHistoryを拡張する
        /// </summary>
        /// <typeparam name="U">戻り値の型</typeparam>
        /// <param name="errorCode">エラーコード</param>
        /// <param name="skipFrames">ソースコードの場所スキップ数（スタック情報の数）</param>
        public ReturnValue<U> WrapDefalut<U>(ErrorCode errorCode, int skipFrames = 2)
        {
            // 引数のReturenCodeとnullの組み合わせで戻り値を生成する
            return Wrap(errorCode, default(U), skipFrames);
        }

        /// <summary>
        /// ReturnValueをラッピングして、ReturnHistoryを拡張する
        /// 自分のエラーコードがpassCodeならそのまま、それ以外はotherCodeに置き換える
        /// </summary>
        /// <typeparam name="U">戻り値の型</typeparam>
        /// <param name="passCode">そのまま返すエラーコード</param>
        /// <param name="otherCode">それ以外の場合のエラーコード</param>
        /// <param name="skipFrames">ソースコードの場所スキップ数（スタック情報の数）</param>
        public ReturnValue<U> WrapDefalut<U>(ErrorCode passCode, ErrorCode otherCode, int skipFrames = 2)
        {
            return Wrap(ReturnCode == passCode ? passCode : otherCode, default(U), skipFrames);
        }

        /// <summary>
        /// ReturnValueをラッピングして、ReturnHistoryを拡張する
        /// </summary>
        /// <typeparam name="U">戻り値の型</typeparam>
        /// <param name="skipFrames">ソースコードの場所スキップ数（スタック情報の数）</param>
        public ReturnValue<U> WrapDefalut<U>(int skipFrames = 2)
        {
            // 自分の（エラー）戻り値を使用してReturenCodeとnullの組み合わせで戻り値を生成する
            return Wrap(ReturnCode, default(U), skipFrames);
        }
        #endregion ラッピング
    }

    /// <summary>
    /// Used as the type argument when a method returns only an error code; the private constructor
    /// means no instance can be made, so Value is always null.
    /// </summary>
    public class Void
    {
        private Void()
        { }
    }
}
