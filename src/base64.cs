/*
 * Converts a byte string to Base64 text with a 65-entry lookup table whose last entry, "=", marks
 * padded output slots. GETBASE64 pads its input with "=" to a multiple of three. It then walks the
 * input three bytes at a time, reading each byte through Byte (a peek) and GetC (read and remove),
 * and splits each group into four 6-bit table indices. Empty input returns "". The remaining
 * members are the module constructor, a null test, and event and mutex wrappers that report bool
 * results as 1 or 0.
 */
using System;
using Crestron;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace UserModule_BASE64
{
    /// <summary>
    /// S+ user module class holding the encoder as a static method, so it keeps no per-instance
    /// encoding state.
    /// </summary>
    public class UserModuleClass_BASE64 : SplusObject
    {
        /***********************************************************************************
        Functions
        ***********************************************************************************/

        public static CrestronString GETBASE64(SplusExecutionContext __context__, SplusObject __caller__, CrestronString PROCESS__DOLLAR__)
        { 
            
            // VAL1 holds the low two bits of a group's first byte moved to bits 4–5, and VAL2 the
            // low four bits of its second byte moved to bits 2–5. Each waits to be merged with the
            // next byte's high bits.
            ushort VAL1 = 0;
            ushort VAL2 = 0;
            ushort I = 0;
            ushort O1 = 0;
            ushort O2 = 0;
            ushort O3 = 0;
            ushort O4 = 0;
            // Set once the second output slot meets padding, which makes the third slot "=" rather
            // than a merge of data bits.
            ushort TOEND = 0;
            ushort PADS = 0;
            CrestronString RETVAL;
            // A capacity of 57 fits 14 groups of four characters, the output for up to 42 input
            // bytes.
            RETVAL  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 57, __caller__ );
            // Indices 0–63 are the Base64 digits and index 64 is "=", so padded slots go through
            // the same lookup as data.
            CrestronString[] BASE64TABLE = new CrestronString[ 65 ];
            for( uint i = 0; i < BASE64TABLE.Length; i++ )
                BASE64TABLE [i] = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 1, __caller__ );
            
            BASE64TABLE [ 0 ] .UpdateValue ( "A"  ) ; 
            BASE64TABLE [ 1 ] .UpdateValue ( "B"  ) ; 
            BASE64TABLE [ 2 ] .UpdateValue ( "C"  ) ; 
            BASE64TABLE [ 3 ] .UpdateValue ( "D"  ) ; 
            BASE64TABLE [ 4 ] .UpdateValue ( "E"  ) ; 
            BASE64TABLE [ 5 ] .UpdateValue ( "F"  ) ; 
            BASE64TABLE [ 6 ] .UpdateValue ( "G"  ) ; 
            BASE64TABLE [ 7 ] .UpdateValue ( "H"  ) ; 
            BASE64TABLE [ 8 ] .UpdateValue ( "I"  ) ; 
            BASE64TABLE [ 9 ] .UpdateValue ( "J"  ) ; 
            BASE64TABLE [ 10 ] .UpdateValue ( "K"  ) ; 
            BASE64TABLE [ 11 ] .UpdateValue ( "L"  ) ; 
            BASE64TABLE [ 12 ] .UpdateValue ( "M"  ) ; 
            BASE64TABLE [ 13 ] .UpdateValue ( "N"  ) ; 
            BASE64TABLE [ 14 ] .UpdateValue ( "O"  ) ; 
            BASE64TABLE [ 15 ] .UpdateValue ( "P"  ) ; 
            BASE64TABLE [ 16 ] .UpdateValue ( "Q"  ) ; 
            BASE64TABLE [ 17 ] .UpdateValue ( "R"  ) ; 
            BASE64TABLE [ 18 ] .UpdateValue ( "S"  ) ; 
            BASE64TABLE [ 19 ] .UpdateValue ( "T"  ) ; 
            BASE64TABLE [ 20 ] .UpdateValue ( "U"  ) ; 
            BASE64TABLE [ 21 ] .UpdateValue ( "V"  ) ; 
            BASE64TABLE [ 22 ] .UpdateValue ( "W"  ) ; 
            BASE64TABLE [ 23 ] .UpdateValue ( "X"  ) ; 
            BASE64TABLE [ 24 ] .UpdateValue ( "Y"  ) ; 
            BASE64TABLE [ 25 ] .UpdateValue ( "Z"  ) ; 
            BASE64TABLE [ 26 ] .UpdateValue ( "a"  ) ; 
            BASE64TABLE [ 27 ] .UpdateValue ( "b"  ) ; 
            BASE64TABLE [ 28 ] .UpdateValue ( "c"  ) ; 
            BASE64TABLE [ 29 ] .UpdateValue ( "d"  ) ; 
            BASE64TABLE [ 30 ] .UpdateValue ( "e"  ) ; 
            BASE64TABLE [ 31 ] .UpdateValue ( "f"  ) ; 
            BASE64TABLE [ 32 ] .UpdateValue ( "g"  ) ; 
            BASE64TABLE [ 33 ] .UpdateValue ( "h"  ) ; 
            BASE64TABLE [ 34 ] .UpdateValue ( "i"  ) ; 
            BASE64TABLE [ 35 ] .UpdateValue ( "j"  ) ; 
            BASE64TABLE [ 36 ] .UpdateValue ( "k"  ) ; 
            BASE64TABLE [ 37 ] .UpdateValue ( "l"  ) ; 
            BASE64TABLE [ 38 ] .UpdateValue ( "m"  ) ; 
            BASE64TABLE [ 39 ] .UpdateValue ( "n"  ) ; 
            BASE64TABLE [ 40 ] .UpdateValue ( "o"  ) ; 
            BASE64TABLE [ 41 ] .UpdateValue ( "p"  ) ; 
            BASE64TABLE [ 42 ] .UpdateValue ( "q"  ) ; 
            BASE64TABLE [ 43 ] .UpdateValue ( "r"  ) ; 
            BASE64TABLE [ 44 ] .UpdateValue ( "s"  ) ; 
            BASE64TABLE [ 45 ] .UpdateValue ( "t"  ) ; 
            BASE64TABLE [ 46 ] .UpdateValue ( "u"  ) ; 
            BASE64TABLE [ 47 ] .UpdateValue ( "v"  ) ; 
            BASE64TABLE [ 48 ] .UpdateValue ( "w"  ) ; 
            BASE64TABLE [ 49 ] .UpdateValue ( "x"  ) ; 
            BASE64TABLE [ 50 ] .UpdateValue ( "y"  ) ; 
            BASE64TABLE [ 51 ] .UpdateValue ( "z"  ) ; 
            BASE64TABLE [ 52 ] .UpdateValue ( "0"  ) ; 
            BASE64TABLE [ 53 ] .UpdateValue ( "1"  ) ; 
            BASE64TABLE [ 54 ] .UpdateValue ( "2"  ) ; 
            BASE64TABLE [ 55 ] .UpdateValue ( "3"  ) ; 
            BASE64TABLE [ 56 ] .UpdateValue ( "4"  ) ; 
            BASE64TABLE [ 57 ] .UpdateValue ( "5"  ) ; 
            BASE64TABLE [ 58 ] .UpdateValue ( "6"  ) ; 
            BASE64TABLE [ 59 ] .UpdateValue ( "7"  ) ; 
            BASE64TABLE [ 60 ] .UpdateValue ( "8"  ) ; 
            BASE64TABLE [ 61 ] .UpdateValue ( "9"  ) ; 
            BASE64TABLE [ 62 ] .UpdateValue ( "+"  ) ; 
            BASE64TABLE [ 63 ] .UpdateValue ( "/"  ) ; 
            BASE64TABLE [ 64 ] .UpdateValue ( "="  ) ; 
            // Empty input skips the whole encoder and reaches the final return of "".
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Functions.Length( PROCESS__DOLLAR__ ) > 0))  ) ) 
                { 
                O1 = 0 ; 
                O2 = 0 ; 
                O3 = 0 ; 
                O4 = 0 ; 
                TOEND = 0 ; 
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( !( __caller__.Mod( Functions.Length( PROCESS__DOLLAR__ ), 3 ) == 0 ) ))  ) ) 
                    {
                    // Appends "=" (byte 61) until the length is a multiple of three, so "ABCD" (4)
                    // becomes "ABCD==" (6). The guard above skips this when no padding is needed.
                    // PADS counts them, so a "=" in the data itself is not taken for padding.
                    while ( !Functions.TestForTrue  ( ( Functions.BoolToInt (__caller__.Mod( Functions.Length( PROCESS__DOLLAR__ ), 3 ) == 0))  ) ) 
                        { 
                        PROCESS__DOLLAR__  .UpdateValue ( PROCESS__DOLLAR__ + "="  ) ; 
                        PADS = (ushort) ( PADS + 1 ) ; 
                        } 
                    
                    } 
                
                // Clears RETVAL before appending, so the result always starts empty.
                Functions.ClearBuffer ( RETVAL ) ; 
                // After padding the length divides by three, so "ABCD==" gives 2 groups; each pass
                // consumes three characters through GetC.
                ushort GROUPS = (ushort) ( Functions.Length( PROCESS__DOLLAR__ ) / 3 ) ; 
                for ( I = 1; I <= GROUPS; I++ ) 
                    { 
                    // Length above PADS means real data remains; once only the appended "="
                    // characters are left, a slot gets index 64.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.Length( PROCESS__DOLLAR__ ) > PADS ))  ) ) 
                        { 
                        // Byte peeks at the first character without removing it, so its low bits
                        // are saved before GetC reads and removes that same character. For "A"
                        // (65): VAL1 = (65&3)<<4 = 16, O1 = 65>>2 = 16, giving "Q".
                        VAL1 = (ushort) ( ( ( __caller__.Byte( PROCESS__DOLLAR__ , 1 ) & 3 ) << 4 ) ) ; 
                        O1 = (ushort) ( Functions.GetC( PROCESS__DOLLAR__ ) ) ; 
                        O1 = (ushort) ( O1 >> 2 ) ; 
                        O1 = (ushort) ( O1 & 63 ) ; 
                        } 
                    
                    else 
                        {
                        O1 = 64 ; 
                        } 
                    
                    
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.Length( PROCESS__DOLLAR__ ) > PADS ))  ) ) 
                        { 
                        // Same peek-then-consume step on the second byte. For "B" (66): VAL2 =
                        // (66&15)<<2 = 8, O2 = (66>>4)|16 = 20, giving "U".
                        VAL2 = (ushort) ( ( ( __caller__.Byte( PROCESS__DOLLAR__ , 1 ) & 15 ) << 2 ) ) ; 
                        O2 = (ushort) ( Functions.GetC( PROCESS__DOLLAR__ ) ) ; 
                        O2 = (ushort) ( O2 >> 4 ) ; 
                        O2 = (ushort) ( ( O2 | VAL1 ) & 63 ) ; 
                        } 
                    
                    else 
                        {
                        O2 = VAL1 ; 
                        // TOEND is never cleared inside the loop. Since padding is only ever appended
                        // at the end, only the last group can reach this branch.
                        TOEND = 1 ; 
                        } 
                    
                    // O3 tests TOEND rather than the length because it only peeks. With one real
                    // byte left, the second slot has already met padding.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TOEND == 0 ))  ) ) 
                        { 
                        // The third byte is only peeked here, and O4 consumes it. Masking with 252
                        // and shifting by 6 keeps its top two bits. For "C" (67): (64>>6)|8 = 9,
                        // giving "J". A padding "=" (61) yields 0, so O3 becomes VAL2 alone.
                        O3 = (ushort) ( ( ( __caller__.Byte( PROCESS__DOLLAR__ , 1 ) & 252 ) >> 6 ) ) ; 
                        O3 = (ushort) ( O3 | VAL2 ) ; 
                        } 
                    
                    else 
                        {
                        O3 = 64 ; 
                        } 
                    
                    // With a two-byte tail, "DE=" reaches here holding only "=", so the length
                    // equals PADS and O4 becomes "=".
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.Length( PROCESS__DOLLAR__ ) > PADS ))  ) ) 
                        { 
                        // For "C": 67&63 = 3, giving "D", so "ABC" encodes to "QUJD".
                        O4 = (ushort) ( Functions.GetC( PROCESS__DOLLAR__ ) ) ; 
                        O4 = (ushort) ( O4 & 63 ) ; 
                        } 
                    
                    else 
                        {
                        O4 = 64 ; 
                        } 
                    
                    // Appends the four looked-up characters; every pass adds exactly four, so the
                    // output length is four times GROUPS.
                    RETVAL  .UpdateValue ( RETVAL + BASE64TABLE [ O1 ]  + BASE64TABLE [ O2 ]  + BASE64TABLE [ O3 ]  + BASE64TABLE [ O4 ]  ) ; 
                    } 
                
                
                // At this point RETVAL holds the full encoding, and PROCESS__DOLLAR__ has been
                // padded and consumed through GetC.
                return ( RETVAL ) ; 
                } 
            
            
            // Reached only for empty input.
            return ( "" ) ; 
            
        }
        
    /// <summary>
    /// Passes the instance name, reference ID and string encoding straight to SplusObject.
    /// </summary>
    public UserModuleClass_BASE64 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) { }
    /// <summary>
    /// Returns 1 for null and 0 otherwise, as an integer flag rather than a bool.
    /// </summary>
    public static int IsNullBASE64(object obj)
    {
        if (obj == null)
        {
            return 1;
        }
        return 0;
    }
    
    /// <summary>
    /// Runs once for the type and creates g_criticalSection before any instance exists.
    /// </summary>
    static UserModuleClass_BASE64()
    {
        g_criticalSection = new CCriticalSection();
    }
    
/// <summary>
/// Wraps CEvent so Reset, Set and Wait return 1 or 0 instead of bool.
/// </summary>
public class __CEvent__BASE64 : CEvent
{
    public __CEvent__BASE64() {}
    public void Close() { base.Close(); }
    public int Reset() { return base.Reset() ? 1 : 0; }
    public int Set() { return base.Set() ? 1 : 0; }
    public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
}
/// <summary>
/// Wraps CMutex so WaitForMutex returns 1 or 0 instead of bool.
/// </summary>
public class __CMutex__BASE64 : CMutex
{
    public __CMutex__BASE64() {}
    public void Close() { base.Close(); }
    public void ReleaseMutex() { base.ReleaseMutex(); }
    public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
}
} 
}
