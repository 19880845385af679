// Stand-in for the Java serial plugin and the board on its line (fingerprint scanner and gesture
// sensor), a device that can't be had here. It opens no device file: what is sent to the board is
// kept and printed, and the host hands in what the board sends.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace android_serialport_api
{
    public class SerialSingleton
    {
        static readonly SerialSingleton instance = new SerialSingleton();
        // The read loop's buffer, reused from one read to the next.
        readonly byte[] buffer = new byte[64];
        AndroidJavaProxy callback;
        public bool open;
        public readonly List<string> sent = new List<string>();

        public static SerialSingleton getInstance() => instance;

        public void openSerialPort(string path, int baudrate, AndroidJavaProxy callback)
        {
            this.callback = callback;
            open = true;
        }

        /// <summary>Returns the count of bytes written.</summary>
        public byte sendToSerialPort(byte[] data)
        {
            string text = Encoding.ASCII.GetString(data);
            sent.Add(text);
            Console.WriteLine("serial <- " + text);
            return (byte)data.Length;
        }

        public void closeSerialPort()
        {
            open = false;
            Console.WriteLine("serial port closed");
        }

        /// <summary>For the host: what the board sends, handed to the callback as the read loop does.</summary>
        public void receive(string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            for (int at = 0; at < data.Length; at += buffer.Length)
            {
                int size = Math.Min(buffer.Length, data.Length - at);
                Array.Copy(data, at, buffer, 0, size);
                callback.Invoke("onDataReceived", new object[] { buffer, size });
            }
        }
    }
}
