namespace TaltaNia
{
    /// <summary>
    /// 計測器種別（.aifにはInt32で保存される）
    /// </summary>
    public enum DigiTachoType
    {
        /// <summary>SDカードのデジタコ（OfflineMicroと同じ機器）</summary>
        Micro,
        /// <summary>SDカードのデジタコ</summary>
        OfflineMicro = Micro,
        /// <summary>オンラインフォルダのデジタコ</summary>
        OnlineMicro,
        /// <summary>シングルドライバー</summary>
        SingleDriver,
        /// <summary>クワッドドライバー</summary>
        QuadDriver,
    }

    /// <summary>
    /// オンラインデータのデータ種別
    /// </summary>
    public enum DataType
    {
        /// <summary>不明</summary>
        Unknown,
        /// <summary>速度データ</summary>
        DigiTacho = 0xFA,
        /// <summary>エンジン回転データ</summary>
        RevoTacho,
    }

    /// <summary>
    /// 変更画面の表示種別
    /// </summary>
    public enum DisplayType
    {
        /// <summary>運転者変更</summary>
        ChangeDriver,
        /// <summary>同乗者変更</summary>
        ChangeFellowPassenger,
        /// <summary>車両変更</summary>
        ChangeCar,
        /// <summary>運行区域変更</summary>
        ChangeArea,
    }

    /// <summary>
    /// ログ種別（ログ出力のスタック遡り数として渡される）
    /// </summary>
    public static class LogType
    {
        /// <summary>機器ログ</summary>
        public const int DeviceLog = 1;
        /// <summary>設定ログ</summary>
        public const int ConfigLog = 2;
    }
}
