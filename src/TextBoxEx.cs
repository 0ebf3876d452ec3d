using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TaltaNia
{
    /// <summary>
    /// 文字入力テキスト
    /// </summary>
    public class TextBoxEx : TextBox
    {
        #region Property
        /// <summary>
        /// 正規表現
        /// </summary>
        public string Pattern { get; set; }
        #endregion Property

        #region 初期化

        /// <summary>
        /// [クラス初期化] Constructorイベント
        /// </summary>
        public TextBoxEx()
        {
            // An empty pattern matches every character, so by default all keys are accepted; a
            // null pattern is also accepted by Validate(char).
            this.Pattern = string.Empty;
        }

        #endregion 初期化

        #region 共通

        /// <summary>
        /// Keypressイベント
        /// </summary>
        /// <param name="e">キー情報</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            // コピー
            if (e.KeyChar == '\x0003')
            {
                // Ctrl+C, Ctrl+V and Ctrl+X arrive as control characters and are let through, so
                // pasted text is not checked here; the whole-text Validate catches it.
                return;
            }

            // 貼り付け
            if (e.KeyChar == '\x0016')
            {
                return;
            }

            // 切り取り
            if (e.KeyChar == '\x0018')
            {
                return;
            }

            // Backspace is exempt so a rejected character can still be deleted.
            if (Validate(e.KeyChar) == false && e.KeyChar != '\x0008')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 文字チェック
        /// </summary>
        public ValidationResult Validate()
        {
            try
            {
                Log.MethodStart();

                if (string.IsNullOrEmpty(this.Text) == true)
                {
                    return ValidationResult.NotInput;
                }

                // Checked after the empty test, so text made only of whitespace gives SpaceOnly
                // rather than NotInput.
                if (this.Text.Trim().Length == 0)
                {
                    return ValidationResult.SpaceOnly;
                }

                string checkStr = this.Text.Trim();
                for (int index = 0; index < checkStr.Length; index++)
                {
                    char chkChar = checkStr[index];
                    if (Validate(chkChar) == false)
                    {
                        // The result depends on the exact pattern string; with any other pattern a
                        // failing character is skipped and the text can still pass as OK.
                        switch (this.Pattern)
                        {
                            case "[^,\"]":
                                return ValidationResult.ProhibitionCharacter;
                            case "[a-zA-Z0-9 -/:-@¥[-`{-~]":
                                return ValidationResult.NotAlphanumericOnly;
                            case "[0-9]":
                                return ValidationResult.NotNumbersOnly;
                        }
                    }
                }

                return ValidationResult.OK;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// キー押下 文字チェック
        /// </summary>
        /// <param name="chkChar"></param>
        public bool Validate(char chkChar)
        {
            try
            {
                Log.MethodStart(chkChar);

                if (this.Pattern == null)
                {
                    return true;
                }

                // Each single character is matched alone, so the pattern must be written to match
                // one character, such as a character class.
                return Regex.IsMatch(chkChar.ToString(), this.Pattern);
            }
            finally
            {
                Log.MethodEnd();
            }
        }
        #endregion 共通

        #region 列挙型
        /// <summary>
        /// 文字チェック結果
        /// </summary>
        public enum ValidationResult
        {
            /// <summary>
            /// OK
            /// </summary>
            OK = 0,

            /// <summary>
            /// 入力無し
            /// </summary>
            NotInput = 1,

            /// <summary>
            /// スペースのみ
            /// </summary>
            SpaceOnly = 2,

            /// <summary>
            /// 禁止文字
            /// </summary>
            ProhibitionCharacter = 3,

            /// <summary>
            /// 英数字以外
            /// </summary>
            NotAlphanumericOnly = 4,

            /// <summary>
            /// 数字以外
            /// </summary>
            NotNumbersOnly = 5,

            /// <summary>
            /// 最大文字数超過
            /// </summary>
            OverMaxLength = 6,
        }
        #endregion 列挙型
    }
}
