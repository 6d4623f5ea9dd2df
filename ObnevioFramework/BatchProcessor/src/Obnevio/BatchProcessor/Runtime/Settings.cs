namespace Obnevio.BatchProcessor.Runtime
{
    /// <summary>
    /// A user interface setting saved by key.
    /// </summary>
    public interface IUISetting
    {
        string Key { get; }
    }

    /// <summary>
    /// A user interface setting: its key and its current value (State), which starts as the
    /// default. ToString gives the value as it is saved.
    /// </summary>
    public class UISetting<T> : IUISetting
    {
        public UISetting(string key, T defaultValue)
        {
            Key = key;
            DefaultValue = defaultValue;
            State = defaultValue;
        }

        public string Key { get; private set; }
        public T DefaultValue { get; private set; }
        public T State { get; set; }

        public override string ToString()
        {
            return State == null ? string.Empty : State.ToString();
        }
    }
}

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// The options of the application the framework reads.
    /// </summary>
    public interface IBPOptions
    {
        bool AutoTestProcess { get; }
        bool AutoTestProcessZone { get; }
        bool ShowProcessWizardInitial { get; }
        bool ShowProcessWizardAlways { get; }
        bool ShowOutputPaneOnError { get; }
        bool ShowRevisionPaneOnNew { get; }
        bool SelectPropertiesOnSelect { get; }
    }

    /// <summary>
    /// More options, and named ones.
    /// </summary>
    public interface IBPOptionsEx
    {
        bool ShowOutputPaneOnWarning { get; }
        bool InitializeEngineToolbar { get; }
        T GetOption<T>(string name);
    }
}
