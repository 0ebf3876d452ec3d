using System.Drawing;
using System.Windows.Forms;

namespace TaltaNia
{
    /// <summary>
    /// デバッグウィンドウ画面（ログの内容を表示する）
    /// </summary>
    public class DebugWindowForm : Form
    {
        /// <summary>
        /// 文字列設定用デリゲート
        /// </summary>
        public delegate void MessageSetTextCallback(string text);

        /// <summary>
        /// ログ表示テキストボックス
        /// </summary>
        public TextBox MessageBox = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false };

        public DebugWindowForm()
        {
            Text = "デバッグウィンドウ";
            ClientSize = new Size(640, 480);
            Controls.Add(MessageBox);
        }

        /// <summary>
        /// 表示文字列を設定する（末尾へはスクロールしない。Mono では、メイン画面と別のスレッドで
        /// 動くこの画面をスクロールすると、そのスレッドが止まり、プログラムも終了しなくなる）
        /// </summary>
        public void MessageSetText(string text)
        {
            MessageBox.Text = text;
        }
    }
}
