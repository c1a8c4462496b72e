/*
 * Runs each round in two phases: a random countdown, then a fixed three-second pause. When the
 * countdown reaches zero, Intermedio scores the round if the laugh marker is in the success area,
 * or else calls Lose. When the pause reaches zero, WonRound raises difficulty if due, draws a new
 * countdown, repositions and shows the area and reactivates the buttons.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    [System.NonSerialized]
    public bool changeDifficulty;
    [System.NonSerialized]
    public bool isActive = true;
    float time;
    /// <summary>
    /// True during the countdown phase, false during the three-second pause.
    /// </summary>
    bool intermedio = true;
    float minTime = 10;
    float maxTime = 12;

    private void Update()
    {
        if (isActive)
        {
            Contador();
        }
    }

    void Contador()
    {
        // The check comes before the subtraction, so a phase ends on the frame after time crosses
        // zero.
        if (time <= 0 && intermedio) Intermedio();
        else if (time <= 0 && intermedio == false) WonRound();

        time -= Time.deltaTime;
        // Math.Round rounds halves to even, so 2.5 shows as 2s and 3.5 as 4s.
        UIManager.i.TMPTiempoRestante.text = System.Math.Round(time).ToString() + "s";
    }

    public void ChangeTimerDifficulty()
    {
        // Any other difficulty keeps the previous range.
        if (GameManager.i.difficulty == 1)
        {
            minTime = 10;
            maxTime = 12;
        }
        else if (GameManager.i.difficulty == 2)
        {
            minTime = 7;
            maxTime = 9;
        }
        else if (GameManager.i.difficulty == 3)
        {
            minTime = 3;
            maxTime = 5;
        }
        changeDifficulty = false;
    }
    public void ChangeTimerTime()
    {
        // Float range, so difficulty 2 gives any value from 7 to 9 seconds.
        time = Random.Range(minTime, maxTime);
        intermedio = true;
    }
    void WonRound()
    {
        // ChangeDifficulty calls ChangeTimerDifficulty itself when difficulty rises, so the next
        // draw uses the new range.
        GameManager.i.ChangeDifficulty();
        ChangeTimerTime();

        GameManager.i.succesAreaController.MovePositionY();
        GameManager.i.succesAreaController.gameObject.SetActive(true);

        foreach (GameObject boton in GameManager.i.botones)
        {
            boton.GetComponent<Point>().Activate();
        }
    }
    void Intermedio()
    {
        if (GameManager.i.succesAreaController.inArea)
        {
            AudioManager.i.ReproducirSonido("StageChange");
            GameManager.i.points++;
            UIManager.i.TMPPuntos.text = "Ronda " + GameManager.i.points.ToString();
            time = 3;
            intermedio = false;

            // Hiding the area doesn't raise OnTriggerExit, so inArea is cleared by hand to keep a
            // stale true from scoring the next round.
            GameManager.i.succesAreaController.gameObject.SetActive(false);
            GameManager.i.succesAreaController.inArea = false;

            foreach (GameObject boton in GameManager.i.botones)
            {
                boton.GetComponent<Point>().Pausar();
            }
        }
        else
        {
            GameManager.i.Lose();
            Debug.Log("Perdiste");
        }

    }
}
