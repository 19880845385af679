using System;
using System.Text;
using UnityEngine;


namespace YbSerialLibrary
{
    //MUST BE MONOBEHAVIOUR ON A MANAGER GAMEOBJECT
    public class SerialManager : MonoBehaviour
    {
        /// <summary>
        /// Static so sendData can be called without an instance; it stays null until Awake runs,
        /// and any send made before that throws.
        /// </summary>
        static AndroidJavaObject serialSingleton;
        AndroidJavaClass androidJavaClass;

        void Awake()
        {
            androidJavaClass =
                new AndroidJavaClass("android_serialport_api.SerialSingleton");
            serialSingleton =
                androidJavaClass.CallStatic<AndroidJavaObject>("getInstance");
            // The callback proxy is handed to Java here, so incoming serial data reaches
            // onDataReceived only after the port has been opened.
            serialSingleton.Call("openSerialPort", "/dev/ttyHSL1", 9600, new AndroidUnityCallback());
        }

        public static void sendData(sbyte[] data)
        {
            // Reinterprets the array without copying; sbyte and byte share the same size, so the
            // bytes pass through unchanged.
            byte[] unsignedArrayData = (byte[])(Array)data;
            serialSingleton.Call<byte>("sendToSerialPort", unsignedArrayData);
        }

        void OnApplicationQuit()
        {
            serialSingleton.Call("closeSerialPort");
        }

        public class AndroidUnityCallback : AndroidJavaProxy
        {
            public AndroidUnityCallback() : base("android_serialport_api.DataExchangeInterface")
            {

            }

            //---------------------------------------------
            //DELEGATE setup for gesture mode
            public delegate void GestureHandler(string gesture);

            // An event using this delegate which external classes can use to listen to gestures.
            public static event GestureHandler OnGestureRecognized;

            //---------------------------------------------
            //DELEGATE setup for fingerprint mode
            public delegate void FingerprintHandler(string message);

            // An event using this delegate which external classes can use to listen to fingerprint messages.
            public static event FingerprintHandler OnFingerprintMessageReceived;

            public void onDataReceived(byte[] buffer, int size)
            {
                // Decodes only the first size bytes: the read buffer is reused, so bytes past size
                // are stale.
                string dataReceived = System.Text.Encoding.Default.GetString(buffer, 0, size);
                // The first character routes the reply: "0" goes to fingerprint listeners, "1" to
                // gesture listeners, and anything else is dropped. An empty buffer makes Substring
                // throw.
                if (dataReceived.Substring(0,1) == "0")
                {                    
                    if (OnFingerprintMessageReceived != null)
                    {
                        // The routing character is stripped, so listeners get only the payload.
                        OnFingerprintMessageReceived(dataReceived.Substring(1));
                    }
                } else if (dataReceived.Substring(0, 1) == "1")
                {
                    if(OnGestureRecognized != null)
                    {
                        OnGestureRecognized(dataReceived.Substring(1));

                    }
                }
                
            }
        }
    }
}
