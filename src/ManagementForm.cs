/*
 * Builds a modal master-maintenance dialog entirely in code, and runs the admin, crew, car and
 * area tabs through one shared pattern. Both public constructors reach the private one with a
 * flag. That flag decides whether all four tabs or only the car tab exist, and it is kept in
 * isChangeCar for Load and Shown. Load fills the lists, and picking a row copies the record stored
 * in its Tag into the tab's two text boxes. Add and Update validate those boxes, while Remove
 * needs a selected row and a Yes answer. Each then calls the master class's static method and
 * passes the ReturnValue to showResult. Only on success does it reload the list through setList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TaltaNia
{
    /// <summary>
    /// マスタ管理画面
    /// </summary>
    /// <remarks>
    /// <p>引数なしで開いた場合（メインメニューの管理ボタン）は、管理者・乗務員・車両・運行区域の
    /// 各マスタをタブごとに追加・更新・削除する。変更は各マスタクラスが直ちにCSVへ書き込む。<br />
    /// DisplayType.ChangeCar で開いた場合（運行記録画面の車両名称）は車両タブのみを表示し、
    /// 選択ボタンで選んだ車両を ChangeCarData に設定して DialogResult.OK で閉じる。</p>
    /// </remarks>
    public class ManagementForm : Form
    {
        #region 定数

        /// <summary>
        /// 入力禁止文字（Constants.InputLimitations.Pattern1 で禁止される文字）
        /// </summary>
        private const string ProhibitionCharacters = "「,」「\"」";

        /// <summary>
        /// 乗務員コードの範囲（CrewData.CheckCodeRange）
        /// </summary>
        private const string CrewCodeRange = "0～99999999";

        /// <summary>
        /// 車両コードの範囲（CarData.CheckCodeRange）
        /// </summary>
        private const string CarCodeRange = "00000000～zzzzzzzz";

        /// <summary>
        /// 運行区域コードの範囲（AreaData.CheckCodeRange）
        /// </summary>
        private const string AreaCodeRange = "0～9999";

        /// <summary>
        /// 車両コードの範囲チェックに用いる計測器種別（範囲チェックを行う種別）
        /// </summary>
        private const DigiTachoType CarCodeCheckType = DigiTachoType.SingleDriver;

        #endregion 定数

        #region コントロール

        /// <summary>
        /// マスタごとのタブ
        /// </summary>
        private TabControl tabControl = new TabControl { Name = "tabControl", Location = new Point(10, 10), Size = new Size(580, 390) };

        /// <summary>
        /// 管理者一覧
        /// </summary>
        private ListView adminListView = createListView("adminListView", "管理者名");

        /// <summary>
        /// 管理者名
        /// </summary>
        private TextBoxEx adminNameTextBox = createTextBox("adminNameTextBox", Constants.InputLimitations.Pattern1, 0);

        /// <summary>
        /// パスワード
        /// </summary>
        private TextBoxEx adminPasswordTextBox = createTextBox("adminPasswordTextBox", Constants.InputLimitations.Pattern2, 0);

        /// <summary>
        /// 乗務員一覧
        /// </summary>
        private ListView crewListView = createListView("crewListView", "乗務員コード", "乗務員名");

        /// <summary>
        /// 乗務員コード
        /// </summary>
        private TextBoxEx crewCodeTextBox = createTextBox("crewCodeTextBox", Constants.InputLimitations.Pattern3, 8);

        /// <summary>
        /// 乗務員名
        /// </summary>
        private TextBoxEx crewNameTextBox = createTextBox("crewNameTextBox", Constants.InputLimitations.Pattern1, 0);

        /// <summary>
        /// 車両一覧
        /// </summary>
        private ListView carListView = createListView("carListView", "車両コード", "車両名");

        /// <summary>
        /// 車両コード
        /// </summary>
        private TextBoxEx carCodeTextBox = createTextBox("carCodeTextBox", Constants.InputLimitations.Pattern2, 8);

        /// <summary>
        /// 車両名
        /// </summary>
        private TextBoxEx carNameTextBox = createTextBox("carNameTextBox", Constants.InputLimitations.Pattern1, 0);

        /// <summary>
        /// 運行区域一覧
        /// </summary>
        private ListView areaListView = createListView("areaListView", "運行区域コード", "運行区域名");

        /// <summary>
        /// 運行区域コード
        /// </summary>
        private TextBoxEx areaCodeTextBox = createTextBox("areaCodeTextBox", Constants.InputLimitations.Pattern3, 4);

        /// <summary>
        /// 運行区域名
        /// </summary>
        private TextBoxEx areaNameTextBox = createTextBox("areaNameTextBox", Constants.InputLimitations.Pattern1, 0);

        #endregion コントロール

        #region プロパティ

        /// <summary>
        /// 選択された車両（ChangeCar：開く前に現在の車両、OK で閉じた後は選択した車両）
        /// </summary>
        public CarData ChangeCarData { get; set; }

        #endregion プロパティ

        #region メンバ変数

        /// <summary>
        /// 車両選択として開いたか
        /// </summary>
        private readonly bool isChangeCar;

        #endregion メンバ変数

        #region 初期化

        /// <summary>
        /// [画面初期化] Constructorイベント（マスタ管理：メインメニューから）
        /// </summary>
        public ManagementForm() : this(false)
        {
        }

        /// <summary>
        /// [画面初期化] Constructorイベント（車両選択：DisplayType.ChangeCar）
        /// </summary>
        /// <param name="displayType">表示種別</param>
        public ManagementForm(DisplayType displayType) : this(displayType == DisplayType.ChangeCar)
        {
        }

        /// <summary>
        /// 画面を作成する
        /// </summary>
        /// <param name="changeCar">車両選択として開くか</param>
        private ManagementForm(bool changeCar)
        {
            try
            {
                // Each logged method in this form pairs Log.MethodStart with Log.MethodEnd in a
                // finally block, so the end entry is written even if an exception escapes.
                Log.MethodStart(changeCar);

                // Read later by ManagementForm_Load and ManagementForm_Shown to limit their work
                // to the car list when the form opens as a car picker.
                isChangeCar = changeCar;
                Text = (changeCar ? "車両選択" : "マスタ管理") + " - " + Constants.Strings.DefaultMessageTitle;
                ClientSize = new Size(600, 450);
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
                StartPosition = FormStartPosition.CenterParent;
                adminPasswordTextBox.PasswordChar = Constants.Strings.PasswordCharacter;

                // In car-selection mode the admin, crew and area tabs are never created. Their
                // list views and text boxes still exist as fields, so the rest of the code can
                // reference them without null checks. The tabs appear in the order admin, crew,
                // car, area.
                if (!changeCar)
                {
                    tabControl.TabPages.Add(createPage("adminTabPage", "管理者", adminListView, "管理者名", adminNameTextBox, "パスワード", adminPasswordTextBox, adminAddButton_Click, adminUpdateButton_Click, adminRemoveButton_Click));
                    tabControl.TabPages.Add(createPage("crewTabPage", "乗務員", crewListView, "乗務員コード", crewCodeTextBox, "乗務員名", crewNameTextBox, crewAddButton_Click, crewUpdateButton_Click, crewRemoveButton_Click));
                }
                // The car tab is added in both modes, and it is the only tab in car-selection
                // mode.
                tabControl.TabPages.Add(createPage("carTabPage", "車両", carListView, "車両コード", carCodeTextBox, "車両名", carNameTextBox, carAddButton_Click, carUpdateButton_Click, carRemoveButton_Click));
                if (!changeCar)
                {
                    tabControl.TabPages.Add(createPage("areaTabPage", "運行区域", areaListView, "運行区域コード", areaCodeTextBox, "運行区域名", areaNameTextBox, areaAddButton_Click, areaUpdateButton_Click, areaRemoveButton_Click));
                }
                Controls.Add(tabControl);

                if (changeCar)
                {
                    // The select button has no DialogResult of its own, so clicking it does not
                    // close the form by itself. okButton_Click sets DialogResult only when a car
                    // row is selected.
                    Button okButton = new Button { Name = "okButton", Text = "選択", Location = new Point(390, 410), Size = new Size(95, 28) };
                    Button cancelButton = new Button { Name = "cancelButton", Text = "キャンセル", Location = new Point(495, 410), Size = new Size(95, 28), DialogResult = DialogResult.Cancel };
                    okButton.Click += okButton_Click;
                    Controls.AddRange(new Control[] { okButton, cancelButton });
                    // Registering the cancel button as CancelButton lets Esc close the dialog with
                    // DialogResult.Cancel, leaving ChangeCarData as it was before opening.
                    CancelButton = cancelButton;
                }
                else
                {
                    Button closeButton = new Button { Name = "closeButton", Text = "閉じる", Location = new Point(495, 410), Size = new Size(95, 28) };
                    // In management mode the form closes through Close() without setting a
                    // DialogResult. Every change has already been saved by the master classes, so
                    // there is nothing to return.
                    closeButton.Click += (sender, e) => Close();
                    Controls.Add(closeButton);
                }

                // All four selection handlers are attached even in car-selection mode, where only
                // the car list is ever placed on the form.
                adminListView.SelectedIndexChanged += adminListView_SelectedIndexChanged;
                crewListView.SelectedIndexChanged += crewListView_SelectedIndexChanged;
                carListView.SelectedIndexChanged += carListView_SelectedIndexChanged;
                areaListView.SelectedIndexChanged += areaListView_SelectedIndexChanged;
                // Load fills the lists before the form first appears. Shown runs after it is
                // visible, so the over-limit warning appears on top of the displayed form.
                Load += ManagementForm_Load;
                Shown += ManagementForm_Shown;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 一覧を作成する
        /// </summary>
        private static ListView createListView(string name, params string[] columns)
        {
            // MultiSelect is off so SelectedItems[0] is the only selection the handlers need to
            // read. HideSelection is off so the chosen row stays highlighted while focus is in the
            // text boxes or on a button.
            ListView listView = new ListView { Name = name, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, Location = new Point(10, 10), Size = new Size(370, 340) };
            foreach (string column in columns)
            {
                // A single column takes 340 pixels, as in the one-column admin list. With two
                // columns each gets 170, so both fit within the 370-pixel list.
                listView.Columns.Add(column, columns.Length == 1 ? 340 : 170);
            }
            return listView;
        }

        /// <summary>
        /// 入力テキストを作成する
        /// </summary>
        private static TextBoxEx createTextBox(string name, string pattern, int maxLength)
        {
            TextBoxEx textBox = new TextBoxEx { Name = name, Pattern = pattern, Width = 170 };
            // A maxLength of zero leaves the TextBox default. The name fields pass zero, the crew
            // and car codes pass 8, and the area code passes 4.
            if (maxLength > 0)
            {
                textBox.MaxLength = maxLength;
            }
            return textBox;
        }

        /// <summary>
        /// マスタのタブを作成する（一覧、入力2項目、追加・更新・削除ボタン）
        /// </summary>
        private static TabPage createPage(string name, string text, ListView listView, string label1, TextBoxEx textBox1, string label2, TextBoxEx textBox2,
                                          EventHandler addHandler, EventHandler updateHandler, EventHandler removeHandler)
        {
            // The button names are derived from the page name. For example, "crewTabPage" becomes
            // "crew", which gives "crewAddButton", "crewUpdateButton" and "crewRemoveButton".
            string prefix = name.Replace("TabPage", string.Empty);
            // Positions are set here rather than in the field initializers, so every tab shares
            // the same layout: first input at y 35, second at y 95, and the buttons at y 150, 190
            // and 230.
            textBox1.Location = new Point(395, 35);
            textBox2.Location = new Point(395, 95);
            Button addButton = new Button { Name = prefix + "AddButton", Text = "追加", Location = new Point(395, 150), Size = new Size(100, 28) };
            Button updateButton = new Button { Name = prefix + "UpdateButton", Text = "更新", Location = new Point(395, 190), Size = new Size(100, 28) };
            Button removeButton = new Button { Name = prefix + "RemoveButton", Text = "削除", Location = new Point(395, 230), Size = new Size(100, 28) };
            // Each tab receives its own master's handlers, so the three buttons look the same on
            // every tab but act on different data.
            addButton.Click += addHandler;
            updateButton.Click += updateHandler;
            removeButton.Click += removeHandler;

            TabPage page = new TabPage(text) { Name = name };
            page.Controls.AddRange(new Control[] {
                listView,
                new Label { Text = label1, Location = new Point(395, 15), AutoSize = true }, textBox1,
                new Label { Text = label2, Location = new Point(395, 75), AutoSize = true }, textBox2,
                addButton, updateButton, removeButton });
            return page;
        }

        #endregion 初期化

        #region イベント

        /// <summary>
        /// 画面表示前イベント：一覧を表示する
        /// </summary>
        private void ManagementForm_Load(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                // The car list is filled with no selection in both modes, because the car tab
                // always exists.
                setCarList(null);
                if (isChangeCar)
                {
                    // 現在の車両を選択する（マスタに無い場合はコードのみ入力欄に表示）
                    if (ChangeCarData != null)
                    {
                        // The list is filled a second time, now passing the Search result for the
                        // current code. setList selects a row only when that result is the very
                        // object held in CarData.List.
                        setCarList(CarData.Search(ChangeCarData.Code));
                        // If no row was selected, because Search found nothing or returned a
                        // different instance, the current code is still placed in the code box so
                        // the user can see which car is in use.
                        if (carListView.SelectedItems.Count == 0)
                        {
                            carCodeTextBox.Text = ChangeCarData.Code;
                        }
                    }
                    // Car-selection mode stops here, so the admin, crew and area lists, whose tabs
                    // were not created, are never loaded.
                    return;
                }

                setAdminList(null);
                setCrewList(null);
                setAreaList(null);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 画面表示後イベント：登録可能数を超えたマスタがあれば知らせる
        /// </summary>
        private void ManagementForm_Shown(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                // The picker checks only the car master, while management mode warns if any of the
                // four masters is over its limit. The warning is shown once, when the form
                // appears, and does not block use.
                bool overLimit = isChangeCar ? CarData.IsOverLimit : (AdminData.IsOverLimit || CrewData.IsOverLimit || CarData.IsOverLimit || AreaData.IsOverLimit);
                if (overLimit)
                {
                    // 登録可能数をオーバーしています。
                    Message.Show(Message.Code1049, Constants.DisplayID.ManagementForm);
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 選択ボタン押下イベント（車両選択）
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                // When no row is selected, getSelectedData has already shown the "not selected"
                // message. In that case null comes back and the dialog stays open.
                CarData car = getSelectedData(carListView) as CarData;
                if (car == null)
                {
                    return;
                }

                ChangeCarData = car;
                // Setting DialogResult closes the modal dialog, and the caller reads the chosen
                // car from ChangeCarData.
                DialogResult = DialogResult.OK;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 管理者一覧選択イベント
        /// </summary>
        private void adminListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                // Tag holds the record that setList attached to the row. When the selection
                // becomes empty, data is null and the text boxes keep whatever they last held.
                AdminData data = adminListView.SelectedItems.Count > 0 ? adminListView.SelectedItems[0].Tag as AdminData : null;
                if (data != null)
                {
                    adminNameTextBox.Text = data.Name;
                    // The record keeps only the value from AdminData.ToHash, so the password box
                    // is cleared rather than filled. A password must be typed again before Update
                    // will pass checkInput.
                    adminPasswordTextBox.Clear();
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 乗務員一覧選択イベント
        /// </summary>
        private void crewListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                CrewData data = crewListView.SelectedItems.Count > 0 ? crewListView.SelectedItems[0].Tag as CrewData : null;
                if (data != null)
                {
                    // The crew code is numeric and is turned into text for the box. checkCrewInput
                    // parses it back to an int.
                    crewCodeTextBox.Text = data.Code.ToString();
                    crewNameTextBox.Text = data.Name;
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 車両一覧選択イベント
        /// </summary>
        private void carListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                CarData data = carListView.SelectedItems.Count > 0 ? carListView.SelectedItems[0].Tag as CarData : null;
                if (data != null)
                {
                    // Unlike the crew and area codes, the car code is already a string and is
                    // shown as is.
                    carCodeTextBox.Text = data.Code;
                    carNameTextBox.Text = data.Name;
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 運行区域一覧選択イベント
        /// </summary>
        private void areaListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                AreaData data = areaListView.SelectedItems.Count > 0 ? areaListView.SelectedItems[0].Tag as AreaData : null;
                if (data != null)
                {
                    // The area code is numeric, like the crew code, and is parsed back by
                    // checkAreaInput.
                    areaCodeTextBox.Text = data.Code.ToString();
                    areaNameTextBox.Text = data.Name;
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        #endregion イベント

        #region 管理者

        /// <summary>
        /// 管理者 追加ボタン押下イベント
        /// </summary>
        private void adminAddButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                // Evaluation stops at the first failure, so the password is checked only after the
                // name passes. Each failure shows its own message and moves focus to that box.
                if (!checkInput(adminNameTextBox, "管理者名") || !checkInput(adminPasswordTextBox, "パスワード"))
                {
                    return;
                }

                // The name is trimmed before saving and searching, but the password is hashed
                // exactly as typed, including any spaces.
                string name = adminNameTextBox.Text.Trim();
                // "管理者名" is the item named in the duplicate message if showResult receives
                // Overlap.
                if (showResult(AdminData.Add(new AdminData { Name = name, Password = AdminData.ToHash(adminPasswordTextBox.Text) }), "管理者名"))
                {
                    // The list is reloaded and the row returned by Search for the new name is
                    // selected, so the user sees the record just added.
                    setAdminList(AdminData.Search(name));
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 管理者 更新ボタン押下イベント
        /// </summary>
        private void adminUpdateButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                // The selection is checked before the inputs, so with no row selected only the
                // "not selected" message appears.
                AdminData data = getSelectedData(adminListView) as AdminData;
                if (data == null || !checkInput(adminNameTextBox, "管理者名") || !checkInput(adminPasswordTextBox, "パスワード"))
                {
                    return;
                }

                string name = adminNameTextBox.Text.Trim();
                // The update is keyed on Id, so both the name and the password hash can change.
                // The password is always replaced by the hash of the newly typed text.
                if (showResult(AdminData.Update(data.Id, name, AdminData.ToHash(adminPasswordTextBox.Text)), "管理者名"))
                {
                    setAdminList(AdminData.Search(name));
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 管理者 削除ボタン押下イベント
        /// </summary>
        private void adminRemoveButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                AdminData data = getSelectedData(adminListView) as AdminData;
                if (data == null)
                {
                    return;
                }

                // The logged-in admin is rejected before the confirmation is asked, so that
                // account cannot be deleted from this screen.
                if (AdminData.IsLoginAdmin(data.Id))
                {
                    // 現在のログインユーザーを削除することはできません。
                    Message.Show(Message.Code1036, Constants.DisplayID.ManagementForm);
                    return;
                }

                // Remove is called only after the user answers Yes. On success the list is
                // reloaded with no selection, because the record is gone.
                if (confirmRemove() && showResult(AdminData.Remove(data), "管理者名"))
                {
                    setAdminList(null);
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        #endregion 管理者

        #region 乗務員

        /// <summary>
        /// 乗務員 追加ボタン押下イベント
        /// </summary>
        private void crewAddButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                int code;
                // checkCrewInput validates the code and the name and hands back the parsed code.
                // On failure it has already shown a message.
                if (!checkCrewInput(out code))
                {
                    return;
                }

                // The trimmed name is stored, and "乗務員コード" is the item named when a duplicate is
                // reported.
                if (showResult(CrewData.Add(new CrewData { Code = code, Name = crewNameTextBox.Text.Trim() }), "乗務員コード"))
                {
                    // The new record is selected after the reload by searching for its numeric
                    // code.
                    setCrewList(CrewData.Search(code));
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 乗務員 更新ボタン押下イベント
        /// </summary>
        private void crewUpdateButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                int code;
                CrewData data = getSelectedData(crewListView) as CrewData;
                // Because of the || order, checkCrewInput runs, and code is assigned, only when a
                // row is selected. That is why code can be used after this check.
                if (data == null || !checkCrewInput(out code))
                {
                    return;
                }

                // Updating by Id lets the code itself change. The new code is then searched to
                // reselect the edited row.
                if (showResult(CrewData.Update(data.Id, code, crewNameTextBox.Text.Trim()), "乗務員コード"))
                {
                    setCrewList(CrewData.Search(code));
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 乗務員 削除ボタン押下イベント
        /// </summary>
        private void crewRemoveButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                CrewData data = getSelectedData(crewListView) as CrewData;
                // Evaluation stops at the first false: no selection ends at getSelectedData's
                // message, and a No answer ends before CrewData.Remove is called.
                if (data != null && confirmRemove() && showResult(CrewData.Remove(data), "乗務員コード"))
                {
                    setCrewList(null);
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 乗務員の入力を確認する
        /// </summary>
        /// <param name="code">乗務員コード</param>
        private bool checkCrewInput(out int code)
        {
            try
            {
                Log.MethodStart();

                // An out parameter must be assigned on every path, so code starts at 0 for the
                // early returns.
                code = 0;
                if (!checkInput(crewCodeTextBox, "乗務員コード"))
                {
                    return false;
                }
                // The code box is checked first, then the value is parsed and range-checked, and
                // only then is the name checked. For example, "123" parses to 123 and
                // CrewData.CheckCodeRange decides. Text that does not parse as an int, or a value
                // outside the range, shows CrewCodeRange.
                if (!int.TryParse(crewCodeTextBox.Text.Trim(), out code) || !CrewData.CheckCodeRange(code))
                {
                    return showRangeError(crewCodeTextBox, "乗務員コード", CrewCodeRange);
                }
                // The name is checked last, so its message appears only once the code is valid.
                return checkInput(crewNameTextBox, "乗務員名");
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        #endregion 乗務員

        #region 車両

        /// <summary>
        /// 車両 追加ボタン押下イベント
        /// </summary>
        private void carAddButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                if (!checkCarInput())
                {
                    return;
                }

                // The car code is kept as a trimmed string and is never parsed to a number. The
                // same string is used to save and to search for reselection.
                string code = carCodeTextBox.Text.Trim();
                if (showResult(CarData.Add(new CarData { Code = code, Name = carNameTextBox.Text.Trim() }), "車両コード"))
                {
                    setCarList(CarData.Search(code));
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 車両 更新ボタン押下イベント
        /// </summary>
        private void carUpdateButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                CarData data = getSelectedData(carListView) as CarData;
                if (data == null || !checkCarInput())
                {
                    return;
                }

                string code = carCodeTextBox.Text.Trim();
                // The update is keyed on Id, so the code can change. The edited row is found again
                // by its new code.
                if (showResult(CarData.Update(data.Id, code, carNameTextBox.Text.Trim()), "車両コード"))
                {
                    setCarList(CarData.Search(code));
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 車両 削除ボタン押下イベント
        /// </summary>
        private void carRemoveButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                CarData data = getSelectedData(carListView) as CarData;
                // This follows the same short-circuit chain as the other Remove handlers:
                // selection, then confirmation, then the save result.
                if (data != null && confirmRemove() && showResult(CarData.Remove(data), "車両コード"))
                {
                    setCarList(null);
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 車両の入力を確認する
        /// </summary>
        private bool checkCarInput()
        {
            try
            {
                Log.MethodStart();

                if (!checkInput(carCodeTextBox, "車両コード"))
                {
                    return false;
                }
                // The range check works on the trimmed text and is always run with
                // CarCodeCheckType. A failure shows the CarCodeRange text.
                if (!CarData.CheckCodeRange(carCodeTextBox.Text.Trim(), CarCodeCheckType))
                {
                    return showRangeError(carCodeTextBox, "車両コード", CarCodeRange);
                }
                // The car name is checked only after the code passes both the input check and the
                // range check.
                return checkInput(carNameTextBox, "車両名");
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        #endregion 車両

        #region 運行区域

        /// <summary>
        /// 運行区域 追加ボタン押下イベント
        /// </summary>
        private void areaAddButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                int code;
                // checkAreaInput hands back the parsed area code. On failure it has already shown
                // a message.
                if (!checkAreaInput(out code))
                {
                    return;
                }

                // The trimmed name is stored, and "運行区域コード" is named in the duplicate message.
                if (showResult(AreaData.Add(new AreaData { Code = code, Name = areaNameTextBox.Text.Trim() }), "運行区域コード"))
                {
                    setAreaList(AreaData.Search(code));
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 運行区域 更新ボタン押下イベント
        /// </summary>
        private void areaUpdateButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                int code;
                AreaData data = getSelectedData(areaListView) as AreaData;
                // As in the crew update, the || order assigns code only when a row is selected,
                // which lets it be used after this check.
                if (data == null || !checkAreaInput(out code))
                {
                    return;
                }

                if (showResult(AreaData.Update(data.Id, code, areaNameTextBox.Text.Trim()), "運行区域コード"))
                {
                    setAreaList(AreaData.Search(code));
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 運行区域 削除ボタン押下イベント
        /// </summary>
        private void areaRemoveButton_Click(object sender, EventArgs e)
        {
            try
            {
                Log.MethodStart(sender, e);

                AreaData data = getSelectedData(areaListView) as AreaData;
                // The area record is removed only when a row is selected and the user answers Yes.
                // On success the list is reloaded with no selection.
                if (data != null && confirmRemove() && showResult(AreaData.Remove(data), "運行区域コード"))
                {
                    setAreaList(null);
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 運行区域の入力を確認する
        /// </summary>
        /// <param name="code">運行区域コード</param>
        private bool checkAreaInput(out int code)
        {
            try
            {
                Log.MethodStart();

                // Assigned up front so that every early return satisfies the out parameter.
                code = 0;
                if (!checkInput(areaCodeTextBox, "運行区域コード"))
                {
                    return false;
                }
                // The box's MaxLength is 4, so at most four characters can be typed. A value that
                // fails to parse or falls outside AreaData.CheckCodeRange shows AreaCodeRange in
                // the message.
                if (!int.TryParse(areaCodeTextBox.Text.Trim(), out code) || !AreaData.CheckCodeRange(code))
                {
                    return showRangeError(areaCodeTextBox, "運行区域コード", AreaCodeRange);
                }
                return checkInput(areaNameTextBox, "運行区域名");
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        #endregion 運行区域

        #region 共通

        /// <summary>
        /// 管理者一覧を表示する（パスワードは表示しない）
        /// </summary>
        private void setAdminList(AdminData selectData)
        {
            // Only the name column is filled, so no password value ever appears in the list.
            setList(adminListView, AdminData.List, d => new[] { d.Name }, selectData);
        }

        /// <summary>
        /// 乗務員一覧を表示する
        /// </summary>
        private void setCrewList(CrewData selectData)
        {
            // The integer code is shown as text in the first column, and the name in the second.
            setList(crewListView, CrewData.List, d => new[] { d.Code.ToString(), d.Name }, selectData);
        }

        /// <summary>
        /// 車両一覧を表示する
        /// </summary>
        private void setCarList(CarData selectData)
        {
            // Both car columns are strings already.
            setList(carListView, CarData.List, d => new[] { d.Code, d.Name }, selectData);
        }

        /// <summary>
        /// 運行区域一覧を表示する
        /// </summary>
        private void setAreaList(AreaData selectData)
        {
            setList(areaListView, AreaData.List, d => new[] { d.Code.ToString(), d.Name }, selectData);
        }

        /// <summary>
        /// 一覧にマスタのデータを表示し、指定のデータを選択する
        /// </summary>
        /// <param name="listView">一覧</param>
        /// <param name="dataList">マスタのデータ</param>
        /// <param name="toRow">行の文字列</param>
        /// <param name="selectData">選択するデータ（null：選択なし）</param>
        private static void setList<T>(ListView listView, IEnumerable<T> dataList, Func<T, string[]> toRow, T selectData) where T : class
        {
            try
            {
                Log.MethodStart(listView.Name);

                // selectItem is assigned inside the Select lambda. That lambda runs only when
                // ToArray enumerates the data, so selectItem is read only after AddRange.
                ListViewItem selectItem = null;
                // BeginUpdate and EndUpdate hold off repainting while the list is cleared and
                // refilled.
                listView.BeginUpdate();
                listView.Items.Clear();
                listView.Items.AddRange(dataList.Select(d =>
                {
                    ListViewItem item = new ListViewItem(toRow(d)) { Tag = d };
                    // For a type constrained to class, == compares references. Only the same
                    // object found in dataList is selected, and a Search result that is a
                    // different instance, or null, selects nothing.
                    if (d == selectData)
                    {
                        selectItem = item;
                    }
                    return item;
                }).ToArray());
                listView.EndUpdate();

                // The row is selected and scrolled into view after EndUpdate. When no match was
                // found, for example after a removal, nothing is selected.
                if (selectItem != null)
                {
                    selectItem.Selected = true;
                    selectItem.EnsureVisible();
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 一覧で選択されているデータを返す（未選択の場合はメッセージを表示して null）
        /// </summary>
        private static object getSelectedData(ListView listView)
        {
            try
            {
                Log.MethodStart(listView.Name);

                // The "not selected" message is shown here, so callers only need to return when
                // they get null.
                if (listView.SelectedItems.Count == 0)
                {
                    // 項目が選択されていません。
                    Message.Show(Message.Code1045, Constants.DisplayID.ManagementForm);
                    return null;
                }
                // The caller casts this with "as", so a Tag of another type is treated the same as
                // no selection.
                return listView.SelectedItems[0].Tag;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 入力文字を確認し、不正な場合はメッセージを表示する
        /// </summary>
        /// <param name="textBox">入力テキスト</param>
        /// <param name="itemName">項目名</param>
        /// <returns>正常なら true</returns>
        private static bool checkInput(TextBoxEx textBox, string itemName)
        {
            try
            {
                Log.MethodStart(textBox.Name, itemName);

                string[] insertStr;
                string msgID;
                // Each Validate result is matched to a message code and its insert strings. Any
                // result not listed falls to default and counts as valid, with no message.
                switch (textBox.Validate())
                {
                    case TextBoxEx.ValidationResult.NotInput:
                        // {0}を入力してください。
                        msgID = Message.Code1039;
                        insertStr = new[] { itemName };
                        break;
                    case TextBoxEx.ValidationResult.SpaceOnly:
                        // {0}に空白のみは入力できません。
                        msgID = Message.Code1040;
                        insertStr = new[] { itemName };
                        break;
                    case TextBoxEx.ValidationResult.ProhibitionCharacter:
                        // {0}に{1}は入力できません。
                        msgID = Message.Code1042;
                        // The text of ProhibitionCharacters is inserted as {1}, naming the
                        // characters that are not allowed.
                        insertStr = new[] { itemName, ProhibitionCharacters };
                        break;
                    case TextBoxEx.ValidationResult.NotAlphanumericOnly:
                        // {0}は{1}のみ入力可能です。
                        msgID = Message.Code1043;
                        // Both character-class failures use Code1043 and differ only in the
                        // inserted wording.
                        insertStr = new[] { itemName, "半角英数字" };
                        break;
                    case TextBoxEx.ValidationResult.NotNumbersOnly:
                        // {0}は{1}のみ入力可能です。
                        msgID = Message.Code1043;
                        insertStr = new[] { itemName, "半角数字" };
                        break;
                    default:
                        return true;
                }

                Message.ShowFormat(msgID, Constants.DisplayID.ManagementForm, MessageBoxButtons.OK, insertStr);
                // After the message, focus returns to the box that failed, so the user can correct
                // it at once.
                textBox.Focus();
                return false;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// コードが範囲外であることを表示する
        /// </summary>
        /// <returns>常に false</returns>
        private static bool showRangeError(TextBoxEx textBox, string itemName, string range)
        {
            try
            {
                Log.MethodStart(textBox.Name, itemName, range);

                // {0}は{1}のみ入力可能です。
                Message.ShowFormat(Message.Code1043, Constants.DisplayID.ManagementForm, MessageBoxButtons.OK, new[] { itemName, range });
                textBox.Focus();
                // Always returns false, so a check method can end with "return
                // showRangeError(...)".
                return false;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 削除の確認をする
        /// </summary>
        /// <returns>削除する場合は true</returns>
        private static bool confirmRemove()
        {
            try
            {
                Log.MethodStart();

                // 選択されているデータを削除します。よろしいですか？
                return Message.Show(Message.Code1037, Constants.DisplayID.ManagementForm, MessageBoxButtons.YesNo) == DialogResult.Yes;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// マスタ操作の結果を確認し、失敗の場合はメッセージを表示する
        /// </summary>
        /// <param name="result">Add/Update/Remove の結果</param>
        /// <param name="keyName">重複を調べる項目名</param>
        /// <returns>成功なら true</returns>
        private static bool showResult(ReturnValue<int> result, string keyName)
        {
            try
            {
                Log.MethodStart(result.ReturnCode, keyName);

                // Only ErrorCode.None counts as success, and only ReturnCode is read from the
                // result. Overlap names keyName, OverLimit shows Constants.RegistMaxNumber,
                // NotFoundData reuses the "not selected" message, and every other code is reported
                // as a save failure.
                switch (result.ReturnCode)
                {
                    case ErrorCode.None:
                        return true;
                    case ErrorCode.Overlap:
                        // 入力した{0}は既に登録されています。
                        Message.ShowFormat(Message.Code1041, Constants.DisplayID.ManagementForm, MessageBoxButtons.OK, new[] { keyName });
                        break;
                    case ErrorCode.OverLimit:
                        // 登録数が{0}件を超えてしまう為、登録できません。
                        Message.ShowFormat(Message.Code1038, Constants.DisplayID.ManagementForm, MessageBoxButtons.OK, new[] { Constants.RegistMaxNumber.ToString() });
                        break;
                    case ErrorCode.NotFoundData:
                        // 項目が選択されていません。
                        Message.Show(Message.Code1045, Constants.DisplayID.ManagementForm);
                        break;
                    default:
                        // ファイルの保存に失敗しました。
                        Message.Show(Message.Code1046, Constants.DisplayID.ManagementForm);
                        break;
                }
                // Every failure path ends here with false, so callers skip reloading the list and
                // the user's input stays in the text boxes.
                return false;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        #endregion 共通
    }
}
