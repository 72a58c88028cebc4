/*
 * Values for the Typ of every ParametrBadania in the default mapping.
 */
namespace BadaniaLekarskieKonfiguracja.Model;

public enum TypParametrBadania
{
    Fizyczne,
    Pyły,
    Chemiczne,
    Biologiczne,
    Inne,
    OkreslenieStanowiska
}
