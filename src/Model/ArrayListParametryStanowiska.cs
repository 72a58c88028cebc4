/*
 * An untyped ArrayList subclass; positions keep their ParametrStanowiska entries in it.
 */
using System.Collections;

namespace BadaniaLekarskieKonfiguracja.Model
{
    public class ArrayListParametryStanowiska : ArrayList
    {
        public ArrayListParametryStanowiska() : base()
        {
        }
    }
}
