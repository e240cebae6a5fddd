/*
 * Keeps a sparse byte image of a 32-bit address space, which reads back a default value of 0xFF
 * wherever nothing was stored. Each address is split into four bytes that index a 256-entry table
 * of megs, each meg's 256 blocks and each block's 256 pages. Define creates these levels on first
 * write, so untouched ranges take no space. Each page holds 256 data bytes and a 256-bit map of
 * which of them were written; Value and IsDefined read that map, and Define keeps a running count
 * from it. NextDefined walks forward through written addresses, using NextPage to hop between
 * allocated pages and wrapping from the top of the address space back to zero.
 */
#region

using System;

#endregion

namespace NORVIDOR_4312SP_2.__Firmware_Flasher
{
    /// <summary>
    /// A class that maintains a complete image in a virtual memory of any
    /// size from 1 byte to 4GB. Since many memories have holes, to save
    /// space when creating the image, the entire address range is not
    /// stored. Locations not defined by the Define member function
    /// do not exist and will return a value that is defined by the
    /// Default_Contents member function.
    /// </summary>
    public class Memory
    {
        #region Declarations
        /// <summary>
        /// Value returned for unwritten locations until Default_Contents(byte) changes it.
        /// </summary>
        private const byte ERASED_MEMORY_CELL_VALUE = 0xFF;

        /// <summary>
        /// Indexed by the low three bits of an element number to pick its bit within a Defined
        /// byte; for element 43 (0x2B) that is Defined[5], mask 0x08.
        /// </summary>
        private readonly byte[] Positive_Mask =
        {
            0x01,
            0x02,
            0x04,
            0x08,
            0x10,
            0x20,
            0x40,
            0x80
        };
        private readonly byte[] Negative_Mask =
        {
            0xFE,
            0xFD,
            0xFB,
            0xF7,
            0xEF,
            0xDF,
            0xBF,
            0x7F
        };

        /// <summary>
        /// Counts distinct addresses ever defined. Define only increments it when the address's bit
        /// was clear, so writing the same address again leaves it unchanged, and NextPage refuses
        /// to run while it is zero.
        /// </summary>
        private int Number_Defined_Locations;

        /// <summary>
        /// Top level, indexed by address bits 24-31; a null entry means no address in that 16 MB
        /// range has been defined.
        /// </summary>
        private readonly T_MemoryMeg[] MemoryImage = new T_MemoryMeg[256];

        private byte Default_Value = ERASED_MEMORY_CELL_VALUE;

        public class T_MemoryPage
        {
            /// <summary>
            /// Data for the 256 addresses that share bits 8-31; a byte whose Defined bit is clear
            /// is never returned by Value.
            /// </summary>
            public byte[] Image = new byte[256];
            /// <summary>
            /// One bit per Image byte (32 x 8 = 256 bits), set only by Define.
            /// </summary>
            public byte[] Defined = new byte[32];

            public T_MemoryPage()
            {
            }
        }

        public class T_MemoryBlock
        {
            /// <summary>
            /// Indexed by address bits 8-15. The array is allocated only in Define, so a block
            /// created elsewhere has a null array and its indexer throws.
            /// </summary>
            public T_MemoryPage[] MemoryPage;

            public T_MemoryPage this[uint i]
            {
                get { return MemoryPage[i]; }
                set { MemoryPage[i] = value; }
            }
        }

        public class T_MemoryMeg
        {
            /// <summary>
            /// Indexed by address bits 16-23 and, like the page array, allocated only in Define.
            /// </summary>
            public T_MemoryBlock[] MemoryBlock;

            public T_MemoryBlock this[uint i]
            {
                get { return MemoryBlock[i]; }
                set { MemoryBlock[i] = value; }
            }
        }
        #endregion

        public Memory()
        {
        }

        /// <summary>
        /// Move to the next defined memory location.
        /// </summary>
        /// <param name="Meg_Index"></param>
        /// <param name="Block_Index"></param>
        /// <param name="Page_Index"></param>
        public void NextPage(ref uint Meg_Index, ref uint Block_Index, ref uint Page_Index)
        {
            // With at least one defined location, some meg, block and page chain is allocated,
            // which is what lets the searching loops below stop instead of cycling forever.
            if (Number_Defined_Locations == 0)
            {
                throw new InvalidOperationException("No defined memory locations.");
            }

            // Step one page forward, carrying into block and meg and wrapping meg 255 back to 0,
            // so the search starts after the current page.
            Page_Index++;
            if (Page_Index == 256)
            {
                Page_Index = 0;
                Block_Index++;
                if (Block_Index == 256)
                {
                    Block_Index = 0;
                    Meg_Index++;
                    if (Meg_Index == 256)
                    {
                        Meg_Index = 0;
                    }
                }
            }

            // Skip empty megs; moving to another meg restarts its scan at block 0, page 0.
            while (MemoryImage[Meg_Index] == null)
            {
                Meg_Index++;
                if (Meg_Index == 256)
                {
                    Meg_Index = 0;
                }
                Block_Index = 0;
                Page_Index = 0;
            }

            var Meg = MemoryImage[Meg_Index];
            // Skip missing blocks; running past block 255 moves on to the next allocated meg,
            // wrapping round as needed.
            while (Meg[Block_Index] == null)
            {
                Block_Index++;
                Page_Index = 0;
                if (Block_Index == 256)
                {
                    Block_Index = 0;

                    do
                    {
                        Meg_Index++;
                        if (Meg_Index == 256)
                        {
                            Meg_Index = 0;
                        }
                    } while (MemoryImage[Meg_Index] == null);

                    Meg = MemoryImage[Meg_Index];
                }
            }

            var Block = Meg[Block_Index];
            // Skip missing pages the same way, carrying into blocks and megs. Only the page's
            // existence is tested, so the page found may hold no defined bit at a given element.
            while (Block[Page_Index] == null)
            {
                Page_Index++;
                if (Page_Index == 256)
                {
                    Page_Index = 0;

                    do
                    {
                        Block_Index++;
                        if (Block_Index == 256)
                        {
                            Block_Index = 0;

                            do
                            {
                                Meg_Index++;
                                if (Meg_Index == 256)
                                {
                                    Meg_Index = 0;
                                }
                            } while (MemoryImage[Meg_Index] == null);

                            Meg = MemoryImage[Meg_Index];
                        }
                    } while (Meg[Block_Index] == null);

                    Block = Meg[Block_Index];
                }
            }
        }

