/*
 * Shows four ways to load, change and save a JSON-backed AppConfig object: a JsonConfig<AppConfig>
 * loader instance, the static ConfigManager, extension methods on the config object, and async
 * calls. A fifth example demonstrates hot reload driven by a change event. The AppConfig here is
 * the JSON configuration type with AppName, DebugMode and MaxConnections. It is not the static
 * appSettings helper of the same name, which cannot be instantiated. Each example reports its
 * results on the console.
 */
using System;
using System.Threading.Tasks;
using Config.JSON;
using Newtonsoft.Json;

namespace Config.JSON.Examples
{
    /// <summary>
    /// 配置管理示例类
    /// </summary>
    public static class ConfigExample
    {
        /// <summary>
        /// 基本用法示例
        /// </summary>
        public static void TraditionalExample()
        {
            // 创建配置加载器实例
            using var loader = new JsonConfig<AppConfig>("config/app.config.json");
            
            // Load and Save share one try, so a failure in either sends control to the catch. The
            // catch discards the in-memory edits and passes a fresh default object to Fix.
            try
            {
                // 方式1：加载配置
                var config = loader.Load();
                
                // 使用配置
                Console.WriteLine($"应用名称: {config.AppName}");
                
                // 修改配置
                config.AppName = "新应用名称";
                config.LastModified = DateTime.Now;
                
                // 保存配置
                loader.Save(config);
                
                Console.WriteLine("配置已保存");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"加载配置失败: {ex.Message}");
                
                // 创建默认配置
                var defaultConfig = new AppConfig();
                loader.Fix(defaultConfig);
                
                Console.WriteLine("已创建默认配置");
            }
        }
        
        /// <summary>
        /// ConfigManager 使用示例
        /// </summary>
        public static void ConfigManagerExample()
        {
            // 配置文件路径
            string configPath = "config/app.config.json";
            
            // 方式1：加载并保存配置
            var config = ConfigManager.Load<AppConfig>(configPath, true);
            
            // 使用配置
            Console.WriteLine($"应用名称: {config.AppName}");
            
            // 修改配置
            config.AppName = "通过 ConfigManager 修改的应用";
            // These edits exist only in memory until the Save call below writes them to
            // configPath.
            config.DebugMode = true;
            
            // 保存配置
            ConfigManager.Save(config, configPath, true);
            Console.WriteLine("配置已保存");
            
            // 方式2：使用单例配置（静态类）
            var singletonConfig = ConfigManager.GetConfig<AppConfig>();
            
            // 使用和修改
            Console.WriteLine($"单例配置应用名称: {singletonConfig.AppName}");
            // This change to singletonConfig is written only by the SaveConfig call that follows.
            singletonConfig.MaxConnections = 20;
            
            // 保存单例配置
            ConfigManager.SaveConfig(singletonConfig);
        }
        
        /// <summary>
        /// 扩展方法使用示例
        /// </summary>
        public static void ExtensionsExample()
        {
            // 配置文件路径
            string configPath = "config/app.config.json";
            
            // A new default object is the receiver for LoadOrCreate. The config it returns is the
            // object the rest of the method edits and saves.
            var defaultConfig = new AppConfig();
            // 加载或创建默认配置
            var config = defaultConfig.LoadOrCreate(configPath);
            
            // 使用配置
            Console.WriteLine($"应用名称: {config.AppName}");
            
            // 修改并保存
            config.AppName = "通过扩展方法修改的应用";
            config.LastModified = DateTime.Now;
            // No path is passed here, so the save relies on a path already known to the config
            // object, not on configPath.
            config.SaveToFile();
            Console.WriteLine("配置已保存");
            
            // 复制配置
            var newConfig = config.DeepCopy();
            // The copy is renamed first, so the name printed after UpdateFromFile shows whether
            // the file's value replaced it.
            newConfig.AppName = "配置副本";
            
            // 从文件更新配置
            newConfig.UpdateFromFile();
            Console.WriteLine($"更新后的应用名称: {newConfig.AppName}");
        }
        
        /// <summary>
        /// 异步操作示例
        /// </summary>
        public static async Task AsyncExample()
        {
            // 异步加载配置
            var config = await ConfigManager.LoadAsync<AppConfig>("config/app.config.json", true);
            
            // 使用配置
            Console.WriteLine($"应用名称: {config.AppName}");
            
            // 修改配置
            config.AppName = "异步操作示例";
            // SaveToFileAsync gets no path, just like SaveToFile in the extension example.
            config.LastModified = DateTime.Now;
            
            // 异步保存配置
            await config.SaveToFileAsync();
            Console.WriteLine("配置已异步保存");
        }
        
        /// <summary>
        /// 热重载示例
        /// </summary>
        public static void HotReloadExample()
        {
            // 创建支持热重载的配置加载器
            var loader = new JsonConfig<AppConfig>("config/app.config.json");
            
            // 订阅配置变更事件
            loader.OnConfigChanged += (newConfig) =>
            {
                // The handler receives the new configuration object as its argument and prints
                // three of its fields.
                Console.WriteLine("配置已更改:");
                Console.WriteLine($"应用名称: {newConfig.AppName}");
                Console.WriteLine($"调试模式: {newConfig.DebugMode}");
                Console.WriteLine($"最大连接数: {newConfig.MaxConnections}");
            };
            
            // 启用热重载
            loader.EnableHotReload();
            
            Console.WriteLine("热重载已启用，请修改配置文件...");
            Console.WriteLine("按任意键退出");
            // ReadKey blocks, which keeps hot reload active until a key is pressed; only then does
            // DisableHotReload run.
            Console.ReadKey();
            
            // 禁用热重载
            loader.DisableHotReload();
        }
    }
}
