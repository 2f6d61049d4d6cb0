/*
 * Lets the bottle charge and fire its cap, then pick the cap up again. Pressing Fire1 while
 * canShoot is set puts BottleController into SHOOTING and starts the charge animation and the
 * "bubble" sound. Releasing the button starts Shooting, which arms pickup 0.1 s later, and starts
 * StopShooting once. StopShooting spawns capPrefab aimed from the body toward the cap, hides the
 * attached cap and, after 0.3 s, sets the state back to NORMAL. Touching the spawned "Cap" after
 * arming restores the cap and allows the next shot. capTransform and bodyTransform must be
 * assigned before the first shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BottleAbility : MonoBehaviour
{
    private BottleController bcontroller;
    private bool isShooting;
    private bool stopShooting = true;
    private bool canShoot;
    private bool canDestroy;

    [SerializeField] private GameObject cap;
    [HideInInspector] public Transform capTransform;
    [HideInInspector] public Transform bodyTransform;
    [SerializeField] private GameObject capPrefab;
    [HideInInspector] public GameObject capObject;
    [SerializeField] private GameObject ParticleCharging;
    
    void Start()
    {
        bcontroller = GetComponent<BottleController>();

        isShooting = false;
        canShoot = true;
        canDestroy = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (canShoot && Input.GetButtonDown("Fire1"))
        {
            bcontroller.state = BottleController.State.SHOOTING;
            GetComponentInChildren<Animator>().SetTrigger("Shoot");
            isShooting = true;
            AudioManager.instance.Play("bubble");
            Debug.Log("Charging");
        }
        // This stays true for every frame until StopShooting clears isShooting 0.3 s later, so
        // Shooting restarts on each of those frames. The stopShooting flag makes sure only one cap
        // is spawned per release.
        if (isShooting && !Input.GetButton("Fire1"))
        {
            AudioManager.instance.Stop("bubble");
            StartCoroutine(Shooting());
            if (stopShooting)
            {
                StartCoroutine(StopShooting());
            }
                
        }
        if (isShooting)
        {
            ParticleCharging.transform.position = capTransform.position;
            ParticleCharging.SetActive(true);
        }
        else
        {
            ParticleCharging.GetComponent<ParticleSystem>().Stop();
        }
            
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // The cap spawns at the bottle's own cap position and would collide at once. canDestroy
        // keeps it from being picked up until Shooting has armed it.
        if (other.gameObject.CompareTag("Cap") && canDestroy)
        {
            AudioManager.instance.Play("pick");
            canShoot = true;
            cap.SetActive(true);
            Destroy(other.gameObject);
            canDestroy = false;
        }
    }

    IEnumerator Shooting()
    {
        canDestroy = false;

        yield return new WaitForSeconds(0.1f);

        canDestroy = true;
    }

    IEnumerator StopShooting()
    {
        AudioManager.instance.Play("open");
        stopShooting = false;
        // The cap flies from the body toward the cap position. For example, a body at (1,1) and a
        // cap at (1,2) give dir (0,1), straight up.
        Vector2 dir =(capTransform.position-bodyTransform.position).normalized;

        capObject = Instantiate(capPrefab,capTransform.position,capTransform.rotation);

        capObject.GetComponent<CapController>().SetUp(dir); //le pasas la direccion de la taapa 
        canShoot = false;
        cap.SetActive(false);

        yield return new WaitForSeconds(0.3f);

        // Movement in BottleController.Move resumes only from this point on.
        bcontroller.state = BottleController.State.NORMAL;
        stopShooting = true;
        isShooting = false;

    }
}
