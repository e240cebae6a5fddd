/*
 * Parses Motorola S-record and Intel HEX text files and writes their data bytes into the inherited
 * sparse memory through Define, adding a caller-supplied offset to every address. Get_Nibble reads
 * one character and turns a hex digit into its value. Get_Byte joins two nibbles into a byte and
 * reports line ends, end of file and record-start characters as exit codes. Each loader scans for
 * a record start, reads the count, address and data bytes with Get_Byte, and keeps an 8-bit
 * running checksum. It returns false at the first malformed field or checksum mismatch, and bytes
 * from records read before that stay defined.
 */
#region

using System;
using System.IO;

#endregion

namespace NORVIDOR_4312SP_2.__Firmware_Flasher
{
    public class Programmer : Memory
    {
        #region Declarations
        /// <summary>
        /// Result of Get_Byte: VALID_BYTE means two hex digits were read, and each other value
        /// names the non-hex character that stopped the read.
        /// </summary>
        public enum E_Exit_Code
        {
            VALID_BYTE = 0, EOL_RECEIVED, EOF_RECEIVED, S_RECEIVED, COLON_RECEIVED, INVALID_CHARACTER
        }
        #endregion

        public Programmer()
        {
        }

        /// <summary>
        /// Side effect! Sets File pointer to next character after final nibble.
        /// Return is 0 for a hex digit, otherwise the character read (-1 at end of file)
        /// </summary>
        /// <returns></returns>
        public int Get_Nibble(Stream file, ref byte Nibble)
        {
            // ReadByte gives -1 at end of stream, so end of file passes out as the -1 return.
            var c = file.ReadByte();

            if ((c >= '0') && (c <= '9'))
            {
                Nibble = (byte)(c - '0');
                return 0;
            }
            if ((c >= 'A') && (c <= 'F'))
            {
                Nibble = (byte)(c - 'A' + 10);
                return 0;
            }
            if ((c >= 'a') && (c <= 'f'))
            {
                Nibble = (byte)(c - 'a' + 10);
                return 0;
            }

            return c;
        }

        /// <summary>
        /// Side effect! Sets File pointer to next character after final byte.
        /// Return tells whether a valid byte, end of line, end of file or another character was read
        /// </summary>
        public E_Exit_Code Get_Byte(Stream file, ref byte Pulled_Byte)
        {
            byte Nibble = 0;
            // The first digit goes straight into Pulled_Byte and the second into Nibble, then they
            // are joined high then low; for "3A" that is 3 and 0xA, giving 0x3A.
            var c = Get_Nibble(file, ref Pulled_Byte);
            switch (c)
            {
                // A line end before any digit means the record ended early.
                case '\n':
                case '\r':
                    return E_Exit_Code.EOL_RECEIVED;
                case 0:
                    var c2 = Get_Nibble(file, ref Nibble);
                    // A non-hex second character is classified like a first one, so a single digit
                    // followed by a line end reports EOL_RECEIVED.
                    if (c2 != 0)
                    {
                        if ((c2 == '\n') || (c2 == '\r'))
                        {
                            return E_Exit_Code.EOL_RECEIVED;
                        }
                        if (c2 == -1)
                        {
                            return E_Exit_Code.EOF_RECEIVED;
                        }
                        if (c2 == 'S')
                        {
                            return E_Exit_Code.S_RECEIVED;
                        }
                        if (c2 == ':')
                        {
                            return E_Exit_Code.COLON_RECEIVED;
                        }
                        return E_Exit_Code.INVALID_CHARACTER;
                    }
                    Pulled_Byte <<= 4;
                    Pulled_Byte |= Nibble;
                    return E_Exit_Code.VALID_BYTE;
            }
            if (c == -1)
            {
                return E_Exit_Code.EOF_RECEIVED;
            }
            if (c == 'S')
            {
                return E_Exit_Code.S_RECEIVED;
            }
            if (c == ':')
            {
                return E_Exit_Code.COLON_RECEIVED;
            }
            return E_Exit_Code.INVALID_CHARACTER;
        }

        public bool Load_S_Record(string strFilename)
        {
            return Load_S_Record(strFilename, 0);
        }

