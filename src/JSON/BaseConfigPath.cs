/*
 * Turns a config name into a file path. The name is lower-cased and trimmed, then looked up in a
 * table of seven fixed keys, and an unknown name falls back to "<name>.config.json". The folder
 * part comes from Environment.CurrentDirectory on each call, so the result moves if the working
 * directory changes.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Config.JSON;

/// <summary>
/// Maps short config keys to file names; every key gives a full path under the current directory's
/// "config" folder.
/// </summary>
public static class BaseConfigPath
{
    public static readonly string RootFolder = "config";
    public static readonly string SysConfigPath = "sys.config.json";
    public static readonly string FtpConfigPath = "ftp.config.json";
    public static readonly string SqlServerConfigPath = "sqlserver.config.json";
    public static readonly string ImlightConfigPath = "imlight.config.json";
    public static readonly string S7ConfigPath = "s7.config.json";
    public static readonly string OPCUAConfigPath = "opcua.config.json";
    public static readonly string LoggerConfigPath = "logger.config.json";

    private static readonly Dictionary<string, string> ConfigPaths = new()
    {
        ["sys"] = SysConfigPath,
        ["ftp"] = FtpConfigPath,
        ["sqlserver"] = SqlServerConfigPath,
        ["imlight"] = ImlightConfigPath,
        ["s7"] = S7ConfigPath,
        ["opcua"] = OPCUAConfigPath,
        ["logger"] = LoggerConfigPath
    };

    public static string GetConfigPath(string name)
    {
        // A null name throws NullReferenceException here, while "  SYS " becomes "sys" and matches
        // the table.
        name = name.ToLower().Trim();
        // Example: "plc" becomes CurrentDirectory/config/plc.config.json, and "sys"
        // CurrentDirectory/config/sys.config.json.
        return Path.Combine(Environment.CurrentDirectory, RootFolder, ConfigPaths.TryGetValue(name, out var path) ? path : $"{name}.config.json");
    }
}
