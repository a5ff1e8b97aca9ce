/*
 * On any collision the bullet destroys itself; hitting an enemy-tagged object first adds 10 to the
 * shared score and shows a brief hit effect.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public GameObject VurusHissiyatıPrefab;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("düsman"))
        {
            düsmanOlusturucu.IncreaseScore(10);
            // vuruş geribildirimi
            GameObject kan = Instantiate(VurusHissiyatıPrefab, transform.position, Quaternion.identity);
            Destroy(kan, 0.2f);

        }
        Destroy(gameObject);
    }

    void Start()
    {
        
    }
    
    void Update()
    {
        
    }
}
