/*
 * Names appSettings keys and exposes their current values. AppConfigKeys holds the key strings
 * grouped by subsystem. AppConfigValues mirrors every group with one read-only property per key,
 * and each property calls AppConfig.Get with the matching key string on every access. Nothing is
 * cached, so a value changed through AppConfig.Update or Add shows up on the next read. A key
 * missing from the file reads as an empty string. All values come back as text, and parsing is
 * left to the caller.
 */
namespace Config.App
{
    /// <summary>
    /// 应用程序配置键常量类
    /// </summary>
    public static class AppConfigKeys
    {
        /// <summary>
        /// 数据库相关配置键
        /// </summary>
        public static class DB
        {
            /// <summary>
            /// Keys are static readonly fields rather than consts, so they cannot appear as switch
            /// case labels or attribute arguments. Each string must match the key attribute of its
            /// appSettings entry.
            /// </summary>
            public static readonly string LOCAL_NAME = "DB.LOCAL_NAME";
            public static readonly string BACKUP_TIME = "DB.BACKUP_TIME";
            public static readonly string BACKUP_PATH = "DB.BACKUP_PATH";
        }

        /// <summary>
        /// OPC连接相关配置键
        /// </summary>
        public static class OPC
        {
            /// <summary>
            /// Most groups prefix their keys with the group name and a dot, as in OPC.HOST.
            /// </summary>
            public static readonly string HOST = "OPC.HOST";
            public static readonly string PASSWORD = "OPC.PASSWORD";
            public static readonly string USERNAME = "OPC.USERNAME";
            public static readonly string NODE_PREFIX = "OPC.NODE_PREFIX";
        }

        /// <summary>
        /// FTP连接相关配置键
        /// </summary>
        public static class FTP
        {
            /// <summary>
            /// FTP keys carry the prefix Connection.FTP rather than FTP, so entries in the
            /// configuration file must use that full form.
            /// </summary>
            public static readonly string HOST = "Connection.FTP.HOST";
            public static readonly string USERNAME = "Connection.FTP.USERNAME";
            public static readonly string PASSWORD = "Connection.FTP.PASSWORD";
        }

        /// <summary>
        /// 系统相关配置键
        /// </summary>
        public static class SYS
        {
            /// <summary>
            /// AUTO_LOGIN and the USE_ keys are stored as text like any other setting; no type is
            /// attached to them here.
            /// </summary>
            public static readonly string AUTO_LOGIN = "SYS.AUTO_LOGIN";
            public static readonly string TITLE = "SYS.TITLE";
            public static readonly string DATA_DIR = "SYS.DATA_DIR";
            public static readonly string HELP_PATH = "SYS.HELP_PATH";
            /// <summary>
            /// DETECT_INTERVAL exists in several groups with different key strings, so each
            /// subsystem's interval is a separate setting.
            /// </summary>
            public static readonly string DETECT_INTERVAL = "SYS.DETECT_INTERVAL";
            public static readonly string USE_BOS = "SYS.USE_BOS";
            public static readonly string USE_FTP = "SYS.USE_FTP";
            public static readonly string USE_OPC = "SYS.USE_OPC";
            public static readonly string STORAGE_LIMIT = "SYS.STORAGE_LIMIT";
            public static readonly string REMOTE_FOLDER = "SYS.REMOTE_FOLDER";
        }

        /// <summary>
        /// 焊点配置相关配置键
        /// </summary>
        public static class GLUE
        {
            /// <summary>
            /// GLUE.DATA_DIR is a separate key from SYS.DATA_DIR, even though the field names
            /// match.
            /// </summary>
            public static readonly string DATA_DIR = "GLUE.DATA_DIR";
        }

        /// <summary>
        /// PLC相关配置键
        /// </summary>
        public static class PLC
        {
            /// <summary>
            /// RACK and SLOT are plain key strings. A numeric read goes through
            /// AppConfig.Get&lt;int&gt;, which yields the default for empty or unparsable text.
            /// </summary>
            public static readonly string IP = "PLC.IP";
            public static readonly string TYPE = "PLC.TYPE";
            public static readonly string RACK = "PLC.RACK";
            public static readonly string SLOT = "PLC.SLOT";
        }

