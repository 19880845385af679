/*
 * Drives a fingerprint scanner over the serial link. The public methods send short ASCII commands
 * through SerialManager.sendData, and the scanner's text replies come back through the static
 * OnFingerprintMessageReceived event into ParseMessage. Identify and Enroll record last_command,
 * and Enroll also records position, so ParseMessage can react to a failure: it retries
 * identification after half a second, or retries enrollment at the next slot. Every user-facing
 * text goes through SendMessageToUser, which only logs unless a subclass overrides it.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Text;
using UnityEngine;
using System.Text.RegularExpressions;

namespace YbSerialLibrary
{
    /// <summary>
    /// Subscribes in Start, so replies that arrive before Start runs are not parsed, and
    /// unsubscribes in OnDestroy.
    /// </summary>
    public class FingeprintManager : MonoBehaviour
    {
        public virtual void Start()
        {
            SerialManager.AndroidUnityCallback.OnFingerprintMessageReceived += ParseMessage;

        }

        public virtual void OnDestroy()
        {
            SerialManager.AndroidUnityCallback.OnFingerprintMessageReceived -= ParseMessage;
        }

        private void ParseMessage(string message)
        {
            
            // The cases are tested top to bottom and the first match wins. Matching is by
            // substring, so extra text around a reply does not stop a match.
            switch (message)
            {
                case string s when s.Contains("Enroll Start FAILED: Invalid Position!"):
                    UnityEngine.Debug.Log(message);
                    // This retries at the next slot. For example, a failure at slot 9 calls
                    // Enroll(10), which stops with "Invalid position" and sends nothing.
                    Enroll(position + 1);
                    break;
                case string s when s.Contains("Put your finger!"):
                    UnityEngine.Debug.Log(message);
                    SendMessageToUser("Put your finger on the scanner");
                    break;
                case string s when s.Contains("Capture Finger: FAILED"):
                    UnityEngine.Debug.Log(message);
                    // last_command decides whether a capture failure retries automatically
                    // (identify) or only asks the user to enroll again (enroll).
                    if (last_command.Equals("identify"))
                    {
                        UnityEngine.Debug.Log("error during identify");
                        SendMessageToUser("Try again, put your finger on the scanner");
                        // Invoke looks the method up by name, so renaming Identify would silently
                        // stop this retry.
                        Invoke("Identify", 0.5f);
                    } else if (last_command.Equals("enroll"))
                    {
                        UnityEngine.Debug.Log("error during enroll");
                        SendMessageToUser("Cannot acquire finger. Enroll again, positioning your finger at the center of the scanner");
                    }
                    break;
								case string s when s.Contains("Capture Finger: OK"):
                    break;
								case string s when s.Contains("Identification Finger: FAILED"):
                    UnityEngine.Debug.Log(message);
                    SendMessageToUser("Not authorized");
                    break;
								case string s when s.Contains("Identification Finger: OK"):
                    SendMessageToUser("Identification OK");
                    break;
                // The pattern accepts exactly one digit after "Enroll", such as "Enroll2 OK".
                case string s when new Regex("Enroll\\d OK").IsMatch(s):
                    SendMessageToUser("Take off your finger");
                    UnityEngine.Debug.Log(message);
                    break;
                case string s when s.Contains("This finger already exists"):
                    UnityEngine.Debug.Log(message);
                    SendMessageToUser("This finger is already registered");
                    break;
                case string s when new Regex("Enroll\\d FAILED").IsMatch(s):
                    SendMessageToUser("Cannot acquire finger. Enroll again, positioning your finger at the center of the scanner");
                    UnityEngine.Debug.Log(message);
                    break;
                case string s when s.Contains("Enrollment Complete"):
                    UnityEngine.Debug.Log(message);
                    SendMessageToUser("Enrollment complete");
                    break;
								default:
                    break;
            }
        }

  
        /// <summary>
        /// Query status and catch fingerprint authorizations or errors in fingerprint mode 
        /// </summary>
        public void OpenFingerprintScanner()
        {
            // ASCII bytes are all below 128, so Convert.ToSByte cannot overflow; sendData turns
            // the array back into bytes.
            SerialManager.sendData(Encoding.ASCII.GetBytes("010").Select(b => Convert.ToSByte(b)).ToArray());
        }

        /// <summary>
        /// Identify if current thumb print is registered.
        /// </summary>
        public void Identify()
        {
            byte[] data = Encoding.ASCII.GetBytes("040");
            last_command = "identify";
            SerialManager.sendData(data.Select(b => Convert.ToSByte(b)).ToArray());
        }

       
        /// <summary>
        /// Enroll a new thumb print.
        /// </summary>
        public void Enroll(int position=0)
        {
            // The upper bound keeps the slot to one digit, so slot 3 sends "033".
            if(position>9)
            {
                SendMessageToUser("Invalid position");
                return;
            }
            // This is stored before sending so that an "Invalid Position" reply can retry at
            // position + 1.
            this.position = position;
            byte[] data = Encoding.ASCII.GetBytes("03"+position);
            last_command = "enroll";
            SerialManager.sendData(data.Select(b => Convert.ToSByte(b)).ToArray());
        }

            

        /// <summary>
        /// This starts empty, so a capture failure before any Identify or Enroll matches neither
        /// branch and is only logged.
        /// </summary>
        string last_command = "";
        int position = 0; //position where the next thumb print will be stored

  
        /// <summary>
        /// A method for sending message to the user, should be overriden if showing message on screen is needed 
        /// </summary>
        public virtual void SendMessageToUser(string message)
        {
            // Every reply that ParseMessage handles, apart from "Capture Finger: OK", reaches the
            // user through here.
            UnityEngine.Debug.Log(message);
        }



    }
}
