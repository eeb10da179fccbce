/*
 * Sends a monster to the nest with a NavMeshAgent; once close, it takes one of the shared lives
 * unless the flower protection timer is running, in which case it just disappears. Lives and the
 * kill counter sit on the StateMachine singleton, and each life matches a nest child hidden by
 * index. When lives reach zero, any monster still updating removes itself, shows the three nest
 * children again and switches the game to LOSE.
 */
using UnityEngine;
using UnityEngine.AI;

public class MonstreB : MonoBehaviour
{
    private Animator animator;
    public GameObject nest;
    public GameObject poule;
    private NavMeshAgent agent;
    public float distanceAttrape = 1;
    private bool attrapePoussin = false;
    private bool GetPoussin = false;
    public BonusProtection poussin;

    void Start()
    {
        animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        agent.destination = nest.transform.position;
        attrapePoussin = false;
        GetPoussin = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (StateMachine.instance.vie > 0)
        {
            animator.SetBool("Walk Forward", true);
            // This measures the distance from the world origin, not from the nest object.
            if (transform.position.magnitude < distanceAttrape && attrapePoussin == false)
            {
                attrapePoussin = true;
            }

            if (attrapePoussin && !GetPoussin)
            {
                if (poussin.timerActive == false)
                {
                    StateMachine.instance.vie -= 1;
                    // After the decrement, vie is the index to hide: with three lives the hits
                    // hide child 2, then 1, then 0.
                    nest.transform.GetChild(StateMachine.instance.vie).gameObject.SetActive(false);


                    GetPoussin = true;

                    // The monster that takes the last life stays for its next frame, which
                    // switches to LOSE below.
                    if (StateMachine.instance.vie > 0)
                    {
                        Destroy(GetComponentInParent<Transform>().gameObject);
                    }
                    // Monsters that take a life still count toward monstretue, so StateGame's kill
                    // total can reach nbrmonstremax.
                    StateMachine.instance.monstretue += 1;
                }
            else
            {
                // While protection is active, the monster is removed at no cost but still counts,
                // keeping the win count reachable.
                Destroy(GetComponentInParent<Transform>().gameObject);
                StateMachine.instance.monstretue += 1;
            }
            }
        }
        else
        {
            Destroy(GetComponentInParent<Transform>().gameObject);
            nest.transform.GetChild(0).gameObject.SetActive(true);
            nest.transform.GetChild(1).gameObject.SetActive(true);
            nest.transform.GetChild(2).gameObject.SetActive(true);
            
            StateMachine.instance.SetState(State.LOSE);
        }
    }
}
