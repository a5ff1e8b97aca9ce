// The game's start: builds scene 0 and the prefabs as the editor would, then plays.
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Oyun
{
    public static GameObject mermiPrefab, arabaPrefab;

    // The prefabs are made before scene 0 loads, which drops them from the scene.
    public static void Baslat()
    {
        // Only the first call builds the prefabs and registers Sahne as scene 0. Later calls, such
        // as the one in each test's constructor, reuse them and just reload the scene.
        if (SceneManager.scenes.Count == 0)
        {
            mermiPrefab = new GameObject("Mermi");
            mermiPrefab.AddComponent<Rigidbody2D>();
            mermiPrefab.AddComponent<Bullet>().VurusHissiyatıPrefab = new GameObject("VurusHissiyati");
            // The tag is how Main and the tests find a car. Instantiate copies it onto every
            // clone.
            arabaPrefab = new GameObject("Araba") { tag = "düsman" };
            arabaPrefab.AddComponent<Rigidbody2D>();
            düsmanHedef hedef = arabaPrefab.AddComponent<düsmanHedef>();
            hedef.particleEffectPrefab = new GameObject("Patlama");
            hedef.patlamaSesiSound = new AudioClip { name = "PatlamaSesi" };
            SceneManager.scenes.Add(Sahne);
        }
        SceneManager.LoadScene(0);
    }

    public static void Sahne()
    {
        GameObject kanvas = new GameObject("OyunSonuCanvas");
        kanvas.AddComponent<Restart>();
        // Frame skips inactive objects entirely, so the canvas's Restart gets no Start or Update
        // calls until it is activated.
        kanvas.SetActive(false);
        GameObject oyuncu = new GameObject("Oyuncu") { tag = "Player" };
        OyuncuKontrol kontrol = oyuncu.AddComponent<OyuncuKontrol>();
        // This one body is both what the loop moves and collides for the player and what
        // kontrol.rb refers to.
        kontrol.rb = oyuncu.AddComponent<Rigidbody2D>();
        kontrol.oyunSonuCanvas = kanvas;
        Shooting shooting = oyuncu.AddComponent<Shooting>();
        // The fire point is its own object at world (0, 1.5), not a child of the player, so it
        // stays there when the player moves.
        shooting.FirePoint = Nokta(0f, 1.5f).transform;
        shooting.BulletPrefab = mermiPrefab;
        shooting.MermiSesiSound = new AudioClip { name = "MermiSesi" };
        düsmanOlusturucu olusturucu = new GameObject("DusmanOlusturucu").AddComponent<düsmanOlusturucu>();
        olusturucu.düsmanPrefab = arabaPrefab;
        olusturucu.DusmanNoktasi = new[] { Nokta(-12f, 12f), Nokta(0f, 15f), Nokta(12f, 12f) };
        // The Skor tag is how Yaz and the tests reach the score text.
        GameObject skor = new GameObject("Skor") { tag = "Skor" };
        skor.AddComponent<TextMeshProUGUI>();
        skor.AddComponent<SkorTakibi>();
    }

    static GameObject Nokta(float x, float y)
    {
        GameObject nokta = new GameObject("Nokta");
        nokta.transform.position = new Vector3(x, y, 0f);
        return nokta;
    }

    public static void Oyna(int kare)
    {
        for (int i = 0; i < kare; i++)
        {
            // 1/64 is exact in binary, so whole frames add up without rounding; for example, 64
            // frames make exactly 1 s of game time at timeScale 1.
            PlayerLoop.Frame(1f / 64f);
        }
    }

    static void Yaz(string an)
    {
        Debug.Log("-- " + an + ": " + GameObject.FindWithTag("Skor").GetComponent<TextMeshProUGUI>().text);
    }

    static void Main()
    {
        Baslat();
        // Fires at a car every 1/4 s, with Space and the left button in turn.
        for (int kare = 1; kare <= 21 * 64; kare++)
        {
            // Once no active object has the tag, this is null and that frame sends no press.
            GameObject araba = GameObject.FindWithTag("düsman");
            if (araba != null && kare % 16 == 0)
            {
                // Camera.ScreenToWorldPoint returns its argument, so a world position can be given
                // as the mouse position.
                Input.mousePosition = araba.transform.position;
                // Frames that are multiples of 32 press Space, and the other multiples of 16 press
                // the left button. The discard turns the conditional's bool result into a
                // statement.
                _ = kare % 32 == 0 ? Input.keysDown.Add(KeyCode.Space) : Input.mouseButtonsDown.Add(0);
            }
            Oyna(1);
        }
        Yaz("ates bitti");
        // 15 more seconds pass with no firing.
        Oyna(15 * 64);
        Yaz("oyun bitti");
        // Restart is reached through the canvas because Frame gives no calls to an inactive
        // object's behaviours.
        GameObject.FindWithTag("Player").GetComponent<OyuncuKontrol>().oyunSonuCanvas.GetComponent<Restart>().RestartGame();
        // Walks off, so the first car misses and lives to speed up.
        Input.axes["Horizontal"] = 1f;
        Oyna(17 * 64);
        Yaz("yeniden, x = " + GameObject.FindWithTag("Player").transform.position.x);
    }
}
