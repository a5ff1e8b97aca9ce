/*
 * Spawns enemies at random spawn points on a repeating timer that shortens over time. It also
 * holds the static score shared by bullets, the player, the score display and restart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class düsmanOlusturucu : MonoBehaviour
{
    public GameObject düsmanPrefab;
    public static int score;
    public GameObject[] DusmanNoktasi;
    private float aralik = 5f;
    private float azalisMiktari = 1f;
    void Start()
    {
        InvokeRepeating("düsmanSpawn", 1f, aralik);
        StartCoroutine(AralikAzalt());
    }

    IEnumerator AralikAzalt()
    {
        while (true)
        {
            yield return new WaitForSeconds(15f);
            
            // With the default 5 seconds, the interval drops by 1 every 15 seconds to 4, 3, 2 and
            // then 1, where it stays.
            if (aralik > 1f)
            {
                aralik -= azalisMiktari;
                Debug.Log("Aralık azaltıldı: " + aralik);
            }
            else if (aralik <= 1f && aralik > 0)
            {
                aralik = 1f;
                Debug.Log("Aralık minimum değerde: " + aralik); 
            }
                else
                {
                    // Only a non-positive interval ends the coroutine.
                    yield break;
                }
            
                CancelInvoke("düsmanSpawn");
                // Rescheduling with zero delay spawns one enemy at once each time the interval is
                // updated.
                InvokeRepeating("düsmanSpawn", 0f, aralik);
        }
    }

    void düsmanSpawn()
    {
        GameObject secilenObje = DusmanNoktasi[Random.Range(0, DusmanNoktasi.Length)];

        Instantiate(düsmanPrefab, secilenObje.transform.position, Quaternion.identity);
    }
    
    public static void IncreaseScore(int amount)
    {
        score += amount;
    }
    
    
}
