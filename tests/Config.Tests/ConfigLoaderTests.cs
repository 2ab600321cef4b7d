/*
 * Tests ConfigLoader over CommonSysConfig files in a fresh temp folder: loading a folder, the
 * SetConfig modes, adding and saving, case-insensitive lookup and removal, and hot reload. Write
 * serializes a config with the given key and title to a named file and returns its path.
 */
using Config.JSON;
using Newtonsoft.Json;
using Xunit;

namespace Config.Tests;

public class ConfigLoaderTests
{
    /// <summary>
    /// A new folder and loader per test, because xUnit creates a fresh instance for each test.
    /// </summary>
    private readonly string _dir = TestFiles.NewFolder();
    private readonly ConfigLoader<CommonSysConfig> _loader = new();

    private string Write(string name, string key, string title = "t")
    {
        var path = Path.Combine(_dir, name);
        File.WriteAllText(path, JsonConvert.SerializeObject(new CommonSysConfig { Key = key, Title = title }));
        return path;
    }

    [Fact]
    public void LoadFolderSkipsMalformedFile()
    {
        Write("a.json", "a");
        Write("b.json", "b");
        // The malformed file is skipped rather than failing the whole load.
        File.WriteAllText(Path.Combine(_dir, "bad.json"), "{ not json");
        _loader.LoadFolder(_dir);
        // Keys are sorted before comparing because the order of files in the folder is not fixed.
        Assert.Equal(new[] { "a", "b" }, _loader.GetConfigs().Select(c => c.Key).Order());
    }

    [Fact]
    public void SetConfigFollowsMode()
    {
        var held = new CommonSysConfig { Key = "k", Title = "旧" };
        _loader.SetConfig(held);
        // Merge copies the incoming values onto the instance already held, so the original object
        // sees the new title.
        _loader.SetConfig(new CommonSysConfig { Key = "k", Title = "合并" }, LoadMode.Merge);
        Assert.Equal("合并", held.Title);

        _loader.SetConfig(new CommonSysConfig { Key = "k", Title = "忽略" }, LoadMode.Ignore);
        // Ignore leaves the held instance in place.
        Assert.Same(held, _loader.GetConfig("k"));

        _loader.SetConfig(new CommonSysConfig { Key = "k", Title = "覆盖" }, LoadMode.Override);
        // Override replaces the stored entry with the new object.
        Assert.Equal("覆盖", _loader.GetConfig("k")!.Title);
    }

    [Fact]
    public void AddConfigThenSaveFileWritesKeyFile()
    {
        // AddConfig registers a config with key "新配置" for the folder, and SaveFile then writes it
        // as "新配置.json".
        _loader.AddConfig(_dir, "新配置");
        _loader.SaveFile();
        Assert.Equal("新配置", JsonConvert.DeserializeObject<CommonSysConfig>(File.ReadAllText(Path.Combine(_dir, "新配置.json")))!.Key);
    }

    [Fact]
    public void PathAndRemoveIgnoreCaseOfKey()
    {
        var path = Write("b.json", "B");
        _loader.LoadFolder(_dir);
        // The file was written with key "B", yet the lookup with "b" finds its path.
        Assert.Equal(path, _loader.GetConfigFilePath("b"));

        _loader.RemoveConfig("b");
        Assert.Null(_loader.GetConfig("B"));
        // Once the config is removed, the path lookup gives an empty string, not null.
        Assert.Equal(string.Empty, _loader.GetConfigFilePath("B"));

        _loader.AddConfig(_dir, "c");
        _loader.ClearConfig();
        Assert.True(_loader.IsEmpty());
    }

    [Fact]
    public void HotReloadAddsAndRemovesFiles()
    {
        var reloaded = new List<string>();
        // The reload handler may run on a watcher thread, so the list is locked on both write and
        // read.
        _loader.OnConfigReloaded += (_, c) => { lock (reloaded) reloaded.Add(c.Key); };
        _loader.EnableHotReload(_dir);
        try
        {
            var path = Write("n.json", "n", "热");
            // Poll waits up to five seconds, since the watcher reports file changes
            // asynchronously.
            Assert.True(TestFiles.Poll(() => _loader.GetConfig("n")?.Title == "热"));
            Assert.True(TestFiles.Poll(() => { lock (reloaded) return reloaded.Contains("n"); }));

            File.Delete(path);
            Assert.True(TestFiles.Poll(() => _loader.GetConfig("n") == null));
        }
        finally
        {
            // Hot reload is turned off even when an assertion fails, so the watch does not outlast
            // the test.
            _loader.DisableHotReload();
        }
    }
}
