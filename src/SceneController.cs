using UnityEngine;
using UnityEngine.SceneManagement;

public enum NextSceneState { Forward, Back }

/// <summary>
/// Moves through the scenes in build order. sceneID is the build index of the current scene of the
/// flow; GoToScene jumps by name and sets it, except for the Tutorial, a side trip that returns to it.
/// </summary>
public class SceneController : Singleton<SceneController>
{
    public int sceneID;
    private NextSceneState nextState;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        sceneID = SceneManager.GetActiveScene().buildIndex;
    }

    public void SetNextState(NextSceneState state)
    {
        nextState = state;
    }

    public void GoNextScene()
    {
        sceneID += nextState == NextSceneState.Forward ? 1 : -1;
        SceneManager.LoadScene(sceneID);
    }

    public void GoToScene(string sceneName)
    {
        if (sceneName != SceneName.TUTORIAL)
            sceneID = SceneUtility.GetBuildIndexByScenePath(sceneName);
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// Shows the ads scene over the current one, then moves on the way SetNextState chose.
    /// </summary>
    public void LoadSceneAdditive(string adsScene, string sceneName)
    {
        SceneManager.LoadScene(adsScene, LoadSceneMode.Additive);
        GoNextScene();
    }
}
