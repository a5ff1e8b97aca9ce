/*
 * Reloads the first scene, restores the time scale and clears the static score, which survives
 * scene loads.
 */
using UnityEngine.SceneManagement;
using UnityEngine;


public class Restart : MonoBehaviour
{
    public void RestartGame()
    {
        SceneManager.LoadScene(0);
        Time.timeScale = 1;
        // Skoru sıfırla
        düsmanOlusturucu.score = 0;
    }
}
