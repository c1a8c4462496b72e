/*
 * Models a laugh meter that drains over time, rises on clicks, and mirrors its value onto the UI
 * slider and the girl's Animator. While isActive, each frame drains laugh toward minLaugh, picks
 * an animation state from the current value and writes the value to the slider; Die and Aparecer
 * set the animator state directly.
 */
using UnityEngine;

public class LaughBar : MonoBehaviour
{
    [System.NonSerialized]
    public bool isActive = true;
    [Header("Stats")]
    [SerializeField] private float laughDecreaseFactor = 2.0f;
    [SerializeField] private float maxLaugh = 100.0f;
    [SerializeField] private float minLaugh;
    [SerializeField] private GameObject girl;
    public float laugh;
    Animator animatorGirl;
    [SerializeField] SuccessAreaController succesAreaController;

    private void Start()
    {
        UIManager.i.sliderLaughBar.minValue = minLaugh;
        UIManager.i.sliderLaughBar.maxValue = maxLaugh;
        UIManager.i.sliderLaughBar.value = laugh;
        animatorGirl = girl.GetComponent<Animator>();
    }

    private void Update()
    {
        if (isActive)
        {
            DecreaseLaugh();
            ChangeSprite();
            UIManager.i.sliderLaughBar.value = laugh;
        }
    }

    public void Die()
    {
        animatorGirl.SetFloat("Estado", 5);
    }

    public void Aparecer()
    {
        animatorGirl.SetFloat("Estado", 1);
    }
    void DecreaseLaugh()
    {
        // The second check clamps overshoot: laugh 0.01, factor 2 and a 0.02 s frame give -0.03,
        // which is reset to minLaugh.
        if (laugh >= minLaugh) laugh -= laughDecreaseFactor * Time.deltaTime;
        if (laugh < minLaugh) laugh = minLaugh;


    }
    public void IncreaseLaugh(float laughPoint)
    {
        // Adds laughPoint and clamps at maxLaugh; a value already above the maximum is pulled back
        // to it.
        if (laugh < maxLaugh)
        {
            laugh += laughPoint;
            if (laugh > maxLaugh) laugh = maxLaugh;
        }
        else if (laugh > maxLaugh) laugh = maxLaugh;
    }
    /// <summary>
    /// Thresholds are fixed numbers, not fractions of maxLaugh: laugh 60 gives state 3, laugh 10
    /// gives state 1.
    /// </summary>
    void ChangeSprite()
    {
        if (laugh > 75)
        {
            animatorGirl.SetFloat("Estado", 4);
        }
        else if (laugh > 50)
        {
            animatorGirl.SetFloat("Estado", 3);
        }
        else if (laugh > 15)
        {
            animatorGirl.SetFloat("Estado", 2);
        }
        else if (laugh <= 15)
        {
            animatorGirl.SetFloat("Estado", 1);
        }

    }
}
