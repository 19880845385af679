/*
 * Shootable target that quits the application when shot and highlights itself while pointed at.
 */
using UnityEngine;
using YbSerialLibrary;

public class Exit : MonoBehaviour {
	public Material normal;
	public Material selected;
	public void gotShoted () {
		 // Application.Quit has no effect when running inside the Unity editor.
		 Application.Quit();
	}
    public void gotPointed (GameObject target) {
        target.GetComponent<Renderer>().material = selected;
    }
    public void gotDepointed (GameObject lastTarget) {
        lastTarget.GetComponent<Renderer>().material = normal;
    }
}
