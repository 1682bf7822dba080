using System.Reflection;

/// <summary>
/// The argument of an event; the argument types are in EventDeclare.
/// </summary>
public interface EventArg
{
}

/// <summary>
/// The argument of an event that carries nothing.
/// </summary>
public struct EmptyEventArg : EventArg
{
}

public enum EventId
{
    TestEvent,
    StringEvent,
}

/// <summary>
/// One handler of EventService: the method of an instance, found by name, that an event id calls
/// with the event's argument. A destroyed handler is no longer Valid and matches nothing.
/// </summary>
public struct EventHandler
{
    private EventId mId;
    private object mInstance;
    private MethodInfo mMethod;

    public bool Valid
    {
        get { return mInstance != null; }
    }

    /// <summary>
    /// The method takes one EventArg, and may be private. Fails when the instance has no such method.
    /// </summary>
    public bool Create(EventId id, object instance, string methodName)
    {
        mMethod = instance.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (mMethod == null)
            return false;

        mId = id;
        mInstance = instance;
        return true;
    }

    public bool IsEqual(EventId id, object instance)
    {
        return mId == id && IsEqual(instance);
    }

    public bool IsEqual(object instance)
    {
        return Valid && mInstance == instance;
    }

    public bool IsEqual(EventId id)
    {
        return Valid && mId == id;
    }

    public void Destroy()
    {
        mInstance = null;
        mMethod = null;
    }

    /// <summary>
    /// A method that takes its argument by ref can change it for the handlers after it.
    /// </summary>
    public void Invoke(ref EventArg arg)
    {
        object[] args = { arg };
        mMethod.Invoke(mInstance, args);
        arg = (EventArg)args[0];
    }
}
