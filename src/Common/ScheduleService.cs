namespace Assets.Plugins.Common
{
    /// <summary>
    /// The task scheduler that Boot starts with the framework.
    /// </summary>
    public class ScheduleService : MonoSingleton<ScheduleService>
    {
    }
}
