/*
 * Packs and unpacks message fields to and from byte buffers for network messages. Derived message
 * classes call the typed ToByteArray and FromByteArray overloads. Each overload writes or reads at
 * a shared cursor c, passed by ref, and advances it by the bytes it handles, so successive calls
 * lay fields end to end. Numbers go through TwoByte, FourByte or EightByte helpers, and Twiddle is
 * applied to them only when the twiddle flag is set, while string and byte-array length prefixes
 * are twiddled every time. The object overloads send a boxed value to the typed overload chosen by
 * its exact runtime type, and whole-object conversion instead marshals the sequential,
 * one-byte-packed layout through unmanaged memory.
 */
using System;
using System.Runtime.InteropServices;
using IQExceptions;

namespace TELTANEX.VALRIBEX.Networking
{
    /// <summary>
    /// These are the bases classes for M_IQMESSAGE
    /// </summary>
    [StructLayout( LayoutKind.Sequential, Pack = 1 )]
    public class M_IQMESSAGE
    {
        /// <summary>
        /// Does nothing here; derived classes override it to twiddle their own fields in place, as
        /// NetworkInfoInteraceData does for its size and its NetInfo.
        /// </summary>
        public virtual void Twiddle()
        {
        }

        /// <summary>
        /// Twiddles a boxed value in place through the typed overloads, chosen by its exact runtime
        /// type, and writes a newly boxed result back into val.
        /// </summary>
        protected void Twiddle( ref object val )
        {
            // A null has no runtime type to dispatch on, so it is rejected before any GetType
            // call.
            if ( val == null )
            {
                throw new NullReferenceException( "object 'val' is not initialized" );
            }

            // The checks compare exact types, so a boxed enum or any type not listed here never
            // matches a branch.
            if ( val.GetType() == typeof( short ) )
            {
                short tmp = 0;
                tmp = (short)val;
                // Unboxes into a local, twiddles the local through the typed overload, then boxes
                // it back, so the caller's val ends up referring to a new boxed value.
                Twiddle( ref tmp );
                val = tmp;
                return;
            }
            if ( val.GetType() == typeof( ushort ) )
            {
                ushort tmp = 0;
                tmp = (ushort)val;
                Twiddle( ref tmp );
                val = tmp;
                return;
            }
            if ( val.GetType() == typeof( int ) )
            {
                int tmp = 0;
                tmp = (int)val;
                Twiddle( ref tmp );
                val = tmp;
                return;
            }
            if ( val.GetType() == typeof( uint ) )
            {
                uint tmp = 0;
                tmp = (uint)val;
                Twiddle( ref tmp );
                val = tmp;
                return;
            }
            if ( val.GetType() == typeof( ulong ) )
            {
                ulong tmp = 0;
                tmp = (ulong)val;
                Twiddle( ref tmp );
                val = tmp;
                return;
            }

            if ( val.GetType() == typeof( float ) )
            {
                float tmp = 0;
                tmp = (float)val;
                Twiddle( ref tmp );
                val = tmp;
                return;
            }
            if ( val.GetType() == typeof( double ) )
            {
                double tmp = 0;
                tmp = (double)val;
                Twiddle( ref tmp );
                val = tmp;
                return;
            }
            // Single bytes, strings and byte arrays pass through unchanged because they have no
            // multi-byte number to twiddle; any other type, long included, is rejected.
            if ( val.GetType() != typeof( sbyte ) &&
                 val.GetType() != typeof( byte ) &&
                 val.GetType() != typeof( string ) &&
                 val.GetType() != typeof( byte[] ) )
            {
                throw new InvalidTypeException( String.Format( "object 'val' is invalid type: {0}", val.GetType() ) );
            }
        }

        /// <summary>
        /// Loads the value into a TwoByte, twiddles it and reads it back through the field of the
        /// same type; the ushort, int, uint, ulong, float and double overloads below follow the
        /// same pattern with the helper of matching size.
        /// </summary>
        protected void Twiddle( ref short val )
        {
            TwoByte tb = new TwoByte( val );
            tb.Twiddle();
            val = tb.val;
        }

