using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TaltaNia;

namespace TaltaNia
{
    /// <summary>
    /// デバッグ中間ウィンドウクラス
    /// </summary>
    class DebugWindow
    {
        DebugWindowForm debugWindowForm;

        /// <summary>
        /// デバッグウィンドウの表示有無
        /// </summary>
        private bool isDebugWindowShow { get; set; }

        /// <summary>
        /// 初期化処理
        /// </summary>
        public DebugWindow()
        {
            // The debug window is enabled only when this marker file exists when the object is
            // created; it is not checked again later.
            if (System.IO.File.Exists("C:\\ExampleVendor\\TaltaNia\\DebugWindow.dbg"))
            {
                //デバッグ用ファイルがあれば、デバッグウィンドウを表示させる
                isDebugWindowShow = true;
            }
            else
            {
                //デバッグ用ファイルがなければ、デバッグウィンドウを表示させない
                isDebugWindowShow = false;
            }
        }

        /// <summary>
        /// デバッグウィンドウの表示要求を行う
        /// </summary>
        public async void DebugWindowShowRequest()
        {
            if (isDebugWindowShow)
            {
                debugWindowForm = new DebugWindowForm();
                // ShowDialog runs on a thread-pool thread. This method waits only until the
                // dialog's handle exists, so that text can be invoked on it, and returns without
                // blocking its caller while the dialog stays open.
                Task<DialogResult> dialog = Task.Run(() =>
                {
                    return debugWindowForm.ShowDialog();
                });
                SpinWait.SpinUntil(() => debugWindowForm.IsHandleCreated || dialog.IsCompleted);
                await dialog;
            }
        }

        /// <summary>
        /// 文字列追加
        /// </summary>
        /// <param name="text"></param>
        public void DebugWindowSet(string text)
        {
            if (isDebugWindowShow)
            {
                // Text is passed through BeginInvoke to the form's thread, where it is appended to
                // the text shown then; calling this before DebugWindowShowRequest leaves
                // debugWindowForm null.
                debugWindowForm.BeginInvoke(new DebugWindowForm.MessageSetTextCallback(addText => debugWindowForm.MessageSetText(debugWindowForm.MessageBox.Text + addText)), new object[] { text });
            }
        }

        /// <summary>
        /// デバッグウィンドウの終了処理を行う
        /// </summary>
        public void DebugWindowCloseRequest()
        {
            if (debugWindowForm != null && debugWindowForm.IsHandleCreated)
            {
                // 閉じる処理はフォームのスレッドで行う
                debugWindowForm.BeginInvoke(new Action(debugWindowForm.Close));
            }
        }
    }
}
