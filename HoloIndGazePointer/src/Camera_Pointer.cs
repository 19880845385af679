/*
 * Casts a ray through the centre of the attached camera's view every frame and uses Unity messages
 * to tell scene objects when that centre starts or stops resting on them. A single-tap gesture
 * casts the same ray and broadcasts a shot message to the hit object and its children. hitObject
 * and lastObject keep the target from one frame to the next, so a change of target can be reported
 * to the previous one. Awake must run first because it fetches the Camera that the other methods
 * use.
 */
using YbSerialLibrary;
using UnityEngine;

namespace HoloIndGazePointer
	{

    public class Camera_Pointer : GestureListener { 
		
		Camera playerCam;

		GameObject hitObject;
		GameObject lastObject;


		RaycastHit hit;
		void Awake() {
			playerCam = GetComponent<Camera> ();
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}

        bool first_time = true;
        void Update() {
			Debug.Log ("Tapped shot");

			// Pixel centre of the view: for example, 1920x1080 gives (960, 540), and integer
			// division drops the half pixel on odd sizes.
			Vector3 point = new Vector3 (playerCam.pixelWidth / 2, playerCam.pixelHeight / 2, 0);
			if (Physics.Raycast (playerCam.ScreenPointToRay (point), out hit)) {

				hitObject = hit.transform.gameObject;
                if (hitObject != null)
                {
                    Debug.Log(hitObject.name);
                    
                    hitObject.SendMessage("gotPointed",hitObject);
                    
                    // On the first hit lastObject is still null, so it takes the current target;
                    // the comparison below is then false and no depoint is sent that frame.
                    if (first_time)
                    {
                        lastObject = hitObject;
                        first_time = false;
                    }


                    if (lastObject != hitObject) 
                    {

                        Debug.Log("last object cambiato"+lastObject.name);
                        lastObject.SendMessage("gotDepointed", lastObject);
                        lastObject = hitObject;
                    }


                }

			}
            else
            {
                Debug.Log("Non sono più puntato");
                if (hitObject != null)
                {
                    hitObject.SendMessage("gotDepointed", hitObject);
                }

            }

        }

        #region GestureListeners

        public override void OnSingleTap ()
		{
			Debug.Log ("Tapped shot");

			Vector3 point = new Vector3 (playerCam.pixelWidth / 2, playerCam.pixelHeight / 2, 0);
			RaycastHit shotHit;
			if (Physics.Raycast (playerCam.ScreenPointToRay (point), out shotHit)) {

				GameObject shotObject = shotHit.transform.gameObject;
				if (shotObject != null) {
                    shotObject.BroadcastMessage("gotShoted");
                        }

			}
	
		}

        #region UnimplementedGestures

        public override void OnFlickDownToUp ()
		{
			
		}

		public override void OnFlickUpToDown ()
		{
			
		}


		#endregion

		#endregion
	}

}
