/*
 * When the player touches this flower, it triggers protection on spawnFlower's BonusProtection and
 * removes itself.
 */
using UnityEngine;

public class pickFlower : MonoBehaviour
{
    public GameObject spawnFlower;

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {

            spawnFlower.transform.GetComponent<BonusProtection>().Powa();
            Destroy(gameObject);
        }
    }
}
