/*
 * Loads and saves update settings as XML with XmlSerializer, using UpdateVer.xml in the
 * application's startup folder by default.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;

namespace ShopeeChats.AutoUpdate
{
    /// <summary>
    /// 升级配置类
    /// </summary>
    public class UpdateConfig
    {
        public static UpdateSettings GetSettings(string fileName)
        {
            UpdateSettings result = null;
            XmlSerializer ser = new XmlSerializer(typeof(UpdateSettings));
            try
            {
                // A null or empty name falls back to the default file, so callers can pass nothing
                // to read the local settings.
                if (string.IsNullOrEmpty(fileName))
                {
                    fileName = Path.Combine(Application.StartupPath, "UpdateVer.xml");
                }
                using (FileStream fsSource = new FileStream(fileName, FileMode.Open))
                {
                    result = (UpdateSettings)ser.Deserialize(fsSource);
                    fsSource.Close();
                }
            }
            catch (Exception)
            {
                // Any failure, such as a missing file or malformed XML, yields a fresh
                // UpdateSettings with Version "1.0", so this method never returns null.
                result = new UpdateSettings();
            }
            return result;

        }

        public static void SaveSettings(UpdateSettings data)
        {
            string filename = Path.Combine(Application.StartupPath, "UpdateVer.xml");
            XmlSerializer ser = new XmlSerializer(typeof(UpdateSettings));
            // FileMode.Create overwrites an existing file, and there is no catch here, so I/O
            // errors reach the caller.
            FileStream myFilestream = new FileStream(filename, FileMode.Create);
            ser.Serialize(myFilestream, data);
            myFilestream.Close();
        }


    }
}
