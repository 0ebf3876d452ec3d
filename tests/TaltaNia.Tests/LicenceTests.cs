/*
 * Writes licence files with chosen start, end and done dates and PC info, reads them back through
 * LicenseFileManagement, and checks each refusal rule on the result. Every case goes through
 * WriteLicence, which resets the test environment, writes to the same licence file name, and
 * asserts that both the write and the read succeed. Each check therefore starts from a freshly
 * reset setup.
 */
using System;
using System.IO;
using TaltaNia.Data;
using Xunit;

namespace TaltaNia.Tests
{
    /// <summary>
    /// ライセンスの拒否規則（期限切れ、不要にした日あり、他PC、認証番号違い）。作るファイルはどれも通らない。
    /// </summary>
    public class LicenceTests
    {
        /// <summary>
        /// Both I/O steps are asserted here, so a later failure points at the licence rule rather
        /// than at writing or reading the file.
        /// </summary>
        private static LicenseFileManagement WriteLicence(string startDate, string endDate, string doneDate, string pcInfo)
        {
            TestEnv.Reset();
            Directory.CreateDirectory(ConfigData.Settings.Path.LicenseFolderPath);
            LicenseFileData data = new LicenseFileData
            {
                AuthenticateNumber = "1234567890123456",
                StartDate = startDate,
                EndDate = endDate,
                DoneDate = doneDate,
                AuthenticatedUniqPcInfo = pcInfo,
                LicenseFilePath = Path.Combine(ConfigData.Settings.Path.LicenseFolderPath, "L20260101000000" + Constants.Files.Extensions.Lic),
            };
            Assert.Equal(ErrorCode.None, data.WriteLicenseFile().ReturnCode);
            LicenseFileManagement management = new LicenseFileManagement();
            Assert.Equal(ErrorCode.None, management.GetLicenseFileData().ReturnCode);
            return management;
        }

        private static string Day(int days)
        {
            // Dates are relative to today in yyyyMMdd, so Day(-1) is yesterday and the cases keep
            // working whenever they run.
            return DateTime.Today.AddDays(days).ToString("yyyyMMdd");
        }

        [Fact]
        public void ExpiredRetiredAndOtherPcLicencesAreRefused()
        {
            // The end date is yesterday, so the period check fails, and an empty done date counts
            // as absent.
            LicenseFileManagement expired = WriteLicence(Day(-30), Day(-1), "", "");
            Assert.False(expired.IsEnableLicenseDate());
            Assert.False(expired.IsExistDoneDate());

            // The period spans today, so the dates pass, but a done date of yesterday is still
            // reported as present.
            LicenseFileManagement retired = WriteLicence(Day(-1), Day(1), Day(-1), "");
            Assert.True(retired.IsEnableLicenseDate());
            Assert.True(retired.IsExistDoneDate());

            // Only the PC fields matter in this case: stored text exists, and a freshly built
            // PCUniqueInfoData does not match it.
            LicenseFileManagement otherPc = WriteLicence(Day(-30), Day(-1), Day(-2), "OTHER-PC-0001");
            Assert.True(otherPc.IsExistAuthenticatedPcUniqueInfo());
            Assert.False(otherPc.IsMatchAuthenticatedPcUniqueInfo(new PCUniqueInfoData()));
        }

        [Fact]
        public void WrongAuthenticateNumberGives1052()
        {
            LicenseFileManagement management = WriteLicence(Day(-30), Day(-1), Day(-2), "");
            // The refusal returns NotMatching and carries the message ID as its value.
            ReturnValue<string> wrong = management.MatchInputAuthenticateNumber("1111111111111111");
            Assert.Equal(ErrorCode.NotMatching, wrong.ReturnCode);
            Assert.Equal("1052", wrong.Value);
        }

        [Fact]
        public void StartWithALicenceFileStillRefusesOnThisPc()
        {
            // The returned manager is not needed: AuthenticateLicense reads the expired file
            // itself, must fail, and must show exactly one message.
            WriteLicence(Day(-30), Day(-1), "", "");
            using (DialogCloser dialogs = new DialogCloser())
            {
                Assert.NotEqual(ErrorCode.None, new LicenseAuthentication().AuthenticateLicense().ReturnCode);
                Assert.Single(dialogs.Messages);
            }
        }
    }
}
