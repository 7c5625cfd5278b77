/*
 * Gets the server's update settings by downloading UpdateVer.xml into a local temp folder and
 * parsing it with UpdateConfig.GetSettings. Download and lookup failures are appended to
 * log\UpdateLog.txt under the startup folder rather than thrown.
 */
using System;
using System.IO;
using System.Net;
using Microsoft.Win32;
using System.Windows.Forms;
 

namespace ShopeeChats.AutoUpdate
{
    /// <summary>
    /// 更新管理
    /// </summary>
    public class UpdateManager
    {
        /// <summary>
        /// Remote location of the server's settings file, downloaded by GetSeverVersion.
        /// </summary>
        string updateConfigUrl = "http://update.example/files/UpdateVer.xml";

        public void DownFile(String fileUrl, String localFilename)
        {
            try
            {
                WebClient webc2 = new System.Net.WebClient();
                webc2.DownloadFile(fileUrl, localFilename);
                webc2.Dispose();
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so callers cannot tell a failed download from a
                // successful one.
                WriteLog("下载文件失败:" + ex.ToString() + string.Format(";fileUrl={0},localFilename={1}", fileUrl, localFilename));
            }
        }


        /// <summary>
        /// 获取服务器版本
        /// </summary>
        public UpdateSettings GetSeverVersion()
        {
            try
            {

                string tempPath = Application.StartupPath;
                if (tempPath.ToLower().IndexOf("update") > -1)
                {
                    tempPath += @"\temp";
                }
                else
                {
                    tempPath += @"\update\temp";
                }
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
                string fileXml = tempPath + "\\UpdateVer.xml";
                // If the download fails, GetSettings reads any file already at this path, or
                // returns default settings when there is none.
                DownFile(updateConfigUrl, fileXml);
                UpdateSettings serverSet = UpdateConfig.GetSettings(fileXml);
                return serverSet;
            }
            catch (Exception ex)
            {
                WriteLog("获取服务器版本失败:" + ex.ToString());
                // Fallback used when building the temp path throws, with version "1.0" like a
                // default UpdateSettings.
                return new UpdateSettings() { Version = "1.0", Description = "初始版本" };
            }
        }

        public void WriteLog(string loginfo)
        {
            string logPath = Application.StartupPath + @"\log";
            if (!System.IO.Directory.Exists(logPath))
            {
                System.IO.Directory.CreateDirectory(logPath);
            }
            // The true argument appends, so each entry adds a line prefixed with the local time.
            using (StreamWriter writer = new StreamWriter(System.IO.Path.Combine(logPath, "UpdateLog.txt"), true))
            {
                writer.WriteLine(DateTime.Now.ToString() + ":" + loginfo);
                writer.Close();
            }
        }


    }
}
