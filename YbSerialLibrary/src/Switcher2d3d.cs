using System;
using System.Linq;
using System.Text;
using UnityEngine;
using YbSerialLibrary;

namespace YbSerialLibrary
{
    public static class Switcher2d3d
    {

        /// <summary>
        /// From 2d Mode to 3d Mode
        /// </summary>
        public static void SwitchTo3DMode()
        {
            // Sends the three ASCII characters as signed bytes; every byte is below 128, so
            // Convert.ToSByte never overflows.
            SerialManager.sendData(Encoding.ASCII.GetBytes("220").Select(b => Convert.ToSByte(b)).ToArray());
        }

        /// <summary>
        /// From 3d Mode to 2d Mode
        /// </summary>
        public static void SwitchTo2DMode()
        {
            // Same framing as the 3D command; only the middle character differs.
            SerialManager.sendData(Encoding.ASCII.GetBytes("210").Select(b => Convert.ToSByte(b)).ToArray());
        }

    }
}
