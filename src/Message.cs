/*
 * Maps four-character message codes to a message-box icon and Japanese text, and shows each
 * message with a final line that identifies the code, screen, class and source line.
 * CreateMessageDictionary fills the shared static dictionary and has to run before any display
 * call; until then every lookup falls back to the system-error text. Show and ShowFormat each come
 * in two forms. The short form finds the caller's class ID and line number from the call stack and
 * forwards to the long form. The long form looks the code up through getMessage, which turns
 * <CRLF> markers into line breaks, then appends the code line and calls MessageBox.Show.
 * ShowFormat also fills {0} and {1} placeholders from strings the caller passes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaNia
{
    /// <summary>
    /// メッセージ
    /// </summary>
    public static class Message
    {
        /// <summary>
        /// コードの番号の数
        /// </summary>
        public const int CodeDigitNumber = 4;

        /// <summary>
        /// 「本ソフトを終了しますか？」
        /// </summary>
        public const string Code1001 = "1001";

        /// <summary>
        /// 「デジタコカードが挿入されていません。」
        /// </summary>
        public const string Code1002 = "1002";

        /// <summary>
        /// 「デジタコカードではありません。」
        /// </summary>
        public const string Code1003 = "1003";

        /// <summary>
        /// 「運行データが記録されていません。」
        /// </summary>
        public const string Code1004 = "1004";

        /// <summary>
        /// 「最大件数を越えたため、読み込むことができませんでした。」
        /// </summary>
        public const string Code1005 = "1005";

        /// <summary>
        /// 「データ読み取りが正常に終了しませんでした。」
        /// </summary>
        public const string Code1006 = "1006";

        /// <summary>
        /// 「グラフ表示をしていない運行データがあります。」
        /// </summary>
        public const string Code1007 = "1007";
        
        /// <summary>
        /// 「項目が変更されています。保存しますか？」
        /// </summary>
        public const string Code1008 = "1008";

        /// <summary>
        /// 「検索結果が2000件を越えました。」
        /// </summary>
        public const string Code1009 = "1009";

        /// <summary>
        /// 「デジタコ用の時刻設定カードを作成しますか？」
        /// </summary>
        public const string Code1010 = "1010";

        /// <summary>
        /// 「デジタコ用の時刻設定カード作成が正常に終了しました。」
        /// </summary>
        public const string Code1011 = "1011";

        /// <summary>
        /// 「カード初期化を行えません。」
        /// </summary>
        public const string Code1012 = "1012";

        /// <summary>
        /// 「次のドライブの媒体をデジタコカードに初期化します。」
        /// </summary>
        public const string Code1013 = "1013";

        /// <summary>
        /// 「初期化が正常に終了しました。」
        /// </summary>
        public const string Code1014 = "1014";

        /// <summary>
        /// 「該当データがありません。」
        /// </summary>
        public const string Code1015 = "1015";

        /// <summary>
        /// 「パスワードが違います。」
        /// </summary>
        public const string Code1016 = "1016";

        /// <summary>
        /// 「リーダライタとの接続に異常があります。」
        /// </summary>
        public const string Code1017 = "1017";
        
        /// <summary>
        /// 「処理に失敗したため」
        /// </summary>
        public const string Code1018 = "1018";
        
        /// <summary>
        /// 「運行データの保存が行えません。」
        /// </summary>
        public const string Code1019 = "1019";
        
        /// <summary>
        /// 「運行データに異常があり、運行データを表示することができません。」
        /// </summary>
        public const string Code1020 = "1020";

        /// <summary>
        /// 「運行データの読み込みに異常が発生したため」
        /// </summary>
        public const string Code1021 = "1021";

        /// <summary>
        /// 「ディジタル式運行記録計IDに異常があります。」
        /// </summary>
        public const string Code1022 = "1022";

        /// <summary>
        /// 「運転者名が「(未設定)」です。」
        /// </summary>
        public const string Code1023 = "1023";

        /// <summary>
        /// 「同じ名前を設定することはできません。」
        /// </summary>
        public const string Code1024 = "1024";
        
        /// <summary>
        /// 「同じ運行データがパソコンにすでに存在します。」
        /// </summary>
        public const string Code1025 = "1025";

        /// <summary>
        /// 「パソコンの日時の設定に異常があります。」
        /// </summary>
        public const string Code1026 = "1026";

        /// <summary>
        /// 「データ検索はできません。」
        /// </summary>
        public const string Code1027 = "1027";

        /// <summary>
        /// 「パソコンの日時の設定に異常があります。」
        /// </summary>
        public const string Code1028 = "1028";

        /// <summary>
        /// 「時刻設定カードは作成できません。」
        /// </summary>
        public const string Code1029 = "1029";

        /// <summary>
        /// 「時刻設定カードを作成できませんでした。」
        /// </summary>
        public const string Code1030 = "1030";

        /// <summary>
        /// 「デジタコカードにデジタコデータが記録されています。」
        /// </summary>
        public const string Code1031 = "1031";

        /// <summary>
        /// 「デジタコ用のSDカード内容が変更された可能性があります。」
        /// </summary>
        public const string Code1032 = "1032";

        /// <summary>
        /// 「有効値の範囲外のため、カード初期化で使用できません。」
        /// </summary>
        public const string Code1033 = "1033";

        /// <summary>
        /// 「カード初期化ができませんでした。」
        /// </summary>
        public const string Code1034 = "1034";

        /// <summary>
        /// 「データ読み取りを実施後」
        /// </summary>
        public const string Code1035 = "1035";

        /// <summary>
        /// 「現在のログインユーザーを削除することはできません。」
        /// </summary>
        public const string Code1036 = "1036";

        /// <summary>
        /// 「選択されているデータを削除します。よろしいですか？」
        /// </summary>
        public const string Code1037 = "1037";

        /// <summary>
        /// 「登録数が{0}件を超えてしまう為、登録できません。」
        /// </summary>
        public const string Code1038 = "1038";

        /// <summary>
        /// 「{0}を入力してください。」
        /// </summary>
        public const string Code1039 = "1039";

        /// <summary>
        /// 「{0}に空白のみは入力できません。」
        /// </summary>
        public const string Code1040 = "1040";

        /// <summary>
        /// 「入力した{0}は既に登録されています。」
        /// </summary>
        public const string Code1041 = "1041";

        /// <summary>
        /// 「{0}に{1}は入力できません。」
        /// </summary>
        public const string Code1042 = "1042";

        /// <summary>
        /// 「{0}は{1}のみ入力可能です。」
        /// </summary>
        public const string Code1043 = "1043";

        /// <summary>
        /// 「ドライブを選択してください。」
        /// </summary>
        public const string Code1044 = "1044";

        /// <summary>
        /// 「項目が選択されていません。」
        /// </summary>
        public const string Code1045 = "1045";

        /// <summary>
        /// 「ファイルの保存に失敗しました。」
        /// </summary>
        public const string Code1046 = "1046";

        /// <summary>
        /// 「車両コードに異常があるため、車両の設定ができません。」
        /// </summary>
        public const string Code1047 = "1047";

        /// <summary>
        /// 「データが全て非運行でした。非運行データを全て読み取りました。」
        /// </summary>
        public const string Code1048 = "1048";

        /// <summary>
        /// 「登録可能数をオーバーしています。」
        /// </summary>
        public const string Code1049 = "1049";

        /// <summary>
        /// 「処理を続行することができないため、本ソフトを終了します。」
        /// </summary>
        public const string Code1050 = "1050";

        /// <summary>
        /// 「カード初期化で運転者を設定してください。」
        /// </summary>
        public const string Code1051 = "1051";

        /// <summary>
        /// 「ライセンス認証番号が違います。」
        /// </summary>
        public const string Code1052 = "1052";

        /// <summary>
        /// 「ライセンスが有効期限外のため、本ソフトを終了します。」
        /// </summary>
        public const string Code1053 = "1053";

        /// <summary>
        /// 「ライセンスの認証に失敗したため、本ソフトを終了します。」
        /// </summary>
        public const string Code1054 = "1054";

        /// <summary>
        /// 「ライセンスが未認証のため、本ソフトを終了します。」
        /// </summary>
        public const string Code1055 = "1055";

        /// <summary>
        /// 「ライセンスの認証に失敗したため、本ソフトを終了します。」
        /// </summary>
        public const string Code1056 = "1056";

        /// <summary>
        /// 「ライセンスファイルへのアクセス許可がないため、」
        /// </summary>
        public const string Code1057 = "1057";

        /// <summary>
        /// 「ライセンスファイルが破損しているため、本ソフトを終了します。」
        /// </summary>
        public const string Code1058 = "1058";

        /// <summary>
        /// 「ライセンス認証に失敗したため、本ソフトを終了します。」
        /// </summary>
        public const string Code1059 = "1059";

        /// <summary>
        /// 「データ読み取りに失敗しました。」
        /// </summary>
        public const string Code1060 = "1060";

        /// <summary>
        /// 「一部機能(デジタコ用のSDカードデータ)が制限されています。」
        /// </summary>
        public const string Code1061 = "1061";

        /// <summary>
        /// 「リーダライタとの接続に異常があります。」
        /// </summary>
        public const string Code1062 = "1062";

        /// <summary>
        /// 「システムエラーが発生したため」
        /// </summary>
        public const string Code9999 = "9999";

        /// <summary>
        /// システムエラーメッセージ
        /// </summary>
        public const string SystemErrMessage = "システムエラーが発生しましたので、ソフトを終了します。\r\n" +
                                               "再起動後も同じメッセージが出る場合には、お手数ですがサポート先へご連絡をお願いします。\r\n";

        /// <summary>
        /// システムエラーコード
        /// </summary>
        public const string SystemErrCode = "エラーコード：9999-9999-9999";

        /// <summary>
        /// メッセージ辞書を作成する
        /// </summary>
        public static void CreateMessageDictionary()
        {
            // The try/finally pairs the start log with the end log. MethodEnd is written whether
            // the filling completes or an exception escapes part way through. In the failure case,
            // the entries assigned before the exception stay in the dictionary and later codes are
            // missing, so lookups for those later codes take the system-error fallback in
            // getMessage.
            try
            {
                // Every entry below is written through the indexer rather than Add, so a second
                // call to this method overwrites the existing tuples instead of throwing on a
                // duplicate key. Each tuple pairs an icon (Question for yes/no prompts such as
                // 1001, 1008 and 1037; Exclamation, Asterisk or Hand otherwise) with the text.
                // Line breaks are stored as the literal marker <CRLF>, which getMessage replaces
                // with Environment.NewLine at lookup time. Texts that contain {0} or {1} (1010,
                // 1013 and 1038 to 1043) are only filled in when shown through ShowFormat.
                Log.MethodStart();

                // アイコン、メッセージを取得する
                // メッセージはあらかじめ定義したメッセージIDから取ってくる

                // 1001	本ソフトを終了しますか？
                messageDictionary[Message.Code1001] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Question,
                                                                                     "本ソフトを終了します。よろしいですか？");
                // 1002	デジタコカードが挿入されていません。<CRLF>デジタコカードを挿入してください。
                messageDictionary[Message.Code1002] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "デジタコカードが挿入されていません。<CRLF>デジタコカードを挿入してください。");
                // 1003	選択されたSDカードはデジタコカードではありません。<CRLF>デジタコカードをご利用ください。
                messageDictionary[Message.Code1003] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "選択されたSDカードはデジタコカードではありません。<CRLF>デジタコカードをご利用ください。");
                // 1004	デジタコカードに運行データが記録されていません。<CRLF>デジタコカードに運行データを記録し、<CRLF>再度データ読み取りを実施してください。
                messageDictionary[Message.Code1004] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "デジタコカードに運行データが記録されていません。<CRLF>デジタコカードに運行データを記録し、<CRLF>再度データ読み取りを実施してください。");

                //1005  記録されている運行データ数が本ソフトで読み込める<CRLF>最大件数を越えたため、読み込むことができませんでした。<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1005] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "記録されている運行データ数が本ソフトで読み込める" +
                                                                                     "<CRLF>" +
                                                                                     "最大件数を越えたため、読み込むことができませんでした。" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1006	データ読み取り処理が正常に終了できませんでした。<CRLF>デジタコカードがLOCKされている場合はLOCKを解除後、<CRLF>再度データ読み取りを実施してください。
                messageDictionary[Message.Code1006] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "データ読み取り処理が正常に終了できませんでした。" +
                                                                                     "<CRLF>" +
                                                                                     "デジタコカードがLOCKされている場合はLOCKを解除後、" +
                                                                                     "<CRLF>" +
                                                                                     "再度データ読み取りを実施してください。");
                // 1007 グラフ表示をしていない運行データがあります。<CRLF>表示ボタンを押下して運行データのグラフを表示してください。
                messageDictionary[Message.Code1007] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Asterisk,
                                                                                     "グラフ表示をしていない運行データがあります。" +
                                                                                     "<CRLF>" +
                                                                                     "表示ボタンを押下して運行データのグラフを表示してください。");
                //項目が変更されています。保存しますか？
                messageDictionary[Message.Code1008] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Question,
                                                                                            "項目が変更されています。保存しますか？");
                // 検索結果が2000件を越えました。<CRLF>検索結果が2000件以内になるよう検索条件を絞ってください。
                messageDictionary[Message.Code1009] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Asterisk,
                                                                                     "検索結果が2000件を越えました。" +
                                                                                     "<CRLF>" +
                                                                                     "検索結果が2000件以内になるよう検索条件を絞ってください。");
                // 1010 次のドライブの媒体を時刻設定カードにします。<CRLF>ドライブ  {0}<CRLF><CRLF>デジタコ用の時刻設定カードを作成しますが<CRLF>よろしいでしょうか？<CRLF>上記ドライブの媒体のデータは削除されます。
                messageDictionary[Message.Code1010] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Question,
                                                                                            "次のドライブの媒体を時刻設定カードにします。" +
                                                                                            "<CRLF>" + "ドライブ  {0}" +
                                                                                            "<CRLF><CRLF>" +
                                                                                            "デジタコ用の時刻設定カードを作成しますが" +
                                                                                            "<CRLF>" +
                                                                                            "よろしいでしょうか？" +
                                                                                            "<CRLF>" +
                                                                                            "上記ドライブの媒体のデータは削除されます。");
                // 1011 デジタコ用の時刻設定カード作成が正常に終了しました。
                messageDictionary[Message.Code1011] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Asterisk,
                                                                                           "デジタコ用の時刻設定カード作成が" +
                                                                                           "<CRLF>" +
                                                                                           "正常に終了しました。");
                // 1012 デジタコカードに登録する運転者が存在していないため、カード初期化を行えません。<CRLF>乗務員管理でデジタコカードに運転者を登録してください。
                messageDictionary[Message.Code1012] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Asterisk,
                                                                                           "デジタコカードに登録する運転者が" +
                                                                                           "<CRLF>" +
                                                                                           "存在していないため、カード初期化を行えません。" +
                                                                                           "<CRLF>" +
                                                                                           "乗務員管理でデジタコカードに" +
                                                                                           "<CRLF>" +
                                                                                           "登録する運転者を追加してください。");
                // 1013 次のドライブの媒体をデジタコカードに初期化します。<CRLF>ドライブ  {0}<CRLF><CRLF>デジタコ用のデジタコカードを作成しますが<CRLF>よろしいでしょうか？<CRLF>上記ドライブの媒体のデータは削除されます。
                messageDictionary[Message.Code1013] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Question,
                                                                                            "次のドライブの媒体をデジタコカードに初期化します。" +
                                                                                            "<CRLF>" + "ドライブ  {0}" +
                                                                                            "<CRLF><CRLF>" +
                                                                                            "デジタコ用のデジタコカードを作成しますが" +
                                                                                            "<CRLF>" +
                                                                                            "よろしいでしょうか？" +
                                                                                            "<CRLF>" +
                                                                                            "上記ドライブの媒体のデータは削除されます。");
                // 1014 初期化が正常に終了しました。
                messageDictionary[Message.Code1014] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Asterisk,
                                                                                           "初期化が正常に終了しました。");
                // 1015 該当データがありません。
                messageDictionary[Message.Code1015] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Asterisk,
                                                                                           "該当データがありません。");
                // 1016 パスワードが違います。
                messageDictionary[Message.Code1016] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                           "パスワードが違います。");
                // 1017 リーダライタとの接続に異常があります<CRLF>カード、リーダライタとパソコンとの接続状態を確認してください。
                messageDictionary[Message.Code1017] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "リーダライタとの接続に異常があります。" +
                                                                                     "<CRLF>" +
                                                                                     "カード、リーダライタとパソコンとの接続状態を確認してください。");
                // 1018 処理に失敗したため、本ソフトを終了します。<CRLF>本ソフトを再起動しても同じメッセージが出る場合は、<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1018] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "処理に失敗したため、本ソフトを終了します。" +
                                                                                     "<CRLF>" +
                                                                                     "本ソフトを再起動しても同じメッセージが出る場合は、" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1019 運行データの保存が行えません。<CRLF>本ソフトを再起動しても同じメッセージが出る場合は、<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1019] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "運行データの保存が行えません。" +
                                                                                     "<CRLF>" +
                                                                                     "本ソフトを再起動しても同じメッセージが出る場合は、" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1020 運行データに異常があり、運行データを表示することができません。<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1020] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "運行データに異常があり、運行データを表示することができません。" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1021 運行データの読み込みに異常が発生したため、<CRLF>本ソフトを終了します。<CRLF>本ソフトを再起動しても同じメッセージが出る場合は、<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1021] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "運行データの読み込みに異常が発生したため、" +
                                                                                     "<CRLF>" +
                                                                                     "本ソフトを終了します。" +
                                                                                     "<CRLF>" +
                                                                                     "本ソフトを再起動しても同じメッセージが出る場合は、" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1022 ディジタル式運行記録計IDに異常があります。<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1022] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "ディジタル式運行記録計IDに異常があります。" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1023 運転者名が「(未設定)」です。<CRLF>運転者名を設定してください。
                messageDictionary[Message.Code1023] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "運転者名が「(未設定)」です。" +
                                                                                     "<CRLF>" +
                                                                                     "運転者名を設定してください。");
                // 1024 運転者名と同乗者名に同じ名前を設定することはできません。<CRLF>運転者名、もしくは同乗者名を変更してください。
                messageDictionary[Message.Code1024] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                    "運転者名と同乗者名に同じ名前を設定することはできません。" +
                                                                                    "<CRLF>" +
                                                                                    "運転者名、もしくは同乗者名を変更してください。");
                // 1025 同じ運行データがパソコンにすでに存在します。<CRLF>本車両のデジタコのディジタル式記録計ID、<CRLF>または時刻設定が不正な可能性があるため、ご確認をお願いします。<CRLF>本運行データを保存する場合は、現在の運転者名とは<CRLF>別の運転者名に変更して保存してください。
                messageDictionary[Message.Code1025] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                    "同じ運行データがパソコンにすでに存在します。" +
                                                                                    "<CRLF>" +
                                                                                    "本車両のデジタコのディジタル式記録計ID、" +
                                                                                    "<CRLF>" +
                                                                                    "または時刻設定が不正な可能性があるため、ご確認をお願いします。" +
                                                                                    "<CRLF>" +
                                                                                    "本運行データを保存する場合は、現在の運転者名とは" +
                                                                                    "<CRLF>" +
                                                                                    "別の運転者名に変更して保存してください。");
                // 1026 パソコンの日時の設定に異常があります。<CRLF>パソコンの日時を現在時刻に設定し、<CRLF>再度データ検索を実施してください。
                messageDictionary[Message.Code1026] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                    "パソコンの日時の設定に異常があります。" +
                                                                                    "<CRLF>" +
                                                                                    "パソコンの日時を現在時刻に設定し、" +
                                                                                    "<CRLF>" +
                                                                                    "再度データ検索を実施してください。");
                // 1027 2081年1月19日以降、データ検索はできません。<CRLF>パソコンの日時を現在時刻に設定し、<CRLF>再度データ検索を実施してください。
                messageDictionary[Message.Code1027] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                    "2081年1月19日以降、データ検索はできません。" +
                                                                                    "<CRLF>" +
                                                                                    "パソコンの日時を現在時刻に設定し、" +
                                                                                    "<CRLF>" +
                                                                                    "再度データ検索を実施してください。");
                // 1028 パソコンの日時の設定に異常があります。<CRLF>パソコンの日時を現在時刻に設定し、<CRLF>再度時刻設定カード作成を実施してください。
                messageDictionary[Message.Code1028] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "パソコンの日時の設定に異常があります。" +
                                                                                     "<CRLF>" +
                                                                                     "パソコンの日時を現在時刻に設定し、" +
                                                                                     "<CRLF>" +
                                                                                     "再度時刻設定カード作成を実施してください。");
                // 1029 2081年1月19日以降、時刻設定カードは作成できません。<CRLF>パソコンの日時を現在時刻に設定し、<CRLF>再度時刻設定カード作成を実施してください。
                messageDictionary[Message.Code1029] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "2081年1月19日以降、時刻設定カードは作成できません。" +
                                                                                     "<CRLF>" +
                                                                                     "パソコンの日時を現在時刻に設定し、" +
                                                                                     "<CRLF>" +
                                                                                     "再度時刻設定カード作成を実施してください。");
                // 1030 時刻設定カードを作成できませんでした。<CRLF>再度時刻設定カード作成を実施してください。<CRLF>再実施後も同じメッセージが出る場合は、<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1030] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                    "時刻設定カードを作成できませんでした。" +
                                                                                    "<CRLF>" +
                                                                                    "再度時刻設定カード作成を実施してください。" +
                                                                                    "<CRLF>" +
                                                                                    "再実施後も同じメッセージが出る場合は、" +
                                                                                    "<CRLF>" +
                                                                                    "お手数ですがサポート先へご連絡をお願いします。");
                // 1031 デジタコカードにデジタコデータが記録されています。<CRLF>メインメニューからデータ読み取りを実施後、<CRLF>再度時刻設定カード作成を実施してください。<CRLF>データ読み取りができない場合は、<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1031] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "デジタコカードにデジタコデータが記録されています。" +
                                                                                     "<CRLF>" +
                                                                                     "メインメニューからデータ読み取りを実施後、" +
                                                                                     "<CRLF>" +
                                                                                     "再度時刻設定カード作成を実施してください。" +
                                                                                     "<CRLF>" +
                                                                                     "データ読み取りができない場合は、" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1032 デジタコ用のSDカード内容が変更された可能性があります。<CRLF>カード初期化を終了します。<CRLF>再実施後も同じメッセージが出る場合は、<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1032] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "デジタコ用のSDカード内容が" +
                                                                                     "<CRLF>" +
                                                                                     "変更された可能性があります。" +
                                                                                     "<CRLF>" +
                                                                                     "カード初期化を終了します。" +
                                                                                     "<CRLF>" +
                                                                                     "再実施後も同じメッセージが出る場合は、" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1033 選択された運転者の運転者コードが有効値の範囲外のため、<CRLF>カード初期化で使用できません。<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1033] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "選択された運転者の運転者コードが有効値の範囲外のため、" +
                                                                                     "<CRLF>" +
                                                                                     "カード初期化で使用できません。" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1034 カード初期化ができませんでした。<CRLF>カード初期化を終了します。
                messageDictionary[Message.Code1034] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                    "カード初期化ができませんでした。" +
                                                                                    "<CRLF>" +
                                                                                    "カード初期化を終了します。");
                // 1035 デジタコカードにデジタコデータが記録されています。<CRLF>メインメニューからデータ読み取りを実施後、<CRLF>再度カード初期化を実施してください。<CRLF>データ読み取りができない場合は、<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1035] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "デジタコカードにデジタコデータが記録されています。" +
                                                                                     "<CRLF>" +
                                                                                     "メインメニューからデータ読み取りを実施後、" +
                                                                                     "<CRLF>" +
                                                                                     "再度カード初期化を実施してください。" +
                                                                                     "<CRLF>" +
                                                                                     "データ読み取りができない場合は、" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1036 現在のログインユーザーを削除することはできません。
                messageDictionary[Message.Code1036] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "現在のログインユーザーを削除することはできません。");
                // 1037 選択されているデータを削除します。よろしいですか？
                messageDictionary[Message.Code1037] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Question,
                                                                                     "選択されているデータを削除します。よろしいですか？");
                // 1038 登録数が{0}件を超えてしまう為、登録できません。
                messageDictionary[Message.Code1038] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                            "登録数が{0}件を超えてしまう為、登録できません。");
                // 1039 {0}を入力してください。
                messageDictionary[Message.Code1039] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                            "{0}を入力してください。");
                // 1040 {0}に空白のみは入力できません。<CRLF>空白のみ以外で入力してください。
                messageDictionary[Message.Code1040] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                            "{0}に空白のみは入力できません。" +
                                                                                            "<CRLF>" +
                                                                                            "空白のみ以外で入力してください。");
                // 1041 入力した{0}は既に登録されています。
                messageDictionary[Message.Code1041] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                            "入力した{0}は既に登録されています。");
                // 1042 {0}に{1}は入力できません。
                messageDictionary[Message.Code1042] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                            "{0}に{1}は入力できません。");
                // 1043 {0}は{1}のみ入力可能です。
                messageDictionary[Message.Code1043] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                            "{0}は{1}のみ入力可能です。");
                // 1044 ドライブを選択してください。
                messageDictionary[Message.Code1044] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                           "ドライブを選択してください。");
                // 1045 項目が選択されていません。
                messageDictionary[Message.Code1045] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                           "項目が選択されていません。");
                // 1046 ファイルの保存に失敗しました。<CRLF>本ソフトを再起動しても同じメッセージが出る場合は、<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1046] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "ファイルの保存に失敗しました。" +
                                                                                     "<CRLF>" +
                                                                                     "本ソフトを再起動しても同じメッセージが出る場合は、" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1047 車両コードに異常があるため、車両の設定ができません。<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1047] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "車両コードに異常があるため、車両の設定ができません。" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1048 データが全て非運行でした。非運行データを全て読み取りました。
                messageDictionary[Message.Code1048] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Asterisk,
                                                                                           "データが全て非運行でした。非運行データを全て読み取りました。");
                // 1049 登録可能数をオーバーしています。
                // 登録可能数をオーバーしています。
                // 追加で登録する場合は使用していないデータを削除してください。
                // 使用していないデータを削除した際は、削除したデータの他に
                // 登録可能数をオーバーしたデータも削除されます。
                messageDictionary[Message.Code1049] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Asterisk,
                                                                                     "登録可能数をオーバーしています。" +
                                                                                     "<CRLF>" +
                                                                                     "追加で登録する場合は使用していないデータを削除してください。" +
                                                                                     "<CRLF>" +
                                                                                     "使用していないデータを削除した際は、削除したデータの他に" +
                                                                                     "<CRLF>" +
                                                                                     "登録可能数をオーバーしたデータも削除されます。");
                // 1050 運行データが削除された可能性があります。
                // 処理を続行することができないため、本ソフトを終了します。
                messageDictionary[Message.Code1050] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "運行データが削除された可能性があります。" +
                                                                                     "<CRLF>" +
                                                                                     "処理を続行することができないため、本ソフトを終了します。");
                // 1051 デジタコ用のSDカードに運転者が<CRLF>設定されていません。<CRLF>カード初期化で運転者を設定してください。
                messageDictionary[Message.Code1051] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "デジタコ用のSDカードに運転者が" +
                                                                                     "<CRLF>" +
                                                                                     "設定されていません。" +
                                                                                     "<CRLF>" +
                                                                                     "カード初期化で運転者を設定してください。");
                // 1052 ライセンス認証番号が違います。<CRLF>正しい認証番号を入力してください。
                messageDictionary[Message.Code1052] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                     "ライセンス認証番号が違います。" +
                                                                                     "<CRLF>" +
                                                                                     "正しい認証番号を入力してください。");
                // 1053 ライセンスが有効期限外のため、本ソフトを終了します。<CRLF>有効期限内のライセンスファイルを所定のフォルダに配置後、<CRLF>再度本ソフトを起動してください。
                messageDictionary[Message.Code1053] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "ライセンスが有効期限外のため、本ソフトを終了します。" +
                                                                                     "<CRLF>" +
                                                                                     "有効期限内のライセンスファイルを所定のフォルダに配置後、" +
                                                                                     "<CRLF>" +
                                                                                     "再度本ソフトを起動してください。");
                // 1054 ライセンスの認証に失敗したため、本ソフトを終了します。<CRLF>認証したライセンスファイルを移動した場合は、<CRLF>所定のフォルダに戻してから、再度本ソフトを起動してください。<CRLF>認証したライセンスファイルを削除した場合は、<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1054] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "ライセンスの認証に失敗したため、本ソフトを終了します。" +
                                                                                     "<CRLF>" +
                                                                                     "認証したライセンスファイルを移動した場合は、" +
                                                                                     "<CRLF>" +
                                                                                     "所定のフォルダに戻してから、再度本ソフトを起動してください。" +
                                                                                     "<CRLF>" +
                                                                                     "認証したライセンスファイルを削除した場合は、" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1055 ライセンスが未認証のため、本ソフトを終了します。<CRLF>新しいライセンスファイルを配置し、<CRLF>再度本ソフトを起動してください。
                messageDictionary[Message.Code1055] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "ライセンスが未認証のため、本ソフトを終了します。" +
                                                                                     "<CRLF>" +
                                                                                     "新しいライセンスファイルを配置し、" +
                                                                                     "<CRLF>" +
                                                                                     "再度本ソフトを起動してください。");
                // 1056 ライセンスの認証に失敗したため、本ソフトを終了します。<CRLF>ライセンスファイルは既に他パソコンで認証されている可能性が<CRLF>あります。新しく配布されたライセンスファイル、または本パソコン<CRLF>で認証したライセンスファイルを配置し直してから、再度本ソフトを起動してください。<CRLF>本ソフトを再起動しても同じメッセージが出る場合は、<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1056] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "ライセンスの認証に失敗したため、本ソフトを終了します。" +
                                                                                     "<CRLF>" +
                                                                                     "ライセンスファイルは既に他パソコンで認証されている可能性が" +
                                                                                     "<CRLF>" +
                                                                                     "あります。新しく配布されたライセンスファイル、または本パソコン" +
                                                                                     "<CRLF>" +
                                                                                     "で認証したライセンスファイルを配置し直してから、再度本ソフトを起動してください。" +
                                                                                     "<CRLF>" +
                                                                                     "本ソフトを再起動しても同じメッセージが出る場合は、" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1057 ライセンスファイルへのアクセス許可がないため、<CRLF>本ソフトを終了します。<CRLF>ライセンスファイル、もしくは、ライセンスファイルを配置している<CRLF>フォルダのアクセス許可をフルコントロールに変更後、<CRLF>再度本ソフトを起動してください。
                messageDictionary[Message.Code1057] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "ライセンスファイルへのアクセス許可がないため、" +
                                                                                     "<CRLF>" +
                                                                                     "本ソフトを終了します。" +
                                                                                     "<CRLF>" +
                                                                                     "ライセンスファイル、もしくは、ライセンスファイルを配置している" +
                                                                                     "<CRLF>" +
                                                                                     "フォルダのアクセス許可をフルコントロールに変更後、" +
                                                                                     "<CRLF>" +
                                                                                     "再度本ソフトを起動してください。");
                // 1058 ライセンスファイルが破損しているため、本ソフトを終了します。<CRLF>ライセンスファイルを書き換えた場合は、書き換える前の状態に<CRLF>戻してから、再度本ソフトを起動してください。<CRLF>本ソフトを再起動しても同じメッセージが出る場合には、<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1058] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "ライセンスファイルが破損しているため、本ソフトを終了します。" +
                                                                                     "<CRLF>" +
                                                                                     "ライセンスファイルを書き換えた場合は、書き換える前の状態に" +
                                                                                     "<CRLF>" +
                                                                                     "戻してから、再度本ソフトを起動してください。" +
                                                                                     "<CRLF>" +
                                                                                     "本ソフトを再起動しても同じメッセージが出る場合には、" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1059 ライセンス認証に失敗したため、本ソフトを終了します。<CRLF>ライセンスファイルを開いている場合は、ライセンスファイルを<CRLF>閉じてから、再度本ソフトを起動してください。<CRLF>本ソフトを再起動しても同じメッセージが出る場合には、<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1059] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "ライセンス認証に失敗したため、本ソフトを終了します。" +
                                                                                     "<CRLF>" +
                                                                                     "ライセンスファイルを開いている場合は、ライセンスファイルを" +
                                                                                     "<CRLF>" +
                                                                                     "閉じてから、再度本ソフトを起動してください。" +
                                                                                     "<CRLF>" +
                                                                                     "本ソフトを再起動しても同じメッセージが出る場合には、" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1060 データ読み取りに失敗しました。<CRLF>運行データに不備がある可能性があります。<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code1060] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "データ読み取りに失敗しました。" +
                                                                                     "<CRLF>" +
                                                                                     "運行データに不備がある可能性があります。" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
                // 1061 データ読み取り処理が正常に終了できませんでした。<CRLF>一部機能(デジタコ用のSDカードデータ)が<CRLF>制限されています。<CRLF>機能制限を解除したい場合は、Windows管理者権限で本ソフトを<CRLF>起動し、再度データ読み取りを実施してください。<CRLF>詳細は同梱の操作手引書をご確認ください。
                messageDictionary[Message.Code1061] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "データ読み取り処理が正常に終了できませんでした。" +
                                                                                     "<CRLF>" +
                                                                                     "一部機能(デジタコ用のSDカードデータ)が" +
                                                                                     "<CRLF>" +
                                                                                     "制限されています。" +
                                                                                     "<CRLF>" +
                                                                                     "機能制限を解除したい場合は、Windows管理者権限で本ソフトを" +
                                                                                     "<CRLF>" +
                                                                                     "起動し、再度データ読み取りを実施してください。" +
                                                                                     "<CRLF>" +
                                                                                     "詳細は同梱の操作手引書をご確認ください。");
                // 1062	データ読み取り処理が正常に終了できませんでした。<CRLF>リーダライタとの接続に異常があります。<CRLF>カード、リーダライタとパソコンとの接続状態を確認してください。
                messageDictionary[Message.Code1062] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Exclamation,
                                                                                            "データ読み取り処理が正常に終了できませんでした。" +
                                                                                            "<CRLF>" +
                                                                                            "リーダライタとの接続に異常があります。" +
                                                                                            "<CRLF>" +
                                                                                            "カード、リーダライタとパソコンとの接続状態を確認してください。");
                // 9999	システムエラーが発生したため、本ソフトを終了します。<CRLF>本ソフトを再起動しても同じメッセージが出る場合には、<CRLF>お手数ですがサポート先へご連絡をお願いします。
                messageDictionary[Message.Code9999] = Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand,
                                                                                     "システムエラーが発生したため、本ソフトを終了します。" +
                                                                                     "<CRLF>" +
                                                                                     "本ソフトを再起動しても同じメッセージが出る場合には、" +
                                                                                     "<CRLF>" +
                                                                                     "お手数ですがサポート先へご連絡をお願いします。");
            }
            finally
            {
                // This runs after the last assignment or after an exception, closing the log pair
                // opened at the start. On a complete run, the assignments above give each code
                // constant from 1001 to 1062, plus 9999, its own entry. Each of those IDs is four
                // characters long, so it also passes the length check in getMessage.
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// メッセージ内の<CRLF>をCRLFに変換するメッセージボックスを生成する
        /// </summary>
        /// <param name="msgID">メッセージID</param>
        /// <param name="dispID">画面ID</param>
        /// <param name="buttonType">表示するボタンのスタイルのタイプ</param>
        /// <param name="skipFrames">コールスタックを遡る回数</param>
        public static DialogResult Show(string msgID, Constants.DisplayID dispID, MessageBoxButtons buttonType = MessageBoxButtons.OK, int skipFrames = 1)
        {
            // The caller's skipFrames is raised by one before the stack lookup, so the default of
            // 1 is passed as 2. The location that comes back provides the class ID and file line
            // number that appear in the message code line. A caller that wraps Show in a helper of
            // its own can pass a larger skipFrames, which moves the reported location further up
            // the call stack.
            SourceLocation sourceLocation = CommonLib.GetSourceLocation(skipFrames + 1);
            // This forwards to the five-argument overload with the resolved class ID and line
            // number. This overload takes only four parameters and the argument types differ, so
            // the call binds to the explicit-location Show instead of recursing into this one. The
            // DialogResult of the box is passed back unchanged, so a caller using the default OK
            // button gets DialogResult.OK.
            return Show(msgID, dispID, sourceLocation.ClassID, sourceLocation.FileLineNumber, buttonType);
        }
        
        /// <summary>
        /// メッセージ内の{0}などのフォーマッティングを行う上に、
        /// メッセージ内の<CRLF>をCRLFに変換するメッセージボックスを生成する
        /// </summary>
        /// <param name="msgID">メッセージID</param>
        /// <param name="dispID">画面ID</param>
        /// <param name="buttonType">表示するボタンのスタイルのタイプ</param>
        /// <param name="insertStr">インサートする文字列</param>
        /// <param name="skipFrames">コールスタックを遡る回数</param>
        public static DialogResult ShowFormat(string msgID, Constants.DisplayID dispID,  MessageBoxButtons buttonType,
                                              string[] insertStr, int skipFrames = 1)
        {
            // This uses the same stack lookup as the short Show: skipFrames plus one, so the
            // default reaches two frames up. The class ID and file line number from the result
            // become the two padded numbers in the displayed code line, which makes the shown code
            // point at the line that called ShowFormat.
            SourceLocation sourceLocation = CommonLib.GetSourceLocation(skipFrames + 1);
            // insertStr is handed on as the array itself, so the params overload receives exactly
            // the caller's elements in the same order: element 0 fills {0} and element 1 fills
            // {1}. The argument list matches the overload that takes an explicit class ID and line
            // number, not this one, so no recursion occurs.
            return ShowFormat(msgID, dispID, sourceLocation.ClassID, sourceLocation.FileLineNumber, buttonType, insertStr);
        }

        /// <summary>
        /// メッセージ内の{0}などのフォーマッティングを行う上に、
        /// メッセージ内の<CRLF>をCRLFに変換するメッセージボックスを生成する
        /// </summary>
        /// <param name="msgID">メッセージID</param>
        /// <param name="dispID">画面ID</param>
        /// <param name="classID">クラスID</param>
        /// <param name="lineNumber">行番号</param>
        /// <param name="buttonType">表示するボタンのスタイルのタイプ</param>
        /// <param name="insertStr">インサートする文字列</param>
        public static DialogResult ShowFormat(string msgID, Constants.DisplayID dispID, Constants.ClassID classID, int lineNumber,
                                              MessageBoxButtons buttonType, params string[] insertStr)
        {
            // The finally below writes the end log after the box closes and also when
            // string.Format throws. For example, it throws if a text has {1} but insertStr holds
            // only one element. Any exception still propagates to the caller after the log line is
            // written.
            try
            {
                // All inputs, including the insert strings, are logged before any lookup. This way
                // the trace records what was requested even if formatting later fails or the ID
                // turns out to be unknown.
                Log.MethodStart(msgID, dispID, classID, lineNumber, buttonType, insertStr);

                // On every path that does not throw, getMessage returns a tuple. If the ID has the
                // wrong length or is missing from the dictionary, the result is the Hand icon with
                // SystemErrMessage. For a known ID, the result is its stored icon and text with
                // <CRLF> already turned into real line breaks.
                Tuple<MessageBoxIcon, string> messageInfo = getMessage(msgID);
                // The icon is the one stored for the code, or Hand on the fallback, and it goes
                // unchanged to MessageBox.Show. A prompt such as 1037 therefore shows the question
                // icon, while a failure such as 1019 shows the error icon.
                MessageBoxIcon iconType = messageInfo.Item1;
                // This text already contains real line breaks. Formatting happens after that
                // replacement, so if an insert string itself contains <CRLF>, it is shown
                // literally and does not become a line break.
                string message = messageInfo.Item2;

                // This fills the placeholders from insertStr. The string[] serves as the object[]
                // argument list, so each element maps by index. For example, code 1042 with { "A",
                // "B" } becomes "AにBは入力できません。". Extra elements beyond the placeholders are
                // ignored, and too few elements throws FormatException. A text without
                // placeholders, such as 1015 or the fallback SystemErrMessage, passes through
                // unchanged.
                message = string.Format(message, insertStr);

                string codeMessage = string.Format("メッセージコード:{0}-{1:D2}{2:D2}-{3:D4}", msgID, (int)dispID, (int)classID, lineNumber);

                // The code line is added after a line break, so it always appears as the last line
                // of the box, below the user text. With the fallback text, which already ends in
                // \r\n, a blank line appears before the code.
                message += Environment.NewLine + codeMessage;

                // This shows a modal box with the caption from Constants and returns the button
                // that closed it. When a caller passes YesNo for a Question prompt such as 1001 or
                // 1037, it can branch on DialogResult.Yes or No.
                return MessageBox.Show(message, Constants.Strings.DefaultMessageTitle, buttonType, iconType);
            }
            finally
            {
                // This closes the log pair on every exit: after MessageBox.Show returns, or when
                // the lookup, formatting or display throws.
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// メッセージ内の<CRLF>をCRLFに変換するメッセージボックスを生成する
        /// </summary>
        /// <param name="msgID">メッセージID</param>
        /// <param name="dispID">画面ID</param>
        /// <param name="classID">クラスID</param>
        /// <param name="lineNumber">行番号</param>
        /// <param name="buttonType">表示するボタンのスタイルのタイプ</param>
        public static DialogResult Show(string msgID, Constants.DisplayID dispID, Constants.ClassID classID, int lineNumber,
                                        MessageBoxButtons buttonType)
        {
            // This has the same shape as the formatting overload but without string.Format. The
            // finally still writes the end log if the lookup or the display throws, and any
            // exception still reaches the caller.
            try
            {
                // This logs the call inputs. Unlike ShowFormat, there are no insert strings to
                // record, and the class ID and line number are logged as already resolved by the
                // short overload or supplied by the caller.
                Log.MethodStart(msgID, dispID, classID, lineNumber, buttonType);

                // This returns the stored icon and text with <CRLF> converted. If the ID is not
                // four characters long or is absent from the dictionary, it returns Hand plus
                // SystemErrMessage instead. That includes every ID when CreateMessageDictionary
                // has not been called yet.
                Tuple<MessageBoxIcon, string> messageInfo = getMessage(msgID);
                // The icon comes straight from the lookup result, so the dictionary entry alone
                // decides whether the box shows a question, warning, information or error symbol.
                MessageBoxIcon iconType = messageInfo.Item1;
                // No string.Format is applied on this path, so placeholders such as {0} in codes
                // 1010, 1013 or 1038 to 1043 appear as literal braces. Those codes need ShowFormat
                // for their inserts. In return, a text containing stray braces cannot make this
                // overload throw.
                string message = messageInfo.Item2;

                string codeMessage = string.Format("メッセージコード:{0}-{1:D2}{2:D2}-{3:D4}", msgID, (int)dispID, (int)classID, lineNumber);

                // The code is appended on its own line below the converted message text, making it
                // the final line in the box.
                message += Environment.NewLine + codeMessage;

                // This returns the button the user pressed. With the default OK buttons from the
                // short overload, the result is DialogResult.OK, and callers usually ignore it in
                // that case.
                return MessageBox.Show(message, Constants.Strings.DefaultMessageTitle, buttonType, iconType);
            }
            finally
            {
                // This ends the log pair whether the box was shown or an exception left the
                // method.
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// ディクショナリから指定されたメッセージを格納した タプルを返す
        /// </summary>
        /// <param name="msgID">文字列に対応する IDを指定してください。</param>
        /// <returns>ディクショナリから指定された ID に対応したタプルを返却する。</returns>
        private static Tuple<MessageBoxIcon, string> getMessage(string msgID)
        {
            // The try/finally makes every return path below, including both fallbacks, pass
            // through the end log.
            try
            {
                // The ID is logged on entry. Both early fallback returns and the normal return
                // then write the matching end entry through the finally.
                Log.MethodStart(msgID);

                // This starts empty and is reassigned only on the success path. The fallback paths
                // return before it is used, so their text comes from SystemErrMessage directly.
                string message = string.Empty;

                // This traces which ID is being looked up, so a fallback logged just after it can
                // be matched to the request.
                Log.TraceLog.Write(string.Format("メッセージID：({0})を取得", msgID));
                // This check enforces CodeDigitNumber. Each defined code is four characters long,
                // so "101" or "10010" fails here before any dictionary access. The characters are
                // not checked for being digits, so "abcd" passes this test and is caught by the
                // dictionary check that follows.
                if (msgID.Length != CodeDigitNumber)
                {
                    // メッセージIDの桁数が異常値だったら何もせずリターン(システムエラーを格納)
                    Log.TraceLog.Write(string.Format("メッセージIDの桁数が異常値だったため、アプリ終了。メッセージID：({0})", msgID));
                    // This returns the system-error text with the Hand icon instead of throwing,
                    // so the caller still shows a box, with the code line built from the given ID.
                    // The text is the SystemErrMessage constant, not the Code9999 dictionary
                    // entry, so this path still has text when the dictionary is empty.
                    return Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand, SystemErrMessage);
                }

                // This catches a four-character ID with no entry. That includes every ID if
                // CreateMessageDictionary has not run, because the field starts out as an empty
                // dictionary, and any ID whose assignment was skipped because filling stopped
                // early.
                if (!messageDictionary.ContainsKey(msgID))
                {
                    // 文字列の取得ができなかったら何もせずリターン(システムエラーを格納)
                    Log.TraceLog.Write(string.Format("メッセージ辞書内の文字列取得に失敗したため、アプリ終了。メッセージID：({0})", msgID));
                    // This is the same fallback as the length check: Hand plus SystemErrMessage.
                    // The caller cannot tell from the returned tuple which of the two checks
                    // failed. Only the trace line written just before each return distinguishes
                    // them.
                    return Tuple.Create<MessageBoxIcon, string>(MessageBoxIcon.Hand, SystemErrMessage);
                }

                // This reads the stored text. The tuple in the dictionary is left as it is,
                // because Replace on the next line produces a new string, so the stored form
                // always keeps its <CRLF> markers.
                message = messageDictionary[msgID].Item2;
                // This turns each <CRLF> marker into Environment.NewLine. For example, code 1017
                // comes out as two lines, and code 1025 as five. Because the replacement happens
                // at lookup rather than at fill time, every caller sees the same converted form.
                message = message.Replace("<CRLF>", Environment.NewLine);

                // This returns a new tuple with the stored icon and the converted text. Both
                // dictionary reads use a key that the check above has already confirmed is
                // present, so neither read throws KeyNotFoundException.
                return  Tuple.Create<MessageBoxIcon, string>(messageDictionary[msgID].Item1, message);
            }
            finally
            {
                // This ends the log pair on all three return paths: the length fallback, the
                // missing-key fallback and the normal lookup.
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// メッセージ辞書を定義する
        /// </summary>
        private static Dictionary<string, Tuple<MessageBoxIcon, string>> messageDictionary = new Dictionary<string, Tuple<MessageBoxIcon, string>>();
    }
}
