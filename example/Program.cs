/*
 * Compares the local update settings with the server's. When the version strings differ, it
 * downloads every listed file into its folder under the program directory. It then saves the
 * server settings locally, so the next run sees the new version, and logs the update.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ShopeeChats.AutoUpdate.Example
{
    /// <summary>
    /// 检查更新并下载新版本的示例
    /// </summary>
    class Program
    {
        static void Main()
        {
            UpdateSettings localSet = UpdateConfig.GetSettings(null);
            UpdateManager manager = new UpdateManager();
            UpdateSettings serverSet = manager.GetSeverVersion();
            Console.WriteLine("本地版本:" + localSet.Version);
            Console.WriteLine("服务器版本:" + serverSet.Version + "," + serverSet.Description);
            // This is plain string inequality, so any difference triggers the download, even an
            // older server version.
            if (localSet.Version != serverSet.Version)
            {
                foreach (UpdateFile file in serverSet.UpdateFileList)
                {
                    string folder = Path.Combine(Application.StartupPath, file.Folder);
                    // CreateDirectory does nothing if the folder exists, so the download always
                    // has a target folder.
                    Directory.CreateDirectory(folder);
                    manager.DownFile(file.FileUrl, Path.Combine(folder, file.FileName));
                }
                UpdateConfig.SaveSettings(serverSet);
                manager.WriteLog("已更新到版本" + serverSet.Version);
            }
        }
    }
}
