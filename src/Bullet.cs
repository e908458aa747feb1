/*
 * Destroys this object about five seconds after it first updates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        StartCoroutine(ShurikenTime());
    }

    IEnumerator ShurikenTime()
    {
        yield return new WaitForSeconds(5f);
        Destroy(gameObject);
    }

}
