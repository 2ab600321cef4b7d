/*
 * Runs the example walkthroughs inside a temporary working directory, then checks the app name
 * that the async example left in config/app.config.json.
 */
using Config.JSON;
using Config.JSON.Examples;
using Xunit;

namespace Config.Tests;

[Collection("WorkingDirectory")]
public class ConfigExampleTests
{
    [Fact]
    public Task WalkthroughsRunInOrder() => TestFiles.InFolder(async dir =>
    {
        // Empties ConfigManager's cache first, so the walkthroughs do not pick up instances cached
        // by other tests.
        ConfigManager.ClearCache();
        Directory.CreateDirectory(BaseConfigPath.RootFolder);
        ConfigExample.TraditionalExample();
        ConfigExample.ConfigManagerExample();
        ConfigExample.ExtensionsExample();
        await ConfigExample.AsyncExample();
        Assert.Equal("异步操作示例", JsonConfig<AppConfig>.Load(Path.Combine(dir, "config", "app.config.json"))!.AppName);
    });
}
