/*
 * Wraps one StateMachine behind the Singleton base and forwards state registration, event
 * registration, state changes and the top state ID to it. Initialize must run before any other
 * member, since each one uses the machine. Uninitialize unregisters every state and drops the
 * machine, so later calls need a fresh Initialize.
 */
using Assets.Plugins.Common;

public class GameStateService : Singleton<GameStateService> {
    
    private StateMachine _stateMachine;

    public uint TopStateID {
        get { return _stateMachine.TopStateID; }
    }

    /// <summary>
    /// do initialize
    /// </summary>
    /// <returns></returns>
    public override bool Initialize() {
        _stateMachine = new StateMachine();
        return true;
    }

    /// <summary>
    /// do something when the game uninitialize
    /// </summary>
    public override void Uninitialize() {
        _stateMachine.UnregisterAllState();
        _stateMachine = null;
    }

    public void RegisteEvent(IStateEvent e) {
        _stateMachine.RegisterEvent(e);
    }

    public void UnregisteEvent(IStateEvent e) {
        _stateMachine.UnregisterEvent(e);
    }

    public void RegisteState(uint id, IState state) {
        _stateMachine.RegisteState(id, state);
    }

    /// <summary>
    /// userData is handed on unchanged to the machine along with the target state ID.
    /// </summary>
    public void ChangeState(uint id, object userData = null) {
        _stateMachine.ChangeState(id, userData);
    }

}
