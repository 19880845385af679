using System;
using System.Linq;
using System.Diagnostics;
using UnityEngine;



namespace YbSerialLibrary
{
    public class GestureListener : MonoBehaviour
    {
        void Start()
        {
            // The event is static, so OnDestroy must unsubscribe, or a destroyed listener stays attached.
            SerialManager.AndroidUnityCallback.OnGestureRecognized += DetectGesture;

        }

        void OnDestroy()
        {
            SerialManager.AndroidUnityCallback.OnGestureRecognized -= DetectGesture;
        }
        
        private void DetectGesture(string message)
        {
            
            // The result of Trim is discarded, so message is matched untrimmed. This does no harm,
            // because every case uses Contains.
            message.Trim();
            // The first case that matches wins. None of the gesture phrases contains another, so
            // their order does not change the result.
            switch (message)
            {
                case string s when s.Contains("SINGLE TAP"):
                    OnSingleTap();
                    break;
                case string s when s.Contains("DOUBLE TAP"):
                    OnDoubleTap();
                    break;
                case string s when s.Contains("FLICK LEFT TO RIGHT"):
                    OnFlickLeftToRight();
                    break;
                case string s when s.Contains("FLICK RIGHT TO LEFT"):
                    OnFlickRightToLeft();
                    break;
                case string s when s.Contains("FLICK UP TO DOWN"):
                    OnFlickUpToDown();
                    break;
                case string s when s.Contains("FLICK DOWN TO UP"):
                    OnFlickDownToUp();
                    break;
                default:
                    // Unrecognized gesture payloads are only logged.
                    UnityEngine.Debug.Log(message);
                    break;
            }

        }


        

        /// <summary>
        /// Method to implement in derived classes for flick down to up gesture
        /// </summary>
        public virtual void OnFlickDownToUp()
        {
            UnityEngine.Debug.Log("Gesture received: FLICK DOWN TO UP");
        }

        /// <summary>
        /// Method to implement in derived classes for flick up to down gesture
        /// </summary>
        public virtual void OnFlickUpToDown()
        {
            UnityEngine.Debug.Log("Gesture received: FLICK UP TO DOWN");
        }

        /// <summary>
        /// Method to implement in derived classes for flick right to left gesture
        /// </summary>
        public virtual void OnFlickRightToLeft()
        {
            UnityEngine.Debug.Log("Gesture received: FLICK RIGHT TO LEFT");
        }

        /// <summary>
        /// Method to implement in derived classes for flick left to right gesture
        /// </summary>
        public virtual void OnFlickLeftToRight()
        {
            UnityEngine.Debug.Log("Gesture received: FLICK LEFT TO RIGHT");
        }

        /// <summary>
        /// Method to implement in derived classes for double tap gesture
        /// </summary>
        public virtual void OnDoubleTap()
        {
            UnityEngine.Debug.Log("Gesture received: DOUBLE TAP");
        }

        /// <summary>
        /// Method to implement in derived classes
        /// </summary>
        public virtual void OnSingleTap()
        {
            UnityEngine.Debug.Log("Gesture received: SINGLE TAP");
        }


    }
}
