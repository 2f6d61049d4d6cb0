/*
 * Polls three HoldingGreenButtons each frame and sets the "isGoingUp" trigger on the bars animator
 * on every frame in which all three report ButtonActive. If any one is released, the trigger stops
 * being set.
 */
using UnityEngine;

public class OpenbarsLvl3 : MonoBehaviour
{
    //Buttons
    public HoldingGreenButton button1;
    bool activeButton1;
    public HoldingGreenButton button2;
    bool activeButton2;
    public HoldingGreenButton button3;
    bool activeButton3;

    //barras
    [SerializeField] private Animator anim_bars;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        activeButton1 = button1.ButtonActive;
        activeButton2 = button2.ButtonActive;
        activeButton3 = button3.ButtonActive;

        if (activeButton1 && activeButton2 && activeButton3)
        {
            anim_bars.SetTrigger("isGoingUp");
        }
    }
}
