using YbSerialLibrary;
using UnityEngine;

public class Identify : MonoBehaviour {
    public Material normal;
    public Material selected;
    private YbSerialLibrary.FingeprintManager fp;

    void Start () {
        fp = FindObjectOfType<YbSerialLibrary.FingeprintManager>();
    }

    public void gotShoted () {
        // fp is looked up in Start, so a shot arriving before Start runs would hit a null reference.
        fp.Identify();
    }
    public void gotPointed (GameObject target) {
        target.GetComponent<Renderer>().material = selected;
    }
    public void gotDepointed (GameObject lastTarget) {
        lastTarget.GetComponent<Renderer>().material = normal;
    }
}
