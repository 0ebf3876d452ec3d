using System;
using System.Drawing;
using System.Windows.Forms;

namespace TaltaNia
{
    /// <summary>
    /// LisenceAuthenticateForm クラス
    /// </summary>
    /// <remarks>
    /// <p>ライセンス認証番号の入力画面。<br />
    /// OKボタンで認証番号を照合し（LicenseAuthentication.EventAuthenticateLisenceHandler）、<br />
    /// 一致した場合のみ DialogResult.OK で閉じる。キャンセル・閉じるは OK 以外で閉じる。</p>
    /// </remarks>
    public class LisenceAuthenticateForm : Form
    {
        #region 定数

        /// <summary>
        /// 認証番号最大桁数（LicenseFileData の MAX_AUTH_NUMBER_LENGTH と同じ）
        /// </summary>
        private const int MAX_AUTH_NUMBER_LENGTH = 16;

        #endregion 定数

        #region コントロール

        /// <summary>
        /// 説明ラベル
        /// </summary>
        private Label messageLabel;

        /// <summary>
        /// 認証番号ラベル
        /// </summary>
        private Label authenticateLabel;

        /// <summary>
        /// 認証番号入力テキスト（半角数字のみ）
        /// </summary>
        internal TextBoxEx authenticateTxtBox;

        /// <summary>
        /// OKボタン
        /// </summary>
        private Button okButton;

        /// <summary>
        /// キャンセルボタン
        /// </summary>
        private Button cancelButton;

        #endregion コントロール

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner">ライセンス認証（OKボタン押下処理の呼び出し先）</param>
        public LisenceAuthenticateForm(LicenseAuthentication owner)
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart();

                InitializeComponent();

                // OKボタン押下時は、認証番号の照合を行う
                this.okButton.Click += owner.EventAuthenticateLisenceHandler;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// コントロール初期化
        /// </summary>
        private void InitializeComponent()
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart();

                this.messageLabel = new Label();
                this.authenticateLabel = new Label();
                this.authenticateTxtBox = new TextBoxEx();
                this.okButton = new Button();
                this.cancelButton = new Button();
                this.SuspendLayout();

                // 説明ラベル
                this.messageLabel.AutoSize = true;
                this.messageLabel.Location = new Point(20, 20);
                this.messageLabel.Name = "messageLabel";
                this.messageLabel.Text = "ライセンス認証番号を入力してください。";

                // 認証番号ラベル
                this.authenticateLabel.AutoSize = true;
                this.authenticateLabel.Location = new Point(20, 58);
                this.authenticateLabel.Name = "authenticateLabel";
                this.authenticateLabel.Text = "認証番号";

                // 認証番号入力テキスト（半角数字、最大16桁）
                this.authenticateTxtBox.Location = new Point(100, 55);
                this.authenticateTxtBox.Name = "authenticateTxtBox";
                this.authenticateTxtBox.Size = new Size(250, 20);
                this.authenticateTxtBox.MaxLength = MAX_AUTH_NUMBER_LENGTH;
                this.authenticateTxtBox.Pattern = Constants.InputLimitations.Pattern3;
                this.authenticateTxtBox.ImeMode = ImeMode.Disable;
                this.authenticateTxtBox.TabIndex = 0;

                // OKボタン（閉じるかどうかは照合結果で決まるため、DialogResult は設定しない）
                this.okButton.Location = new Point(160, 100);
                this.okButton.Name = "okButton";
                this.okButton.Size = new Size(90, 30);
                this.okButton.Text = "OK";
                this.okButton.TabIndex = 1;
                this.okButton.UseVisualStyleBackColor = true;

                // キャンセルボタン
                this.cancelButton.DialogResult = DialogResult.Cancel;
                this.cancelButton.Location = new Point(260, 100);
                this.cancelButton.Name = "cancelButton";
                this.cancelButton.Size = new Size(90, 30);
                this.cancelButton.Text = "キャンセル";
                this.cancelButton.TabIndex = 2;
                this.cancelButton.UseVisualStyleBackColor = true;

                // フォーム
                this.AcceptButton = this.okButton;
                this.CancelButton = this.cancelButton;
                this.ClientSize = new Size(380, 150);
                this.Controls.Add(this.messageLabel);
                this.Controls.Add(this.authenticateLabel);
                this.Controls.Add(this.authenticateTxtBox);
                this.Controls.Add(this.okButton);
                this.Controls.Add(this.cancelButton);
                this.Font = new Font(Constants.Fonts.Names.MsPGothic, 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
                this.FormBorderStyle = FormBorderStyle.FixedDialog;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "LisenceAuthenticateForm";
                this.StartPosition = FormStartPosition.CenterScreen;
                this.Text = "ライセンス認証";
                this.ResumeLayout(false);
                this.PerformLayout();
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        #endregion 初期化

        #region Method

        /// <summary>
        /// 認証画面終了
        /// </summary>
        /// <remarks>
        /// <p>認証番号一致時に呼ばれ、DialogResult.OK で画面を閉じる。</p>
        /// </remarks>
        public void LisenceAuthenticateForm_FormClosing()
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart();

                // モーダル表示中は、DialogResult の設定で画面が閉じる
                this.DialogResult = DialogResult.OK;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 認証番号クリア
        /// </summary>
        /// <remarks>
        /// <p>入力された認証番号を消去し、入力欄にフォーカスを移す。</p>
        /// </remarks>
        public void LicenseAuthenticateNumberClear()
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart();

                this.authenticateTxtBox.Text = string.Empty;
                this.authenticateTxtBox.Focus();
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        #endregion Method
    }
}
