/*
 * Click handlers for the buttons: OnClick raises the laugh bar by the given amount and plays the
 * tickle sound, while SendPoint adds one click to the given object's Point counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointController : MonoBehaviour
{

    [SerializeField]
    LaughBar laughBar;
    public void OnClick(float laugh)
    {
        laughBar.IncreaseLaugh(laugh);
        AudioManager.i.ReproducirSonido("TicklesClick");
    }

    public void SendPoint(GameObject point)
    {
        point.GetComponent<Point>().timesClicked++;
    }




}
