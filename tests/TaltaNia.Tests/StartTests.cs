/*
 * Starts a copy of the program under mono in an otherwise empty folder with the admin boot switch.
 * From its log and files, the first test checks that it writes default settings and empty master
 * files, then stops at the licence form without opening the main menu. A second test shows the
 * debug window from a thread with no synchronization context and checks that texts added right
 * after the request appear in order and that a close request hides the form.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace TaltaNia.Tests
{
    /// <summary>
    /// 起動：/AdminBoot で設定・マスタを作成し、ライセンスがなければ拒否する
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void AdminBootWithoutLicenceRefusesAfterCreatingDefaults()
        {
            // 新規インストールと同じく、exeだけを置いたフォルダで起動する
            string dir = Path.Combine(Path.GetTempPath(), "taltania-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(typeof(Program).Assembly.Location, Path.Combine(dir, "TaltaNia.exe"));
            ProcessStartInfo psi = new ProcessStartInfo("mono", "TaltaNia.exe /AdminBoot") { WorkingDirectory = dir, UseShellExecute = false };
            // Lets mono resolve Windows-style paths regardless of letter case and separator.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";

            string log = string.Empty;
            using (Process process = Process.Start(psi))
            {
                // 拒否のメッセージボックスが出るまで待ち、プログラムを終わらせる
                for (int i = 0; i < 600 && !log.Contains("Show start."); i++)
                {
                    Thread.Sleep(100);
                    string logFile = Directory.Exists(Path.Combine(dir, "Log")) ? Directory.GetFiles(Path.Combine(dir, "Log"), "DigiUserSoft_*").FirstOrDefault() : null;
                    log = logFile == null ? string.Empty : Encoding.UTF8.GetString(File.ReadAllBytes(logFile));
                }
                // The process is killed once that line is seen or the minute runs out.
                process.Kill();
            }

            Assert.Contains("Show start. [\"\"9999\"\", LisenceAuthenticateForm", log);
            Assert.True(File.Exists(Path.Combine(dir, "TaltaNia.xml")));
            // The drive-letter data path is expected as a folder named C: inside the working
            // folder.
            string dataFolder = Path.Combine(dir, "C:", "ExampleVendor", "TaltaNia", "TaltaNiaData");
            foreach (string master in new[] { "Admin.csv", "Crew.csv", "Car.csv", "Area.csv" })
            {
                // FileInfo.Length throws if the file is missing, so this also checks that each
                // master was created, and that it is empty.
                Assert.Equal(0, new FileInfo(Path.Combine(dataFolder, master)).Length);
            }
            Assert.DoesNotContain("MainMenuForm", log);
        }

        [Fact]
        public async Task DebugWindowShowsTextsAddedRightAfterItOpensAndCloses()
        {
            // マーカーファイルがある場合と同じく表示を有効にする
            var window = new DebugWindow();
            typeof(DebugWindow).GetProperty("isDebugWindowShow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window, true);
            // アプリと同じく、待ち合わせ先（SynchronizationContext）のないスレッドから表示を要求する
            await Task.Run(() => window.DebugWindowShowRequest());
            window.DebugWindowSet("a");
            window.DebugWindowSet("b");

            // The form comes from a private field; its text is read through Invoke so the read
            // runs on the form's own thread.
            var form = (DebugWindowForm)typeof(DebugWindow).GetField("debugWindowForm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
            // Both texts must appear, in order, within 5 s.
            Assert.True(SpinWait.SpinUntil(() => (string)form.Invoke((Func<string>)(() => form.MessageBox.Text)) == "ab", 5000));
            window.DebugWindowCloseRequest();
            Assert.True(SpinWait.SpinUntil(() => !form.Visible, 5000));
        }
    }
}
