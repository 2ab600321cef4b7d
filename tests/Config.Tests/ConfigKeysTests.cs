/*
 * Checks that a value added under a key from AppConfigKeys reads back through the matching
 * AppConfigValues property.
 */
using Config.App;
using Xunit;

namespace Config.Tests;

[Collection("AppSettings")]
public class ConfigKeysTests
{
    [Fact]
    public void NamedKeyReadsBackThroughValues()
    {
        AppConfig.Add(AppConfigKeys.BOS.DATABASE, "bosdb");
        Assert.Equal("bosdb", AppConfigValues.BOS.DATABASE);
        AppConfig.Remove(AppConfigKeys.BOS.DATABASE);
    }
}
