/*
 * Toggles a pause overlay with Escape by freezing Time.timeScale and physics simulation and
 * freeing the cursor; resuming reverses this and locks the cursor. Start calls ResumeGame, so the
 * scene begins unpaused with the cursor hidden and locked. isPauseMenuAvailable gates the Escape
 * toggle and can be set or flipped from outside, while RestartLevel and MainMenu restore time and
 * physics before loading another scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{

    /// <summary>
    /// Both scene names must match scenes in the build.
    /// </summary>
    [SerializeField] private string mainMenu = "MainMenu";
    [SerializeField] private string sceneToLoad = "Level_01";
    [SerializeField] private GameObject pauseMenuGUI;
    [SerializeField] private bool isGamePaused;
    [SerializeField] private bool isPauseMenuAvailable = true;
    public Slider musicSlider;
    public Slider sfxSlider;
    [SerializeField] private Slider mouseSensitivity;


    void Start()
    {
        isPauseMenuAvailable = true;
        ResumeGame();
    }



    void Update()
    {
        Pause();
    }

    public void Pause()
    {
        // Key input isn't affected by timeScale, so Escape still resumes while paused.
        if (Input.GetKeyDown(KeyCode.Escape) && isPauseMenuAvailable)
        {
            if (!isGamePaused)
            {
                pauseMenuGUI.SetActive(true);
                PauseGame();
            }
            else
            {
                pauseMenuGUI.SetActive(false);
                ResumeGame();
            }
        }

        if (!isPauseMenuAvailable)
        {

            // Runs on every frame the menu is unavailable, so this message repeats each frame.
            Debug.Log("yes!");
        }
    }

    public void PauseGame()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        isGamePaused = true;

        Time.timeScale = 0f;
        Physics.autoSimulation = false;

    }

    public void ResumeGame()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        isGamePaused = false;

        Time.timeScale = 1f;
        Physics.autoSimulation = true;

    }

    public void RestartLevel()
    {
        // Time.timeScale is static and persists across scene loads, so it is restored before
        // loading.
        ResumeGame();
        SceneManager.LoadScene(sceneToLoad);

    }

    public void MainMenu()
    {
        Time.timeScale = 1;
        Physics.autoSimulation = true;
        SceneManager.LoadScene(mainMenu);
    }

    public void IsPauseMenuAvailable(bool pauseMenuState)
    {
        isPauseMenuAvailable = pauseMenuState;
    }

    public void RevertPauseAvailability()
    {
        if (isPauseMenuAvailable)
        {
            isPauseMenuAvailable = false;
        }
        else
        {
            isPauseMenuAvailable = true;
        }

    }

}
