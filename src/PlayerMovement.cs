/*
 * Drives a character whose abilities depend on attached parts: touching a "patitas" object sets
 * canJump and canRun, touching a "torso" object sets canGrab, and Q drops them again. Update reads
 * input, applies forces scaled by those flags, mirrors the flags into Animator parameters and
 * picks movement clips by state. Collision callbacks set onground, parent the player to platforms
 * and raise endGame, which makes Update load the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    public float force = 150.0f;
    Animator anim;
    bool onground;
    public bool onMovingPlatform = false;
    public GameObject patitas;
    public GameObject torso;
    /// <summary>
    /// GrabController reads this flag, and holding a box needs it to be true.
    /// </summary>
    [SerializeField] public bool canGrab = false;
    bool canRun;
    bool canJump;
    bool isMoving;
    AudioSource audioPlayer;
    public AudioClip run;
    public AudioClip headRoll;
    public AudioClip sacarParte;
    public AudioClip ponerParte;
    public AudioClip arrastrarse;
    public AudioClip saltar;

    private bool endGame;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        audioPlayer = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // This is reset every frame, so isJumping is true only on the frame a jump starts.
        anim.SetBool("isJumping", false);

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Atras();
        }

        if (Input.GetKey("left"))
        {
            isMoving = true;
            // The force scales with frame time; at 60 fps this is about 16.7 per frame.
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1000.0f * Time.deltaTime, 0.0f));
            anim.SetBool("Moving", isMoving);
        }
        else if (Input.GetKey("right"))
        {
            isMoving = true;
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(1000.0f * Time.deltaTime, 0.0f));
            anim.SetBool("Moving", isMoving);
        }
        else
        {
            isMoving = false;
            anim.SetBool("Moving", isMoving);
        }

        // With canGrab but not canJump, left or right adds a further 750 per second, for 1750 in
        // total.
        if (canGrab == true && canJump == false)
        {
            if (Input.GetKey("left"))
            {
                gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-750.0f * Time.deltaTime, 0.0f));

            }
            if (Input.GetKey("right"))
            {
                gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(750.0f * Time.deltaTime, 0.0f));

            }
        }

        // onground is cleared here and set again only by OnCollisionEnter2D, which blocks repeated
        // jumps in the air.
        if (Input.GetKeyDown("up") && canJump == true && onground == true)
        {
            anim.SetBool("isJumping", true);
            onground = false;
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0f, 1000.0f));
        }
        // Holding space adds another 1000 per second on top of the base push, for 2000 in total.
        if (canRun == true)
        {
            if (Input.GetKey("left") && Input.GetKey("space"))
            {
                gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1000.0f * Time.deltaTime, 0.0f));

            }
            if (Input.GetKey("right") && Input.GetKey("space"))
            {
                gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(1000.0f * Time.deltaTime, 0.0f));

            }
        }

        // With both parts attached, canJump is checked first, so one press drops patitas and the
        // next press drops torso.
        if (Input.GetKeyDown("q") && (canJump == true || canGrab == true))
        {
            if (canJump == true)
            {
                canJump = false;
                canRun = false;
                patitas.SetActive(true);
                // patitasAction disables the part's SpriteRenderer on pickup, and flipping the
                // enabled state turns it back on.
                patitas.GetComponent<Renderer>().enabled = !patitas.GetComponent<Renderer>().enabled;
                // Places the dropped part 5 units to the player's left.
                patitas.transform.position = transform.position + new Vector3(-5f, 0f, 0);
            }
            else
            {
                canGrab = false;
                torso.SetActive(true);
                torso.GetComponent<Renderer>().enabled = !torso.GetComponent<Renderer>().enabled;
                torso.transform.position = transform.position + new Vector3(-6f, 0f, 0);
            }
            audioPlayer.clip = sacarParte;
            audioPlayer.Play();
            // Gives the player a small upward nudge as the part comes off.
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0f, 200.0f));
        }

        anim.SetBool("canRun", canRun);
        anim.SetBool("onground", onground);
        anim.SetBool("canGrab", canGrab);

        // The three blocks below pick the movement clip by the parts held: headRoll with none,
        // arrastrarse with canGrab only, and run with canJump while on the ground.
        if (canJump == false && canGrab == false)
        {
            if (Input.GetKeyDown("left"))
            {
                audioPlayer.clip = headRoll;
                audioPlayer.loop = true;
                audioPlayer.Play();
            }
            if (isMoving == false)
            {
                // Clearing loop lets the current clip finish instead of cutting it off.
                audioPlayer.loop = false;
            }
            if (Input.GetKeyDown("right"))
            {
                audioPlayer.clip = headRoll;
                audioPlayer.loop = true;
                audioPlayer.Play();
            }
        }
        if (canJump == false && canGrab == true)
        {
            if (Input.GetKeyDown("left"))
            {
                audioPlayer.clip = arrastrarse;
                audioPlayer.loop = true;
                audioPlayer.Play();
            }
            if (isMoving == false)
            {
                audioPlayer.loop = false;
            }
            if (Input.GetKeyDown("right"))
            {
                audioPlayer.clip = arrastrarse;
                audioPlayer.loop = true;
                audioPlayer.Play();
            }
        }
        if (canJump == true && onground == true)
        {
            if (Input.GetKeyDown("left"))
            {
                audioPlayer.clip = run;
                audioPlayer.loop = true;
                audioPlayer.Play();
            }
            if (isMoving == false || onground == false)
            {
                audioPlayer.loop = false;
            }
            if (Input.GetKeyDown("right"))
            {
                audioPlayer.clip = run;
                audioPlayer.loop = true;
                audioPlayer.Play();
            }
        }
        // The jump sound plays on any up press while canJump is set, even in the air where no jump
        // force is applied.
        if (canJump == true)
        {
            if (Input.GetKeyDown("up"))
            {
                audioPlayer.clip = saltar;
                audioPlayer.Play();
            }
        }

        // Final is called from Update, so the scene changes on the first Update after touching
        // miCuerpo.
        if(endGame == true)
        {
            Final();
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Platform")
        {
            // Parenting to the platform makes the player ride along as it moves.
            transform.parent = collision.gameObject.transform;
            onMovingPlatform = true;
            onground = true;

        }

        if (collision.transform.tag == "ground" || collision.transform.tag == "Box")
        {
            onground = true;
        }

        // Picking up patitas restores both running and jumping.
        if (collision.transform.tag == "patitas")
        {
            canRun = true;
            canJump = true;
            audioPlayer.clip = ponerParte;
            audioPlayer.Play();
        }

        if (collision.transform.tag == "torso")
        {
            canGrab = true;
            audioPlayer.clip = ponerParte;
            audioPlayer.Play();
        }
        if (collision.transform.tag == "miCuerpo")
        {
            endGame = true;
        }
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Platform")
        {
            // Detaching here stops the player from following the platform.
            transform.parent = null;
            onMovingPlatform = false;

        }
    }


    public void Atras()
    {
        // Loads the previous scene in build order; Escape calls this.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex-1);
    }

    public void Final()
    {
        // Loads the next scene in build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
    }
}
