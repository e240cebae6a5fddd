/*
 * Reads Motorola S-record and Intel HEX text files and hands each decoded data byte, with its
 * address, to Define from the Memory base class. Get_Nibble turns one ASCII hex digit into its
 * value. Get_Byte pairs two digits into a byte and maps any other character to an E_Exit_Code
 * value. The two loaders build records from Get_Byte and sum every byte to check the record
 * checksum. Both add a caller-given offset to record addresses and return true only on reaching an
 * end record with a good checksum; a bad character, short record, checksum mismatch or end of
 * stream returns false, possibly after earlier bytes were already defined.
 */
using System;

// user libraries
using System.IO;
using NORVIDOR_4312SP_2.__Firmware_Flasher;

namespace OBBERA.__Firmware_Flasher
{
    public class Programmer : Memory
    {
        public Programmer(){
        }

        //***[ File Handling ]***************************************************
        public int Get_Nibble(Stream file, ref byte Nibble) {
            // ReadByte yields 0..255, or -1 at end of stream; a hex digit is converted and 0
            // (VALID_BYTE) returned, while any other character comes back as its raw code so
            // callers can tell line ends, 'S', ':' and end of stream apart.
            int B = file.ReadByte();
            if (B >= 0x30 && B <= 0x39) {
                Nibble = (byte)(B - 0x30);
                return (int)E_Exit_Code.VALID_BYTE;
            } else if (B >= 0x41 && B <= 0x46) {
                // Example: 'C' (0x43) gives 0x43 - 0x41 + 10 = 12; lower case is handled the same
                // way below.
                Nibble = (byte)(B - 0x41 + 10);
                return (int)E_Exit_Code.VALID_BYTE;
            } else if (B >= 0x61 && B <= 0x66) {
                Nibble = (byte)(B - 0x61 + 10);
                return (int)E_Exit_Code.VALID_BYTE;
            } else {
                return B;
            }
        }

        /// <summary>
        /// The high digit is read straight into Pulled_Byte and the low one into BL, so after a
        /// non-VALID_BYTE result Pulled_Byte may hold a half-read nibble or its old value and must
        /// not be used.
        /// </summary>
        public E_Exit_Code Get_Byte(Stream file, ref byte Pulled_Byte) {
            byte BL = 0;
            int V;

            if ((V = Get_Nibble(file, ref Pulled_Byte)) != (int)E_Exit_Code.VALID_BYTE) {
                // The character that stopped the read is classified: CR or LF, end of stream (-1),
                // 'S' and ':' each get their own code, and any other non-hex character is
                // INVALID_CHARACTER; the same mapping repeats for the low digit.
                if (V == 0x0A || V == 0x0D) return E_Exit_Code.EOL_RECEIVED;
                else if (V == -1) return E_Exit_Code.EOF_RECEIVED;
                else if (V == 'S') return E_Exit_Code.S_RECEIVED;
                else if (V == ':') return E_Exit_Code.COLON_RECEIVED;
                else return E_Exit_Code.INVALID_CHARACTER;
            } else if ((V = Get_Nibble(file, ref BL)) != (int)E_Exit_Code.VALID_BYTE) {
                if (V == 0x0A || V == 0x0D) return E_Exit_Code.EOL_RECEIVED;
                else if (V == -1) return E_Exit_Code.EOF_RECEIVED;
                else if (V == 'S') return E_Exit_Code.S_RECEIVED;
                else if (V == ':') return E_Exit_Code.COLON_RECEIVED;
                else return E_Exit_Code.INVALID_CHARACTER;
            } else {
                // Example: digits '3' then 'F' give 3 << 4 | 15 = 0x3F.
                Pulled_Byte = (byte)(Pulled_Byte << 4);
                Pulled_Byte = (byte)(Pulled_Byte | BL);

                return E_Exit_Code.VALID_BYTE;
            }
        }

        /// <summary>
        /// VALID_BYTE must stay 0, because Get_Nibble returns it in the same int as raw character
        /// codes and callers compare against (int)VALID_BYTE.
        /// </summary>
        public enum E_Exit_Code
        {
            VALID_BYTE = 0,
            EOL_RECEIVED = 0x01,
            EOF_RECEIVED = 0x02,
            S_RECEIVED = 0x03,
            COLON_RECEIVED = 0x04,
            INVALID_CHARACTER = 0x05
        };

        public bool Load_S_Record(string strFilename) {
            return Load_S_Record(strFilename, 0);
        }

        public bool Load_S_Record(string strFilename, int Offset) {
            // The stream is opened read-only and disposed when the parse returns, whether it
            // succeeds or not.
            using (System.IO.Stream file = new System.IO.FileStream(strFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read)) {
                return Load_S_Record(file, Offset);
            }
        }

