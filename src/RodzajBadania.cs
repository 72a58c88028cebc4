/*
 * Members take underlying integers 0, 1 and 2 in declaration order.
 */
namespace BadaniaLekarskieKonfiguracja;

public enum RodzajBadania
{
    wstępne,
    okresowe,
    kontrolne
}
