using System.Collections.Generic;
using UnityEngine;

public class BonusProtection : MonoBehaviour
{
    // Start is called before the first frame update

    public int uneChanceSur =5;
    public pickFlower magicalFlower;
    public float timeTimer = 5;

    public Material poussinMaterial;
    public Material lePouvoirDesFleurs;

    public bool PowerReady = false;
    public bool timerActive = false;
    private int nbPoussins = 0;
    private List<Texture> texturePoussin = new List<Texture>();
    

    private float timer;
    
    void Start()
    {
        // Spawns one flower at startup far from the arena.
        Instantiate(magicalFlower, new Vector3(20,20,20), Quaternion.identity);
        // Sets the field on the prefab asset, not on the spawned copy, so every later instance
        // inherits this spawner reference.
        magicalFlower.spawnFlower = gameObject;
    }

    public void Apparition()
    {
        // Kills during the protection leave its countdown running.
        if (timerActive == false)
        {
            timer = timeTimer;
        }
        // Random.Range with ints excludes the upper bound, so this draws 0..uneChanceSur-1; with
        // the default 5 a flower appears on a draw of 0 out of five values.
        int random = Random.Range(0, uneChanceSur);
        Debug.Log(random);
        if (random == 0)
        {
            //placealéatoire
            
            int i = 0;
            int j = 0;

            // Rerolls until |i| >= 4, so the flower never lands in the band around the origin; the
            // range is -10..9.
            do
            {
                i = Random.Range(-10, 10);
                
            } while (i < 4 && i > -4);

            do
            {
                j = Random.Range(-10, 10);
                
            } while (j < 4 && j > -4);
            

            Vector3 pos = new Vector3(i, 0.8f, j);

            
            Debug.Log(i + ", " + j);
            Instantiate(magicalFlower, pos, Quaternion.identity);
            magicalFlower.spawnFlower = gameObject;

        }

        

        
    }

    private void Update()
    {
        if (timerActive)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                EndPowa();
            }
        }
    }

    /// <summary>
    /// Swaps each chick's material for the flower material and saves its texture in child order so
    /// EndPowa can restore it by index.
    /// </summary>
    public void Powa()
    {
        foreach (Transform parentPoussin in transform)
        {
            
            nbPoussins++;
            foreach (Transform poussin in parentPoussin.transform)
            {
                if (poussin.name == "Toon Chick")
                {
                    // Textures are appended and cleared by EndPowa, so a second Powa before EndPowa
                    // adds a second set and EndPowa still restores the first set.
                    texturePoussin.Add(poussin.GetComponent<Renderer>().material.mainTexture);
                    poussin.GetComponent<Renderer>().material = lePouvoirDesFleurs;
                }
            }
        }
        
        timerActive = true;
    }

    private void EndPowa()
    {
        nbPoussins = 0;
        foreach (Transform parentPoussin in transform)
        {
            nbPoussins++;
            foreach (Transform poussin in parentPoussin.transform)
            {
                if (poussin.name == "Toon Chick")
                {
                    poussin.GetComponent<Renderer>().material = poussinMaterial;
                    // nbPoussins counts parent children, so the texture index lines up only while
                    // each parent holds one "Toon Chick".
                    poussin.GetComponent<Renderer>().material.mainTexture = texturePoussin[nbPoussins-1];

                }
            }
            
        }

        texturePoussin.Clear();
        timerActive = false;
        // Resets the countdown so the next Powa lasts a full timeTimer seconds.
        timer = timeTimer;
    }
    
    
}
