/*
 * Tests ConfigManager's static load, save and cached-instance methods against a per-test file. The
 * constructor clears the cache, so each test starts with no cached configs.
 */
using Config.JSON;
using Config.JSON.Examples;
using Xunit;

namespace Config.Tests;

[Collection("WorkingDirectory")]
public class ConfigManagerTests
{
    private readonly string _path = Path.Combine(TestFiles.NewFolder(), "app.json");

    public ConfigManagerTests() => ConfigManager.ClearCache();

    [Fact]
    public void LoadOfMissingFileWritesDefaults()
    {
        // Loading a missing file returns the defaults and also creates the file.
        Assert.Equal("默认应用", ConfigManager.Load<AppConfig>(_path).AppName);
        Assert.True(File.Exists(_path));
    }

    [Fact]
    public void SaveThenLoadRoundTrips()
    {
        Assert.True(ConfigManager.Save(new AppConfig { AppName = "往返" }, _path));
        Assert.Equal("往返", ConfigManager.Load<AppConfig>(_path, false).AppName);
    }

    [Fact]
    public void GetConfigGivesOneInstanceAndSaveConfigUsesItsPath()
    {
        var config = ConfigManager.GetConfig<AppConfig>(_path);
        // GetConfig with the same path returns the same cached instance.
        Assert.Same(config, ConfigManager.GetConfig<AppConfig>(_path));

        config.AppName = "单例";
        // SaveConfig is given no path; it writes to the file the instance was obtained from.
        Assert.True(ConfigManager.SaveConfig(config));
        Assert.Equal("单例", JsonConfig<AppConfig>.Load(_path)!.AppName);
    }

    [Fact]
    public async Task LoadAsyncKnowsItsPath()
    {
        var config = await ConfigManager.LoadAsync<AppConfig>(_path);
        // The file is deleted before saving, so the asserts show that SaveToFileAsync recreates it
        // at the path remembered from LoadAsync.
        File.Delete(_path);
        config.AppName = "异步";
        Assert.True(await config.SaveToFileAsync());
        Assert.Equal("异步", JsonConfig<AppConfig>.Load(_path)!.AppName);
    }
}
