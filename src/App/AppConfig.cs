/*
 * Reads and writes the appSettings section of the running executable's configuration file. Reads
 * go through ConfigurationManager.AppSettings. Every write opens the executable's configuration,
 * edits it, saves the modified parts and refreshes the section. Get, Get<T> and Update catch
 * exceptions and print them to the console. Add and Remove let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;


namespace Config.App
{
    public static class AppConfig
    {
        public static void Update(string key, object value)
        {
            try
            {
                var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // A key that is not in the file indexes to null, so Update changes only existing
                // entries. A missing key throws, lands in the catch and nothing is saved. The
                // value is stored as its interpolated text, so null becomes an empty string.
                config.AppSettings.Settings[key].Value = $"{value}";
                config.Save(ConfigurationSaveMode.Modified);
                // Without this refresh, later AppSettings reads could still return the value
                // cached before the save.
                ConfigurationManager.RefreshSection("appSettings");
                Console.WriteLine($"AppSetting '{key}' updated successfully.");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error updating app setting for key '{key}': {ex.Message}");
            }
        }

        /// <summary>
        /// 根据键获取应用程序配置值
        /// </summary>
        /// <param name="key">配置键名</param>
        /// <returns>配置值,如果键不存在或发生错误则返回空字符串</returns>
        public static string Get(string key)
        {
            try
            {
                return ConfigurationManager.AppSettings[key] ?? string.Empty;
            }
            catch (Exception ex)
            {

                // 记录异常日志(使用控制台输出代替)
                Console.WriteLine($"Error retrieving app setting for key '{key}': {ex.Message}");
                return string.Empty;
            }
        }
        public static T Get<T>(string key, T defaultValue = default(T))
        {
            try
            {
                String value = ConfigurationManager.AppSettings[key] ?? string.Empty;
                // A missing key and an empty value both give defaultValue. For example,
                // Get<string>(key) on an empty entry returns null rather than an empty string.
                if (string.IsNullOrEmpty(value))
                {
                    return defaultValue;
                }
                // 处理可空类型
                if (typeof(T).IsGenericType && typeof(T).GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    NullableConverter converter = new NullableConverter(typeof(T));
                    return (T)converter.ConvertFromString(value);
                }

                // Text the converter cannot parse, such as "abc" for T=int, throws, and the catch
                // returns defaultValue.
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(value);
            }
            catch (Exception ex)
            {

                // 记录异常日志(使用控制台输出代替)
                Console.WriteLine($"Error retrieving app setting for key '{key}': {ex.Message}");
                return defaultValue;
            }
        }

        public static void Add(string key, string value)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // An existing key has its value replaced and an absent one is added, so repeated calls
            // never duplicate a key.
            if (config.AppSettings.Settings[key] != null)
            {
                config.AppSettings.Settings[key].Value = value;
            }
            else
            {
                config.AppSettings.Settings.Add(key, value);
            }
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }

        public static void Remove(string key)
        {

            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // An absent key leaves the file untouched; no save or refresh happens.
            if (config.AppSettings.Settings[key] != null)
            {
                config.AppSettings.Settings.Remove(key);
                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }
    }
}
