/*
 * Shows the enemy's health as a bar whose X scale equals currentHealth, so health is kept on a 0
 * to 1 scale. PlayerInteract calls TakeDamage on a serve.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float currentHealth;
    private float maxHealth;
    [SerializeField] private GameObject healthBar;

    private void Awake()
    {
        healthBar = gameObject.transform.GetChild(0).GetChild(0).GetChild(0).gameObject;
    }

    public void SetSize(float sizeNormalized)
    {
        healthBar.transform.localScale = new Vector3(sizeNormalized, 1.0f);
    }

    public void SetColor (Color color)
    {
        // Needs a SpriteRenderer on the bar object.
        healthBar.GetComponent<SpriteRenderer>().color = color;
    }

    public void TakeDamage(float dmg)
    {
        currentHealth -= dmg;
        SetSize(currentHealth);
    }
}
