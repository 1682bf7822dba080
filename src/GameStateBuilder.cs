using Assets.Plugins.Common;
using UnityEngine;

/// <summary>
/// Registers the game states. Entering a state loads its level.
/// </summary>
public class GameStateBuilder
{
    public static void Build()
    {
        GameStateService service = Singleton<GameStateService>.GetInstance();
        // 0 is the first screen after Boot's loading, 1 is home, where the home buttons go.
        service.RegisteState(0u, new LevelState("Title"));
        service.RegisteState(1u, new LevelState("Home"));
    }

    private class LevelState : IState
    {
        private string mLevelName;

        public LevelState(string levelName)
        {
            mLevelName = levelName;
        }

        public void OnEnter(object userData)
        {
            Application.LoadLevel(mLevelName);
        }

        public void OnLeave()
        {
        }
    }
}
