/*
 * Holds the system settings kept under key "sys": a project title, directory names, a project id,
 * an interval and feature switches, each with a default in its backing field. Every public
 * property wraps one field and calls the inherited OnPropertyChanged with its own name on each
 * set. It does so even when the new value equals the old one, unlike ConfigExtensions.SetProperty,
 * which skips equal values. No setter checks its input, so empty strings and zero or negative
 * numbers are stored as given.
 */
using Config.JSON;

namespace Config;

/// <summary>
/// Key "sys" is one of BaseConfigPath's fixed keys, so GetConfigPath("sys") gives
/// config/sys.config.json. ConfigManager's type-based default would instead strip "config" from
/// "commonsysconfig" and use commonsys.config.json.
/// </summary>
public class CommonSysConfig : BaseConfig
{
    // 基础配置类型标识
    public override string Key { get; set; } = "sys";


    // Project
    private string _title = "星桥信息集成系统";

    // DataDir, DocDir, ConfigDir, ProjectId, Interval(ms)
    private string _dataDir = "data";

    /// <summary>
    /// These directory names are relative as written; nothing here resolves them against a base
    /// folder.
    /// </summary>
    private string _docDir = "docs";
    private string _configDir = "config";
    private string _projectId = "project-1";
    /// <summary>
    /// Defaults to 200 ms; the setter also accepts zero or negative values.
    /// </summary>
    private int _interval = 200;

    // Features
    private bool _useUploader = true;

    private string _helpFile = "help.docx";
    private bool _useDiskWatcher = true;
    /// <summary>
    /// Defaults to 20; the setter does not hold it to a 0–100 range.
    /// </summary>
    private int _diskRemainPct = 20;
    /// <summary>
    /// Defaults to a lower-case letter; the setter does not normalise case.
    /// </summary>
    private char _watchedDisk = 'c';
    private bool _hideTaskbar;
    private bool _useAutoStart;
    private bool _defaultFullScreen = true;
    public bool _autoLogin;

    // Project
    public string Title
    {
        get => _title;
        set
        {
            _title = value;
            // The field is written before the notification, so a handler that reads Title sees the
            // new value; every setter below keeps this order.
            OnPropertyChanged(nameof(Title));
        }
    }

    public string DataDir
    {
        get => _dataDir;
        set
        {
            _dataDir = value;
            OnPropertyChanged(nameof(DataDir));
        }
    }

    public string DocDir
    {
        get => _docDir;
        set
        {
            _docDir = value;
            OnPropertyChanged(nameof(DocDir));
        }
    }

    public string ConfigDir
    {
        get => _configDir;
        set
        {
            _configDir = value;
            OnPropertyChanged(nameof(ConfigDir));
        }
    }

    public string ProjectId
    {
        get => _projectId;
        set
        {
            _projectId = value;
            OnPropertyChanged(nameof(ProjectId));
        }
    }

    public int Interval
    {
        get => _interval;
        set
        {
            _interval = value;
            OnPropertyChanged(nameof(Interval));
        }
    }

    public bool UseUploader
    {
        get => _useUploader;
        set
        {
            _useUploader = value;
            OnPropertyChanged(nameof(UseUploader));
        }
    }

    public string HelpFile
    {
        get => _helpFile;
        set
        {
            _helpFile = value;
            OnPropertyChanged(nameof(HelpFile));
        }
    }

    public bool UseDiskWatcher
    {
        get => _useDiskWatcher;
        set
        {
            _useDiskWatcher = value;
            OnPropertyChanged(nameof(UseDiskWatcher));
        }
    }

    public int DiskRemainPct
    {
        get => _diskRemainPct;
        set
        {
            _diskRemainPct = value;
            OnPropertyChanged(nameof(DiskRemainPct));
        }
    }

    public char WatchedDisk
    {
        get => _watchedDisk;
        set
        {
            _watchedDisk = value;
            OnPropertyChanged(nameof(WatchedDisk));
        }
    }

    public bool HideTaskbar
    {
        get => _hideTaskbar;
        set
        {
            _hideTaskbar = value;
            OnPropertyChanged(nameof(HideTaskbar));
        }
    }

    public bool UseAutoStart
    {
        get => _useAutoStart;
        set
        {
            _useAutoStart = value;
            OnPropertyChanged(nameof(UseAutoStart));
        }
    }

    public bool DefaultFullScreen
    {
        get => _defaultFullScreen;
        set
        {
            _defaultFullScreen = value;
            OnPropertyChanged(nameof(DefaultFullScreen));
        }
    }

    public bool AutoLogin
    {
        get => _autoLogin;
        set
        {
            _autoLogin = value;
            OnPropertyChanged(nameof(AutoLogin));
        }
    }
}
