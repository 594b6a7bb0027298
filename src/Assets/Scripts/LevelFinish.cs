using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelFinish : MonoBehaviour
{
    /// <summary>
    /// This loads by name, so the scene must be listed in the build settings.
    /// </summary>
    public void SelectLevel()
    {
        //Uses Unitys Scene loader to load the level select menu
        SceneManager.LoadScene("LevelSelect");
    }

    //Exits the Game entirely
    public void Quit()
    {
        //used to quit the application during runtime
        Application.Quit();        
    }
}