        protected void Twiddle( ref ushort val )
        {
            TwoByte tb = new TwoByte( val );
            tb.Twiddle();
            val = tb.uval;
        }

        protected void Twiddle( ref int val )
        {
            FourByte tb = new FourByte( val );
            tb.Twiddle();
            val = tb.val;
        }

        protected void Twiddle( ref uint val )
        {
            FourByte tb = new FourByte( val );
            tb.Twiddle();
            val = tb.uval;
        }

        protected void Twiddle( ref ulong val )
        {
            EightByte tb = new EightByte( val );
            tb.Twiddle();
            val = tb.uval;
        }

        protected void Twiddle( ref float val )
        {
            FourByte tb = new FourByte( val );
            tb.Twiddle();
            val = tb.fval;
        }
        protected void Twiddle( ref double val )
        {
            EightByte tb = new EightByte( val );
            tb.Twiddle();
            val = tb.dval;
        }

        /// <summary>
        /// Same as the four-argument form with twiddle false, so numbers are written in the
        /// helper's byte order without twiddling.
        /// </summary>
        protected void ToByteArray( byte[] array, Object val, ref int c )
        {
            // Defaults to CE (no twiddle).
            this.ToByteArray( array, val, ref c, false );
        }
        /// <summary>
        /// Dispatches on the exact runtime type of val. The twiddle flag reaches only the
        /// multi-byte numeric writers: single bytes, strings, byte arrays and eSvValueTypes ignore
        /// it.
        /// </summary>
        public void ToByteArray( byte[] array, Object val, ref int c, bool twiddle )
        {
            if ( val == null )
            {
                throw new NullReferenceException( "object 'val' is not initialized" );
            }

            if ( val.GetType() == typeof( sbyte ) )
            {
                ToByteArray( array, (sbyte)val, ref c );
                return;
            }
            if ( val.GetType() == typeof( byte ) )
            {
                ToByteArray( array, (byte)val, ref c );
                return;
            }
            if ( val.GetType() == typeof( short ) )
            {
                ToByteArray( array, (short)val, ref c, twiddle );
                return;
            }
            if ( val.GetType() == typeof( ushort ) )
            {
                ToByteArray( array, (ushort)val, ref c, twiddle );
                return;
            }
            if ( val.GetType() == typeof( int ) )
            {
                ToByteArray( array, (int)val, ref c, twiddle );
                return;
            }
            if ( val.GetType() == typeof( uint ) )
            {
                ToByteArray( array, (uint)val, ref c, twiddle );
                return;
            }
            if ( val.GetType() == typeof( ulong ) )
            {
                ToByteArray( array, (ulong)val, ref c, twiddle );
                return;
            }
            if ( val.GetType() == typeof( float ) )
            {
                ToByteArray( array, (float)val, ref c, twiddle );
                return;
            }
            if ( val.GetType() == typeof( double ) )
            {
                ToByteArray( array, (double)val, ref c, twiddle );
                return;
            }
            if ( val.GetType() == typeof( string ) )
            {
                ToByteArray( array, (string)val, ref c );
                return;
            }
            if ( val.GetType() == typeof( byte[] ) )
            {
                ToByteArray( array, (byte[])val, ref c );
                return;
            }
            // A GUID block is written as a two-byte length, twiddled whatever the flag says,
            // followed by the raw Guid bytes, so c advances by 2 plus the block length.
            if ( val.GetType() == typeof( GUID_BLOCK_TYPE ))
            {
                GUID_BLOCK_TYPE tmpVal = (GUID_BLOCK_TYPE) val;

                ushort recvlen = (ushort)(tmpVal.Guid.Length);
                ToByteArray(array, recvlen, ref c, true);
                // Buffer.BlockCopy sits outside any try. A buffer that is too short therefore
                // surfaces as BlockCopy's own ArgumentException rather than ArrayOverrunException,
                // and the two length bytes are already written by then.
                Buffer.BlockCopy(tmpVal.Guid, 0, array, c, tmpVal.Guid.Length);
                c += tmpVal.Guid.Length;
                return;
            }
            // eSvValueTypes is written as a single byte.
            if ( val.GetType() == typeof( eSvValueTypes ) )
            {
                ToByteArray( array, (byte)val, ref c );
                return;
            }
            // Every type not matched above ends here, including long and any boxed enum other than
            // eSvValueTypes.
            throw new InvalidTypeException( String.Format( "object 'val' is invalid type: {0}", val.GetType() ) );
        }

