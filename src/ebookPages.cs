/*
 * Pages through a book by keeping one child active. Next and Previous find the last active child,
 * activate its neighbour and deactivate that child. They set the right and left arrows from the
 * page that was showing before the flip.
 */
using UnityEngine;

public class ebookPages : MonoBehaviour
{
   
    public GameObject right;
    public GameObject left;
    private void Start()
    {
    }
    private void Update()
    {
    }
    public void Next()
    {
        
        // Arrows are set from the page showing before the flip. Leaving the second-to-last child
        // hides right.
        if (transform.GetChild(transform.GetChildCount() - 2).gameObject.active)
        {
            right.SetActive(false);

        }
        else
        {
            right.SetActive(true);
            left.SetActive(true);
        }
       
        // j ends at the last active child, or at 0 if none is active. When j is already the last
        // child, Next changes no page.
        int j = 0;
        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            if (transform.GetChild(i).gameObject.active)
            {
                j = i;
            }
        }
        if (j + 1 < transform.GetChildCount())
        {
            transform.GetChild(j + 1).gameObject.SetActive(true);
            transform.GetChild(j).gameObject.SetActive(false);
        }
    }
    public void Previous()
    {
        // Leaving child 1 hides the left arrow, and any other page shows both arrows. When j is 0,
        // no page changes.
        if (transform.GetChild(1).gameObject.active)
        {
            left.SetActive(false);
        }
        else
        {
            right.SetActive(true);
            left.SetActive(true);
        }

        int j = 0;
        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            if (transform.GetChild(i).gameObject.active)
            {
                j = i;
            }
        }

        if (j - 1 >= 0)
        {
            transform.GetChild(j - 1).gameObject.SetActive(true);
            transform.GetChild(j).gameObject.SetActive(false);

        }
    }
}
