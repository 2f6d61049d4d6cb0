using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Each name must match a scene in the build settings exactly; the fourth is "Level4", with no
    /// hyphen.
    /// </summary>
    public void Playlvl1() //carga lvl 1
    {
        SceneManager.LoadScene("Level-01");
    }

    public void Playlvl2() //carga lvl
    {
        SceneManager.LoadScene("Level-02");
    }

    public void Playlvl3() //carga lvl
    {
        SceneManager.LoadScene("Level-03");
    }

    public void Playlvl4() //carga lvl
    {
        SceneManager.LoadScene("Level4");
    }

    public void QuitGame() //cierra el juego
    {
        Application.Quit();
    }
}
