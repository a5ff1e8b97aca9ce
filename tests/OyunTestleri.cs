/*
 * Plays scene 0 for a number of frames and checks positions, counts, score and console output.
 * xUnit makes a new instance for each test, but statics such as timeScale, the score, the axes and
 * the console survive between tests, so the constructor resets them before Baslat reloads the
 * scene. PlayerLoop.time is never reset, but timers and destroy delays are set relative to it, so
 * each test measures only from its own frames. Objects are counted by name, which works because
 * Instantiate here keeps the prefab's name.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Oyun;

// Each test plays scene 0 as example/ builds it.
public class OyunTestleri
{
    readonly System.IO.StringWriter log = new();
    readonly GameObject oyuncu;

    public OyunTestleri()
    {
        // Debug.Log and clip playing both write to the console, so the tests can search this log
        // for them.
        System.Console.SetOut(log);
        (Time.timeScale, düsmanOlusturucu.score) = (1f, 0);
        Input.axes.Clear();
        Baslat();
        oyuncu = GameObject.FindWithTag("Player");
    }

    static int Say(string ad) => PlayerLoop.objects.Count(o => o.name == ad);

    /// <summary>
    /// Plays each count of frames in turn and counts after each, so the counts are cumulative. For
    /// example, Say("Araba", 64, 2) gives the counts after 64 and after 66 frames.
    /// </summary>
    static int[] Say(string ad, params int[] kareler) => kareler.Select(kare => { Oyna(kare); return Say(ad); }).ToArray();

    [Fact]
    public void AxesMoveThePlayerThatFacesTheMouse()
    {
        (Input.axes["Horizontal"], Input.axes["Vertical"], Input.mousePosition) = (1f, -1f, new Vector3(0f, -7.5f, 0f));
        // 32 frames are half a second, so reaching (7.5, -7.5) means 15 units a second along each
        // axis. The mouse then lies straight left of the player.
        Oyna(32);
        Assert.Equal((7.5f, -7.5f), (oyuncu.transform.position.x, oyuncu.transform.position.y));
        Assert.Equal(90f, oyuncu.transform.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void SpaceAndTheLeftButtonFireFromTheFirePointTowardTheMouse()
    {
        Input.mousePosition = new Vector3(10f, 1.5f, 0f);
        Input.keysDown.Add(KeyCode.Space);
        // A press is cleared at the end of the frame, so Space fires in this frame and the button
        // in the next, giving two bullets.
        Oyna(1);
        Input.mouseButtonsDown.Add(0);
        Oyna(1);
        // Bodies move before Update, so the bullet made in the last frame is still on the fire
        // point. The mouse is straight to its right.
        Transform mermi = PlayerLoop.objects.Last().transform;
        Assert.Equal((2, 0f, 1.5f, -90f), (Say("Mermi"), mermi.position.x, mermi.position.y, mermi.rotation.eulerAngles.z));
        Assert.Equal(20f, mermi.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Contains("MermiSesi", log.ToString());
    }

    [Fact]
    public void ABulletScoresOnACarOnlyAndBothGoWithTheirEffects()
    {
        // The box at (6, -6) is in reach only of the bullet at (6, -5.5), 0.5 away. The player at
        // the origin is far from all of them.
        new GameObject("Kutu").AddComponent<Rigidbody2D>().position = new Vector2(6f, -6f);
        foreach ((GameObject prefab, float x, float y) in new[] { (arabaPrefab, -6f, -6f), (mermiPrefab, -6f, -5.5f), (mermiPrefab, 6f, -5.5f) })
        {
            Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity);
        }
        Oyna(1);
        Assert.Equal((10, 0, 0, 1), (düsmanOlusturucu.score, Say("Mermi"), Say("Araba"), Say("Kutu")));
        Assert.Contains("PatlamaSesi", log.ToString());
        // The hit effect exists 12 frames later and is gone 2 frames after that, so its delay lies
        // between 12/64 and 14/64 s.
        Assert.Equal(new[] { 1, 0 }, Say("VurusHissiyati", 12, 2));
        Oyna(18);
        Assert.Equal("Skor: 10", GameObject.FindWithTag("Skor").GetComponent<TMPro.TextMeshProUGUI>().text);
        // 31 more frames make 64 frames since the hit. The explosion is gone by 66, so it lasts
        // about one second.
        Assert.Equal(new[] { 1, 0 }, Say("Patlama", 31, 2));
    }

    [Fact]
    public void CarsComeEveryFiveThenFourSecondsHeadWhereThePlayerStoodTurnToItAndSpeedUp()
    {
        // The player is placed far below, so nothing reaches it and cars are aimed straight down.
        oyuncu.transform.position = new Vector3(0f, -1000f, 0f);
        // Start runs in the first played frame, so any spawn delay counts from there.
        Assert.Equal(new[] { 0, 1 }, Say("Araba", 64, 2));
        Transform araba = GameObject.FindWithTag("düsman").transform;
        Assert.Equal(-5f, araba.GetComponent<Rigidbody2D>().velocity.y, 2);
        // The player is 1000 to the right of and 1000 below the car, which the test expects to
        // give a facing of -45.
        oyuncu.transform.position = new Vector3(araba.position.x + 1000f, araba.position.y - 1000f, 0f);
        Oyna(1);
        Assert.Equal(-45f, araba.rotation.eulerAngles.z, 1);
        // 960 frames are 15 s.
        Oyna(960);
        Assert.Equal(-6f, araba.GetComponent<Rigidbody2D>().velocity.y, 2);
        Assert.Equal(new[] { 4, 5 }, Say("Araba", 157, 64));
    }

    [Fact]
    public void ACarOnThePlayerEndsTheGameAndRestartBeginsANewOne()
    {
        düsmanOlusturucu.score = 30;
        // With timeScale at 0, deltaTime is 0, so time stops and no body moves while the end
        // screen is shown.
        Oyna(6 * 64);
        GameObject kanvas = oyuncu.GetComponent<OyuncuKontrol>().oyunSonuCanvas;
        Assert.Equal((true, 0f, 0), (kanvas.activeSelf, Time.timeScale, Say("Araba")));
        Assert.Contains("Skor = 30", log.ToString());
        kanvas.GetComponent<Restart>().RestartGame();
        // Restart clears the object list and builds a new scene, so the old canvas and player no
        // longer belong to it and must be found again.
        kanvas = GameObject.FindWithTag("Player").GetComponent<OyuncuKontrol>().oyunSonuCanvas;
        Assert.Equal((1f, 0, false, false), (Time.timeScale, düsmanOlusturucu.score, kanvas.activeSelf, PlayerLoop.objects.Contains(oyuncu)));
    }
}
