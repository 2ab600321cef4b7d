/*
 * Keeps configs of one type keyed by their Key, each optionally paired with a file path, and moves
 * them between those dictionaries and JSON files. LoadFile and LoadFolder parse, check IsValid and
 * insert through SetConfig, whose LoadMode decides what happens when the key already exists.
 * SaveFile writes each config that has a recorded path. EnableHotReload watches a folder and
 * matches changed or deleted file paths against the recorded ones to merge, add or remove configs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Config.JSON;

/// <summary>
/// Holds configs and their file paths by Key (both case-insensitive); the two dictionaries have
/// separate locks.
/// </summary>
public class ConfigLoader<T> : IConfigLoader<T> where T : BaseConfig, new()
{
    /// <summary>
    /// Each dictionary has its own lock. Most methods take them one at a time, but the hot-reload
    /// handlers nest the config lock inside the path lock.
    /// </summary>
    private readonly object _configDictLock = new();
    private readonly object _configPathDictLock = new();
    private readonly Dictionary<string, T> _configDict = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, string> _configPathDict = new(StringComparer.OrdinalIgnoreCase);
    private FileSystemWatcher? _fileWatcher;
    private bool _hotReloadEnabled;

    /// <summary>
    /// Raised on a watcher thread while the path lock is held. It receives the newly parsed object,
    /// not the stored instance it may have been merged into.
    /// </summary>
    public event EventHandler<T>? OnConfigReloaded;
    #region Get

    public T? GetConfig(string name)
    {
        lock (_configDictLock)
        {
            return _configDict.GetValueOrDefault(name);
        }
    }

    public List<T> GetConfigs()
    {
        lock (_configDictLock)
        {
            // Returns a snapshot list, so later adds or removes do not change it.
            return _configDict.Values.ToList();
        }
    }

    public T? FirstOrDefaultConfig()
    {
        lock (_configDictLock)
        {
            if (_configDict.Count <= 0) return null;
            return _configDict.Values.FirstOrDefault();
        }
    }

    public string GetConfigFilePath(string name)
    {
        lock (_configPathDictLock)
        {
            // A missing key gives an empty string rather than null, which SaveFile relies on to
            // skip configs that have no file.
            return _configPathDict.GetValueOrDefault(name) ?? string.Empty;
        }
    }

    public bool IsEmpty()
    {
        lock (_configDictLock)
        {
            return _configDict.Count == 0;
        }
    }

    #endregion

    #region Load.Save

    /// <summary>
    /// Load config files from folder path，eg. config folder
    /// </summary>
    /// <param name="folderPath"></param>
    /// <param name="fileExt"></param>
    public void LoadFolder(string folderPath, string fileExt = "json", LoadMode mode = LoadMode.Merge)
    {
        if (string.IsNullOrWhiteSpace(folderPath) || !Directory.Exists(folderPath))
        {
            Console.WriteLine($"文件夹不存在: {folderPath}");
            return;
        }

        // Only the top folder is scanned. A bad file is logged and skipped, and later files with
        // an existing Key are handled according to mode.
        var files = Directory.GetFiles(folderPath, $"*.{fileExt}");
        foreach (var file in files)
        {
            LoadFile(file, mode);
        }
    }

    /// <summary>
    /// 从文件加载配置并添加，任何错误返回 null 且不进行添加
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="mode"></param>
    public T? LoadFile(string filePath, LoadMode mode = LoadMode.Merge)
    {
        if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
        {
            Console.WriteLine($"文件不存在: {filePath}");
            return null;
        }

        // Any read, parse or validation failure returns null and leaves both dictionaries
        // untouched.
        try
        {
            var json = File.ReadAllText(filePath);
            var config = JsonConvert.DeserializeObject<T>(json);

            if (config is null)
            {
                Console.WriteLine($"JSON 反序列化失败: {filePath}");
                return null;
            }

            if (!config.IsValid())
            {
                Console.WriteLine($"配置无效: {filePath}");
                return null;
            }

            // The config is stored before its path is recorded; Ignore mode keeps an existing path.
            SetConfig(config, mode);

            // Example: Key "a" is stored with path p1. LoadFile(p2, Ignore) keeps the old config
            // and p1, while Merge or Override repoints "a" to p2. In Merge mode the object
            // returned is the parsed one, not the stored instance that received its values.
            SetConfigFilePath(config, filePath, mode != LoadMode.Ignore);

            return config;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"加载配置文件失败: {filePath}, 错误: {ex.Message}");
            return null;
        }
    }


    /// <summary>
    /// Follows the same steps as LoadFile, but reads the file asynchronously.
    /// </summary>
    public async Task<T?> LoadFileAsync(string filePath, LoadMode mode = LoadMode.Merge)
    {
        if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
        {
            Console.WriteLine($"文件不存在: {filePath}");
            return null;
        }

        try
        {
            var json = await File.ReadAllTextAsync(filePath);
            var config = JsonConvert.DeserializeObject<T>(json);

            if (config is null)
            {
                Console.WriteLine($"JSON 反序列化失败: {filePath}");
                return null;
            }

            if (!config.IsValid())
            {
                Console.WriteLine($"配置无效: {filePath}");
                return null;
            }

            SetConfig(config, mode);

            SetConfigFilePath(config, filePath, mode != LoadMode.Ignore);

            return config;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"加载配置文件失败: {filePath}, 错误: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// 保存所有配置到对应文件路径
    /// </summary>
    public void SaveFile()
    {
        // Iterates copies taken under the locks, so concurrent changes during a save are not seen.
        foreach (var config in GetConfigs())
        {
            if (GetConfigFilePath(config.Key) is { Length: > 0 } filePath)
            {
                SaveConfig(config, filePath);
            }
        }
    }

    /// <summary>
    /// 异步保存所有配置到对应文件路径
    /// </summary>
    public async Task SaveFileAsync()
    {
        foreach (var config in GetConfigs())
        {
            if (GetConfigFilePath(config.Key) is { Length: > 0 } filePath)
            {
                await SaveConfigAsync(config, filePath);
            }
        }
    }

    /// <summary>
    /// 将单个配置保存到文件路径
    /// </summary>
    public void SaveConfig(T config, string filePath)
    {
        // Write failures are logged and swallowed, so callers cannot tell a failed save from a
        // successful one.
        try
        {
            var json = JsonConvert.SerializeObject(config, Formatting.Indented);
            File.WriteAllText(filePath, json);
        }
        catch (Exception ex)
        {
            Console.WriteLine($"保存配置文件失败: {filePath}, 错误: {ex.Message}");
        }
    }

    public async Task SaveConfigAsync(T config, string filePath)
    {
        try
        {
            var json = JsonConvert.SerializeObject(config, Formatting.Indented);
            await File.WriteAllTextAsync(filePath, json);
        }
        catch (Exception ex)
        {
            Console.WriteLine($"保存配置文件失败: {filePath}, 错误: {ex.Message}");
        }
    }

    #endregion

    #region Config 操作

    /// <summary>
    /// TryAdd keeps an existing path and only force replaces it: if "a" maps to p1,
    /// SetConfigFilePath(x, p2) leaves p1 in place, and with force true it becomes p2.
    /// </summary>
    public void SetConfigFilePath(T config, string path, bool force = false)
    {
        lock (_configPathDictLock)
        {
            if (!_configPathDict.TryAdd(config.Key, path) && force)
            {
                _configPathDict[config.Key] = path;
            }
        }
    }

    public void SetConfig(T config, LoadMode mode = LoadMode.Merge)
    {
        lock (_configDictLock)
        {
            // A new key is always stored as given; mode matters only when the key is already
            // present.
            if (_configDict.TryGetValue(config.Key, out var existingConfig))
            {
                switch (mode)
                {
                    case LoadMode.Ignore:
                        return;
                    case LoadMode.Override:
                        _configDict[config.Key] = config;
                        return;
                    case LoadMode.Merge:
                        // The stored instance is kept and Merge is applied to it, so it is not
                        // swapped for the parsed one.
                        existingConfig.Merge(config);
                        return;
                    default:
                        return;
                }
            }

            _configDict[config.Key] = config;
        }
    }

    public void AddConfig(T config, string filePath)
    {
        // Example: "cfg/app" becomes "cfg/app.json", while "cfg/app.txt" keeps its extension.
        if (!Path.HasExtension(filePath))
        {
            filePath += ".json";
        }

        lock (_configPathDictLock)
        {
            // An existing path for this Key is kept, whereas the config itself replaces any
            // existing one below.
            _configPathDict.TryAdd(config.Key, filePath);
        }

        SetConfig(config, LoadMode.Override);
    }

    public void AddConfig(string filePath, string? key = "")
    {
        // This is checked before the key is generated, so an existing folder gets a new file name
        // inside it.
        var isDirectory = Directory.Exists(filePath);

        // Generated keys take a new Guid, so no two calls get the same key.
        if (string.IsNullOrEmpty(key)) key = $"config_{Guid.NewGuid():N}";

        if (isDirectory)
        {
            // Example: AddConfig("config") with an existing folder and no key gives
            // config/config_<32 hex digits>.json.
            filePath = Path.Combine(filePath, key + ".json");
        }

        if (!Path.HasExtension(filePath))
        {
            filePath += ".json";
        }

        // The config is only registered in memory; nothing is written to disk until a save.
        var config = new T { Key = key, ConfigPath = filePath };
        lock (_configPathDictLock)
        {
            _configPathDict.TryAdd(config.Key, filePath);
        }

        SetConfig(config, LoadMode.Override);
    }

    /// <summary>
    /// 删除指定配置
    /// </summary>
    public void RemoveConfig(string name)
    {
        lock (_configDictLock)
        {
            // The two removals take separate locks, so another thread can briefly see the path
            // without the config.
            _configDict.Remove(name);
        }

        lock (_configPathDictLock)
        {
            _configPathDict.Remove(name);
        }
    }

    /// <summary>
    /// 清空所有配置
    /// </summary>
    public void ClearConfig()
    {
        lock (_configDictLock)
        {
            _configDict.Clear();
        }

        lock (_configPathDictLock)
        {
            _configPathDict.Clear();
        }
    }

    #endregion


    #region Hot reload

    /// <summary>
    /// 启用热重载功能
    /// </summary>
    /// <param name="folderPath">监控的文件夹路径</param>
    public void EnableHotReload(string folderPath)
    {
        // A second call while enabled is ignored, even if it names another folder.
        if (_hotReloadEnabled) return;

        if (string.IsNullOrWhiteSpace(folderPath) || !Directory.Exists(folderPath))
        {
            Console.WriteLine($"文件夹无效: {folderPath}");
            return;
        }

        // Only top-level *.json files are watched, because IncludeSubdirectories keeps its default
        // of false.
        _fileWatcher = new FileSystemWatcher(folderPath)
        {
            Filter = "*.json",
            NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.DirectoryName,
            EnableRaisingEvents = true
        };

        _fileWatcher.Changed += async (_, e) => await OnFileChanged(e.FullPath);
        _fileWatcher.Created += async (_, e) => await OnFileChanged(e.FullPath);
        _fileWatcher.Deleted += (_, e) => OnFileDeleted(e.FullPath);

        _hotReloadEnabled = true;
        Console.WriteLine($"热重载已启用，监控路径: {folderPath}");
    }

    /// <summary>
    /// 禁用热重载功能
    /// </summary>
    public void DisableHotReload()
    {
        if (_fileWatcher != null)
        {
            _fileWatcher.EnableRaisingEvents = false;
            _fileWatcher.Dispose();
            _fileWatcher = null;
            // Resetting the flag lets EnableHotReload start a new watcher later.
            _hotReloadEnabled = false;
            Console.WriteLine("热重载已禁用");
        }
    }

    private async Task OnFileChanged(string filePath)
    {
        // Waits 100 ms for the writer to finish. A file still locked after that fails to read and
        // is only logged, and one save can raise several Changed events, each of which reloads the
        // file.
        await Task.Delay(100);

        lock (_configPathDictLock)
        {
            // Paths are compared exactly and case-sensitively with the watcher's full path, so a
            // path recorded in relative form does not match and the file is treated as new. When
            // nothing matches, the default pair has a null Key.
            var existingKey = _configPathDict.FirstOrDefault(x => x.Value == filePath).Key;
            try
            {
                var json = File.ReadAllText(filePath);
                var config = JsonConvert.DeserializeObject<T>(json);

                if (config is not null && config.IsValid())
                {
                    lock (_configDictLock)
                    {
                        if (!string.IsNullOrEmpty(existingKey))
                        {
                            if (_configDict.TryGetValue(existingKey, out var existingConfig))
                            {
                                existingConfig.Merge(config);
                            }
                            else
                            {
                                _configDict[existingKey] = config;
                            }
                        }
                        else
                        {
                            // For an unknown path, the parsed config outright replaces any config
                            // with the same Key, and that Key is repointed to this file.
                            _configDict[config.Key] = config;
                            _configPathDict[config.Key] = filePath;
                        }
                    }

                    OnConfigReloaded?.Invoke(this, config);
                    Console.WriteLine($"配置热重载: {filePath}, Key: {config.Key}");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"热重载失败: {filePath}, 错误: {ex.Message}");
            }
        }
    }

    private void OnFileDeleted(string filePath)
    {
        lock (_configPathDictLock)
        {
            // Uses the same path matching as OnFileChanged, so an unmatched deletion changes
            // nothing.
            var key = _configPathDict.FirstOrDefault(x => x.Value == filePath).Key;
            if (!string.IsNullOrEmpty(key))
            {
                lock (_configDictLock)
                {
                    _configDict.Remove(key);
                }

                _configPathDict.Remove(key);
                Console.WriteLine($"配置已移除: {filePath}, Key: {key}");
            }
        }
    }

    #endregion
}
