using System.Windows.Forms;

namespace TaltaNia
{
    /// <summary>
    /// 画面の基底クラス
    /// </summary>
    public class BaseForm : Form
    {
    }
}
