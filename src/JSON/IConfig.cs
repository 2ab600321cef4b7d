using Newtonsoft.Json;
using System;
using System.Runtime.CompilerServices;

namespace Config.JSON
{
    /// <summary>
    /// Config objects must support cloning and change notification, so any implementation has to
    /// provide both alongside path, key and type.
    /// </summary>
    public interface IConfig : ICloneable, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// 配置文件路径
        /// </summary>
        string ConfigPath { get; set; }

        /// <summary>
        /// 配置键名
        /// </summary>
        string Key { get; }

        /// <summary>
        /// 配置类型
        /// </summary>
        string Type { get; }

        /// <summary>
        /// 合并另一个配置对象
        /// </summary>
        void Merge(IConfig other);

        /// <summary>
        /// 验证配置
        /// </summary>
        bool IsValid();

        /// <summary>
        /// 类型转换
        /// </summary>
        T Cast<T>() where T : BaseConfig, new();
    }
}