        public byte Default_Contents()
        {
            return Default_Value;
        }

        public void Default_Contents(byte Data)
        {
            Default_Value = Data;
        }

        /// <summary>
        /// Splits the address into meg, block, page and element bytes and allocates any missing
        /// level before storing. For example, 0x08001234 gives meg 0x08, block 0x00, page 0x12 and
        /// element 0x34.
        /// </summary>
        public void Define(int Address, byte Data)
        {
            var Meg_Index = (uint)((Address >> 24) & 0xFF);
            var Block_Index = (uint)((Address >> 16) & 0xFF);
            var Page_Index = (uint)((Address >> 8) & 0xFF);
            var Element = (uint)(Address & 0xFF);

            var Meg = MemoryImage[Meg_Index];
            if (Meg == null)
            {
                MemoryImage[Meg_Index] = new T_MemoryMeg();
                Meg = MemoryImage[Meg_Index];
                Meg.MemoryBlock = new T_MemoryBlock[256];
            }

            var Block = Meg[Block_Index];
            if (Block == null)
            {
                Meg[Block_Index] = new T_MemoryBlock();
                Block = Meg[Block_Index];
                Block.MemoryPage = new T_MemoryPage[256];
            }

            var Page = Block[Page_Index];
            if (Page == null)
            {
                Block[Page_Index] = new T_MemoryPage();
                Page = Block[Page_Index];
                for (uint i = 0; i < 32; i++)
                {
                    Page.Defined[i] = 0;
                }
            }

            // Only a previously clear bit raises the count, so a duplicate write overwrites the
            // data without counting the address twice.
            if ((Page.Defined[Element >> 3] & Positive_Mask[(Element & 7)]) == 0)
            {
                Number_Defined_Locations++;
            }

            Page.Defined[Element >> 3] |= Positive_Mask[(Element & 7)];
            Page.Image[Element] = Data;
        }

        /// <summary>
        /// Walks the same four levels as Define without creating any. A missing level or a clear
        /// Defined bit yields Default_Value, so an unwritten address and one written with the
        /// default value read back alike.
        /// </summary>
        public byte Value(int Address)
        {
            var Meg_Index = (uint)((Address >> 24) & 0xFF);
            var Block_Index = (uint)((Address >> 16) & 0xFF);
            var Page_Index = (uint)((Address >> 8) & 0xFF);
            var Element = (uint)(Address & 0xFF);

            var Meg = MemoryImage[Meg_Index];
            if (Meg == null)
            {
                return Default_Value;
            }

            var Block = Meg[Block_Index];
            if (Block == null)
            {
                return Default_Value;
            }

            var Page = Block[Page_Index];
            if (Page == null)
            {
                return Default_Value;
            }

            if ((Page.Defined[Element >> 3] & Positive_Mask[(Element & 7)]) == 0)
            {
                return Default_Value;
            }
            return Page.Image[Element];
        }

        /// <summary>
        /// Same lookup as Value, but it reports only whether the address was written, which tells a
        /// stored 0xFF apart from the default.
        /// </summary>
        public bool IsDefined(int Address)
        {
            var Meg_Index = (uint)((Address >> 24) & 0xFF);
            var Block_Index = (uint)((Address >> 16) & 0xFF);
            var Page_Index = (uint)((Address >> 8) & 0xFF);
            var Element = (uint)(Address & 0xFF);

            var Meg = MemoryImage[Meg_Index];
            if (Meg == null)
            {
                return false;
            }

            var Block = Meg[Block_Index];
            if (Block == null)
            {
                return false;
            }

            var Page = Block[Page_Index];
            if (Page == null)
            {
                return false;
            }

            return (Page.Defined[Element >> 3] & Positive_Mask[(Element & 7)]) != 0;
        }

        /// <summary>
        /// Returns the first defined address strictly after Address, testing each element with
        /// IsDefined and jumping with NextPage at every page end. When nothing is defined it throws
        /// InvalidOperationException. When Address is the only defined location, the scan wraps
        /// round and returns it.
        /// </summary>
        public int NextDefined(int Address)
        {
            Address++;

            var Meg_Index = (uint)((Address >> 24) & 0xFF);
            var Block_Index = (uint)((Address >> 16) & 0xFF);
            var Page_Index = (uint)((Address >> 8) & 0xFF);
            var Element = (uint)(Address & 0xFF);

            while (!IsDefined(Address))
            {
                Address++;
                Element++;
                if (Element == 256)
                {
                    Element = 0;
                    NextPage(ref Meg_Index, ref Block_Index, ref Page_Index);
                    // Rebuilds the address of element 0 on the page that NextPage found; for
                    // example, meg 1, block 2, page 3 gives 0x01020300.
                    Address = ((((((int)Meg_Index) << 8) + (int)Block_Index) << 8) + (int)Page_Index) << 8;
                }
            }

            return Address;
        }

        public int NumberDefined()
        {
            return Number_Defined_Locations;
        }
    }
}