        private bool Load_S_Record(Stream file, int Offset) {
            int V;
            byte s = 0;
            byte b0 = 0;
            byte Pulled_Byte = 0;
            int Address = 0;
            byte Bytes_Remain = 0;
            E_Exit_Code E;

            while (true) {
                // Skips any text up to an 'S' followed by a hex type digit; only types 1, 2, 8 and
                // 9 are parsed, and any other type restarts the scan at the next 'S'. End of
                // stream here returns false, so a file without an S8 or S9 record never loads
                // successfully.
                do {
                    do {
                        V = Get_Nibble(file, ref Pulled_Byte);
                        if (V == -1) {
                            return false;
                        }
                    }while(V != 'S');

                    if (Get_Nibble(file, ref s) != (int)E_Exit_Code.VALID_BYTE) { // this shouldn't mess anything up, since we already don't know how many bytes there were
                        return false;
                    }
                } while (s != 1 && s != 2 && s != 8 && s != 9);

                if ((E = Get_Byte(file, ref Pulled_Byte)) == E_Exit_Code.INVALID_CHARACTER || E == E_Exit_Code.EOL_RECEIVED
                    || E == E_Exit_Code.EOF_RECEIVED || E == E_Exit_Code.S_RECEIVED || E == E_Exit_Code.COLON_RECEIVED) {

                    return false;
                }
                // The count covers address, data and checksum bytes; it must be at least 3 (two
                // address bytes plus checksum), or 4 for the three-byte address of S2/S8, or the
                // pre-decrementing data loop below would wrap the byte counter.
                if (Pulled_Byte < 3 || ((s == 2 || s == 8) && Pulled_Byte < 4)) {
                    return false;
                }

                // Bytes_Remain is a byte, so it keeps the record sum modulo 256 as each byte is
                // read.
                Bytes_Remain = Pulled_Byte;
                if ((E = Get_Byte(file, ref b0)) == E_Exit_Code.INVALID_CHARACTER || E == E_Exit_Code.EOL_RECEIVED
                    || E == E_Exit_Code.EOF_RECEIVED || E == E_Exit_Code.S_RECEIVED || E == E_Exit_Code.COLON_RECEIVED) {

                    return false;
                }
                Bytes_Remain += b0;
                // The address is built big-endian: for S1, bytes 0x12 and 0x34 give 0x1234; S2/S8
                // shift once more for a third byte.
                Address = b0 << 8;
                if ((E = Get_Byte(file, ref b0)) == E_Exit_Code.INVALID_CHARACTER || E == E_Exit_Code.EOL_RECEIVED
                    || E == E_Exit_Code.EOF_RECEIVED || E == E_Exit_Code.S_RECEIVED || E == E_Exit_Code.COLON_RECEIVED) {

                    return false;
                }
                Bytes_Remain += b0;
                Address += b0;
                if (s == 2 || s == 8) {
                    Address = Address << 8;
                    if ((E = Get_Byte(file, ref b0)) == E_Exit_Code.INVALID_CHARACTER || E == E_Exit_Code.EOL_RECEIVED
                        || E == E_Exit_Code.EOF_RECEIVED || E == E_Exit_Code.S_RECEIVED || E == E_Exit_Code.COLON_RECEIVED) {

                        return false;
                    }
                    Bytes_Remain += b0;
                    Address += b0;

                    Pulled_Byte -= 3; // address was 3 bytes long and checksum is 1 extra
                }else{
                    Pulled_Byte -= 2; // address is 2 bytes long and checksum is 1 extra
                }

                Address += Offset;
                // Pre-decrement makes the loop run count minus address length minus one times,
                // which leaves the checksum unread: an S1 record with count 0x13 gives 19 - 2 =
                // 17, so 16 data bytes, and an S9 with count 3 reads none.
                while (--Pulled_Byte != 0) {
                    if ((E = Get_Byte(file, ref b0)) == E_Exit_Code.INVALID_CHARACTER || E == E_Exit_Code.EOL_RECEIVED
                        || E == E_Exit_Code.EOF_RECEIVED || E == E_Exit_Code.S_RECEIVED || E == E_Exit_Code.COLON_RECEIVED) {

                        return false;
                    }
                    Define(Address++, b0);
                    Bytes_Remain += b0;
                }

                if ((E = Get_Byte(file, ref b0)) == E_Exit_Code.INVALID_CHARACTER || E == E_Exit_Code.EOL_RECEIVED
                    || E == E_Exit_Code.EOF_RECEIVED || E == E_Exit_Code.S_RECEIVED || E == E_Exit_Code.COLON_RECEIVED) {

                    return false;
                }
                // The checksum is the ones' complement of the sum, so sum + checksum + 1 must be 0
                // modulo 256: a sum of 0x5A needs checksum 0xA5, and 0x5A + 0xA6 = 0x100.
                Bytes_Remain += (byte)(b0 + 1);
                if (Bytes_Remain != 0) {
                    return false;
                }

                // S8 and S9 end the file; their address is read and checksummed but not used.
                if (s == 9 || s == 8) return true;

                // After a data record only spaces may follow on the line; another printable
                // character fails, while any return outside the printable range, such as a line
                // end or end of stream, ends the skip and the outer loop looks for the next 'S'.
                do {
                    V = Get_Nibble(file, ref Pulled_Byte);
                    if (V >= ' ' && V <= '~' && V != ' ') {
                        return false;
                    }
                } while (V >= ' ' && V <= '~');
            }
        }

