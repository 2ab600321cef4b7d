/*
 * Tests JsonConfig<T> with missing files, Fix writing defaults, a save and load round trip, change
 * notification for a file given by bare name, and many repeated static loads.
 */
using Config.JSON;
using Config.JSON.Examples;
using Xunit;

namespace Config.Tests;

[Collection("WorkingDirectory")]
public class JsonConfigTests
{
    private readonly string _path = Path.Combine(TestFiles.NewFolder(), "app.json");

    [Fact]
    public void MissingFileThrowsOrGivesNull()
    {
        var json = new JsonConfig<AppConfig>(_path);
        // On a missing file the instance Load throws, while TryLoad and the static Load return
        // null.
        Assert.Throws<FileNotFoundException>(() => json.Load());
        Assert.Null(json.TryLoad());
        Assert.Null(JsonConfig<AppConfig>.Load(_path));
    }

    [Fact]
    public void FixWritesDefaultsAndSaveRoundTrips()
    {
        var json = new JsonConfig<AppConfig>(_path);
        // Fix writes a default config to the missing file, so Load then succeeds.
        json.Fix();
        Assert.Equal("默认应用", json.Load().AppName);

        json.Save(new AppConfig { AppName = "保存", MaxConnections = 3 });
        var loaded = json.Load();
        Assert.Equal("保存", loaded.AppName);
        Assert.Equal(3, loaded.MaxConnections);
    }

    [Fact]
    public Task HotReloadOnBareFileName() => TestFiles.InFolder(dir =>
    {
        // The temporary working directory makes the bare name "app.json" resolve inside it. The
        // file is saved before the instance is created, so the next save is the change it reports.
        JsonConfig<AppConfig>.Save(new AppConfig(), "app.json");
        // using disposes the instance when the test ends.
        using var json = new JsonConfig<AppConfig>("app.json");
        AppConfig? changed = null;
        json.OnConfigChanged += c => changed = c;

        JsonConfig<AppConfig>.Save(new AppConfig { AppName = "已修改" }, "app.json");
        Assert.True(TestFiles.Poll(() => changed != null));
        Assert.Equal("已修改", changed!.AppName);
        return Task.CompletedTask;
    });

    [Fact]
    public async Task ManyStaticLoadsSucceed()
    {
        JsonConfig<AppConfig>.Save(new AppConfig(), _path);
        // 300 rounds of back-to-back sync and async loads of one file, each of which must return a
        // config.
        for (var i = 0; i < 300; i++)
        {
            Assert.NotNull(JsonConfig<AppConfig>.Load(_path));
            Assert.NotNull(await JsonConfig<AppConfig>.LoadAsync(_path));
        }
    }
}
