/*
 * Holds the version, description and file list that are read from and written to UpdateVer.xml.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ShopeeChats.AutoUpdate
{
    /// <summary>
    /// 代表一个升级实体
    /// </summary>
    public class UpdateSettings
    {

        /// <summary>
        /// 软件版本号 
        /// </summary>
        [XmlElement]
        public string Version { get { return _version; } set { _version = value; } }
        /// <summary>
        /// A new instance reports "1.0", which is the value returned when the settings cannot be
        /// read.
        /// </summary>
        private string _version = "1.0";

        private string _description;
        [XmlElement]
        public string Description { get { return _description; } set { _description = value; } }

        /// <summary>
        /// 更新程序集
        /// </summary>
        [XmlElement]
        public List<UpdateFile> UpdateFileList { get; set; }


    }
}
