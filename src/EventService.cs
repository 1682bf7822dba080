/*
 * Dispatches events to handlers registered per event id and target object. AddEventHandler ignores
 * a repeat id/instance pair. Removal does not shrink the list: it only destroys matching entries.
 * SendEvent skips invalid entries and drops them after dispatch, so indices stay stable while
 * handlers run. Initialize must run before any other call, since it creates the list.
 */
using Assets.Plugins.Common;
using System;

public class EventService : Singleton<EventService>
{
    CMList<EventHandler> _eventHandler;

    public override bool Initialize()
    {
        _eventHandler = new CMList<EventHandler>(200, 8);
        return true;
    }

    public override void Uninitialize()
    {
        _eventHandler.Clear();
    }

    public void AddEventHandler(EventId id, object instance, string methodName)
    {
        if (instance == null || methodName == null)
            return;

        // 检查是否已经添加
        for (int i = 0; i < _eventHandler.Count; ++i)
        {
            if(_eventHandler[i].IsEqual(id,instance))
            {
                return;
            }
        }

        // 创建事件处理
        var handler = new EventHandler();
        if (false == handler.Create(id, instance, methodName))
            return;

        // 将该事件处理压入列表
        _eventHandler.Add(handler);
    }
    public void RemoveEventHandler(object instance)
    {
        if (instance == null)
            return;

        for (int i = 0; i < _eventHandler.Count; ++i)
        {
            var item = _eventHandler[i];
            if (item.IsEqual(instance))
            {
                item.Destroy();
                // The destroyed entry is written back in place. SendEvent later removes it once it
                // finds the entry invalid.
                _eventHandler[i] = item;
            }
        }
    }

    public void RemoveEventHandler(EventId id, object instance)
    {
        if (instance == null)
            return;

        for (int i = 0; i < _eventHandler.Count; ++i)
        {
            var item = _eventHandler[i];
            if (item.IsEqual(id, instance))
            {
                item.Destroy();
                _eventHandler[i] = item;

                // Stops at the first match, since AddEventHandler never stores the same
                // id/instance pair twice.
                return;
            }
        }
    }

    public void SendEvent(EventId id, EventArg arg)
    {
        bool isCheckValid = false;

        // Handlers appended during dispatch fall past this count and wait for the next send. The
        // second bound stops at the list end if the list shrinks.
        int count = _eventHandler.Count;
        for (int i = 0; i < count && i < _eventHandler.Count; ++i)
        {
            var item = _eventHandler[i];
            if (item.Valid == false)
            {
                isCheckValid = true;
                continue;
            }
            if (item.IsEqual(id))
            {
                // Passed by ref, so a handler that replaces arg changes what later handlers in
                // this pass receive.
                item.Invoke(ref arg);
            }
        }

        if (isCheckValid)
        {
            // Walks backward so each RemoveAt never shifts an entry that has yet to be checked.
            for (int i = _eventHandler.Count - 1; i >= 0; --i)
            {
                if (!_eventHandler[i].Valid)
                    _eventHandler.RemoveAt(i);
            }
        }
    }

    public void SendEvent(EventId id)
    {
        EmptyEventArg arg;
        // Sends a default EmptyEventArg for events that carry no data.
        SendEvent(id, arg);
    }
}
