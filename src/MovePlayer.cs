/*
 * Controls a human player's character from the pad numbered controllernb: FixedUpdate reads sticks
 * and buttons, pushes the Rigidbody2D, triggers body and leg powers and damps velocity. Start
 * records the sprite width, registers this transform as gameMaster.players and sets up the power
 * manager. kill and stun put the character down the same way, but stun keeps this script running
 * so Update can restore it after cooldownStuned seconds.
 */
using UnityEngine;

public class MovePlayer : MonoBehaviour {

	public int playernb;
	public int controllernb;
	public float speedcoeff;
	public float speed = 50;
	private string verticalAxis = "Vertical";
	private string horizontalAxis = "Horizontal";
	public bool dead;
	public AudioClip deathSound;
	public float volumeDeath;
	public float cooldownStuned;
	private float xscale;
	

    // Use this for initialization
    void Start () {
		this.stuned = false;
        this.xscale = this.transform.localScale.x;	
		gameMaster.instance.players = this.transform;
		this.GetComponent<PlayerPowerManager>().Init_eth_spec();
	}
	private bool stuned;
	private float timerStuned;
	// Update is called once per frame
	void Update () {
		// dead is only read here: once it is set, the character is laid flat and this script turns
		// itself off, so the block runs for a single frame and is never reversed.
		if (stuned == false)
		{
			if (dead)
			{
				this.transform.eulerAngles = new Vector3(0, 0, 90);
				this.GetComponent<PlayerPowerManager>().enabled = false;
				this.GetComponent<MovePlayer>().enabled = false;
				this.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
				foreach (Animator a in this.GetComponentsInChildren<Animator>())
				{
					a.enabled = false;
				}

			}
		}

		else
		{
			// Stun recovery: once cooldownStuned seconds have passed since stun, each part that
			// stun switched off is switched back on.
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

	}

	void FixedUpdate(){
		if (stuned == false)
		{
			// Axis names are the base name plus the pad number, such as Vertical2 and Horizontal2
			// for controllernb 2, so matching axes must exist in the Input Manager.
			float movement_y = Input.GetAxis(verticalAxis + controllernb.ToString());
			print(movement_y > 0.5f);
			float movement_x = Input.GetAxis(horizontalAxis + controllernb.ToString());
			print(movement_x > 0.5f);
			Vector2 vec_mov = new Vector2(movement_y, movement_x);
			// Dead zone on the combined stick: x 0.3 and y 0.3 give a magnitude of about 0.42,
			// below 0.5, so no force is added. Swapping the components in vec_mov does not change
			// the magnitude.
			if (vec_mov.magnitude < 0.5)
			{
				movement_x = 0f;
				movement_y = 0f;
			}
			// Facing follows current velocity: positive x keeps xscale, zero or negative mirrors
			// the sprite.
			Vector2 direction = this.GetComponent<Rigidbody2D>().velocity;
            if (direction.x > 0f)
            {
                this.transform.localScale = new Vector3(this.xscale, this.transform.localScale.y, this.transform.localScale.z);
            }
			else
			{
				this.transform.localScale = new Vector3(-this.xscale, this.transform.localScale.y, this.transform.localScale.z);
			}

			this.GetComponent<Rigidbody2D>().AddForce(new Vector2(movement_x, movement_y) * speed);
			bool jump = Input.GetButton("A"+controllernb);
			bool atkc = Input.GetButton("B"+controllernb);
			bool atkj = Input.GetButton("Y"+controllernb);
			// B fires the Corps power and A the Jambe power, each checked on every physics step
			// while the button is held.
			if(atkc){
				transform.GetChild(0).GetComponent<powerActor>().triggerPower(PowerLauncher.Accessoire.Corps);
			}
			if(jump){
				transform.GetChild(0).GetComponent<powerActor>().triggerPower(PowerLauncher.Accessoire.Jambe);
			}

			// Scaling velocity by 0.9 each physics step acts as drag, so under steady input the
			// speed levels off instead of growing.
			this.GetComponent<Rigidbody2D>().velocity = this.GetComponent<Rigidbody2D>().velocity * 0.9f;
		}
	}

    /// <summary>
    /// Unlike stun, this turns off MovePlayer itself and sets no timer, so the character stays
    /// down.
    /// </summary>
    public void kill()
    {
        this.transform.eulerAngles = new Vector3(0, 0, 90);
        this.GetComponent<PlayerPowerManager>().enabled = false;
        this.GetComponent<MovePlayer>().enabled = false;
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
        this.GetComponent<AudioSource>().PlayOneShot(deathSound);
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
        timerStuned = Time.time;
    }
}
