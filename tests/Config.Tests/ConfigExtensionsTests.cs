/*
 * Tests the config extension methods: saving without a known path, deep copying, and loading or
 * refreshing from a JSON file.
 */
using Config.JSON;
using Config.JSON.Examples;
using Xunit;

namespace Config.Tests;

public class ConfigExtensionsTests
{
    /// <summary>
    /// Each test instance gets its own temp folder, so the file starts absent.
    /// </summary>
    private readonly string _path = Path.Combine(TestFiles.NewFolder(), "app.json");

    [Fact]
    public void SaveToFileWithoutPathThrows()
    {
        // A config made with new has no file path associated with it, so SaveToFile throws
        // ArgumentException.
        Assert.Throws<ArgumentException>(() => new AppConfig().SaveToFile());
    }

    [Fact]
    public void DeepCopyGivesAnotherObjectWithSameValues()
    {
        var config = new AppConfig { AppName = "原件" };
        var copy = config.DeepCopy();
        Assert.NotSame(config, copy);
        Assert.Equal("原件", copy.AppName);
    }

    [Fact]
    public void LoadOrCreateAndUpdateFromFileReadTheFile()
    {
        File.WriteAllText(_path, """{"AppName":"来自文件","MaxConnections":20,"DebugMode":true}""");
        var config = new AppConfig().LoadOrCreate(_path);
        Assert.Equal(("来自文件", 20, true), (config.AppName, config.MaxConnections, config.DebugMode));

        // The rewritten file leaves out DebugMode, so only the two fields it sets are checked.
        File.WriteAllText(_path, """{"AppName":"手工修改","MaxConnections":30}""");
        // UpdateFromFile takes no path and rereads the file that LoadOrCreate associated with this
        // object.
        config.UpdateFromFile();
        Assert.Equal(("手工修改", 30), (config.AppName, config.MaxConnections));
    }
}
