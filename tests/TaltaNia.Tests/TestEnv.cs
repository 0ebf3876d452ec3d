/*
 * Shared test plumbing: a one-time static setup of the log and messages, and a Reset that points
 * the global settings at a fresh temporary folder tree and reads empty masters. It also holds a
 * recursive button finder and a timer that closes message boxes and records their texts. Test
 * parallelization is off for the assembly because these helpers change static settings and rely on
 * Application.OpenForms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TaltaNia.Tests
{
    /// <summary>
    /// テスト用の環境：一時フォルダを設定の各フォルダにし、ログ・メッセージ・マスタを初期化する
    /// </summary>
    internal static class TestEnv
    {
        /// <summary>
        /// Runs once, before TestEnv is first used, so the log and the message dictionary are set
        /// up a single time for all tests.
        /// </summary>
        static TestEnv()
        {
            Log.Initialize();
            Message.CreateMessageDictionary();
        }

        /// <summary>
        /// 新しい一時フォルダを設定し、空のマスタを読み込む（ライセンス認証の後と同じ状態）
        /// </summary>
        public static string Reset()
        {
            // A new GUID-named root on each call keeps each test's files apart from earlier runs.
            string root = Path.Combine(Path.GetTempPath(), "taltania-" + Guid.NewGuid().ToString("N"));
            ConfigData.Settings = new ConfigData();
            ConfigData.Settings.Path.DataFolder = Path.Combine(root, "Data");
            ConfigData.Settings.Path.OnlineFolder = Path.Combine(root, "Online");
            ConfigData.Settings.Path.LicenseFolder = Path.Combine(root, "License");
            Directory.CreateDirectory(ConfigData.Settings.Path.RecDataFolderFullPath);
            Directory.CreateDirectory(ConfigData.Settings.Path.OnlineFolderPath);
            // The relation file paths are set here so that they follow the new data folder.
            Constants.Files.CarCodeRelationFilePath = Path.Combine(ConfigData.Settings.Path.DataFolder, Constants.Files.CARCODE_RELATION_FILENAME);
            Constants.Files.CarCodeRelationDiffConfirmationFilePath = Path.Combine(ConfigData.Settings.Path.DataFolder, Constants.Files.CARCODE_RELATION_DIFF_CONFIRMATION_FILENAME);
            // Reads the four masters from the new, empty folders.
            AdminData.Read();
            CrewData.Read();
            CarData.Read();
            AreaData.Read();
            return root;
        }
    }

    /// <summary>
    /// 画面の部品を探す
    /// </summary>
    internal static class Ui
    {
        /// <summary>表示文字でボタンを押す</summary>
        public static void Click(Control parent, string text)
        {
            // Single fails if no button, or more than one, anywhere under the parent shows this
            // exact text.
            All(parent).OfType<Button>().Single(b => b.Text == text).PerformClick();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Depth-first: each control comes before its children, with no limit on nesting.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }

    /// <summary>
    /// テスト中に開いたメッセージボックスを、指定の文字のボタンで閉じて本文を記録する
    /// </summary>
    internal sealed class DialogCloser : IDisposable
    {
        /// <summary>閉じたメッセージボックスの本文</summary>
        public readonly List<string> Messages = new List<string>();

        /// <summary>
        /// A Windows Forms timer ticks only while this thread pumps messages, for example inside a
        /// modal dialog opened by a click.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 100 };

        public DialogCloser(string button = null)
        {
            timer.Tick += (sender, e) =>
            {
                // Forms are matched by type name and copied to a list first, because clicking a
                // button closes the form and changes OpenForms.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    Type type = form.GetType();
                    // The text and buttons are read from non-public fields of the message box
                    // form.
                    Messages.Add((string)type.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    Button[] buttons = (Button[])type.GetField("buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    // With no button text given, the first non-null button is pressed; otherwise
                    // the first whose text contains the given text is pressed.
                    buttons.Where(b => b != null).First(b => button == null || b.Text.Contains(button)).PerformClick();
                }
            };
            timer.Start();
        }

        /// <summary>指定のメッセージIDのメッセージボックスが表示されたか</summary>
        public bool Showed(string msgID)
        {
            // The hyphen after the code keeps 1015 from matching a longer code that starts with
            // it.
            return Messages.Any(m => m.Contains("メッセージコード:" + msgID + "-"));
        }

        public void Dispose()
        {
            // Disposing the timer stops the polling; the messages recorded so far stay readable.
            timer.Dispose();
        }
    }
}
