/*
 * Button handlers that restart the game through GameManager or quit the application.
 */
using UnityEngine;

public class Reiniciar : MonoBehaviour
{
    public void OnClick()
    {
        GameManager.i.Reiniciar();
    }

    public void Salir()
    {
        Application.Quit();
    }
}
