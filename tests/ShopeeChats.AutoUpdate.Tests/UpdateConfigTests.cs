using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace ShopeeChats.AutoUpdate.Tests
{
    /// <summary>
    /// 本地升级配置的读取与保存
    /// </summary>
    public class UpdateConfigTests
    {
        internal const string ServerXml = "<UpdateSettings><Version>2.0</Version><Description>新版本</Description>"
            + "<UpdateFileList><FileName>a.dll</FileName><Folder>lib</Folder><FileUrl>http://update.example/a.dll</FileUrl></UpdateFileList>"
            + "<UpdateFileList><FileName>b.dll</FileName><Folder>plugins</Folder><FileUrl>http://update.example/b.dll</FileUrl></UpdateFileList>"
            + "</UpdateSettings>";

        internal static void AssertServerSettings(UpdateSettings settings)
        {
            Assert.Equal("2.0 新版本", settings.Version + " " + settings.Description);
            Assert.Equal(new[] { "a.dll lib http://update.example/a.dll", "b.dll plugins http://update.example/b.dll" },
                settings.UpdateFileList.Select(f => f.FileName + " " + f.Folder + " " + f.FileUrl));
        }

        [Theory]
        [InlineData(ServerXml)]
        [InlineData(null)]
        [InlineData("not xml")]
        public void GetSettingsReadsFileOrGivesDefaults(string content)
        {
            string fileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            if (content != null)
            {
                File.WriteAllText(fileName, content);
            }
            UpdateSettings settings = UpdateConfig.GetSettings(fileName);
            if (content == ServerXml)
            {
                AssertServerSettings(settings);
            }
            else
            {
                Assert.Equal("1.0", settings.Version);
                Assert.Null(settings.Description);
            }
        }

        [Fact]
        public void SaveSettingsWritesUpdateVerBesideProgram()
        {
            UpdateSettings data = new UpdateSettings() { Version = "3.1" };
            data.UpdateFileList = new List<UpdateFile>() { new UpdateFile() { FileName = "c.dll" } };
            UpdateConfig.SaveSettings(data);
            UpdateSettings saved = UpdateConfig.GetSettings(null);
            Assert.Equal("3.1", saved.Version);
            Assert.Equal("c.dll", Assert.Single(saved.UpdateFileList).FileName);
        }
    }
}
