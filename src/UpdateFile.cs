using System.Xml.Serialization;

namespace ShopeeChats.AutoUpdate
{
    /// <summary>
    /// 更新程序集
    /// </summary>
    public class UpdateFile
    {

        /// <summary>
        /// 程序集名称
        /// </summary>
        [XmlElement]
        public string FileName { get; set; }

        /// <summary>
        /// 放置文件夹
        /// </summary>
        [XmlElement]
        public string Folder { get; set; }

        /// <summary>
        /// 程序集下载地址
        /// </summary>
        [XmlElement]
        public string FileUrl { get; set; }

    }
}
