/*
 * An untyped ArrayList subclass whose own type separates parameter lists.
 */
using System.Collections;

namespace BadaniaLekarskieKonfiguracja.Model
{
    public class ArrayListParametrBadania : ArrayList
    {
        public ArrayListParametrBadania() : base()
        {
        }
    }
}
