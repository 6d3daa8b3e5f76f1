namespace Lordador.NativeShell;

/// <summary>
/// What <see cref="NavigationPolicy.Decide"/> lets a navigation do: stay inside the shell, open in the
/// default handler outside it, or go nowhere.
/// </summary>
public enum NavigationDecision
{
    Stay,
    External,
    Block,
}
