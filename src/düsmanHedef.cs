/*
 * Drives an enemy car toward the player. It aims its velocity at the player once at spawn, turns
 * its sprite toward the player every frame and speeds up by a fixed step at a fixed interval. On
 * any collision it explodes with an effect and a sound.
 */
using System.Collections;
using UnityEngine;

public class düsmanHedef : MonoBehaviour
{
    public float arabaHizi = 5f;
    public float hizArtisMiktari = 1f;
    public float hizArtisSuresi = 15f;
    public GameObject particleEffectPrefab; // Patlama efektini içeren prefab
    public AudioClip patlamaSesiSound; // Patlama sesini içeren AudioClip
    private Transform oyuncuTransform;

    void Start()
    {
        GameObject oyuncuObj = GameObject.FindGameObjectWithTag("Player");
        // Without a player-tagged object the car gets no velocity and never turns, but the speed
        // coroutine still starts.
        if (oyuncuObj != null)
        {
            oyuncuTransform = oyuncuObj.GetComponent<Transform>();
        }

        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        if (rb != null && oyuncuTransform != null)
        {
            // The heading is set once here, so the car keeps heading toward where the player stood at
            // spawn.
            Vector2 direction = (oyuncuTransform.position - transform.position).normalized;
            rb.velocity = direction * arabaHizi;

            RotateTowardsPlayer();
        }
        StartCoroutine(HizArtis());

    }

    IEnumerator HizArtis()
    {
        while (true)
        {
            yield return new WaitForSeconds(hizArtisSuresi);
            arabaHizi += hizArtisMiktari;
            Rigidbody2D rb = GetComponent<Rigidbody2D>();
            // Normalizing keeps the current heading and changes only the magnitude; with the
            // defaults the speed goes 5, 6, 7, one step every 15 seconds.
            rb.velocity = rb.velocity.normalized * arabaHizi;
            Debug.Log("Araba hızı arttı! Yeni hız: " + arabaHizi);
        }
    }

    void Update()
    {
        if (oyuncuTransform != null)
        {
            RotateTowardsPlayer();
        }
    }
    
    /// <summary>
    /// Unlike the player, no 90-degree offset is applied here, so the sprite's right axis faces the
    /// player.
    /// </summary>
    void RotateTowardsPlayer()
    {
        Vector2 direction = (oyuncuTransform.position - transform.position).normalized;

        // Hedef açıyı hesapla
        float targetAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        // Rotasyonun güncellenmesi
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, targetAngle));
    }

    /// <summary>
    /// Every collision, with whatever object, destroys the car.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        DestroyAraba();
    }

    void DestroyAraba()
    {
        // Patlama efekti
        GameObject particleEffect = Instantiate(particleEffectPrefab, transform.position, Quaternion.identity);

        // Patlama Sesi
        AudioSource.PlayClipAtPoint(patlamaSesiSound, transform.position);
        
        // Efekt 1 saniye sonra yok edilecek
        Destroy(particleEffect, 1f);
        Destroy(gameObject);
    }

}