        /// <summary>
        /// Opens the file read-only while still allowing other readers, and closes it whether
        /// parsing succeeds, fails or throws.
        /// </summary>
        public bool Load_S_Record(string strFilename, int Offset)
        {
            using (Stream file = new FileStream(strFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return Load_S_Record(file, Offset);
            }
        }

        /// <summary>
        /// Reads records until an S8 or S9 terminator, storing the data of S1 and S2 records. It
        /// returns true only after a terminator whose checksum matches; reaching end of file first,
        /// or any bad field, returns false.
        /// </summary>
        private bool Load_S_Record(Stream file, int Offset)
        {
            while (true)
            {
                byte S_Type_Char = 0;
                byte Byte_Count = 0;
                byte Data = 0;
                byte Checksum = 0;
                var Address = 0;
                int c;
                // Skip characters until 'S' followed by the digit 1, 2, 8 or 9; other record types
                // such as S0 are passed over as the scan continues. A non-hex character right
                // after 'S' fails.
                do
                {
                    c = Get_Nibble(file, ref Data);
                    if (c == -1)
                    {
                        return false;
                    }
                    if (c == 'S')
                    {
                        if (Get_Nibble(file, ref S_Type_Char) != 0)
                        {
                            return false;
                        }
                        if ((S_Type_Char == 1) || (S_Type_Char == 2) || (S_Type_Char == 8) || (S_Type_Char == 9))
                        {
                            break;
                        }
                    }
                } while (true);

                // A record start, line end or other non-hex character where a byte is expected
                // fails the whole load.
                var x = Get_Byte(file, ref Byte_Count);
                if ((x == E_Exit_Code.INVALID_CHARACTER) || (x == E_Exit_Code.EOL_RECEIVED) ||
                    (x == E_Exit_Code.EOF_RECEIVED) || (x == E_Exit_Code.S_RECEIVED) || (x == E_Exit_Code.COLON_RECEIVED)
                )
                {
                    return false;
                }

                // The count covers the address, data and checksum bytes, so it must at least hold
                // a two-byte address (three bytes for S2 and S8) plus the checksum.
                if ((Byte_Count < 3) || (((S_Type_Char == 2) || (S_Type_Char == 8)) && (Byte_Count < 4)))
                {
                    return false;
                }

                // The checksum sums the count, address and data bytes modulo 256.
                Checksum = Byte_Count;

                x = Get_Byte(file, ref Data);
                if ((x == E_Exit_Code.INVALID_CHARACTER) || (x == E_Exit_Code.EOL_RECEIVED) ||
                    (x == E_Exit_Code.EOF_RECEIVED) || (x == E_Exit_Code.S_RECEIVED) || (x == E_Exit_Code.COLON_RECEIVED)
                )
                {
                    return false;
                }

                Checksum += Data;
                Address = Data << 8;

                x = Get_Byte(file, ref Data);
                if ((x == E_Exit_Code.INVALID_CHARACTER) || (x == E_Exit_Code.EOL_RECEIVED) ||
                    (x == E_Exit_Code.EOF_RECEIVED) || (x == E_Exit_Code.S_RECEIVED) || (x == E_Exit_Code.COLON_RECEIVED)
                )
                {
                    return false;
                }

                Checksum += Data;
                Address += Data;

                // S2 and S8 carry a 24-bit address, so a third byte is shifted in; S1 and S9 stop
                // at 16 bits.
                if ((S_Type_Char == 2) || (S_Type_Char == 8))
                {
                    Address <<= 8;
                    x = Get_Byte(file, ref Data);
                    if ((x == E_Exit_Code.INVALID_CHARACTER) || (x == E_Exit_Code.EOL_RECEIVED) ||
                        (x == E_Exit_Code.EOF_RECEIVED) || (x == E_Exit_Code.S_RECEIVED) || (x == E_Exit_Code.COLON_RECEIVED)
                    )
                    {
                        return false;
                    }

                    Checksum += Data;
                    Address += Data;
                    Byte_Count -= 3;
                }
                else
                {
                    Byte_Count -= 2;
                }

                // Offset shifts where the record's data is stored; the address bytes were already
                // summed into the checksum without it.
                Address += Offset;
                // After the address bytes are removed, Byte_Count still includes the checksum, so
                // the pre-decrement reads one byte fewer. An S1 count of 0x13 becomes 17, and 16
                // data bytes are stored at consecutive addresses.
                while (--Byte_Count != 0)
                {
                    x = Get_Byte(file, ref Data);
                    if ((x == E_Exit_Code.INVALID_CHARACTER) || (x == E_Exit_Code.EOL_RECEIVED) ||
                        (x == E_Exit_Code.EOF_RECEIVED) || (x == E_Exit_Code.S_RECEIVED) || (x == E_Exit_Code.COLON_RECEIVED)
                    )
                    {
                        return false;
                    }

                    Define(Address++, Data);
                    Checksum += Data;
                }

                x = Get_Byte(file, ref Data);
                if ((x == E_Exit_Code.INVALID_CHARACTER) || (x == E_Exit_Code.EOL_RECEIVED) ||
                    (x == E_Exit_Code.EOF_RECEIVED) || (x == E_Exit_Code.S_RECEIVED) || (x == E_Exit_Code.COLON_RECEIVED)
                )
                {
                    return false;
                }

                // S-records store the ones' complement of the sum, so sum plus checksum is 0xFF,
                // and one more wraps the total to zero. A sum of 0x3C with checksum 0xC3 gives
                // 0x3C + 0xC4 = 0x100, which is 0x00.
                Checksum += (byte)(Data + 1);
                if (Checksum != 0)
                {
                    return false;
                }

                if ((S_Type_Char == 9) || (S_Type_Char == 8))
                {
                    break;
                }

                // Spaces after the checksum are skipped and other printable non-hex characters
                // fail. The scan stops at the first character outside the printable range, such as
                // a line end or end of file.
                do
                {
                    c = Get_Nibble(file, ref Data);
                    if ((c >= ' ') && (c <= '~') && (c != ' '))
                    {
                        return false;
                    }
                } while (c >= ' ' && c <= '~');
            }
            return true;
        }

        /// <summary>
        /// Stuff Intel Hex file data into the file image
        /// </summary>
        public bool Load_Hex_Record(string strFilename, int Offset)
        {
            // Same file handling as Load_S_Record.
            using (Stream file = new FileStream(strFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return Load_Hex_Record(file, Offset);
            }
        }

        /// <summary>
        /// Reads Intel HEX records until a type 1 (end of file) record. It returns false at end of
        /// stream, on a bad field or on a checksum mismatch. Upper_Address lives outside the loop,
        /// so an extended address record changes the base for all following records.
        /// </summary>
        private bool Load_Hex_Record(Stream file, int Offset)
        {
            byte Type;
            var Upper_Address = 0;
            do
            {
                Type = 0;
                byte Byte_Count = 0;
                byte Data = 0;
                byte Checksum;
                int Address;
                var Segment = 0;
                int c;

                // Everything before ':' is skipped, hex digits included.
                do
                {
                    c = Get_Nibble(file, ref Data);
                    if (c == -1)
                    {
                        return false;
                    }
                } while (c != ':');

                var x = Get_Byte(file, ref Byte_Count);
                if ((x == E_Exit_Code.INVALID_CHARACTER) || (x == E_Exit_Code.EOL_RECEIVED) ||
                    (x == E_Exit_Code.EOF_RECEIVED) || (x == E_Exit_Code.S_RECEIVED) || (x == E_Exit_Code.COLON_RECEIVED)
                )
                {
                    return false;
                }

                Checksum = Byte_Count;

                x = Get_Byte(file, ref Data);
                if ((x == E_Exit_Code.INVALID_CHARACTER) || (x == E_Exit_Code.EOL_RECEIVED) ||
                    (x == E_Exit_Code.EOF_RECEIVED) || (x == E_Exit_Code.S_RECEIVED) || (x == E_Exit_Code.COLON_RECEIVED)
                )
                {
                    return false;
                }

                Checksum += Data;

                Address = Data << 8;

                x = Get_Byte(file, ref Data);
                if ((x == E_Exit_Code.INVALID_CHARACTER) || (x == E_Exit_Code.EOL_RECEIVED) ||
                    (x == E_Exit_Code.EOF_RECEIVED) || (x == E_Exit_Code.S_RECEIVED) || (x == E_Exit_Code.COLON_RECEIVED)
                )
                {
                    return false;
                }

                Checksum += Data;

                Address += Data;
                // The final address is the 16-bit field plus the caller's Offset plus the base set
                // by the last type 2 or 4 record.
                Address += Offset + Upper_Address;

                x = Get_Byte(file, ref Type);
                if ((x == E_Exit_Code.INVALID_CHARACTER) || (x == E_Exit_Code.EOL_RECEIVED) ||
                    (x == E_Exit_Code.EOF_RECEIVED) || (x == E_Exit_Code.S_RECEIVED) || (x == E_Exit_Code.COLON_RECEIVED)
                )
                {
                    return false;
                }
                Checksum += Type;

                while (Byte_Count-- != 0)
                {
                    x = Get_Byte(file, ref Data);
                    if ((x == E_Exit_Code.INVALID_CHARACTER) || (x == E_Exit_Code.EOL_RECEIVED) ||
                        (x == E_Exit_Code.EOF_RECEIVED) || (x == E_Exit_Code.S_RECEIVED) || (x == E_Exit_Code.COLON_RECEIVED)
                    )
                    {
                        return false;
                    }

                    // Type 2 and 4 records carry an address rather than data, so their bytes are
                    // folded big-endian into Segment instead of being stored.
                    if ((Type != 2) && (Type != 4))
                    {
                        Define(Address++, Data);
                    }
                    else
                    {
                        Segment = (Segment << 8) | Data;
                    }
                    Checksum += Data;
                }

                x = Get_Byte(file, ref Data);
                if ((x == E_Exit_Code.INVALID_CHARACTER) || (x == E_Exit_Code.EOL_RECEIVED) ||
                    (x == E_Exit_Code.EOF_RECEIVED) || (x == E_Exit_Code.S_RECEIVED) || (x == E_Exit_Code.COLON_RECEIVED)
                )
                {
                    return false;
                }

                // Intel HEX stores the two's complement of the sum, so adding it makes the total
                // zero. For :020000040800F2, 02+00+00+04+08+00 = 0x0E, and 0x0E + 0xF2 = 0x100,
                // which is 0x00.
                Checksum += Data;
                if (Checksum != 0)
                {
                    return false;
                }

                // Type 2 sets a segment base (segment times 16) and type 4 the upper 16 bits of a
                // linear address, so :020000040800F2 makes later addresses start at 0x08000000.
                // The base changes only after the record's checksum passes.
                if (Type == 2)
                {
                    Upper_Address = Segment << 4;
                }
                else if (Type == 4)
                {
                    Upper_Address = Segment << 16;
                }
            } while (Type != 1);
            return true;
        }
    }
}
