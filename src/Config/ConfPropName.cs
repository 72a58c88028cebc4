/*
 * Configuration property keys; nameof makes each string equal its constant's name.
 */
namespace BadaniaLekarskieKonfiguracja.Config;

public static class ConfPropName
{
    public const string Miejscowosc = nameof(Miejscowosc);
    public const string CzyWorker = nameof(CzyWorker);
    public const string RepxPath = nameof(RepxPath);
}
