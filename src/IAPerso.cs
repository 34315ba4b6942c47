/*
 * Drives a computer-controlled character by a per-frame random choice: keep waiting, fire a random
 * accessory power, start a wait of normally distributed length, or push the Rigidbody2D toward a
 * wandering target point. kill and stun share one disable sequence: lie flat, static body,
 * collider, power scripts, children 4 to 6 and animators off, and a death sound. kill also turns
 * this script off, so nothing undoes it, while stun leaves Update running to restore everything
 * after cooldownStuned seconds.
 */
using UnityEngine;

public class IAPerso : MonoBehaviour
{
    public CapsuleCollider2D GO;
    public float range;
    public float minDist;
    public float force;
    public float probaPouvoir;
    public float probaWait;
    public float probaChangeDir;
    public float esperanceWait;
    public float varianceWait;
    public AudioClip deathSound;
    public float volumeDeath;
    public float cooldownStuned;
    private Vector2 nextPos;
    private float dist;
    private float rand;
    private Rigidbody2D rb;
    private bool flagWait;
    private int waitIter;
    private int waitTime;
    private PowerLauncher.Accessoire acc;
    private AudioSource source;

    private bool stuned;
    private float timerStuned;

    private float xscale;

    public void kill()
    {
        this.transform.eulerAngles = new Vector3(0, 0, 90);
        this.GetComponent<PlayerPowerManager>().enabled = false;
        this.GetComponent<IAPerso>().enabled = false;
        this.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        this.GetComponent<CapsuleCollider2D>().enabled = false;
        this.GetComponentInChildren<powerActor>().enabled = false;
        this.transform.GetChild(4).gameObject.SetActive(false);
        this.transform.GetChild(5).gameObject.SetActive(false);
        this.transform.GetChild(6).gameObject.SetActive(false);
        foreach (Animator a in this.GetComponentsInChildren<Animator>())
        {
            a.enabled = false;
        }
        this.GetComponent<AudioSource>().PlayOneShot(deathSound, volumeDeath);
    }

    public void stun()
    {
        this.transform.eulerAngles = new Vector3(0, 0, 90);
        this.GetComponent<PlayerPowerManager>().enabled = false;
        this.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        this.GetComponent<CapsuleCollider2D>().enabled = false;
        this.GetComponentInChildren<powerActor>().enabled = false;
        this.transform.GetChild(4).gameObject.SetActive(false);
        this.transform.GetChild(5).gameObject.SetActive(false);
        this.transform.GetChild(6).gameObject.SetActive(false);
        foreach (Animator a in this.GetComponentsInChildren<Animator>())
        {
            a.enabled = false;
        }
        this.GetComponent<AudioSource>().PlayOneShot(deathSound, volumeDeath);
        stuned = true;
        // Example: stunned at 10 s with cooldownStuned 3, Update restores the character on the
        // first frame after 13 s.
        timerStuned = Time.time;
    }

    // Start is called before the first frame update
    void Start()
    {
        genNextPos();
        rb = GetComponent<Rigidbody2D>();
        waitIter = 0;
        flagWait = false;
		xscale = this.transform.localScale.x;
        stuned = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (stuned == true)
        {
            if (Time.time > timerStuned + cooldownStuned)
            {
                stuned = false;
                this.transform.eulerAngles = new Vector3(0, 0, 0);
                this.GetComponent<PlayerPowerManager>().enabled = true;
                this.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                this.GetComponent<CapsuleCollider2D>().enabled = true;
                this.GetComponentInChildren<powerActor>().enabled = true;
                this.transform.GetChild(4).gameObject.SetActive(true);
                this.transform.GetChild(5).gameObject.SetActive(true);
                this.transform.GetChild(6).gameObject.SetActive(true);
                foreach (Animator a in this.GetComponentsInChildren<Animator>())
                {
                    a.enabled = true;
                }
                this.GetComponent<AudioSource>().PlayOneShot(deathSound, volumeDeath);
            }
        }
        else
        {
			
			// Facing follows horizontal velocity: negative mirrors the sprite, zero or positive
			// keeps xscale, the width recorded in Start.
			if(rb.velocity.x < 0){
				this.transform.localScale = new Vector3(-xscale, this.transform.localScale.y, this.transform.localScale.z);	
			}else{
				this.transform.localScale = new Vector3(xscale , this.transform.localScale.y, this.transform.localScale.z);
			}
			
			
			
			
			
			
			
            rand = Random.value;
            // waitIter counts frames, not seconds, and the wait ends on the frame it reaches
            // waitTime, so a zero or negative waitTime ends it on the next frame.
            if (flagWait)
            {
                waitIter++;
                if (waitIter >= waitTime)
                {
                    flagWait = false;
                    waitIter = 0;
                }
            }
            else if (rand < probaPouvoir)
            {
                var values = System.Enum.GetValues(typeof(PowerLauncher.Accessoire));
                // Tete and Aucun are rejected, so the enum needs at least one other value or this
                // loop never ends.
                do
                {
                    acc = (PowerLauncher.Accessoire)values.GetValue(Random.Range(0, values.Length));
                } while (acc == PowerLauncher.Accessoire.Tete ||
                        acc == PowerLauncher.Accessoire.Aucun);
                this.transform.GetChild(0).GetComponent<powerActor>().triggerPower(acc);
            }
            else
            {
                // The bands of one rand are cumulative: with probaPouvoir 0.1 and probaWait 0.2,
                // rand 0.05 fires a power, 0.25 starts a wait and 0.5 moves. The move branch draws
                // a second Random.value against probaChangeDir.
                if (rand < probaWait + probaPouvoir)
                {
                    flagWait = true;
                    waitTime = Mathf.FloorToInt(loiNormale(esperanceWait, varianceWait));
                }
                else
                {
                    dist = Vector2.Distance(this.transform.position, nextPos);
                    if (dist < minDist || Random.value < probaChangeDir)
                    {
                        genNextPos();
                    }
                    else
                    {
                        // Dividing the offset by dist turns it into a unit vector, so the push
                        // always has size force: a target 3 right and 4 up (dist 5) gives (0.6,
                        // 0.8) times force. dist is at least minDist here, since closer targets
                        // are replaced first.
                        rb.AddForce(new Vector3(nextPos.x - this.transform.position.x, nextPos.y - this.transform.position.y, 0) * force / dist);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Box–Muller transform: two uniform values make one standard normal value, scaled by the
    /// square root of variance and shifted by esperance. Example: esperance 60, variance 100 and a
    /// normal value of 0.5 give 65, which Update floors to a 65-frame wait.
    /// </summary>
    float loiNormale(float esperance, float variance)
    {
        float un = Random.value;
        float deux = Random.value;
        float gaussienne = Mathf.Sqrt(-2.0f * Mathf.Log(un)) * Mathf.Sin(2.0f * Mathf.PI * deux);
        return esperance + Mathf.Sqrt(variance) * gaussienne;
    }
    /// <summary>
    /// Picks a uniform random point within range of the current position; it is not checked against
    /// obstacles, and touching a collider tagged decors picks another.
    /// </summary>
    void genNextPos()
    {
        nextPos = new Vector2(this.transform.position.x, this.transform.position.y) + (Random.insideUnitCircle) * range;
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "decors"){
            genNextPos();
        }
    }
}
