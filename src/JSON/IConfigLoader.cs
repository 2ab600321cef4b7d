namespace Config.JSON;

using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// 多配置加载器接口
/// </summary>
/// <typeparam name="T">配置类型</typeparam>
public interface IConfigLoader<T> where T : BaseConfig, new()
{
    /// <summary>
    /// 加载指定配置文件
    /// </summary>
    /// <param name="filePath">配置文件路径</param>
    /// <param name="mode">加载模式</param>
    /// <returns>加载后的配置对象</returns>
    T LoadFile(string filePath, LoadMode mode);

    /// <summary>
    /// 异步加载指定配置文件
    /// </summary>
    /// <param name="filePath">配置文件路径</param>
    /// <returns>加载后的配置对象</returns>
    Task<T> LoadFileAsync(string filePath, LoadMode mode);

    /// <summary>
    /// 保存配置到指定路径
    /// </summary>
    /// <param name="config">要保存的配置对象</param>
    /// <param name="filePath">目标文件路径</param>
    void SaveConfig(T config, string filePath);

    /// <summary>
    /// 异步保存配置到指定路径
    /// </summary>
    /// <param name="config">要保存的配置对象</param>
    /// <param name="filePath">目标文件路径</param>
    /// <returns>异步任务</returns>
    Task SaveConfigAsync(T config, string filePath);

    /// <summary>
    /// 根据名称查找配置
    /// </summary>
    /// <param name="name">配置名称</param>
    /// <returns>匹配名称的配置对象</returns>
    T GetConfig(string name);

    /// <summary>
    /// 获取所有配置列表
    /// </summary>
    /// <returns>配置对象列表</returns>
    List<T> GetConfigs();

    /// <summary>
    /// 添加或更新配置
    /// </summary>
    /// <param name="config">配置对象</param>
    /// <param name="mode">更新模式（默认为混合模式）</param>
    void SetConfig(T config, LoadMode mode = LoadMode.Merge);

    /// <summary>
    /// 按名称删除配置
    /// </summary>
    /// <param name="name">要删除的配置名称</param>
    void RemoveConfig(string name);

    /// <summary>
    /// 清空所有配置
    /// </summary>
    void ClearConfig();
}
