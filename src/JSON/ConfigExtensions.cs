/*
 * Adds file-backed load, save, reload and copy helpers to any BaseConfig, all routed through
 * ConfigManager and its per-path object cache. The ConfigPath set by LoadOrCreate becomes the
 * default path for later save and reload calls.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Config.JSON;

public static class ConfigExtensions
{
    /// <summary>
    /// 加载配置文件，如果文件不存在则自动创建并保存
    /// </summary>
    public static T LoadOrCreate<T>(this T config, string path) where T : BaseConfig, new()
    {
        // This is set first so the save in the catch branch and later SaveToFile calls have a
        // path.
        config.ConfigPath = path;
        
        try
        {
            var loadedConfig = ConfigManager.Load<T>(path, true);
            // ConfigManager.Load writes a default file when none exists, so the catch runs only
            // when loading throws, for example on malformed JSON. In that case the current values
            // overwrite the file.
            config.Merge(loadedConfig);
            return config;
        }
        catch
        {
            ConfigManager.Save(config, path);
            return config;
        }
    }

    /// <summary>
    /// 保存配置到指定路径或ConfigPath
    /// </summary>
    public static bool SaveToFile<T>(this T config, string path = null) where T : BaseConfig, new()
    {
        // Only null falls back to ConfigPath; an explicit empty string still throws below.
        path ??= config.ConfigPath;
        if (string.IsNullOrEmpty(path))
            throw new ArgumentException("配置文件路径不能为空");

        return ConfigManager.Save(config, path);
    }

    /// <summary>
    /// 异步保存配置到指定路径或ConfigPath
    /// </summary>
    public static Task<bool> SaveToFileAsync<T>(this T config, string path = null) where T : BaseConfig, new()
    {
        path ??= config.ConfigPath;
        if (string.IsNullOrEmpty(path))
            throw new ArgumentException("配置文件路径不能为空");

        return ConfigManager.SaveAsync(config, path);
    }

    /// <summary>
    /// 从文件重新加载配置
    /// </summary>
    public static T UpdateFromFile<T>(this T config, string path = null) where T : BaseConfig, new()
    {
        path ??= config.ConfigPath;
        if (string.IsNullOrEmpty(path))
            throw new ArgumentException("配置文件路径不能为空");

        try
        {
            // This bypasses the cache. A missing file is still created with defaults by
            // ConfigManager.Load, and those defaults are merged in.
            var loadedConfig = ConfigManager.Load<T>(path, false);
            config.Merge(loadedConfig);
        }
        catch
        {
            // 忽略加载错误，使用当前配置
        }
        
        return config;
    }
    
    /// <summary>
    /// 深度拷贝配置对象
    /// </summary>
    public static T DeepCopy<T>(this T config) where T : BaseConfig, new()
    {
        return (T)config.Clone();
    }

    /// <summary>
    /// 通用属性设置方法，包含属性变更通知
    /// </summary>
    public static bool SetProperty<T, TConfig>(this TConfig config, ref T field, T value, 
        [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        where TConfig : BaseConfig, new()
    {
        // Equal values return false and raise no event; CallerMemberName fills propertyName with
        // the calling property's name.
        if (EqualityComparer<T>.Default.Equals(field, value)) return false;
        
        field = value;
        config.OnPropertyChanged(propertyName);
        return true;
    }
}
