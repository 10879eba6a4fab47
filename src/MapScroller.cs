using System;
using UnityEngine;

/// <summary>
/// Scrolls the map down the screen. Each time a whole map length has gone by, the map starts over,
/// the towers killed on it come back, and openLasers tells the laser towers on it to switch on again.
/// </summary>
public class MapScroller : MonoBehaviour
{
    public static event Action openLasers;

    public float speed = 1f;
    public float mapLength = 20f;

    private Vector3 startPosition;
    private float scrolled;

    void Start()
    {
        startPosition = transform.position;
    }

    void Update()
    {
        scrolled += speed * Time.deltaTime;
        if (scrolled >= mapLength)
        {
            scrolled -= mapLength;
            foreach (Killable tower in GetComponentsInChildren<Killable>(true))
                tower.gameObject.SetActive(true);
            if (openLasers != null)
                openLasers();
        }
        transform.position = startPosition + Vector3.back * scrolled;
    }
}
