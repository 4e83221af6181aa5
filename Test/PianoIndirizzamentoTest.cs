/*
 * Runs the PianoIndirizzamento program in-process and checks the lines it prints.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Test
{
    public class PianoIndirizzamentoTest
    {
        [Fact]
        public void Main_StampaLeSediciReti()
        {
            StringWriter uscita = new StringWriter();
            TextWriter console = Console.Out;
            // Output goes to a StringWriter and is restored in finally, so a failing run cannot
            // leave later tests writing into this buffer.
            Console.SetOut(uscita);
            try
            {
                // The entry point is found by assembly name and given one CIDR address and one
                // address without a prefix as its args.
                Assembly.Load("PianoIndirizzamento").EntryPoint.Invoke(null, new object[] { new[] { "192.168.1.10/20", "10.0.0.1" } });
            }
            finally
            {
                Console.SetOut(console);
            }
            // Empty entries are dropped, so exactly 16 non-blank lines are expected.
            string[] righe = uscita.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(16, righe.Length);
            Assert.StartsWith("0 Ip 60x31 192.168.1.10/20", righe[0]);
            Assert.Contains("netmask 255.255.240.0 network 192.168.0.0/20 broadcast 192.168.15.255", righe[0]);
            Assert.Contains("10.0.0.1: La stringa in input non rappresenta un indirizzo in notazione cidr", righe[1]);
            Assert.Equal("15 Ip 120x120", righe[15]);
        }
    }
}
