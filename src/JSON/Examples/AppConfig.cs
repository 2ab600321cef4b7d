/*
 * A sample config with key "app". Its setters go through SetProperty, so assigning an equal value
 * raises no change event, and IsValid rejects an empty AppName or a MaxConnections below 1.
 */
using System;
using Newtonsoft.Json;

namespace Config.JSON.Examples;

/// <summary>
/// 应用程序配置示例
/// </summary>
public class AppConfig : BaseConfig
{
    public override string Key => "app";
    public override string Type => "AppConfig";

    private string _appName = "默认应用";
    private int _maxConnections = 10;
    private bool _debugMode = false;
    /// <summary>
    /// Set when the object is constructed, so a loaded JSON file without this field keeps that
    /// construction time.
    /// </summary>
    private DateTime _lastModified = DateTime.Now;

    /// <summary>
    /// 应用程序名称
    /// </summary>
    public string AppName
    {
        get => _appName;
        set => this.SetProperty(ref _appName, value);
    }

    /// <summary>
    /// 最大连接数
    /// </summary>
    public int MaxConnections
    {
        get => _maxConnections;
        set => this.SetProperty(ref _maxConnections, value);
    }

    /// <summary>
    /// 调试模式开关
    /// </summary>
    public bool DebugMode
    {
        get => _debugMode;
        set => this.SetProperty(ref _debugMode, value);
    }

    /// <summary>
    /// 最后修改时间
    /// </summary>
    public DateTime LastModified
    {
        get => _lastModified;
        set => this.SetProperty(ref _lastModified, value);
    }

    public override bool IsValid()
    {
        // Example: with MaxConnections 0 this returns false, so ConfigLoader.LoadFile logs the
        // file as invalid and returns null.
        return !string.IsNullOrEmpty(AppName) && MaxConnections > 0;
    }
}
