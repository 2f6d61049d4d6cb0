/*
 * Handles a hold-R restart with a radial progress indicator. Update fills CircleImg and spins
 * FxHolder from progress, which grows by about 0.68 per second while R is held and drops to zero
 * otherwise. Pressing R sets isReseting and zeroes timer, and releasing R clears isReseting.
 * FixedUpdate advances timer, so once R has been held past time2reset seconds, ResetLevel runs and
 * the active scene is reloaded. Start places the bottle and the can at their start transforms and
 * hides the particle effect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class GameManager : MonoBehaviour
{
    [SerializeField] private GameObject bottle;
    [SerializeField] private GameObject can;
    [SerializeField] private Transform bottle_start;
    [SerializeField] private Transform can_start;

    private bool isReseting;
    private float timer;
    private float time2reset = 1.5f;

    [SerializeField] private RectTransform FxHolder;
    [SerializeField] private Image CircleImg;
    private TextMeshProUGUI RText;
    [Range(0f, 1f)] [SerializeField] private float progress;

    public float sliderStartingValue;
    public float sliderEndValue;
    public float sliderMinValue;

    public ParticleSystem fxPS;

    

    // Start is called before the first frame update
    void Start()
    {
        bottle.transform.position = bottle_start.position;
        can.transform.position = can_start.position;

        sliderEndValue = sliderStartingValue * 10;
        sliderMinValue = 0;

        fxPS.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        CircleImg.fillAmount = progress;
        // Rotation follows progress: a progress of 0.5 turns FxHolder to -180 degrees around z.
        FxHolder.rotation = Quaternion.Euler(new Vector3(0,0,- progress * 360));

        if (Input.GetKeyDown(KeyCode.R))
        {
            isReseting = true;
            timer = 0;
        }

        if (Input.GetKey(KeyCode.R))
        {
            fxPS.gameObject.SetActive(true);
            // Starting from zero, the fill reaches 1 after about 1.47 s of holding R.
            progress += 0.68f * Time.deltaTime;
        }
        else
        {
            progress = 0f;
        }

        if (Input.GetKeyUp(KeyCode.R))
        {
            fxPS.gameObject.SetActive(false);
            isReseting = false;
        }

        // The timer is zeroed on the press, so this measures how long R has been held since it
        // went down.
        if (isReseting && timer > time2reset)
        {
            ResetLevel();
            progress = 0f;

            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        
    }

    void FixedUpdate()
    {
        timer += Time.deltaTime;
    }

    void ResetLevel()
    {
        timer = 0;
        isReseting = false;

        ResetBottle();
        ResetCan();
    }

    void ResetCan()
    {
        can.transform.position = can_start.position;
    }

    public void ResetBottle()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

        bottle.transform.position = bottle_start.position;
        bottle.GetComponent<BottleController>().Reset();
    }
}
