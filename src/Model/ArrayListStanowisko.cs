/*
 * An untyped ArrayList subclass holding Stanowisko items, placed into contexts whole.
 */
using System.Collections;

namespace BadaniaLekarskieKonfiguracja.Model
{
    public class ArrayListStanowisko : ArrayList
    {
        public ArrayListStanowisko() : base()
        {

        }
    }
}
