namespace Assets.Plugins.Common
{
    /// <summary>
    /// The log module that Boot starts first and ends last.
    /// </summary>
    public class Log : Singleton<Log>
    {
    }
}
