/*
 * Fires a bullet from the fire point toward the mouse cursor on Space or left click. Each shot
 * plays a sound and gives the bullet a velocity of mermiHizi along that direction.
 */
using UnityEngine;

public class Shooting : MonoBehaviour
{
    public Transform FirePoint;
    public GameObject BulletPrefab;
    public float mermiHizi = 20f;
    public AudioClip MermiSesiSound;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) 
        {
            AtesEt();
        }
    }

    void AtesEt()
    {
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Zeroing z keeps the direction in the 2D plane; otherwise the camera's z offset would
        // shrink the normalized x and y.
        mousePosition.z = 0;

        Vector2 direction = (mousePosition - FirePoint.position).normalized; // Mouse konumuna doğru yönelme

        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        GameObject bullet = Instantiate(BulletPrefab, FirePoint.position, Quaternion.Euler(new Vector3(0, 0, angle - 90))); // Fire point açısı
        
       
        
        // Ses çıkışı
        AudioSource.PlayClipAtPoint(MermiSesiSound, transform.position);

        Rigidbody2D rb = bullet.GetComponent<Rigidbody2D>();
        // A prefab without a Rigidbody2D is still spawned but stays still.
        if (rb != null)
        {
            rb.velocity = direction * mermiHizi;
        }
    }
}