        /// <summary>
        /// BOS系统相关配置键
        /// </summary>
        public static class BOS
        {
            /// <summary>
            /// BOS keys use the mixed-case prefix Biz.Bos instead of the BOS group name.
            /// </summary>
            public static readonly string DATABASE = "Biz.Bos.DATABASE";
            public static readonly string USERNAME = "Biz.Bos.USERNAME";
            public static readonly string PASSWORD = "Biz.Bos.PASSWORD";
            public static readonly string PROCESSNAME = "Biz.Bos.PROCESSNAME";
            public static readonly string DETECT_INTERVAL = "Biz.Bos.DETECT_INTERVAL";
        }

        /// <summary>
        /// DCE系统相关配置键
        /// </summary>
        public static class DCE
        {
            /// <summary>
            /// DCE keys follow the plain group-name prefix, unlike the FTP and BOS groups.
            /// </summary>
            public static readonly string HOST = "DCE.HOST";
            public static readonly string DATABASE = "DCE.DATABASE";
            public static readonly string USERNAME = "DCE.USERNAME";
            public static readonly string PASSWORD = "DCE.PASSWORD";
            public static readonly string DETECT_INTERVAL = "DCE.DETECT_INTERVAL";
        }

        /// <summary>
        /// 炉台数据采集相关配置键
        /// </summary>
        public static class STUD
        {
            /// <summary>
            /// STUD, PROJ and SPOT each hold only an interval key, and each resolves to its own
            /// setting.
            /// </summary>
            public static readonly string DETECT_INTERVAL = "STUD.DETECT_INTERVAL";
        }

        /// <summary>
        /// 项目数据采集相关配置键
        /// </summary>
        public static class PROJ
        {
            public static readonly string DETECT_INTERVAL = "PROJ.DETECT_INTERVAL";
        }

        /// <summary>
        /// 焊点数据采集相关配置键
        /// </summary>
        public static class SPOT
        {
            public static readonly string DETECT_INTERVAL = "SPOT.DETECT_INTERVAL";
        }
    }

    /// <summary>
    /// 应用程序配置值快捷访问类
    /// </summary>
    public static class AppConfigValues
    {
        /// <summary>
        /// 数据库配置值快捷访问
        /// </summary>
        public static class DB
        {
            /// <summary>
            /// Each property is a getter body, not a stored field, so every access looks the key up
            /// again through AppConfig.Get.
            /// </summary>
            public static string LOCAL_NAME => AppConfig.Get(AppConfigKeys.DB.LOCAL_NAME);
            public static string BACKUP_TIME => AppConfig.Get(AppConfigKeys.DB.BACKUP_TIME);
            public static string BACKUP_PATH => AppConfig.Get(AppConfigKeys.DB.BACKUP_PATH);
        }

        /// <summary>
        /// OPC配置值快捷访问
        /// </summary>
        public static class OPC
        {
            /// <summary>
            /// Property order differs from AppConfigKeys.OPC, but each property still reads the key
            /// of the same name.
            /// </summary>
            public static string HOST => AppConfig.Get(AppConfigKeys.OPC.HOST);
            public static string USERNAME => AppConfig.Get(AppConfigKeys.OPC.USERNAME);
            public static string PASSWORD => AppConfig.Get(AppConfigKeys.OPC.PASSWORD);
            public static string NODE_PREFIX => AppConfig.Get(AppConfigKeys.OPC.NODE_PREFIX);
        }

        /// <summary>
        /// FTP配置值快捷访问
        /// </summary>
        public static class FTP
        {
            /// <summary>
            /// These read the Connection.FTP keys. A blank value cannot be told apart from an
            /// absent key, because both return an empty string.
            /// </summary>
            public static string HOST => AppConfig.Get(AppConfigKeys.FTP.HOST);
            public static string USERNAME => AppConfig.Get(AppConfigKeys.FTP.USERNAME);
            public static string PASSWORD => AppConfig.Get(AppConfigKeys.FTP.PASSWORD);
        }

