/*
 * Tests the config object types: a BaseConfig cast keeps its key, CommonSysConfig raises
 * PropertyChanged once per assignment and survives a JSON round trip, and the example AppConfig
 * skips notification for an unchanged value and treats an empty name as invalid.
 */
using System.ComponentModel;
using Config.JSON.Examples;
using Newtonsoft.Json;
using Xunit;

namespace Config.Tests;

public class BaseConfigTests
{
    [Fact]
    public void CastFromPlainBaseConfigKeepsKey()
    {
        Assert.Equal("kk", new BaseConfig { Key = "kk" }.Cast<CommonSysConfig>().Key);
    }
}

public class CommonSysConfigTests
{
    [Fact]
    public void RaisesPropertyChangedAndRoundTripsThroughJson()
    {
        var config = new CommonSysConfig();
        var changed = new List<string?>();
        config.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
        config.Title = "T";
        config.Interval = 500;
        // Events arrive in assignment order, one per changed property.
        Assert.Equal(new[] { "Title", "Interval" }, changed);

        var copy = JsonConvert.DeserializeObject<CommonSysConfig>(JsonConvert.SerializeObject(config))!;
        Assert.Equal("T", copy.Title);
        Assert.Equal(500, copy.Interval);
    }
}

public class ExampleAppConfigTests
{
    [Fact]
    public void SameValueRaisesNothingAndEmptyNameIsInvalid()
    {
        var config = new AppConfig();
        var raised = 0;
        ((INotifyPropertyChanged)config).PropertyChanged += (_, _) => raised++;
        // Assigning the current value raises no event.
        config.AppName = config.AppName;
        Assert.Equal(0, raised);

        // An empty name is a real change, so exactly one event is raised, and IsValid then rejects
        // it.
        config.AppName = "";
        Assert.Equal(1, raised);
        Assert.False(config.IsValid());
    }
}