        /// <summary>
        /// The public single-byte writer. The cast keeps the bit pattern, so -1 is stored as 0xFF,
        /// and c advances by one.
        /// </summary>
        public void ToByteArray( byte[] array, sbyte val, ref int c )
        {
            try
            {
                array[c++] = (byte)val;
            }
            catch ( Exception e )
            {
                // Every exception is rethrown as ArrayOverrunException. Because c++ runs before
                // the failing store, the reported c, and the c the caller gets back, is already
                // one past the index that failed.
                throw new ArrayOverrunException( String.Format( "Array Overrun in ToByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        protected void ToByteArray( byte[] array, byte val, ref int c )
        {
            try
            {
                array[c++] = val;
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in ToByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        protected void ToByteArray( byte[] array, short val, ref int c )
        {
            ToByteArray( array, val, ref c, false );
        }

        /// <summary>
        /// Copies the TwoByte's bytes in index order 0 then 1, twiddling first only when asked, so
        /// c advances by two either way.
        /// </summary>
        protected void ToByteArray( byte[] array, short val, ref int c, bool twiddle )
        {
            try
            {
                TwoByte tb = new TwoByte( val );
                if ( true == twiddle ) tb.Twiddle();

                for ( int i = 0; i < 2; )
                {
                    array[c++] = tb[i++];
                }
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in ToByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        protected void ToByteArray( byte[] array, ushort val, ref int c )
        {
            ToByteArray( array, val, ref c, false );
        }

        /// <summary>
        /// The ushort twin of the short writer, with the same byte order and the same two-byte
        /// advance.
        /// </summary>
        protected void ToByteArray(byte[] array, ushort val, ref int c, bool twiddle)
        {
            try
            {
                TwoByte tb = new TwoByte( val );
                if ( true == twiddle ) tb.Twiddle();

                for ( int i = 0; i < 2; )
                {
                    array[c++] = tb[i++];
                }
            }
            catch (Exception e)
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in ToByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        protected void ToByteArray( byte[] array, int val, ref int c )
        {
            ToByteArray( array, val, ref c, false );
        }

        /// <summary>
        /// Copies the four FourByte bytes in index order after the optional twiddle. With c = 10
        /// and a 12-byte array, bytes 10 and 11 are written, the store at 12 throws, and c is left
        /// at 13; the partial output stays in the array.
        /// </summary>
        protected void ToByteArray( byte[] array, int val, ref int c, bool twiddle )
        {
            try
            {
                FourByte fb = new FourByte( val );
                if ( true == twiddle ) fb.Twiddle();

                for ( int i = 0; i < 4; )
                {
                    array[c++] = fb[i++];
                }
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in ToByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        protected void ToByteArray( byte[] array, uint val, ref int c )
        {
            ToByteArray( array, val, ref c, false );
        }

        protected void ToByteArray( byte[] array, uint val, ref int c, bool twiddle )
        {
            try
            {
                FourByte fb = new FourByte( val );
                if ( true == twiddle ) fb.Twiddle();

                for ( int i = 0; i < 4; )
                {
                    array[c++] = fb[i++];
                }
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in ToByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        protected void ToByteArray( byte[] array, ulong val, ref int c )
        {
            ToByteArray( array, val, ref c, false );
        }

        /// <summary>
        /// Eight-byte writer: c advances by eight, and the twiddle covers all eight bytes as one
        /// unit.
        /// </summary>
        protected void ToByteArray( byte[] array, ulong val, ref int c, bool twiddle )
        {
            try
            {
                EightByte eb = new EightByte( val );
                if ( true == twiddle ) eb.Twiddle();

                for ( int i = 0; i < 8; )
                {
                    array[c++] = eb[i++];
                }
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in ToByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        protected void ToByteArray( byte[] array, float val, ref int c )
        {
            ToByteArray( array, val, ref c, false );
        }

        /// <summary>
        /// The float goes through the same FourByte helper as int and uint, so it takes the same
        /// four bytes and the same optional twiddle.
        /// </summary>
        protected void ToByteArray( byte[] array, float val, ref int c, bool twiddle )
        {
            try
            {
                FourByte fb = new FourByte( val );
                if ( true == twiddle ) fb.Twiddle();

                for ( int i = 0; i < 4; )
                {
                    array[c++] = fb[i++];
                }
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in ToByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        protected void ToByteArray( byte[] array, double val, ref int c )
        {
            ToByteArray( array, val, ref c, false );
        }

        protected void ToByteArray( byte[] array, double val, ref int c, bool twiddle )
        {
            try
            {
                EightByte eb = new EightByte( val );
                if ( true == twiddle ) eb.Twiddle();

                for ( int i = 0; i < 8; )
                {
                    array[c++] = eb[i++];
                }
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in ToByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        /// <summary>
        /// This is called to convert a string into bytes for sending on the network. 
        /// This is the original version that was incorrectly converting strings to 
        /// unicode.  I left it here just in case....
        /// </summary>
        /// <param name="array">The incoming message buffer</param>
        /// <param name="val">The string to convert to a msg buffer.</param>
        /// <param name="c">The position in the buffer that has been read to so far</param>
        /// <returns>Nothing.</returns>
        protected void ToByteArray2( byte[] array, string val, ref int c )
        {
            try
            {
                // Empty / Uninitialized string just needs 4 bytes in the message buffer
                // 2 for the recvlen INT (length in bytes of remainder of message)
                // 2 for the NULL String Unicode placeholder
                if ( null == val ||
                     "" == val )
                {
                    // Writes length bytes 0 and 2, then the two-byte terminator, so null and ""
                    // encode alike and both take four bytes.
                    array[c++] = 0;
                    array[c++] = 2;
                    array[c++] = 0;
                    array[c++] = 0;
                    return;
                }

                // Length of String and String itself - all are stored in the message buffer
                TwoByte recvlen = new TwoByte((ushort) (val.Length * 2 + 2));
                // The length prefix is twiddled every time, independent of any flag, and counts
                // two bytes per character plus the two-byte terminator.
                recvlen.Twiddle();

                for ( int i = 0; i < 2; )
                {
                    array[c++] = recvlen[i++];
                }

                // Encoding.Unicode writes each character as two bytes, low byte first, starting at
                // c; if the array is too small, the resulting exception is caught below and
                // rethrown as ArrayOverrunException.
                System.Text.Encoding.Unicode.GetBytes(val, 0, val.Length, array, c);

                c += val.Length;

                // Add the NULL Unicode to the end of the string
                // That way we know when we are reading in the string from the other side.
                array[c++] = 0;
                array[c++] = 0;
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in ToByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        /// <summary>
        /// This is called to convert a string into bytes for sending on the network. 
        /// </summary>
        /// <param name="array">The incoming message buffer</param>
        /// <param name="val"> The string to convert to a msg buffer.</param>
        /// <param name="c" > The position in the buffer that has been read to so far</param>
        /// <returns>Nothing.</returns>
        protected void ToByteArray( byte[] array, string val, ref int c )
        {
            try
            {
                // Empty / Uninitialized string just needs 4 bytes in the message buffer
                // 2 for the recvlen INT (length in bytes of remainder of message)
                // 2 for the NULL String Unicode placeholder
                if ( null == val ||
                     "" == val )
                {
                    // Null and "" produce these same four bytes: length bytes 0 and 2, then a zero
                    // terminator.
                    array[c++] = 0;
                    array[c++] = 2;
                    array[c++] = 0;
                    array[c++] = 0;
                    return;
                }

                // Length of String and String itself - all are stored in the message buffer
                TwoByte recvlen = new TwoByte( (ushort)( val.Length * 2 + 2 ) );
                // The length is twiddled every time, matching the string reader, which twiddles it
                // after reading.
                recvlen.Twiddle();

                for ( int i = 0; i < 2; )
                {
                    array[c++] = recvlen[i++];
                }

                // Each character becomes a zero byte followed by its low byte, so "AB" is written
                // as 00 41 00 42; a character above 0xFF keeps only its low byte. In total 2 + 2 ×
                // length + 2 bytes are written, eight for "AB".
                foreach ( char tempChar in val )
                {
                    array[c++] = 0;
                    array[c++] = (byte)tempChar;
                }

                // Add the NULL Unicode to the end of the string
                // That way we know when we are reading in the string from the other side.
                array[c++] = 0;
                array[c++] = 0;
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in ToByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        /// <summary>
        /// Writes a two-byte twiddled length followed by the raw bytes, so c advances by 2 plus the
        /// array length. A null array writes only two zero bytes and no content.
        /// </summary>
        protected void ToByteArray( byte[] array, byte[] val, ref int c )
        {
            try
            {
                if ( val == null )
                {
                    for ( int i = 0; i < 2; i++ )
                    {
                        array[c++] = 0;
                    }
                }
                else
                {
                    // The ushort cast keeps only the low 16 bits of the length, while the loop
                    // below still copies every byte of val.
                    var recvlen = new TwoByte( (ushort)( val.Length ) );
                    recvlen.Twiddle();

                    for ( int i = 0; i < 2; )
                    {
                        array[c++] = recvlen[i++];
                    }
                    foreach ( byte b in val )
                    {
                        array[c++] = b;
                    }
                }
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in ToByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        // for var types
        protected void FromByteArray( byte[] array, ref object val, ref int c )
        {
            // Defaults to CE (no twiddle)
            this.FromByteArray( array, ref val, ref c, false );
        }
        /// <summary>
        /// val only supplies the type. It must be non-null, its exact runtime type picks the
        /// reader, and it is replaced by a newly boxed value read at c.
        /// </summary>
        protected void FromByteArray( byte[] array, ref object val, ref int c, bool twiddle )
        {
            if ( val == null )
            {
                throw new NullReferenceException( "object 'val' is not initialized" );
            }

            // Single bytes have no byte order, so these two branches never pass the twiddle flag
            // on.
            if ( val.GetType() == typeof( sbyte ) )
            {
                sbyte tmp = 0;
                FromByteArray( array, ref tmp, ref c );
                val = tmp;
                return;
            }
            if ( val.GetType() == typeof( byte ) )
            {
                byte tmp = 0;
                FromByteArray( array, ref tmp, ref c );
                val = tmp;
                return;
            }
            if ( val.GetType() == typeof( short ) )
            {
                short tmp = 0;
                FromByteArray( array, ref tmp, ref c, twiddle );
                val = tmp;
                return;
            }
            if ( val.GetType() == typeof( ushort ) )
            {
                ushort tmp = 0;
                FromByteArray( array, ref tmp, ref c, twiddle );
                val = tmp;
                return;
            }
            if ( val.GetType() == typeof( int ) )
            {
                int tmp = 0;
                FromByteArray( array, ref tmp, ref c, twiddle );
                val = tmp;
                return;
            }
            if ( val.GetType() == typeof( uint ) )
            {
                uint tmp = 0;
                FromByteArray( array, ref tmp, ref c, twiddle );
                val = tmp;
                return;
            }
            if ( val.GetType() == typeof( ulong ) )
            {
                ulong tmp = 0;
                FromByteArray( array, ref tmp, ref c, twiddle );
                val = tmp;
                return;
            }
            if ( val.GetType() == typeof( float ) )
            {
                float tmp = 0;
                FromByteArray( array, ref tmp, ref c, twiddle );
                val = tmp;
                return;
            }
            if ( val.GetType() == typeof( double ) )
            {
                double tmp = 0;
                FromByteArray( array, ref tmp, ref c, twiddle );
                val = tmp;
                return;
            }
            // The string reader appends to its argument, so it starts from "" to return only the
            // decoded text.
            if ( val.GetType() == typeof( string ) )
            {
                string tmp = "";
                FromByteArray( array, ref tmp, ref c );
                val = tmp;
                return;
            }
            if ( val.GetType() == typeof( byte[] ) )
            {
                // The byte-array reader allocates its own array, so the null start value is simply
                // replaced.
                byte[] tmp = null;
                FromByteArray( array, ref tmp, ref c );
                val = tmp;
                return;
            }
            // Boxed enums, long, and any type not listed above reach this throw; eSvValueTypes,
            // which the writer accepts, is among them.
            throw new InvalidTypeException( String.Format( "object 'val' is invalid type: {0}", val.GetType() ) );
        }

        protected void FromByteArray( byte[] array, ref sbyte val, ref int c )
        {
            try
            {
                // The cast reinterprets the byte, so 0xFF reads back as -1.
                val = (sbyte)array[c++]; ;
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in FromByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        protected void FromByteArray( byte[] array, ref byte val, ref int c )
        {
            try
            {
                val = array[c++];
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in FromByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        protected void FromByteArray( byte[] array, ref short val, ref int c )
        {
            FromByteArray( array, ref val, ref c, false );
        }

        /// <summary>
        /// Loads the bytes first and applies Twiddle afterwards, the mirror of the writer, which
        /// twiddles before copying out. The same flag has to be used on both sides for the read to
        /// match the write.
        /// </summary>
        protected void FromByteArray( byte[] array, ref short val, ref int c, bool twiddle )
        {
            try
            {
                TwoByte tb = new TwoByte();
                for ( int i = 0; i < 2; )
                {
                    tb[i++] = array[c++];
                }

                if ( true == twiddle ) tb.Twiddle();

                val = tb.val;
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in FromByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        protected void FromByteArray( byte[] array, ref ushort val, ref int c )
        {
            FromByteArray( array, ref val, ref c, false );
        }
        /// <summary>
        /// The ushort reader, with the same order of steps as the short reader but returning the
        /// unsigned field.
        /// </summary>
        protected void FromByteArray( byte[] array, ref ushort val, ref int c, bool twiddle )
        {
            try
            {
                TwoByte tb = new TwoByte();
                for ( int i = 0; i < 2; )
                {
                    tb[i++] = array[c++];
                }

                if ( true == twiddle ) tb.Twiddle();

                val = tb.uval;
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in FromByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        protected void FromByteArray( byte[] array, ref int val, ref int c )
        {
            FromByteArray( array, ref val, ref c, false );
        }

        /// <summary>
        /// Consumes exactly four bytes and advances c by four whether or not twiddle is set.
        /// </summary>
        protected void FromByteArray( byte[] array, ref int val, ref int c, bool twiddle )
        {
            try
            {
                FourByte fb = new FourByte();
                for ( int i = 0; i < 4; )
                {
                    fb[i++] = array[c++];
                }

                if ( true == twiddle ) fb.Twiddle();

                val = fb.val;
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in FromByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        protected void FromByteArray( byte[] array, ref uint val, ref int c )
        {
            FromByteArray( array, ref val, ref c, false );
        }

        protected void FromByteArray( byte[] array, ref uint val, ref int c, bool twiddle )
        {
            try
            {
                FourByte fb = new FourByte();
                for ( int i = 0; i < 4; )
                {
                    fb[i++] = array[c++];
                }

                if ( true == twiddle ) fb.Twiddle();

                val = fb.uval;
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in FromByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        protected void FromByteArray( byte[] array, ref ulong val, ref int c )
        {
            FromByteArray( array, ref val, ref c, false );
        }

        /// <summary>
        /// Consumes exactly eight bytes; on a short array the ArrayOverrunException reports c
        /// already one past the failing index, as in the writers.
        /// </summary>
        protected void FromByteArray( byte[] array, ref ulong val, ref int c, bool twiddle )
        {
            try
            {
                EightByte eb = new EightByte();
                for ( int i = 0; i < 8; )
                {
                    eb[i++] = array[c++];
                }

                if ( true == twiddle ) eb.Twiddle();

                val = eb.uval;
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in FromByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        protected void FromByteArray( byte[] array, ref float val, ref int c )
        {
            FromByteArray( array, ref val, ref c, false );
        }

        /// <summary>
        /// The float reader takes the four bytes into a FourByte and returns its fval, mirroring
        /// the float writer's use of the same helper.
        /// </summary>
        protected void FromByteArray( byte[] array, ref float val, ref int c, bool twiddle )
        {
            try
            {
                FourByte fb = new FourByte();
                for ( int i = 0; i < 4; )
                {
                    fb[i++] = array[c++];
                }

                if ( true == twiddle ) fb.Twiddle();

                val = fb.fval;
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in FromByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        protected void FromByteArray( byte[] array, ref double val, ref int c )
        {
            FromByteArray( array, ref val, ref c, false );
        }

        protected void FromByteArray( byte[] array, ref double val, ref int c, bool twiddle )
        {
            try
            {
                EightByte eb = new EightByte();
                for ( int i = 0; i < 8; )
                {
                    eb[i++] = array[c++];
                }

                if ( true == twiddle ) eb.Twiddle();

                val = eb.dval;
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in FromByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        /// <summary>
        /// This is the string conversion routine originally done.  It assumed that the string come across as unicode
        /// which was wrong.  
        /// </summary>
        /// <param name="array">The array argument to read from.</param>
        /// <param name="val">The string to convert. </param>
        /// <param name="c">The position that has been read to so far in the message buffer.</param>
        protected void FromByteArray2( byte[] array, ref string val, ref int c )
        {
            try
            {
                TwoByte recvlen = new TwoByte();
                for ( int i = 0; i < 2; )
                {
                    recvlen[i++] = array[c++];
                }
                // As in the writer, the length prefix is twiddled every time, independent of any
                // flag.
                recvlen.Twiddle();

                ushort stringlen = recvlen.uval;

                // Since there is only one string per structure - this is the only place that we 
                // increment this by two.   We do this otherwise somewhere else and we will throw off
                // the amount we read from the network.
                c += 2;

                // Now convert that part of the message to bytes.
                val = System.Text.Encoding.Unicode.GetString(array, c, stringlen);
                // c then moves past the decoded bytes, so in total it advances by 4 plus the
                // length.
                c += stringlen;
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in FromByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        /// <summary>
        /// This is the string conversion routine.  It assumes that the strings that come in are
        /// Unicode (2 byte) and converts them to Ascii.
        /// </summary>
        /// <param name="array">The array argument to read from.</param>
        /// <param name="val">The string to convert. </param>
        /// <param name="c">The position that has been read to so far in the message buffer.</param>
        protected void FromByteArray( byte[] array, ref string val, ref int c )
        {
            try
            {
                TwoByte recvlen = new TwoByte();
                for ( int i = 0; i < 2; )
                {
                    recvlen[i++] = array[c++];
                }
                // The length prefix is twiddled every time, mirroring the string writer.
                recvlen.Twiddle();

                ushort stringlen = recvlen.uval;


                // Reads the bytes counted by the length in pairs. In each pair the first byte is
                // skipped and the second is appended as a character unless it is zero, so the
                // terminator and any zero bytes are dropped. With length 6 over 00 41 00 42 00 00,
                // three pairs are read, "AB" is appended, and c ends 8 bytes past its start. An
                // odd length leaves its last byte unread.
                for ( int i = 0; i < stringlen / 2; i++ )
                {
                    c++;
                    if ( 0 != array[c] )
                    {
                        // Appends to whatever val already holds; a null val acts as empty because
                        // string concatenation treats null as "".
                        val += (char)array[c];
                    }
                    c++;
                }
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in FromByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }

        /// <summary>
        /// Reads a twiddled two-byte length and allocates exactly that many bytes. A length of zero
        /// gives an empty array, and c advances by 2 plus the length.
        /// </summary>
        protected void FromByteArray( byte[] array, ref byte[] val, ref int c )
        {
            try
            {
                TwoByte recvlen = new TwoByte();
                for ( int i = 0; i < 2; )
                {
                    recvlen[i++] = array[c++];
                }
                recvlen.Twiddle();

                ushort stringlen = recvlen.uval;

                val = new byte[stringlen];
                for ( int i = 0; i < stringlen; i++ )
                {
                    val[i] = array[c++];
                }
            }
            catch ( Exception e )
            {
                throw new ArrayOverrunException( String.Format( "Array Overrun in FromByteArray: array.length = {0}  c = {1}", array.Length, c ) );
            }
        }



        /// <summary>
        /// The class is laid out sequentially with Pack = 1, so the marshalled size has no padding
        /// between fields. Derived classes that serialise by hand override this with their own byte
        /// count.
        /// </summary>
        public virtual int SizeOf()
        {
            // Marshal.SizeOf returns the unmanaged size of a type. Reflection using parameters 
            // on inherited/inheriting classes fails because it can't figure out if they correlate 
            // to a pointer size in memory or total byte size; ie. an unsigned integer(pointer) 
            // fixed at 4 bytes versus a string(pointer) at 32 bytes.  In our case we need bytes 
            // allocated, not pointer size.
            return Marshal.SizeOf( this );
        }

        /// <summary>
        /// Maps a value-type code to a byte count. Block and String give a fixed 2 whatever their
        /// content, and an unlisted code throws InvalidTypeException.
        /// </summary>
        public byte SizeOf( eSvValueTypes n )
        {
            switch ( n )
            {
            case eSvValueTypes.Byte: return 1;
            case eSvValueTypes.UByte: return 1;
            case eSvValueTypes.Word: return 2;
            case eSvValueTypes.UWord: return 2;
            case eSvValueTypes.Long: return 4;
            case eSvValueTypes.ULong: return 4;
            case eSvValueTypes.Float: return 4;
            case eSvValueTypes.Dfloat: return 8;
            case eSvValueTypes.Block: return 2;
            case eSvValueTypes.String: return 2;
            case eSvValueTypes.Long64: return 8;
            case eSvValueTypes.ULong64: return 8;
            }
            throw new InvalidTypeException( String.Format( "Invalid type '{0}' passed into SizeOf()", n ) );
        }

        /// <summary>
        /// Marshals this object into unmanaged memory sized by the virtual SizeOf, then copies that
        /// memory out byte by byte. The bytes follow the marshalled field layout, with no
        /// twiddling.
        /// </summary>
        public virtual byte[] ToByteArray()
        {
            int structSize = SizeOf();
            byte[] m_array = new byte[structSize];
            IntPtr ptr = Marshal.AllocHGlobal( structSize );
            Marshal.StructureToPtr( this, ptr, false );
            for ( int i = 0; i < structSize; i++ )
            {
                m_array[i] = Marshal.ReadByte( ptr, i );
            }
            Marshal.FreeHGlobal( ptr );

            return m_array;
        }

        /// <summary>
        /// Reverses the marshalling ToByteArray. It copies up to SizeOf bytes into unmanaged
        /// memory, zero-fills when the array is shorter and ignores any extra, then marshals that
        /// memory back into this object's fields. With SizeOf 8 and a 5-byte array, bytes 5 to 7
        /// are read as zero.
        /// </summary>
        public virtual void FromByteArray( byte[] array )
        {
            int structSize = SizeOf();
            IntPtr ptr = Marshal.AllocHGlobal( structSize );
            for ( int i = 0; i < structSize; i++ )
            {
                if ( i < array.Length )
                {
                    Marshal.WriteByte( ptr, i, array[i] );
                }
                else
                {
                    Marshal.WriteByte( ptr, i, 0 );
                }
            }
            Marshal.PtrToStructure( ptr, this );
            Marshal.FreeHGlobal( ptr );
        }

        /// <summary>
        /// Formats the bytes as two-digit uppercase hex, each followed by a space, so { 0x0A, 0xFF
        /// } becomes "0A FF " with a trailing space and an empty buffer gives "". It calls the
        /// virtual ToByteArray, so a derived override changes what is shown.
        /// </summary>
        public virtual string ToBytes()
        {
            // Convert a structure to its byte buffer equivalent.
            byte[] byteBuffer = ToByteArray();
            string retVal = "";
            foreach ( byte b in byteBuffer )
            {
                retVal += String.Format( "{0:X2} ", b );
            }
            return retVal;

        }
    }
}
