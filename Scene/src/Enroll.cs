/*
 * Shootable target that starts fingerprint enrollment on the scene's FingeprintManager when shot
 * and highlights itself while pointed at.
 */
using YbSerialLibrary;
using UnityEngine;

public class Enroll : MonoBehaviour {
    public Material normal;
    public Material selected;
    /// <summary>
    /// Assigned in Start, so it stays null until Start has run.
    /// </summary>
    private YbSerialLibrary.FingeprintManager fp;

    void Start () {
        fp = FindObjectOfType<YbSerialLibrary.FingeprintManager>();
    }

    public void gotShoted () {
        fp.Enroll(0);
    }
    public void gotPointed (GameObject target) {
        target.GetComponent<Renderer>().material = selected;
    }
    public void gotDepointed (GameObject lastTarget) {
        lastTarget.GetComponent<Renderer>().material = normal;
    }
}
