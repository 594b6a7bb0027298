/*
 * Each method loads one scene by name: Back loads "Opening", and LevelOne through LevelFive load
 * "Level1" through "Level5". No state is kept between calls.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelSelect : MonoBehaviour
{
    public void Back()
    {
        SceneManager.LoadScene("Opening");
    }

    public void LevelOne()
    {
        SceneManager.LoadScene("Level1");
    }

    public void LevelTwo()
    {
        SceneManager.LoadScene("Level2");
    }

    public void LevelThree()
    {
        SceneManager.LoadScene("Level3");
    }

    public void LevelFour()
    {
        SceneManager.LoadScene("Level4");
    }

    public void LevelFive()
    {
        SceneManager.LoadScene("Level5");
    }
}
