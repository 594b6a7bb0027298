using UnityEngine.SceneManagement;
using UnityEngine;


public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// This depends on build order. The first level must come directly after this scene, because it
    /// loads by index, not by name.
    /// </summary>
    public void PlayGame()
    {
        //loads the menu with the next build index which will automatically start the game. Will be wrong if you are in the scene builder.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void QuitGame()
    {
        //used to quit the application
        Application.Quit();
    }

    //From here down is button functions that all load a different menu scene
    public void Description()
    {
        SceneManager.LoadScene("Description");
    }

    public void Help()
    {
        SceneManager.LoadScene("Help");
    }

    public void LevelSelect()
    {
        SceneManager.LoadScene("LevelSelect");
    }
}
