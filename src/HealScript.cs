using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pickup that heals the player by a random amount, shows that amount, and removes itself after
/// timeLimit seconds if nobody takes it.
/// </summary>
public class HealScript : MonoBehaviour
{
    [SerializeField]
    private int Max;
    [SerializeField]
    private int Least;
    [SerializeField]
    private Text HealSizeText;

    private int HealSize;

    [SerializeField]
    private float timeLimit;

    void Start()
    {
        // With int arguments the top value is excluded. Least 10 and Max 20 give 10 to 19, and
        // Least equal to Max always gives Least.
        HealSize = Random.Range(Least, Max);
        HealSizeText.text = HealSize.ToString();
        Destroy(this.gameObject, timeLimit);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.gameObject.GetComponent<Player>().AddHealth(HealSize);
            Destroy(this.gameObject);
        }
    }
}
