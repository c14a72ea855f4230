using UnityEngine.SceneManagement;

public partial class ManagerMain
{
    /// <summary>
    /// Loads the scene; GameMain stays, as it is kept through scene loads.
    /// </summary>
    public void ChangeScene(E_Scene inScene, string inParam)
    {
        SceneManager.LoadScene(inScene.ToString());
    }
}
