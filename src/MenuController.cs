/*
 * Title screen that plays a loop and waits for the first left click. The click swaps to a
 * confirmation sound, starts the press animation, shows the loading object at once, the tutorial
 * after one second and loads MainScene after five.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public GameObject presiona;
    public GameObject menu;
    public GameObject tutorial;
    public GameObject cargando;
    Animator animator;
    public GameObject flash;
    public bool activo;

    void Start()
    {
        animator = presiona.GetComponent<Animator>();
        // AudioManager.i must already exist when this Start runs.
        AudioManager.i.ReproducirSonido("26124Loop");
        activo = true;
    }

    void Update()
    {
        Clickeame();
    }

    void Clickeame()
    {
        if (Input.GetMouseButtonDown(0) && activo)
        {
            AudioManager.i.PausarSonido("26124Loop");
            AudioManager.i.ReproducirSonido("Confirmacion");
            animator.SetBool("startGame", true);
            Invoke("DesactivarActivarCanva", 1);
            cargando.SetActive(true);
            Invoke("PasarEscena2", 5);
            // Cleared so further clicks during the five-second wait don't restart the sequence.
            activo = false;

        }
    }
    void DesactivarActivarCanva()
    {
        tutorial.SetActive(true);

    }
    void PasarEscena2()
    {
        SceneManager.LoadScene("MainScene");

    }
}
