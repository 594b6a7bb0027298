using UnityEngine.SceneManagement;
using UnityEngine;


public class PauseMenu : MonoBehaviour
{
    //The game object that contains the pause menu object
    public GameObject pauseMenuUI;
    //Boolean value that notes if the game is paused.
    public static bool GameIsPaused = false;

    // Update is called once per frame
    void Update()
    {
        //When updated checks if the escape key has been pressed.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //If the game is paused resumes the game.
            if (GameIsPaused == true)
            {
                Resume();
            }
            //If the game is running pauses the game.
            else
            {
                Pause();
            }
        }
    }
    //Deactivates the object in the UI and changes the time scale back to 1 and unpauses the game.
    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }
    //Activates the object in the UI and changes the time scale to stop the game and pauses the game.
    void Pause()
    {
        pauseMenuUI.SetActive(true);
        // A time scale of 0 stops physics and scaled timers, but Update still runs, so Escape can
        // still resume the game.
        Time.timeScale = 0f;
        GameIsPaused = true;
    }    

    //Returns to the game menu.
    public void LoadMenu()
    {
        // Time.timeScale and the static GameIsPaused both outlive a scene load, so they are reset
        // before leaving.
        Resume();
        SceneManager.LoadScene("Opening");
    }

    //Quits the game entirely.
    public void QuitGame()
    {
        // This has no effect in the editor.
        Application.Quit();
    }
}
