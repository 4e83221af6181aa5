using System;
using LibreriaIndirizziIP;
using Xunit;

namespace Test
{
    public class IndirizzoIPTest
    {
        /// <summary>
        /// xUnit builds a new test class instance for each test, so tests never share this object.
        /// </summary>
        private readonly IndirizzoIP ip = new IndirizzoIP();

        [Fact]
        public void Controllo_AccettaQuattroOttetti()
        {
            // Passes as long as no exception is raised, since there is no return value to check.
            ip.controllo("192.168.1.10");
        }

        [Theory]
        [InlineData("1.2.3", typeof(FormatException))]
        [InlineData("1.2.3.4.5", typeof(FormatException))]
        [InlineData("1.2.a.4", typeof(FormatException))]
        [InlineData("1.2.3.256", typeof(OverflowException))]
        public void Controllo_RifiutaIndirizziNonValidi(string indirizzo, Type eccezione)
        {
            // Assert.Throws with a Type matches that exact type only, so a derived exception
            // fails. A wrong octet count or a non-digit octet must raise FormatException, and an
            // octet above 255 must raise OverflowException.
            Assert.Throws(eccezione, () => ip.controllo(indirizzo));
        }

        [Fact]
        public void Vettore_DaGliOttetti()
        {
            Assert.Equal(new[] { 192, 168, 1, 10 }, ip.vettore("192.168.1.10"));
        }

        [Theory]
        [InlineData("192.168.1.10", 0xC0A8010Au)]
        [InlineData("5.0.0.1", 0x05000001u)]
        public void Binario_E_Ndp_SiRestituisconoLIndirizzo(string indirizzo, uint bit)
        {
            Assert.Equal(bit, ip.binario(indirizzo));
            Assert.Equal(indirizzo, ip.ndp(bit));
        }

        [Fact]
        public void ControlloMask_OttettiNonCrescenti()
        {
            ip.controllo_mask("255.255.240.0");
            Assert.Throws<OverflowException>(() => ip.controllo_mask("255.0.255.0"));
            Assert.Throws<OverflowException>(() => ip.controllo_mask("255.255.255.1"));
        }

        [Theory]
        [InlineData("10.0.0.0")]
        [InlineData("10.0.0.0/")]
        public void ControlloCidr_SenzaPrefisso(string indirizzo)
        {
            Assert.Throws<FormatException>(() => ip.controllo_cidr(indirizzo));
        }

        [Theory]
        [InlineData("10.0.0.0/7")]
        [InlineData("10.0.0.0/33")]
        public void ControlloCidr_PrefissoFuoriDa8A32(string indirizzo)
        {
            // Throws<Exception> requires exactly System.Exception, so the prefixes 7 and 33 must
            // not raise FormatException or any other subtype.
            Assert.Throws<Exception>(() => ip.controllo_cidr(indirizzo));
        }

        [Fact]
        public void Cidr_OttettiEPrefisso()
        {
            // The prefix length is appended as a fifth element after the four octets.
            Assert.Equal(new[] { 192, 168, 1, 10, 20 }, ip.vettore_cidr("192.168.1.10/20"));
            uint prefisso;
            Assert.Equal(0xC0A8010Au, ip.binario_cidr("192.168.1.10/20", out prefisso));
            Assert.Equal(20u, prefisso);
            // A mask argument is turned into its prefix length: 0xFFFFF000 has 20 leading one
            // bits, so the address prints with /20. The string overload must give the same result.
            Assert.Equal("192.168.1.10/20", ip.ndp(0xC0A8010Au, 0xFFFFF000u));
            Assert.Equal("192.168.1.10/20", ip.ndp("192.168.1.10", "255.255.240.0"));
        }

        [Theory]
        [InlineData("10.0.0.0/24", 0xFFFFFF00u)]
        [InlineData("10.0.0.1/32", 0xFFFFFFFFu)]
        public void Netmask_PrimiNBitA1(string indirizzo, uint mask)
        {
            // /24 leaves 8 low zero bits, giving 0xFFFFFF00, and /32 sets all 32 bits.
            Assert.Equal(mask, ip.netmask(indirizzo));
        }

        [Theory]
        [InlineData("10.1.2.3", "255.0.0.0")]
        [InlineData("172.16.0.1", "255.255.0.0")]
        [InlineData("192.168.1.1", "255.255.255.0")]
        public void NetmaskClassful_PerClasse(string indirizzo, string mask)
        {
            Assert.Equal(mask, ip.netmask_classful(indirizzo));
        }

        [Fact]
        public void NetmaskClassful_ClasseDSenzaMask()
        {
            // Class D has no classful mask, so exactly Exception is expected.
            Assert.Throws<Exception>(() => ip.netmask_classful("224.0.0.1"));
        }

        [Fact]
        public void NetworkEBroadcast()
        {
            uint indirizzo = ip.binario("192.168.1.10");
            uint mask = ip.netmask("192.168.1.10/20");
            // The network keeps the masked bits: in the third octet, 1 AND 240 = 0, giving
            // 192.168.0.0. The broadcast sets the 12 host bits: 0 OR 15 = 15 in the third octet
            // and 255 in the last, giving 192.168.15.255.
            Assert.Equal("192.168.0.0", ip.ndp(ip.network(indirizzo, mask)));
            Assert.Equal("192.168.15.255", ip.ndp(ip.broadcast(indirizzo, mask)));
        }

        [Fact]
        public void ControlloNetwork_EntrambiGliOverload()
        {
            ip.controllo_network("192.168.0.0/20");
            ip.controllo_network("192.168.0.0", "255.255.240.0");
            // An address with host bits set under its mask is not a network, so both overloads
            // must throw exactly Exception.
            Assert.Throws<Exception>(() => ip.controllo_network("192.168.1.10/20"));
            Assert.Throws<Exception>(() => ip.controllo_network("192.168.1.10", "255.255.240.0"));
        }

        [Theory]
        [InlineData("127.0.0.1", 'A')]
        [InlineData("128.0.0.1", 'B')]
        [InlineData("191.0.0.1", 'B')]
        [InlineData("192.0.0.1", 'C')]
        [InlineData("223.0.0.1", 'C')]
        [InlineData("224.0.0.1", 'D')]
        [InlineData("239.0.0.1", 'D')]
        [InlineData("240.0.0.1", 'E')]
        public void Classe_DalPrimoOttetto(string indirizzo, char classe)
        {
            Assert.Equal(classe, ip.classe(indirizzo));
            Assert.Equal(classe, ip.classe(ip.binario(indirizzo)));
        }

        [Theory]
        [InlineData("10.20.30.40", true)]
        [InlineData("172.31.0.1", true)]
        [InlineData("172.32.0.1", false)]
        [InlineData("192.168.5.5", true)]
        [InlineData("192.169.5.5", false)]
        [InlineData("8.8.8.8", false)]
        public void Privato_IntervalliRiservati(string indirizzo, bool privato)
        {
            Assert.Equal(privato, ip.privato(indirizzo));
            Assert.Equal(privato, ip.privato(ip.binario(indirizzo)));
        }
    }
}
