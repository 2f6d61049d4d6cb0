/*
 * Each frame finds a "Cap"-tagged object and reads both Buttons' isButtonActivated. It sets
 * "Stage3" on the bars animator only when that cap reports open and both buttons are activated.
 * Nothing here sets "Stage3" back to false.
 */
using UnityEngine;

public class multipleButt : MonoBehaviour
{
    //Buttons
    public GameObject button1Activated;
    bool button1Active;
    public GameObject button2Activated;
    bool button2Active;
    //barras
    [SerializeField] private Animator animBars;
    //cap
    private GameObject cap;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        cap = GameObject.FindGameObjectWithTag("Cap");
        button1Active = button1Activated.GetComponent<Button>().isButtonActivated;
        button2Active = button2Activated.GetComponent<Button>().isButtonActivated;
        if (cap != null && cap.GetComponent<CapController>().GetisOpen() && button1Active && button2Active) 
        {
            animBars.SetBool("Stage3", true);
        }
    }
}
