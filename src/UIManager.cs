/*
 * Persistent singleton holding the HUD texts, laugh slider, success-area image and lose panel, so
 * other scripts reach them through UIManager.i. A second instance is destroyed at the end of the
 * frame, but the rest of CrearSingleton still runs on it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager i;
    public TextMeshProUGUI TMPTiempoRestante;
    public TextMeshProUGUI TMPDificultad;
    public TextMeshProUGUI TMPPuntos;
    public Slider sliderLaughBar;
    public RawImage succesArea;

    public GameObject perder;

    void Awake()
    {
        CrearSingleton();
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
}
