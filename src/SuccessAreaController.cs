/*
 * Tracks whether the object named LaughPosition overlaps the success area and sets the area's size
 * and range per difficulty. Timer reads inArea when a countdown ends and calls MovePositionY to
 * place the area at random for the next round.
 */
using UnityEngine;

public class SuccessAreaController : MonoBehaviour
{
    [System.NonSerialized]
    public bool inArea;

    float minArea = -200;
    float maxArea = 35;

    public void MovePositionY()
    {
        // The random value becomes the local x of UIManager's success image, not of this
        // transform; y stays at -50.4.
        float randY = Random.Range(minArea, maxArea);
        UIManager.i.succesArea.transform.localPosition = new Vector2(randY, -50.4f);
    }

    public void ChangeArea()
    {
        // Difficulties 2 and 3 narrow the area from 10 to about 4.7 wide and widen its range to 93
        // and 122; other values change nothing.
        if (GameManager.i.difficulty == 2)
        {
            transform.localScale = new Vector2(4.69777f, 2.6f);
            minArea = -200;
            maxArea = 93;
        }
        else if(GameManager.i.difficulty == 3)
        {
            transform.localScale = new Vector2(4.69777f, 2.6f);
            minArea = -200;
            maxArea = 122;
        }
        else if (GameManager.i.difficulty == 1)
        {
            transform.localScale = new Vector2(10, 2.6f);
            minArea = -200;
            maxArea = 35;
        }
    }

    /// <summary>
    /// Set on each physics step while overlapping and cleared on exit; only an exact name match
    /// counts.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.name == "LaughPosition")
        {
            inArea = true;
        }

    }
    private void OnTriggerExit(Collider other)
    {
        if (other.name == "LaughPosition")
        {
            inArea = false;
        }

    }
}
