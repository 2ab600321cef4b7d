/*
 * Base configuration that copies values from another configuration by reflection. Merge sets each
 * shared readable and writable property and raises a change notification for it, and Cast merges
 * the current object into a new instance of the requested type.
 */
using Config.JSON;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Config;

public class BaseConfig : IConfig, ICloneable, INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    public virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    public virtual void Merge(IConfig other)
    {
        if (other is BaseConfig otherConf) {
            // The properties of the most derived type that both objects share are copied, so a
            // derived type's own values are carried over when both are of that type.
            var type = GetType();
            while (!type.IsInstanceOfType(otherConf)) type = type.BaseType!;
            // The walk above stops at BaseConfig at the latest, because the other object is one.
            var props = type.GetProperties();
            foreach (var prop in props) {
                if (prop.CanRead && prop.CanWrite) {
                    var val = prop.GetValue(otherConf);
                    // Null values are skipped, so they never overwrite existing ones.
                    if (val != null) {
                        prop.SetValue(this, val);
                        this.OnPropertyChanged(prop.Name);
                    }
                }
            }
        }
    }

    public virtual bool IsValid() => true;

    public T Cast<T>() where T : BaseConfig, new()
    {
        // If T derives from this object's type, T's own properties keep their defaults.
        T res = new();
        res.Merge(this);
        return res;
    }

    /// <summary>
    /// This is a shallow copy, so reference-type property values are shared with the original.
    /// </summary>
    public virtual object Clone() => MemberwiseClone();

    public virtual string ConfigPath { get; set; } = string.Empty;

    public virtual string Key { get; set; } = "baseConfig" ;

    public virtual string Type { get; set; } = nameof(BaseConfig);
}
