/*
 * Main menu actions that load the configured level or quit. Awake and LoadLevel restore
 * Time.timeScale and physics simulation, so the menu and next level run normally after leaving a
 * scene that set them off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

    [SerializeField] private GameObject creditsUI;
    [SerializeField] private Slider musicSlider;
    [SerializeField] private Slider sfxSlider;
    [SerializeField] private string levelName;

    void Awake()
    {
        Time.timeScale = 1;
        Physics.autoSimulation = true;
    }

    public void LoadLevel()
    {
        Time.timeScale = 1;
        Physics.autoSimulation = true;
        // levelName comes from the inspector and must name a scene in the build.
        SceneManager.LoadScene(levelName);
    }

    public static void Quit()
    {
        Application.Quit();
    }



}
