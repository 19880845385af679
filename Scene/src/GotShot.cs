/*
 * Shootable target that tips over briefly when shot and highlights itself while pointed at.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using YbSerialLibrary;

public class GotShot : MonoBehaviour {
	public Material normal;
	public Material selected;
	public void gotShoted () {
		StartCoroutine(Die());
	}
    public void gotPointed (GameObject target) {
        target.GetComponent<Renderer>().material = selected;
    }
    public void gotDepointed (GameObject lastTarget) {
        lastTarget.GetComponent<Renderer>().material = normal;
    }
    /// <summary>
    /// Tilts -75 degrees about its local x axis, waits 1.5 seconds, then resets to identity rather
    /// than to the rotation held before the shot.
    /// </summary>
    IEnumerator Die() {
        transform.Rotate(-75, 0, 0);
        yield return new WaitForSeconds(1.5f);
        transform.rotation = Quaternion.identity;
    }
}
