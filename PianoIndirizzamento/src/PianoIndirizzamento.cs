/*
 * Builds a table of sixteen entries from fixed per-index widths, heights and types, gives
 * command-line arguments to entries in order, and prints one line per entry. For entries that have
 * an argument, an IndirizzoIP instance derives the netmask, network, broadcast, class and private
 * flag. A failure is caught per entry, so the remaining lines still print.
 */
using System;
using LibreriaIndirizziIP;

namespace PianoIndirizzamento
{
    class PianoIndirizzamento
    {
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
        /// The three arrays are read by the same index, so they must keep equal lengths;
        /// types.Length sets the entry count.
        /// </summary>
        public static readonly double[] width = { 60, 59, 60, 119, 119, 120, 120, 120, 120, 120, 120, 119, 120, 120, 237, 120 };
        public static readonly double[] height = { 31, 31, 31, 31, 31, 31, 31, 31, 31, 31, 31, 31, 31, 31, 31, 120 };
        public static readonly String[] types = { "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip", "Ip" };

        /// <summary>
        /// Fills one entry per table index; the i-th argument, in cidr notation, is that entry's network.
        /// </summary>
        static void Main(string[] args)
        {
            IndirizzoIP ip = new IndirizzoIP();
            Rete[] reti = new Rete[types.Length];
            for (int i = 0; i < reti.Length; i++)
            {
                reti[i].entry = i;
                reti[i].type = types[i];
                reti[i].width = width[i];
                reti[i].height = height[i];
                // Arguments beyond the sixteenth are ignored; entries without one keep a null
                // network and print only their dimensions.
                if (i < args.Length) reti[i].network = args[i];
                // For example, index 14 starts its line with "14 Ip 237x31".
                string riga = reti[i].entry + " " + reti[i].type + " " + reti[i].width + "x" + reti[i].height;
                if (reti[i].network != null)
                {
                    try
                    {
                        uint mask = ip.netmask(reti[i].network);
                        // Only the returned address is used; the out value is discarded.
                        uint indirizzo = ip.binario_cidr(reti[i].network, out _);
                        riga += " " + reti[i].network + " netmask " + ip.ndp(mask)
                            + " network " + ip.ndp(ip.network(indirizzo, mask), mask)
                            + " broadcast " + ip.ndp(ip.broadcast(indirizzo, mask))
                            + " classe " + ip.classe(indirizzo) + " privato " + ip.privato(indirizzo);
                    }
                    catch (Exception e)
                    {
                        riga += " " + reti[i].network + ": " + e.Message;
                    }
                }
                Console.WriteLine(riga);
            }
        }

    }
}
