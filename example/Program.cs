/*
 * Creates the config root folder, then runs each example walkthrough in turn, awaiting the async
 * one.
 */
using Config.JSON;
using Config.JSON.Examples;

Directory.CreateDirectory(BaseConfigPath.RootFolder);

ConfigExample.TraditionalExample();
ConfigExample.ConfigManagerExample();
ConfigExample.ExtensionsExample();
await ConfigExample.AsyncExample();
ConfigExample.HotReloadExample();
