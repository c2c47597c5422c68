/*
 * Destroys its game object a set number of seconds, 8 by default, after its first Update.
 */
using UnityEngine;
using System.Collections;
public class destroyOnTime : MonoBehaviour
{
    public float seconds = 8;
    public void Update(){
        StartCoroutine(destroyObject());

    }
    public IEnumerator destroyObject(){
        yield return new WaitForSeconds(seconds);
        Destroy(gameObject);
    }

}
