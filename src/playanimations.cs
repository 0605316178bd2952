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
    /// next is never reset, so enabling the object again continues from the first child that has
    /// not started yet.
    /// </summary>
    int next;
    private void OnEnable()
    {
        StartCoroutine(EnableNextAnimator());
    }
    IEnumerator EnableNextAnimator()
    {
        yield return new WaitForSeconds(1);
        if(next<Content.transform.GetChildCount())
        {
            Content.transform.GetChild(next).GetComponent<Animator>().enabled=true;
            next++;
            StartCoroutine(EnableNextAnimator());
        }

    }
}
