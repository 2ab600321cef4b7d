/*
 * Reads and writes a T as indented JSON with Newtonsoft.Json, either at the instance's ConfigPath
 * or, through the static methods ConfigManager uses, at a given path. The static Load and
 * LoadAsync return null for a missing file but throw on bad content, while static Save and
 * SaveAsync report any failure as false. An instance can also watch its own file and, 500 ms after
 * a change, reload it and raise OnConfigChanged with a fresh T.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Config.JSON;

public class JsonConfig<T> : IDisposable where T : class, new()
{
    /// <summary>
    /// Kept out of the JSON, so the file path is never written into the file itself.
    /// </summary>
    [JsonIgnore]
    public virtual string ConfigPath { get; set; } = string.Empty;
    
    private FileSystemWatcher? _fileWatcher;
    private readonly object _watcherLock = new();
    private bool _disposed;

    public event Action<T>? OnConfigChanged;

    protected JsonConfig() { }

    public JsonConfig(string path)
    {
        // If the file does not exist yet, EnableHotReload starts no watcher and has to be called
        // again once the file exists.
        ConfigPath = path;
        // Every instance built from a path starts a file watcher.
        EnableHotReload();
    }

    public T Load()
    {
        if (!File.Exists(ConfigPath))
            throw new FileNotFoundException($"配置文件未找到：{ConfigPath}");

        var content = File.ReadAllText(ConfigPath);
        // Deserializing the literal null gives null and becomes InvalidDataException; malformed
        // text throws from the JSON parser instead.
        return JsonConvert.DeserializeObject<T>(content) ?? throw new InvalidDataException("JSON 数据格式不正确");
    }

    public T? TryLoad()
    {
        try
        {
            return Load();
        }
        catch
        {
            return null;
        }
    }

    public async Task<T> LoadAsync()
    {
        if (!File.Exists(ConfigPath))
            throw new FileNotFoundException($"配置文件未找到：{ConfigPath}");

        var content = await File.ReadAllTextAsync(ConfigPath);
        return JsonConvert.DeserializeObject<T>(content) ?? throw new InvalidDataException("JSON 数据格式不正确");
    }

    public void Save()
    {
        // Serializes this wrapper, not a T, so only the public members of the derived class are
        // written, with ConfigPath excluded.
        var json = JsonConvert.SerializeObject(this, Formatting.Indented);
        File.WriteAllText(ConfigPath, json);
    }

    public void Save(T config)
    {
        var json = JsonConvert.SerializeObject(config, Formatting.Indented);
        File.WriteAllText(ConfigPath, json);
    }

    public async Task SaveAsync()
    {
        var json = JsonConvert.SerializeObject(this, Formatting.Indented);
        await File.WriteAllTextAsync(ConfigPath, json);
    }

    public async Task SaveAsync(T config)
    {
        var json = JsonConvert.SerializeObject(config, Formatting.Indented);
        await File.WriteAllTextAsync(ConfigPath, json);
    }

    public void Fix(T? config = null)
    {
        // A null argument writes a fresh default T to ConfigPath.
        config ??= new T();
        Save(config);
    }

    public void Copy(JsonConfig<T> source)
    {
        if (source == null) throw new ArgumentNullException(nameof(source));

        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
        // The properties come from T but are read from source and written to this, so both must
        // actually be T instances, as when T is the deriving class itself; otherwise reflection
        // throws.
        foreach (var prop in typeof(T).GetProperties(flags))
        {
            if (!prop.CanWrite) continue;
            var value = prop.GetValue(source);
            prop.SetValue(this, value);
        }
    }

    #region Static Methods

    private static bool CheckFile(string path) => !string.IsNullOrWhiteSpace(path) && File.Exists(path);

    public static T? Load(string path)
    {
        if (!CheckFile(path)) return null;
        // Built through the protected constructor, so this temporary reader starts no watcher.
        var config = new JsonConfig<T> { ConfigPath = path };
        return config.Load();
    }

    public static bool Save(T c, string path)
    {
        try
        {
            var json = JsonConvert.SerializeObject(c, Formatting.Indented);
            File.WriteAllText(path, json);
            return true;
        }
        catch
        {
            return false;
        }
    }

    public static async Task<T?> LoadAsync(string path)
    {
        if (!CheckFile(path)) return null;
        var config = new JsonConfig<T> { ConfigPath = path };
        return await config.LoadAsync();
    }

    public static async Task<bool> SaveAsync(T c, string path)
    {
        try
        {
            var json = JsonConvert.SerializeObject(c, Formatting.Indented);
            await File.WriteAllTextAsync(path, json);
            return true;
        }
        catch
        {
            return false;
        }
    }

    #endregion

    #region Hot Reload

    public void EnableHotReload()
    {
        if (string.IsNullOrWhiteSpace(ConfigPath) || !File.Exists(ConfigPath))
            return;

        lock (_watcherLock)
        {
            if (_fileWatcher != null) return;

            // The full path gives a bare file name its directory too.
            _fileWatcher = new FileSystemWatcher(Path.GetDirectoryName(Path.GetFullPath(ConfigPath)) ?? "")
            {
                Filter = Path.GetFileName(ConfigPath),
                NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.Size
            };
            // Runs on a watcher thread, and any exception from loading is caught in
            // ReloadConfigAsync.
            _fileWatcher.Changed += async (s, e) => await ReloadConfigAsync();
            _fileWatcher.EnableRaisingEvents = true;
        }
    }

    public void DisableHotReload()
    {
        lock (_watcherLock)
        {
            if (_fileWatcher == null) return;
            _fileWatcher.EnableRaisingEvents = false;
            _fileWatcher.Dispose();
            _fileWatcher = null;
        }
    }

    private async Task ReloadConfigAsync()
    {
        await Task.Delay(500); // 防抖：等待文件写入完成
        try
        {
            // Each event reloads the file, so several events for one save raise OnConfigChanged
            // several times.
            var newConfig = Load();
            OnConfigChanged?.Invoke(newConfig);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Reload failed: " + ex.Message);
        }
    }

    #endregion

    public void Dispose()
    {
        // Only the first call disposes the watcher.
        if (_disposed) return;
        _fileWatcher?.Dispose();
        _disposed = true;
    }
}
