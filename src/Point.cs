/*
 * A clickable button that counts clicks and greys out once the count is reached. PointController
 * increments timesClicked; Update compares it to timesNeededForDeactivate unless paused. Timer and
 * GameManager call Pausar and Activate between rounds, and each Point registers itself with
 * GameManager in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Point : MonoBehaviour
{
    public int timesNeededForDeactivate = 2;
    public Color colorActivated;
    public Color colorDeactivated;
    public Color colorPausa;
    public int timesClicked;
    public bool pausar;


    RawImage rawImage;
    void Start()
    {
        rawImage = GetComponent<RawImage>();
        GameManager.i.botones.Add(gameObject);
    }
    void Update()
    {
        if (!pausar)
        {
            Deactivate();
        }
    }
    void Deactivate()
    {
        // An exact match: with the default of 2, the button is disabled on the second click.
        if (timesClicked == timesNeededForDeactivate)
        {
            rawImage.color = colorDeactivated;
            gameObject.GetComponent<Button>().interactable = false;
        }
    }
    public void Pausar()
    {
        pausar = true;
        rawImage.color = colorPausa;
        // While paused the button stays clickable and Deactivate is skipped, so clicks still count
        // but disable nothing until Activate sets timesClicked back to 0.
        gameObject.GetComponent<Button>().interactable = true;
    }
    public void Activate()
    {
        rawImage.color = colorActivated;

        gameObject.GetComponent<Button>().interactable = true;

        timesClicked = 0;

        pausar = false;
    }



}
