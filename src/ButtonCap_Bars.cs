using UnityEngine;

public class ButtonCap_Bars : MonoBehaviour
{
    private GameObject cap;
    [SerializeField] private Animator anim_bars;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Looks up the cap each frame; bars rise as soon as any cap reports open.
        cap = GameObject.FindGameObjectWithTag("Cap");
        if (cap != null && cap.GetComponent<CapController>().GetisOpen())
        {
            anim_bars.SetTrigger("isGoingUp");
        }
    }
}
