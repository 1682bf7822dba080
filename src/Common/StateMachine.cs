using System.Collections.Generic;

namespace Assets.Plugins.Common
{
    public interface IState
    {
        void OnEnter(object userData);

        void OnLeave();
    }

    /// <summary>
    /// Told of every state change.
    /// </summary>
    public interface IStateEvent
    {
        void OnStateChanged(uint fromStateID, uint toStateID);
    }

    /// <summary>
    /// States registered by id. ChangeState leaves the state entered last, enters the new one with
    /// its user data, then tells the state events.
    /// </summary>
    public class StateMachine
    {
        /// <summary>
        /// TopStateID before any state has been entered.
        /// </summary>
        public const uint NoStateID = uint.MaxValue;

        private Dictionary<uint, IState> mStates = new Dictionary<uint, IState>();
        private List<IStateEvent> mEvents = new List<IStateEvent>();
        private uint mTopStateID = NoStateID;

        public uint TopStateID
        {
            get { return mTopStateID; }
        }

        public void RegisteState(uint id, IState state)
        {
            mStates[id] = state;
        }

        public void UnregisterAllState()
        {
            mStates.Clear();
            mTopStateID = NoStateID;
        }

        public void RegisterEvent(IStateEvent e)
        {
            if (!mEvents.Contains(e))
            {
                mEvents.Add(e);
            }
        }

        public void UnregisterEvent(IStateEvent e)
        {
            mEvents.Remove(e);
        }

        /// <summary>
        /// An id with no registered state changes nothing.
        /// </summary>
        public void ChangeState(uint id, object userData)
        {
            IState next;
            if (!mStates.TryGetValue(id, out next))
            {
                return;
            }
            uint fromID = mTopStateID;
            IState top;
            if (mStates.TryGetValue(fromID, out top))
            {
                top.OnLeave();
            }
            mTopStateID = id;
            next.OnEnter(userData);
            foreach (IStateEvent e in mEvents.ToArray())
            {
                e.OnStateChanged(fromID, id);
            }
        }
    }
}
