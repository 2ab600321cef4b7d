using Newtonsoft.Json;

namespace Config.JSON
{
    /// <summary>
    /// 配置加载模式
    /// </summary>
    public enum LoadMode
    {
        /// <summary>
        /// 覆盖（用文件内容覆盖对象内容）
        /// </summary>
        Override,

        /// <summary>
        /// 合并（文件内容补充到对象的空白字段）
        /// </summary>
        Merge,

        /// <summary>
        /// 忽略（不使用文件内容）
        /// </summary>
        Ignore
    }
}
