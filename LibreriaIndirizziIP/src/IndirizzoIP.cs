using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LibreriaIndirizziIP
{
    public class IndirizzoIP
    {
        public void controllo(string ip) //verifica se l'indirizzo è valido
        {
            /* Se non genera 4 sottostringhe o una di esse non è compresa tra 0-255 il metodo lancia un'eccezione */
            string[] tmp = ip.Split('.');
            // Anything other than exactly four dot-separated parts is rejected, including empty
            // input or a trailing dot that adds a fifth part.
            if (!(tmp.Length == 4)) throw new FormatException();
            for (int i = 0; i < tmp.Length; i++)
            {
                // Convert.ToInt32 throws FormatException for non-numeric text. Negative values
                // like "-1" parse and are caught by the range test.
                int e = Convert.ToInt32(tmp[i]);
                if (e < 0 || e > 255) throw new OverflowException();
            }
        }

        public int[] vettore(string ip) //ritorna una copia dell'indirizzo sotto forma di array di interi 
        {
            controllo(ip);
            // The string was just validated, so int.Parse cannot fail here and the array always
            // has four values from 0 to 255.
            return Array.ConvertAll<string, int>(ip.Split('.'), int.Parse);
        }

        /* Ogni numero decimale viene suddiviso in numeri binari di lunghezza 8, se il numero binario ha lunghezza inferiore di 8,
         * viene aggiunto un numero proporzionato di 0 all'inizio della stessa */
        public uint binario(string ip) //ritorna l'indirizzo dopo averlo convertito in notazione binaria
        { //funzione che converte una stringa nel formato ipv4 in un unsigned integer
            int[] tmp = vettore(ip);
            string s = "";
            char[] arr;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < tmp.Length; i++)
            {
                int n = tmp[i];
                // Bits come out least significant first and are reversed after padding. For
                // example 192 gives "00000011", which is padded (already 8) and then reversed to
                // "11000000". An octet of 0 skips the loop and becomes eight zeros.
                while (n > 0)
                {
                    if (n % 2 == 0) s += "0";
                    else s += "1";
                    n = n / 2;
                }
                // Padding to 8 before the reverse puts the zeros in front. That keeps every octet
                // at exactly 8 bits, so the 32-bit concatenation lines up.
                if (s.Length < 8)
                {
                    int numzeri = 8 - s.Length;
                    for (int j = 0; j < numzeri; j++) s += "0";
                }
                arr = s.ToCharArray();
                Array.Reverse(arr);
                sb.Append(arr);
                s = "";
            }
            return Convert.ToUInt32(sb.ToString(), 2);
        }

        public void controllo_mask(string ip) //verifica se la mask è valida 
        {
            /* Se un ottetto della stessa è inferiore al suo successivo il metodo lancia un'eccezione */
            int[] ottetti = vettore(ip);
            if (!(ottetti.Length == 4)) throw new FormatException();
            for (int i = 0; i < ottetti.Length - 1; i++)
            {
                // No octet may be larger than the one before it, for example 255.255.0.0.
                if (ottetti[i] < ottetti[i + 1]) throw new OverflowException();
            }
            // The 1 bits must also be contiguous from the left: the 0 bits then form 2^k - 1.
            uint zeri = ~binario(ip);
            if ((zeri & (zeri + 1)) != 0) throw new OverflowException();
        }

        /* Se non riconosce il formato identificato come ‘cidr’, cioè ddd.ddd.ddd.ddd/ddd, il metodo lancia un'eccezione */
        public void controllo_cidr(string ip) 
        {
            string[] tmp = ip.Split('/');
            // "a.b.c.d/" also splits into two parts, with an empty second part. The last-character
            // test sends it to the FormatException branch instead of to int.Parse.
            if (tmp.Length == 2 && ip[ip.Length - 1] != '/')
            {
                 int n = int.Parse(tmp[1]);
                 string s = tmp[0];
                 controllo(s);
                 // Prefixes are accepted only from 8 to 32. Every caller that passes through here,
                 // including ndp with a mask, therefore rejects masks with fewer than eight 1
                 // bits.
                 if (n < 8 || n > 32) throw new Exception("L'indirizzo " + s + " non può avere una subnet mask /" + n); 
            }
            else throw new FormatException("La stringa in input non rappresenta un indirizzo in notazione cidr. Impossibile riconoscere la sua netmask.");
        }

        /* Accomuna i due ritorni parziali, cioè rispettivamente vettore() e il numero della mask dopo il '/',
         * in un unico array di interi */
        public int[] vettore_cidr(string ip)
        {
            // Validation comes first, so tmp[1] is a prefix between 8 and 32 and tmp[0] is a valid
            // address. The result has five elements: four octets followed by the prefix.
            controllo_cidr(ip);
            string[] tmp = ip.Split('/');
            int n = int.Parse(tmp[1]);
            string s = tmp[0];
            List<int> ris = new List<int>(); 
            int[] v = vettore(s);
            ris.AddRange(v);
            ris.Add(n);
            return ris.ToArray();
        }

        /* Ritorna binario() dell'indirizzo e restituisce nel parametro di uscita il numero della mask dopo il '/' */
        public uint binario_cidr(string ip, out uint prefisso)
        {
            controllo_cidr(ip);
            string[] tmp = ip.Split('/');
            // The prefix is returned through prefisso and is already limited to 8-32 by controllo_cidr.
            prefisso = uint.Parse(tmp[1]);
            string s = tmp[0];
            return binario(s);
        }

        /* Ogni numero riceve i suoi ultimi otto 1 e 0 contando dal primo(più a destra) all’indietro */
        public string ndp(uint ip) //funzione che converte un unsigned integer in una stringa nel formato ipv4
        {
            string tmp = Convert.ToString(ip, 2);
            string ris = tmp;
            // Convert.ToString drops leading zeros, so the bits are padded back to 32. Without
            // this, an address starting with 0-127 would split into the wrong groups.
            if (tmp.Length < 32)
            {
                int numzeri = 32 - tmp.Length;
                string s = "";
                for (int i = 0; i < numzeri; i++) s += "0";
                ris = s + tmp;
            }

            for (int i = ris.Length - 1; i > 0; i--)
            {
                if (i % 8 == 0)
                {
                    ris = ris.Insert(i, ".");
                }
            }

            string[] arr = ris.Split('.');
            int[] decimale = new int[4];
            string response = "";
            for (int i = 0; i < arr.Length; i++)
            {
                char[] c = arr[i].ToCharArray();
                Array.Reverse(c);
                // The group is reversed so that index j carries weight 2^j. All four groups have 8
                // characters because the string was padded to 32.
                for (int j = 0; j < 8; j++)
                {
                    if (c[j] == '1')
                    {
                        decimale[i] += (int)Math.Pow(2, j);
                    }
                }
                response += decimale[i] + ".";
            }
            response = response.Remove(response.Length - 1);
            controllo(response);
            return response;
        }

        /* Ritorna l’indirizzo trasformato in stringa, priva della mask e senza alterazioni, attaccata al ‘/’ ed 
         * all’indice stabilito dal numero di bit a 1 contenuto nella sua rappresentazione binaria in ddd
         */
        public string ndp(uint ip, uint mask)
        {
            string s = ndp(ip);
            string a = Convert.ToString(mask, 2);
            int indice = (from c in a where c == '1' select c).Count(); //calcola quanti 1 ci stanno nella mask
            string resp = s + "/" + indice;
            controllo_cidr(resp);
            return resp;
        }

        /* Ritorna l’indirizzo trasformato in stringa, priva della mask e senza alterazioni, attaccata al ‘/’ ed 
         * all’indice stabilito dal numero di bit a 1 contenuto nella sua rappresentazione binaria in ddd
         */
        public string ndp(string ip, string mask)
        {
            // binario validates the mask text as an address before it is converted.
            uint msk = binario(mask);
            string a = Convert.ToString(msk, 2);
            int indice = (from c in a where c == '1' select c).Count(); //calcola quanti 1 ci stanno nella mask
            string resp = ip + "/" + indice;
            controllo_cidr(resp);
            return resp;
        }

        /* Costruisce la subnet mask impostando a 1 i primi n bit, dove n è il numero che segue il '/'
         * dell'indirizzo in notazione cidr, e gli altri bit a 0
         */
        public uint netmask(string ip)
        {
            controllo_cidr(ip);
            string[] tmp = ip.Split('/');
            int n = int.Parse(tmp[1]);
            int k = 31;
            uint mask = 0;
            // This sets the top n bits one at a time. For n = 24 it adds 2^31 down to 2^8, which
            // is 0xFFFFFF00, that is 255.255.255.0. Powers of two up to 2^31 are exact in a
            // double, so the casts do not round.
            for (int i = 0; i < n; i++)
            {
                mask += (uint)Math.Pow(2,k);
                k--;
            }
            controllo_mask(ndp(mask));
            return mask;
        }

        /* Un'operazione AND binario bit per bit fra l’indirizzo IP e la sua subnet mask */
        public uint network(uint ip, uint mask)
        { 
            // ndp always yields four octets from 0 to 255, so this check mainly runs ndp's own
            // formatting for any uint.
            controllo(ndp(ip));
            controllo_mask(ndp(mask));
            return ip & mask;
        }

        /* Un'operazione OR binario bit per bit fra l’indirizzo IP e la sua subnet mask invertita */
        public uint broadcast(uint ip, uint mask)
        {
            controllo(ndp(ip));
            controllo_mask(ndp(mask));
            return ip | (~mask);
        }

        /*Calcola da solo la subnet mask, controlla via binario() i bit successivi all’indice dei bit a 1 e se ha 
         * trovato valori diversi da zero lancia un'eccezione
         */
        public void controllo_network(string ip) //verifica se l'indirizzo è un indirizzo di network 
        {
            controllo_cidr(ip);
            string[] tmp = ip.Split('/');
            int n = int.Parse(tmp[1]);
            string s = tmp[0];
            uint binary = binario(s);
            string str = Convert.ToString(binary, 2);
            string str_zeri = str;
            if (str.Length < 32)
            {
                int numzeri = 32 - str.Length;
                string s1 = "";
                for (int i = 0; i < numzeri; i++) s1 += "0";
                str_zeri = s1 + str;
            }
            string str_zeri_cut = str_zeri.Substring(n);
            int i_zero = (from bit in str_zeri_cut where bit == '0' select bit).Count();
            if (!(i_zero == 32 - n)) throw new Exception("L'indirizzo " + s + " non può essere un indirizzo di network.\n");
        }

        /* Se i bit dell'indirizzo successivi ai bit a 1 della mask non sono tutti a zero il metodo lancia un'eccezione */
        public void controllo_network(string ip, string mask)
        {
            controllo(ip);
            controllo_mask(mask);
            uint binary = binario(ip);
            string str = Convert.ToString(binary, 2);
            string str_zeri = str;
            if (str.Length < 32)
            {
                int numzeri = 32 - str.Length;
                string s = "";
                for (int i = 0; i < numzeri; i++) s += "0";
                str_zeri = s + str;
            }
            uint mask_binary = binario(mask);
            string str_mask = Convert.ToString(mask_binary, 2);
            // controllo_mask has checked that the 1 bits are contiguous, so their count is the
            // prefix length.
            int mask_counter = (from bit in str_mask where bit == '1' select bit).Count();

            string str_zeri_cut = str_zeri.Substring(mask_counter);
            int i_zero = (from bit in str_zeri_cut where bit == '0' select bit).Count();
            if (!(i_zero == 32 - mask_counter)) throw new Exception("L'indirizzo " +  ip + " non può essere un indirizzo di network.\n");
        }

        /* Una delle specifiche lettere dell’alfabeto viene ritornata come identificativo della classe di appartenenza dell’indirizzo
         * in input, classificabile in base a del suo primo ottetto
         */
        public char classe(uint ip) //ritorna la classe di appartenenza dell'indirizzo
        {
            string str = ndp(ip);
            int[] tmp = vettore(str);
            int fottetto = tmp[0];
            char Class = '0';
            if (fottetto >= 0 && fottetto <= 127) { Class = 'A'; }
            else if (fottetto >= 128 && fottetto <= 191) { Class = 'B'; }
            else if (fottetto >= 192 && fottetto <= 223) { Class = 'C'; }
            else if (fottetto >= 223 && fottetto <= 239) { Class = 'D'; }
            else if (fottetto >= 240 && fottetto <= 255) { Class = 'E'; }
            return Class;
        }

        /* Una delle specifiche lettere dell’alfabeto viene ritornata come identificativo della classe di appartenenza dell’indirizzo
         * in input, classificabile in base a del suo primo ottetto
         */
        public char classe(string ip)
        {
            int[] tmp = vettore(ip);
            int fottetto = tmp[0];
            char Class = '0';
            if (fottetto >= 0 && fottetto <= 127) { Class = 'A'; }
            else if (fottetto >= 128 && fottetto <= 191) { Class = 'B'; }
            else if (fottetto >= 192 && fottetto <= 223) { Class = 'C'; }
            else if (fottetto >= 224 && fottetto <= 239) { Class = 'D'; }
            else if (fottetto >= 240 && fottetto <= 255) { Class = 'E'; }
            return Class;
        }

        /* Se i valori all’interno dei range elencati nelle specifiche vengono riconosciuti il metodo ritorna true */
        public bool privato(uint ip) //verifica se l'indirizzo è un indirizzo privato, ovvero riservato
        {
            string str = ndp(ip);
            int[] tmp = vettore(str);
            int fottetto = tmp[0];
            int sottetto = tmp[1];
            if (fottetto == 10 || (fottetto == 172 && (sottetto >= 16 && sottetto <= 31)) || (fottetto == 192 && sottetto == 168)) { return true; }
            else { return false; }
        }

        /* Se i valori all’interno dei range elencati nelle specifiche vengono riconosciuti il metodo ritorna true */
        public bool privato(string ip)
        {
            int[] tmp = vettore(ip);
            int fottetto = tmp[0];
            int sottetto = tmp[1];
            if (fottetto == 10 || (fottetto == 172 && (sottetto >= 16 && sottetto <= 31)) || (fottetto == 192 && sottetto == 168)) return true;
            else return false;
        }

        /* Stabilisce sempre in base alla propria classificazione parziale attuata sul primo ottetto la sua sotto maschera secondo la regola che: 
         * se il numero è in classe A, la subnet mask sarà 255.0.0.0 oppure /8 in notazione cidr, in classe B 255.255.0.0 oppure /16 in cidr, 
         * altrimenti /24 se di classe C, infine lancia un'eccezione se di tipo diverso dalle classi indicate
         */
        public string netmask_classful(string ip)
        {
            controllo(ip);
            // This picks the classful prefix from the first octet. Classes D and E have no default
            // mask and reach the exception.
            char cls = classe(ip);
            string str;
            switch (cls)
            {
                case 'A':
                    str = ip + "/8";
                    break;
                case 'B':
                    str = ip + "/16";
                    break;
                case 'C':
                    str = ip + "/24";
                    break;
                default:
                    throw new Exception("Netmask non disponibile");
            }
            return ndp(netmask(str));
        }
    }
}
