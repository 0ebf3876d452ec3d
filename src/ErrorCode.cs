namespace TaltaNia
{
    /// <summary>
    /// 処理結果のエラーコード
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>正常</summary>
        None = 0,
        /// <summary>正常（Noneと同値）</summary>
        Success = None,
        /// <summary>不明なエラー</summary>
        Unknown,
        /// <summary>引数エラー</summary>
        Argument,
        /// <summary>認証失敗</summary>
        AuthenticateFailure,
        /// <summary>未認証</summary>
        UnAuthenticated,
        /// <summary>作成失敗</summary>
        CreateFailure,
        /// <summary>削除失敗</summary>
        DeleteFailure,
        /// <summary>ファイルが既に存在する</summary>
        ExistsFile,
        /// <summary>展開失敗</summary>
        ExpandFailure,
        /// <summary>データなし</summary>
        NotFoundData,
        /// <summary>不一致</summary>
        NotMatching,
        /// <summary>上限超過</summary>
        OverLimit,
        /// <summary>重複</summary>
        Overlap,
        /// <summary>権限制限</summary>
        PermissionLimit,
        /// <summary>読み込み失敗</summary>
        ReadFailure,
        /// <summary>名前変更失敗</summary>
        RenameFailure,
        /// <summary>書き込み失敗</summary>
        WriteFailure,
    }
}
