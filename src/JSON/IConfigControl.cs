using System;
using System.Collections.Generic;
using Config.JSON;
using Newtonsoft.Json;

namespace Config.JSON
{
    /// <summary>
    /// 配置基础接口
    /// </summary>
    public interface IConfigControlBase
    {
        /// <summary>
        /// 加载配置并绑定到控件
        /// </summary>
        void LoadConfig();

        /// <summary>
        /// 保存配置
        /// </summary>
        void SaveConfig();

        /// <summary>
        /// 初始化控件绑定
        /// </summary>
        void InitControlBindings();

        /// <summary>
        /// 获取配置文件路径
        /// </summary>
        string ConfigPath { get; }
    }

    /// <summary>
    /// 对象配置接口
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IConfigControl<T> : IConfigControlBase where T : BaseConfig, new()
    {
        /// <summary>
        /// 配置加载器
        /// </summary>
        ConfigLoader<T> Loader { get; }

        /// <summary>
        /// 获取配置对象
        /// </summary>        
        T GetConfig();

        /// <summary>
        /// 配置加载事件
        /// </summary>
        event EventHandler<ConfigLoader<T>> OnInitialized;
    }

    /// <summary>
    /// Adds creation of new entries for controls that edit several configurations rather than one.
    /// </summary>
    public interface IMultiConfigControlBase : IConfigControlBase
    {
        /// <summary>
        /// 添加新配置
        /// </summary>
        void CreateConfig();
    }

    /// <summary>
    /// 泛型配置接口
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IMultiConfigControl<T> : IMultiConfigControlBase, IConfigControl<T> where T : BaseConfig, new()
    {
        /// <summary>
        /// 获取所有配置
        /// </summary>
        List<T> GetConfigs();

    }
}
