/*
 * Lets equipment be taken: canGet turns true when an Equipment-tagged collider enters this trigger
 * while availableCount is exactly 1.
 */
using UnityEngine;

public class Items : MonoBehaviour
{
    public bool canGet;
    public int availableCount;

    void Awake()
    {
        canGet = false;
        availableCount = 1;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Equipment" && availableCount == 1)
        {
            canGet = true;
        }
    }
}
