/*
 * Spawns the monsters of one level and decides the win. OnEnable resets the shared kill counter
 * and loads per-level settings. Update then calls CreateLevel every apparition frames until vague
 * monsters exist, and after that spawns the rest up to nbrmonstremax all at once. Each monster
 * goes to one of four spawn points picked at random, under a container created on the first
 * CreateLevel call, and receives the nest, hen and BonusProtection references. When the kill count
 * equals nbrmonstremax, the state becomes WIN3, WIN2 or WIN1 depending on the lives left.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateGame : MonoBehaviour
{
    /// <summary>
    /// Spawn point index, from 1 to 4.
    /// </summary>
    private int nbrealeatoire = 1;
    public MonstreB monstreRprefab;
    public MonstreB monstreBprefab;
    public GameObject pool_monstres;

    public GameObject point1;
    public GameObject point2;
    public GameObject point3;
    public GameObject point4;

    public int nbrmonstremax = 10;
    /// <summary>
    /// The number of monsters spawned one by one at the interval before the remainder arrive
    /// together.
    /// </summary>
    public int vague = 7;
    public int nbrmonstre = 0;

    private GameObject parentMonstres;

    public GameObject poule;
    public GameObject nest;

    public BonusProtection poussin;

    /// <summary>
    /// The number of frames between interval spawns.
    /// </summary>
    private int apparition = 300;

    private int timer;

    private int[] typemonstre = {0, 1};

    public Text scoremonstre;

    /// <summary>
    /// A value of 1 spawns monstreBprefab; any other value spawns monstreRprefab.
    /// </summary>
    private int type;

    private void OnEnable()
    {
        StateMachine.instance.monstretue = 0;
        parentMonstres = null;
        timer = 0;
        nbrmonstre = 0;

        // For a level other than 1, 2 or 3, the fields keep whatever values they already hold.
        if (StateMachine.instance.level == 1)
        {
            nbrmonstremax = 8;
            vague = 5;
            typemonstre[0] = 0;
            typemonstre[1] = 0;
            apparition = 300;
        }

        if (StateMachine.instance.level == 2)
        {
            nbrmonstremax = 10;
            vague = 8;
            typemonstre[0] = 1;
            typemonstre[1] = 1;
            apparition = 200;
        }

        if (StateMachine.instance.level == 3)
        {
            nbrmonstremax = 15;
            vague = 11;
            typemonstre[0] = 0;
            typemonstre[1] = 1;
            apparition = 150;
        }
    }

    private void Update()
    {
        // timer starts at 0, so this fires on the first frame, but that call only creates the
        // container. On level 1, monsters then appear at frames 300, 600, and so on up to 1500.
        if ((timer % apparition == 0) && nbrmonstre < vague)
        {
            CreateLevel();
        }

        // On the frame the vague-th monster appears (frame 1500 on level 1), this block
        // immediately adds the remaining monsters, three on that level.
        if (nbrmonstre > vague - 1)
        {
            // The container exists by now, so each call raises nbrmonstre and the loop ends.
            while (nbrmonstre < nbrmonstremax)
            {
                CreateLevel();
            }
        }

        // The counter advances after the checks, so the spawn test sees 0, apparition,
        // 2×apparition, and so on.
        timer++;

        scoremonstre.text = nbrmonstre + "/" + nbrmonstremax;

        // Kills from eggs, from the chick's body and from monsters reaching the nest all add to
        // monstretue, so this equality means every spawned monster has been counted.
        if (StateMachine.instance.monstretue == nbrmonstremax)
        {
            // The three nest children are hidden and then shown again, which leaves all three
            // active for the next round.
            nest.transform.GetChild(0).gameObject.SetActive(false);
            nest.transform.GetChild(1).gameObject.SetActive(false);
            nest.transform.GetChild(2).gameObject.SetActive(false);
            
            nest.transform.GetChild(0).gameObject.SetActive(true);
            nest.transform.GetChild(1).gameObject.SetActive(true);
            nest.transform.GetChild(2).gameObject.SetActive(true);
            // With zero lives, no branch matches here; MonstreB switches to LOSE instead.
            if (StateMachine.instance.vie == 3)
            {
                StateMachine.instance.SetState(State.WIN3);
            }

            if (StateMachine.instance.vie == 2)
            {
                StateMachine.instance.SetState(State.WIN2);
            }

            if (StateMachine.instance.vie == 1)
            {
                StateMachine.instance.SetState(State.WIN1);
            }
        }
    }

    private void CreateLevel()
    {
        // The first call only creates the container and leaves nbrmonstre unchanged.
        if (parentMonstres != null)
        {
            nbrmonstre++;

            // The integer overload excludes the upper bound, giving 1 to 4.
            nbrealeatoire = Random.Range(1, 5);
            if (StateMachine.instance.level == 1)
            {
                type = 1;
            }

            if (StateMachine.instance.level == 2)
            {
                type = 2;
            }

            if (StateMachine.instance.level == 3)
            {
                // Level 3 mixes both kinds: 1 or 2 with equal odds.
                type = Random.Range(1, 3);
            }

            // The four blocks below differ only in which spawn point they use.
            if (nbrealeatoire == 1)
            {
                if (type == 1)
                {
                    // The monster takes this spawner's rotation and is parented under the
                    // container, and its references are set right after Instantiate.
                    MonstreB monstre = Instantiate(monstreBprefab, point1.transform.position, transform.rotation,
                        parentMonstres.transform);
                    monstre.nest = nest;
                    monstre.poule = poule;
                    monstre.poussin = poussin;
                }
                else
                {
                    MonstreB monstre = Instantiate(monstreRprefab, point1.transform.position, transform.rotation,
                        parentMonstres.transform);
                    monstre.nest = nest;
                    monstre.poule = poule;
                    monstre.poussin = poussin;
                    
                }
            }

            if (nbrealeatoire == 2)
            {
                if (type == 1)
                {
                    MonstreB monstre = Instantiate(monstreBprefab, point2.transform.position, transform.rotation,
                        parentMonstres.transform);
                    monstre.nest = nest;
                    monstre.poule = poule;
                    monstre.poussin = poussin;
                }
                else
                {
                    MonstreB monstre = Instantiate(monstreRprefab, point2.transform.position, transform.rotation,
                        parentMonstres.transform);
                    monstre.nest = nest;
                    monstre.poule = poule;
                    monstre.poussin = poussin;
                }
            }

            if (nbrealeatoire == 3)
            {
                if (type == 1)
                {
                    MonstreB monstre = Instantiate(monstreBprefab, point3.transform.position, transform.rotation,
                        parentMonstres.transform);
                    monstre.nest = nest;
                    monstre.poule = poule;
                    monstre.poussin = poussin;
                }
                else
                {
                    MonstreB monstre = Instantiate(monstreRprefab, point3.transform.position, transform.rotation,
                        parentMonstres.transform);
                    monstre.nest = nest;
                    monstre.poule = poule;
                    monstre.poussin = poussin;
                }
            }

            if (nbrealeatoire == 4)
            {
                if (type == 1)
                {
                    MonstreB monstre = Instantiate(monstreBprefab, point4.transform.position, transform.rotation,
                        parentMonstres.transform);
                    monstre.nest = nest;
                    monstre.poule = poule;
                    monstre.poussin = poussin;
                }
                else
                {
                    MonstreB monstre = Instantiate(monstreRprefab, point4.transform.position, transform.rotation,
                        parentMonstres.transform);
                    monstre.nest = nest;
                    monstre.poule = poule;
                    monstre.poussin = poussin;
                }
            }
        }
        else
        {
            // The container is placed at the origin; no monster is spawned on this call.
            parentMonstres = Instantiate(pool_monstres, new Vector3(0, 0, 0), Quaternion.identity);
        }
    }
}
