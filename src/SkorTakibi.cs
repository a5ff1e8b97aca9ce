/*
 * Finds the text tagged Skor once, then refreshes it with the static score every half second
 * rather than every frame, for as long as this object lives.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class SkorTakibi : MonoBehaviour
{


    void Start()
    {
        TextMeshProUGUI skorText = GameObject.FindWithTag("Skor").GetComponent<TextMeshProUGUI>();
        StartCoroutine(UpdateScoreCoroutine(skorText));
    }

    IEnumerator UpdateScoreCoroutine(TextMeshProUGUI skorText)
    {
        while (true)
        {
            skorText.text = "Skor: " + düsmanOlusturucu.score;
            yield return new WaitForSeconds(0.5f);
        }
    }
}