        /// <summary>
        /// Unlike the S-record loader there is no overload without an offset.
        /// </summary>
        public bool Load_Hex_Record(string strFilename, int Offset) {
            using (System.IO.Stream file = new System.IO.FileStream(strFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read)) {
                return Load_Hex_Record(file, Offset);
            }
        }

        private bool Load_Hex_Record(Stream file, int Offset) {
            int V;
            int Base = 0;
            int Ext = 0;
            byte s = 0;
            byte b0 = 0;
            byte Pulled_Byte = 0;
            int Address = 0;
            byte Bytes_Remain = 0;
            E_Exit_Code E;

            while (true) {
                // Skips any text up to ':'; reaching end of stream before a type 01 record returns
                // false.
                do {
                    V = Get_Nibble(file, ref Pulled_Byte);
                    if (V == -1) {
                        return false;
                    }
                } while (V != ':');

                // Fields are read in order: count, two big-endian address bytes, type, count data
                // bytes, checksum; every byte is added into Bytes_Remain.
                if ((E = Get_Byte(file, ref Pulled_Byte)) == E_Exit_Code.INVALID_CHARACTER || E == E_Exit_Code.EOL_RECEIVED
                    || E == E_Exit_Code.EOF_RECEIVED || E == E_Exit_Code.S_RECEIVED || E == E_Exit_Code.COLON_RECEIVED) {

                    return false;
                }
                Bytes_Remain = Pulled_Byte;
                if ((E = Get_Byte(file, ref b0)) == E_Exit_Code.INVALID_CHARACTER || E == E_Exit_Code.EOL_RECEIVED
                    || E == E_Exit_Code.EOF_RECEIVED || E == E_Exit_Code.S_RECEIVED || E == E_Exit_Code.COLON_RECEIVED) {
                    return false;
                }
                Bytes_Remain += b0;
                Address = b0 << 8;

                if ((E = Get_Byte(file, ref b0)) == E_Exit_Code.INVALID_CHARACTER || E == E_Exit_Code.EOL_RECEIVED
                    || E == E_Exit_Code.EOF_RECEIVED || E == E_Exit_Code.S_RECEIVED || E == E_Exit_Code.COLON_RECEIVED) {

                    return false;
                }
                Bytes_Remain += b0;
                Address += b0;
                // Offset is added to the 16-bit record address, and Base is added on top when
                // bytes are defined.
                Address += Offset;

                if ((E = Get_Byte(file, ref s)) == E_Exit_Code.INVALID_CHARACTER || E == E_Exit_Code.EOL_RECEIVED
                    || E == E_Exit_Code.EOF_RECEIVED || E == E_Exit_Code.S_RECEIVED || E == E_Exit_Code.COLON_RECEIVED) {
                    return false;
                }
                Bytes_Remain += s;
                // Ext restarts at 0 for each record, so an address record's bytes are not mixed
                // with an earlier one.
                Ext = 0;
                // Post-decrement runs exactly count times, so a count of 0 reads no data.
                while (Pulled_Byte-- != 0) {
                    if ((E = Get_Byte(file, ref b0)) == E_Exit_Code.INVALID_CHARACTER || E == E_Exit_Code.EOL_RECEIVED
                        || E == E_Exit_Code.EOF_RECEIVED || E == E_Exit_Code.S_RECEIVED || E == E_Exit_Code.COLON_RECEIVED) {

                        return false;
                    }
                    // Types 2 and 4 carry an address rather than data: their bytes are shifted
                    // into Ext big-endian instead of being defined.
                    if (s == 2 || s == 4) Ext = (Ext << 8) | b0;
                    else Define(Base + Address++, b0);
                    Bytes_Remain += b0;
                }

                if ((E = Get_Byte(file, ref b0)) == E_Exit_Code.INVALID_CHARACTER || E == E_Exit_Code.EOL_RECEIVED
                    || E == E_Exit_Code.EOF_RECEIVED || E == E_Exit_Code.S_RECEIVED || E == E_Exit_Code.COLON_RECEIVED) {

                    return false;
                }
                // The checksum is the two's complement of the sum, so the full sum including it
                // must be 0 modulo 256: 02+00+00+04+00+10 = 0x16 needs 0xEA.
                Bytes_Remain += b0;
                if (Bytes_Remain != 0) {
                    return false;
                }
                // Base changes only after the checksum passes and applies to later records: type 4
                // with data 00 10 gives Base 0x100000, type 2 with data 12 00 gives 0x12000.
                if (s == 4) Base = Ext << 16;
                else if (s == 2) Base = Ext << 4;
                // A type 01 record ends the load as soon as its checksum passes; nothing after it
                // is read.
                if (s == 1) return true;
            }
        }
    }
}
