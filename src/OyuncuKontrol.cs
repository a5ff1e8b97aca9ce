/*
 * Moves the player's rigidbody from the keyboard axes and turns it to face the mouse cursor.
 * Contact with an enemy ends the game by freezing time and showing the end-screen canvas.
 */
using UnityEngine;

public class OyuncuKontrol : MonoBehaviour
{
    public float moveSpeed = 15f;
    public Rigidbody2D rb;
    public GameObject oyunSonuCanvas;

    void Update()
    {
        float moveHorizontal = Input.GetAxis("Horizontal");
        float moveVertical = Input.GetAxis("Vertical");

        Vector2 movement = new Vector2(moveHorizontal, moveVertical) * moveSpeed * Time.deltaTime;
        rb.MovePosition(rb.position + movement);

        
        Vector3 mousePosition = Input.mousePosition;
        mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);

        Vector2 direction = new Vector2(mousePosition.x - transform.position.x, mousePosition.y - transform.position.y);
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        // Subtracting 90 degrees makes the sprite's up axis, not its right axis, point at the
        // cursor.
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle - 90));
    }
    
    
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("düsman"))
        {
            Debug.Log("Oyuncu düsmana çarptı! Oyun bitti.");
            Debug.Log("Skor = " + düsmanOlusturucu.score);
            // A zero time scale halts physics and scaled-time waits until Restart sets it back to
            // 1.
            Time.timeScale = 0;
            oyunSonuCanvas.SetActive(true);
        }
    }
}
