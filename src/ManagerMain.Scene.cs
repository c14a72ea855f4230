using UnityEngine.SceneManagement;

public partial class ManagerMain
{
    /// <summary>
    /// Loads an event's scene (a battle's or a mission's map) by its scenery id.
    /// </summary>
    public void ChangeEventScene(string inSceneryID)
    {
        SceneManager.LoadScene(inSceneryID);
    }
}
