/*
 * Hides the textclose object about two seconds after this component first updates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlertText : MonoBehaviour
{

    public GameObject textclose;
    IEnumerator alert()
    {
        yield return new WaitForSeconds(2f);
        textclose.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // A new two-second wait starts every frame, and the earliest one to finish hides the
        // object.
        StartCoroutine(alert());
    }
}
