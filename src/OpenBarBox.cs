/*
 * Polls all three HoldingGreenButton references each Update and fires the OpenbarsBox trigger on
 * the assigned animator on every frame in which all of them report ButtonActive.
 */
using UnityEngine;

public class OpenBarBox : MonoBehaviour
{
    public  HoldingGreenButton button1;
    private bool activeButton1;
    public  HoldingGreenButton button2;
    private bool activeButton2;
    public  HoldingGreenButton button3;
    private bool activeButton3;

    [SerializeField] private Animator anim_bar;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // These are copied fresh each frame, so releasing any button stops further triggers.
        activeButton1 = button1.ButtonActive;
        activeButton2 = button2.ButtonActive;
        activeButton3 = button3.ButtonActive;

        if(activeButton1 == true && activeButton2 == true && activeButton3 == true)
        {
            anim_bar.SetTrigger("OpenbarsBox");
        }
    }
}
