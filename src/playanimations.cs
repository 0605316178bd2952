using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns on the Animator of each child of Content in order, one per second.
/// </summary>
public class playanimations: MonoBehaviour
{
   public GameObject Content;
    /// <summary>
    /// i is never reset, so enabling the object again continues from the next child that has not
    /// started yet.
    /// </summary>
    int i;
    private void OnEnable()
    {
        StartCoroutine(wait());
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1);
        if(i<Content.transform.GetChildCount())
        {
            Content.transform.GetChild(i).GetComponent<Animator>().enabled=true;
            i++;
            StartCoroutine(wait());
        }

    }
}