        /// <summary>
        /// 系统配置值快捷访问
        /// </summary>
        public static class SYS
        {
            /// <summary>
            /// These flags return raw text. For a boolean,
            /// AppConfig.Get&lt;bool&gt;(AppConfigKeys.SYS.USE_FTP, false) parses "true" to true
            /// and turns empty or unparsable text into false.
            /// </summary>
            public static string AUTO_LOGIN => AppConfig.Get(AppConfigKeys.SYS.AUTO_LOGIN);
            public static string TITLE => AppConfig.Get(AppConfigKeys.SYS.TITLE);
            public static string DATA_DIR => AppConfig.Get(AppConfigKeys.SYS.DATA_DIR);
            public static string HELP_PATH => AppConfig.Get(AppConfigKeys.SYS.HELP_PATH);
            /// <summary>
            /// The interval comes back as text.
            /// AppConfig.Get&lt;int&gt;(AppConfigKeys.SYS.DETECT_INTERVAL, 5) returns 5 when the
            /// entry is empty or reads "abc".
            /// </summary>
            public static string DETECT_INTERVAL => AppConfig.Get(AppConfigKeys.SYS.DETECT_INTERVAL);
            public static string USE_BOS => AppConfig.Get(AppConfigKeys.SYS.USE_BOS);
            public static string USE_FTP => AppConfig.Get(AppConfigKeys.SYS.USE_FTP);
            public static string USE_OPC => AppConfig.Get(AppConfigKeys.SYS.USE_OPC);
            public static string STORAGE_LIMIT => AppConfig.Get(AppConfigKeys.SYS.STORAGE_LIMIT);
            public static string REMOTE_FOLDER => AppConfig.Get(AppConfigKeys.SYS.REMOTE_FOLDER);
        }
        /// <summary>
        /// 焊点配置值快捷访问
        /// </summary>
        public static class GLUE
        {
            /// <summary>
            /// Reads GLUE.DATA_DIR, which is independent of SYS.DATA_DIR above.
            /// </summary>
            public static string DATA_DIR => AppConfig.Get(AppConfigKeys.GLUE.DATA_DIR);
        }

        /// <summary>
        /// PLC配置值快捷访问
        /// </summary>
        public static class PLC
        {
            public static string IP => AppConfig.Get(AppConfigKeys.PLC.IP);
            public static string TYPE => AppConfig.Get(AppConfigKeys.PLC.TYPE);
            public static string RACK => AppConfig.Get(AppConfigKeys.PLC.RACK);
            public static string SLOT => AppConfig.Get(AppConfigKeys.PLC.SLOT);
        }

        /// <summary>
        /// BOS配置值快捷访问
        /// </summary>
        public static class BOS
        {
            /// <summary>
            /// Reads the Biz.Bos keys. A missing BOS entry yields an empty string, never null.
            /// </summary>
            public static string DATABASE => AppConfig.Get(AppConfigKeys.BOS.DATABASE);
            public static string USERNAME => AppConfig.Get(AppConfigKeys.BOS.USERNAME);
            public static string PASSWORD => AppConfig.Get(AppConfigKeys.BOS.PASSWORD);
            public static string PROCESSNAME => AppConfig.Get(AppConfigKeys.BOS.PROCESSNAME);
            public static string DETECT_INTERVAL => AppConfig.Get(AppConfigKeys.BOS.DETECT_INTERVAL);
        }

        /// <summary>
        /// DCE配置值快捷访问
        /// </summary>
        public static class DCE
        {
            public static string HOST => AppConfig.Get(AppConfigKeys.DCE.HOST);
            public static string DATABASE => AppConfig.Get(AppConfigKeys.DCE.DATABASE);
            public static string USERNAME => AppConfig.Get(AppConfigKeys.DCE.USERNAME);
            public static string PASSWORD => AppConfig.Get(AppConfigKeys.DCE.PASSWORD);
            public static string DETECT_INTERVAL => AppConfig.Get(AppConfigKeys.DCE.DETECT_INTERVAL);
        }

        /// <summary>
        /// 炉台数据采集配置值快捷访问
        /// </summary>
        public static class STUD
        {
            public static string DETECT_INTERVAL => AppConfig.Get(AppConfigKeys.STUD.DETECT_INTERVAL);
        }

        /// <summary>
        /// 项目数据采集配置值快捷访问
        /// </summary>
        public static class PROJ
        {
            public static string DETECT_INTERVAL => AppConfig.Get(AppConfigKeys.PROJ.DETECT_INTERVAL);
        }

        /// <summary>
        /// 焊点数据采集配置值快捷访问
        /// </summary>
        public static class SPOT
        {
            /// <summary>
            /// Like the STUD and PROJ properties, this returns the raw interval text for its own
            /// group.
            /// </summary>
            public static string DETECT_INTERVAL => AppConfig.Get(AppConfigKeys.SPOT.DETECT_INTERVAL);
        }
    }
}
