/*
 * Controls the player chick. The input axes drive the rigidbody forward or back and turn it. A
 * right click gives a short dash with a five-second cooldown. A left click throws eggs from a
 * stock of five that refills over time. Thrown eggs get the kill particle and the BonusProtection
 * reference so their hits can spawn flowers. Touching a MonstreR-tagged object kills it directly,
 * with the same flower roll and kill count.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveChicken : MonoBehaviour
{   
    private float RUNNING_SPEED = 5f;
    private float ROTATION_SPEED = 200f;
    public float default_speed = 5;
    // le rigidbody attaché au gameObject du poussin
    private Rigidbody rb;
    private Animator animator;
    public Egg EggPrefab;
    public int eggCount = 5; //stock
    private float rechargementattack = 0;
    private int rechargementoeuf = 0;
    private int tempsAttack = 0;
    Vector3 direction;
    

    public GameObject particuleprefab;
    public GameObject particuleprefabB;
    public BonusProtection flower;
    public Text scoreoeuf;
    public Text eclair;
    
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
        if ((Input.GetMouseButtonDown(1)) && rechargementattack < Time.time)
        {
            RUNNING_SPEED = 30f;
            // rechargementattack holds the time when the dash is ready again.
            rechargementattack = Time.time + 5;
            tempsAttack = 0;
           
        }

        // This is true only during the cooldown, and the value is the number of seconds since the
        // dash: a dash at t=10 stores 15, so at t=12 the label reads 2/5s.
        if (Time.time + 5 - rechargementattack < 5)
        {
            eclair.text = Mathf.Round(Time.time + 5 - rechargementattack) + "/5s";
        }
        else
        {
            eclair.text = "5/5s";
        }
        

        // The dash is counted in frames, so speed 30 lasts 25 frames, and its duration in seconds
        // depends on frame rate; after that, speed becomes default_speed.
        tempsAttack++;
        if (tempsAttack > 25)
        {
            RUNNING_SPEED = default_speed;
        }
        
        rechargementoeuf++;
        // Every 50th frame adds one egg while fewer than five remain.
        if ((rechargementoeuf % 50 == 0) && (eggCount < 5))
        {
            eggCount++;
        }
        
        if (Input.GetMouseButtonDown(0) && eggCount >0)
        {
            //oeuf
            direction = transform.rotation * Vector3.forward;
            
            // The egg appears five units ahead and two units up, so it starts clear of the chick's
            // own collider.
            Egg t = Instantiate(EggPrefab, transform.position + direction.normalized*5 + new Vector3(0, 2f, 0),
                transform.rotation);
            t.GetComponent<Rigidbody>().AddForce(direction*5000);
            t.particuleprefab = particuleprefabB;
            t.flower = flower;
            eggCount -= 1;

        }

        scoreoeuf.text = eggCount + "/5";

        float HORIZONTAL_INPUT = Input.GetAxis("Horizontal");
        float VERTICAL_INPUT = Input.GetAxis("Vertical");
        // calcule du moveVector
        Vector3 moveVector = transform.forward * VERTICAL_INPUT * RUNNING_SPEED + rb.velocity.y * Vector3.up;
        //applique le moveVector sur le rigidbody
        rb.velocity = moveVector;
        // applique la rotation sur le Gameobject
        transform.Rotate(0, HORIZONTAL_INPUT * ROTATION_SPEED * Time.deltaTime, 0);
        // change l'animation selon le mouvement du poussin
        animator.SetBool("Run", VERTICAL_INPUT != 0);


    }

    

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "MonstreR")
        {
            //particule
            
            other.gameObject.tag = "Untagged";
            // The tag was cleared just above, so further contacts during the 0.1 s before the
            // destroy don't count this monster twice.
            flower.Apparition();
            GameObject particuleobject = Instantiate(particuleprefab, other.gameObject.transform.position, other.gameObject.transform.rotation);
            
            Destroy(other.gameObject, 0.1f);
            Destroy(particuleobject, 4f);
            
            StateMachine.instance.monstretue += 1;
        }
        
    }
}
