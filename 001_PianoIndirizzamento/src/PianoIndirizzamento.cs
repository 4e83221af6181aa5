using System;

namespace PianoIndirizzamento
{
    class PianoIndirizzamento
    {
        /// <summary>
        /// Mutable struct; copies are independent, so edit array elements in place.
        /// </summary>
        public struct Rete
        {
            public int entry;
            public string type;
            public string host;
            public string labeltype, labelRouter, network;
            public double width, height;
            public string connected, hidden;
        }

        /// <summary>
        /// The three tables run parallel: index i gives one entry's default width, height and type,
        /// so all three must stay at sixteen elements and the same order.
        /// </summary>
        public static readonly double[] width = { 60, 59, 60, 119, 119, 120, 120, 120, 120, 120, 120, 119, 120, 120, 237, 120 };
        public static readonly double[] height = { 31, 31, 31, 31, 31, 31, 31, 31, 31, 31, 31, 31, 31, 31, 31, 120 };
        public static readonly String[] types = { "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip" };

    }
}
