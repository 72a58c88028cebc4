/*
 * An untyped ArrayList subclass that receives the Zestaw items built during import.
 */
using System.Collections;

namespace BadaniaLekarskieKonfiguracja.Model
{
    public class ArrayListZestaw : ArrayList
    {
        public ArrayListZestaw() : base()
        {
        }
    }
}
