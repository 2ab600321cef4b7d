/*
 * Checks that GetConfigPath turns a name into "<name>.config.json" inside a config folder under
 * the working directory, trimming and lower-casing the name first.
 */
using Config.JSON;
using Xunit;

namespace Config.Tests;

[Collection("WorkingDirectory")]
public class BaseConfigPathTests
{
    [Fact]
    public void KnownAndUnknownNamesGoUnderConfigFolder()
    {
        var folder = Path.Combine(Environment.CurrentDirectory, "config");
        Assert.Equal(Path.Combine(folder, "plc.config.json"), BaseConfigPath.GetConfigPath("plc"));
        Assert.Equal(Path.Combine(folder, "sys.config.json"), BaseConfigPath.GetConfigPath(" SYS "));
    }
}
