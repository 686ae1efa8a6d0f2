using UnityEngine;

public class priority : MonoBehaviour
{
    SpriteRenderer sr;
   

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();

        // Higher Y → lower sorting order → appears in front
        sr.sortingOrder = Mathf.RoundToInt(-transform.position.y * 100);
    }

    
}
