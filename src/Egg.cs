using UnityEngine;
using UnityEngine.UI;

public class Egg : MonoBehaviour
{

    public GameObject particuleprefab;
    public BonusProtection flower;
    private int verif = 0;
    void OnCollisionEnter(Collision other)
    {
        // verif is incremented only here and the egg is destroyed the same call, so this guard
        // lets at most one kill through per egg; the monster is untagged so that no other egg
        // counts it again before its delayed destroy.
        if (other.gameObject.tag == "Monstre" && verif % 2 == 0)
        {   
            
            other.gameObject.tag = "Untagged";
            GameObject partictmp = Instantiate(particuleprefab, other.gameObject.transform.position, other.gameObject.transform.rotation);
           
            Destroy(other.gameObject,0.1f);
            flower.Apparition();
            StateMachine.instance.monstretue += 1;
            Destroy(partictmp, 4f);
            verif++;
        }
        // The egg is destroyed on any collision, hit or not.
        Destroy(gameObject);
    }
    
}
