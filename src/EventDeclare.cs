/// <summary>
/// Holds EventArg structs: one carries an int, one a string.
/// </summary>
public class EventDeclare
{
    public struct TestEventArg : EventArg
    {
        public int Test;
    }

    public struct StringEventArg : EventArg
    {
        public string ParamString;
    }   
}
