/*
 * An untyped ArrayList subclass that adds nothing beyond its own type name.
 */
using System.Collections;

namespace BadaniaLekarskieKonfiguracja.Model
{
    public class ArrayListStanowiskaZestawu : ArrayList
    {
        public ArrayListStanowiskaZestawu() : base()
        {
        }
    }
}
