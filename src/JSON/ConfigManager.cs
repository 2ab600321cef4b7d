/*
 * A static front for loading and saving configs of any class type through JsonConfig<T>. It keeps
 * two caches, one by file path and one by config type. Load and LoadAsync return the cached object
 * for a path when it has type T, so repeated loads share one instance; otherwise they read the
 * file and write a default new T() when it is absent. GetConfig and SaveConfig add the per-type
 * cache, so each BaseConfig type resolves to a single instance until ClearCache.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Config.JSON;

/// <summary>
/// 统一的配置管理器，提供加载、保存、缓存等功能
/// </summary>
public static class ConfigManager
{
    private static readonly ConcurrentDictionary<string, object> _configCache = new();
    private static readonly ConcurrentDictionary<Type, object> _typeConfigCache = new();
    private static readonly object _lock = new();

    #region 核心静态方法

    /// <summary>
    /// 加载或创建配置对象
    /// </summary>
    public static T Load<T>(string path, bool useCache = true) where T : class, new()
    {
        // An entry of another type at the same path is ignored, the file is read again, and the
        // entry is then overwritten.
        if (useCache && _configCache.TryGetValue(path, out var cached) && cached is T typedCached)
            return WithPath(typedCached, path);

        // Returns null only for a missing or blank path; malformed JSON throws out of this method.
        var instance = JsonConfig<T>.Load(path);
        
        // 如果文件不存在，保存默认配置
        if (instance == null)
        {
            instance = new T();
            // The result of this save is ignored, so an unwritable folder still yields a default
            // instance.
            JsonConfig<T>.Save(instance, path);
        }
        
        if (useCache)
            _configCache[path] = instance;
            
        return WithPath(instance, path);
    }

    /// <summary>
    /// 异步加载配置
    /// </summary>
    public static async Task<T> LoadAsync<T>(string path, bool useCache = true) where T : class, new()
    {
        if (useCache && _configCache.TryGetValue(path, out var cached) && cached is T typedCached)
            return WithPath(typedCached, path);

        var config = await JsonConfig<T>.LoadAsync(path);
        if (config == null)
        {
            config = new T();
            await JsonConfig<T>.SaveAsync(config, path);
        }
        
        if (useCache)
            _configCache[path] = config;
            
        return WithPath(config, path);
    }

    /// <summary>
    /// 保存配置对象
    /// </summary>
    public static bool Save<T>(T config, string path, bool updateCache = true) where T : class, new()
    {
        var success = JsonConfig<T>.Save(config, path);
        // The object is cached under its path only when the write succeeded.
        if (success && updateCache)
            _configCache[path] = config;
        return success;
    }

    /// <summary>
    /// 异步保存配置对象
    /// </summary>
    public static async Task<bool> SaveAsync<T>(T config, string path, bool updateCache = true) where T : class, new()
    {
        var success = await JsonConfig<T>.SaveAsync(config, path);
        if (success && updateCache)
            _configCache[path] = config;
        return success;
    }

    /// <summary>
    /// 获取指定类型的配置实例（支持自动路径推断）
    /// </summary>
    public static T GetConfig<T>(string? path = null) where T : BaseConfig, new()
    {
        if (_typeConfigCache.TryGetValue(typeof(T), out var cached) && cached is T typedCached)
            return typedCached;

        lock (_lock)
        {
            // The cache is checked once without the lock and again inside it, so concurrent first
            // calls build only one instance.
            if (_typeConfigCache.TryGetValue(typeof(T), out cached) && cached is T typedCached2)
                return typedCached2;

            // path is used only on the first call for a type; later calls return the cached
            // instance whatever path they pass.
            path ??= GetDefaultConfigPath<T>();
            var config = Load<T>(path);
            config.ConfigPath = path;
            _typeConfigCache[typeof(T)] = config;
            return config;
        }
    }

    /// <summary>
    /// 保存配置到指定路径或ConfigPath
    /// </summary>
    public static bool SaveConfig<T>(T config, string? path = null) where T : BaseConfig, new()
    {
        path ??= config.ConfigPath;
        if (string.IsNullOrEmpty(path))
        {
            path = GetDefaultConfigPath<T>();
            config.ConfigPath = path;
        }
        
        var success = Save(config, path);
        if (success)
            _typeConfigCache[typeof(T)] = config;
            
        return success;
    }

    #endregion

    #region 工具方法

    /// <summary>
    /// 清除所有缓存
    /// </summary>
    public static void ClearCache()
    {
        _configCache.Clear();
        _typeConfigCache.Clear();
    }

    /// <summary>
    /// 记录配置对象的加载路径
    /// </summary>
    private static T WithPath<T>(T config, string path)
    {
        if (config is BaseConfig baseConfig) baseConfig.ConfigPath = path;
        return config;
    }

    private static string GetDefaultConfigPath<T>() where T : BaseConfig, new()
    {
        var typeName = typeof(T).Name.ToLower();
        // Removes the six-character "config" suffix: "appconfig" becomes "app", so the default
        // path is <current dir>/config/app.config.json.
        if (typeName.EndsWith("config")) typeName = typeName[..^6];
        return BaseConfigPath.GetConfigPath(typeName);
    }

    #endregion
}
