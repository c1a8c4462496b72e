/*
 * Holds the round state (points and difficulty) as a persistent singleton and drives the moves
 * between playing, losing and restarting. Timer reports results back through points and
 * ChangeDifficulty, and GameManager in turn reconfigures Timer and SuccessAreaController and
 * updates UIManager's labels. Lose stops the timer and laugh bar, plays the losing sounds and
 * shows the lose panel after a delay; Reiniciar resets all of this and reactivates every
 * registered button.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager i;
    [System.NonSerialized] public int points;
    [System.NonSerialized] public int difficulty = 1;
    public Timer timer;
    public LaughBar laughBar;
    public SuccessAreaController succesAreaController;
    public List<GameObject> botones;
    void Awake()
    {
        CrearSingleton();
    }
    void Start()
    {
        AudioManager.i.ReproducirSonido("24124loop");
    }

    public void CrearSingleton()
    {
        if (i == null)
        {
            i = this;
        }
        else
        {
            Destroy(gameObject);

        }
        DontDestroyOnLoad(gameObject);
    }

    public void ChangeDifficulty()
    {
        // Difficulty rises only when points is exactly 2 or 4, after the second and fourth scored
        // rounds, so starting from 1 it reaches at most 3.
        if (points == 2 || points == 4)
        {
            if (difficulty <= 4)
            {
                difficulty++;
                UIManager.i.TMPDificultad.text = "Dificultad " + difficulty.ToString();
                timer.ChangeTimerDifficulty();
                succesAreaController.ChangeArea();
            }

        }
    }

    public void Lose()
    {
        timer.isActive = false;
        laughBar.isActive = false;
        LoseSounds();
        // laughBar.isActive is cleared first so its Update stops overwriting the animator state
        // that Die sets.
        laughBar.Die();
        // Invoke runs on scaled time, so the panel appears after three seconds of game time and
        // waits while Time.timeScale is 0.
        Invoke("AparecerPerder", 3);
    }

    void AparecerPerder()
    {
        UIManager.i.perder.SetActive(true);
    }

    public void Reiniciar()
    {
        difficulty = 1;
        points = 0;
        UIManager.i.TMPPuntos.text = "Ronda " + points.ToString();
        UIManager.i.TMPDificultad.text = "Dificultad " + difficulty.ToString();
        // ChangeTimerDifficulty and ChangeArea read difficulty, so they must follow its reset to
        // 1.
        timer.ChangeTimerDifficulty();
        succesAreaController.ChangeArea();

        UIManager.i.perder.SetActive(false);

        timer.isActive = true;
        timer.ChangeTimerDifficulty();
        // Draws a fresh countdown from the reset range and returns the timer to its countdown
        // phase.
        timer.ChangeTimerTime();

        laughBar.laugh = 0;
        laughBar.isActive = true;

        // botones is filled by each Point in its own Start.
        foreach (GameObject boton in botones)
        {
           boton.GetComponent<Point>().Activate();
        }

        laughBar.Aparecer();
    }

    public void LoseSounds()
    {
        AudioManager.i.PausarSonido("24124loop");
        AudioManager.i.ReproducirSonido("Globo");
        AudioManager.i.ReproducirSonido("Niños");
        AudioManager.i.ReproducirSonido("Confeti");
    }
}
