/*
 * Once this object comes within distanceAttrape of the nest, it destroys the nest's last child
 * after temps seconds, one time only, and logs game over when that child was the only one.
 */
using UnityEngine;

public class KillPoussin : MonoBehaviour
{
    public GameObject poussinsNid;
    public float distanceAttrape = 1;
    public float temps = 1;

    private bool attrapePoussin = false;
    private bool GetPoussin = false;
    

    private void Update()
    {
        Vector3 dist = (transform.position - poussinsNid.transform.position);
        // The height difference is zeroed so only horizontal distance counts.
        dist.y = 0;

        if (dist.magnitude < distanceAttrape && attrapePoussin == false)
        {
            attrapePoussin = true;
        }

        if (attrapePoussin && !GetPoussin)
        {
           
            
            
            int c = poussinsNid.transform.childCount;
            Destroy(poussinsNid.transform.GetChild(c-1).gameObject, temps);
            
            GetPoussin = true;

            if (c-1 == 0)
            {
                Debug.Log("GameOver");
            }
        }
    }
}
