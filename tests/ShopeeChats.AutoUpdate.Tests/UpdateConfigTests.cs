/*
 * Tests how UpdateConfig reads and writes update settings XML. ServerXml is a settings document
 * with two file entries, and UpdateManagerTests also uses it. AssertServerSettings checks a parsed
 * result against it. The theory covers a valid file, a missing file and unparseable content; the
 * last two are expected to give version "1.0" and no description. The fact saves a settings object
 * and reads it back through GetSettings(null).
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace ShopeeChats.AutoUpdate.Tests
{
    public class UpdateConfigTests
    {
        /// <summary>
        /// The repeated UpdateFileList elements have no wrapper, and each is expected to become one
        /// list entry in document order.
        /// </summary>
        internal const string ServerXml = "<UpdateSettings><Version>2.0</Version><Description>新版本</Description>"
            + "<UpdateFileList><FileName>a</FileName><Folder>lib</Folder><FileUrl>http://update.example/a</FileUrl></UpdateFileList>"
            + "<UpdateFileList><FileName>b</FileName><Folder>plugins</Folder><FileUrl>http://update.example/b</FileUrl></UpdateFileList>"
            + "</UpdateSettings>";

        internal static void AssertServerSettings(UpdateSettings settings)
        {
            // Joining the values into one string lets a single assertion show every field when it
            // fails.
            Assert.Equal("2.0 新版本", settings.Version + " " + settings.Description);
            Assert.Equal(new[] { "a lib http://update.example/a", "b plugins http://update.example/b" },
                settings.UpdateFileList.Select(f => f.FileName + " " + f.Folder + " " + f.FileUrl));
        }

        [Theory]
        [InlineData(ServerXml)]
        [InlineData(null)]
        [InlineData("not xml")]
        public void GetSettingsReadsFileOrGivesDefaults(string content)
        {
            string fileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // A null content leaves the random path unwritten, so that case reads a file that does
            // not exist.
            if (content != null)
            {
                File.WriteAllText(fileName, content);
            }
            UpdateSettings settings = UpdateConfig.GetSettings(fileName);
            if (content == ServerXml)
            {
                AssertServerSettings(settings);
                return;
            }
            Assert.Equal("1.0", settings.Version);
            Assert.Null(settings.Description);
        }

        [Fact]
        public void SaveSettingsWritesUpdateVerBesideProgram()
        {
            UpdateSettings data = new UpdateSettings() { Version = "3.1" };
            data.UpdateFileList = new List<UpdateFile>() { new UpdateFile() { FileName = "c" } };
            UpdateConfig.SaveSettings(data);
            // No path is passed to either call, so the null path is expected to read the same file
            // SaveSettings just wrote.
            UpdateSettings saved = UpdateConfig.GetSettings(null);
            Assert.Equal("3.1", saved.Version);
            Assert.Equal("c", Assert.Single(saved.UpdateFileList).FileName);
        }
    }
}
