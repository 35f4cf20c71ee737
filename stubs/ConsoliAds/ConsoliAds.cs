// Stand-in for the ConsoliAds ad SDK: shows no ads, writes what it was told.
public class ConsoliAds
{
    public static ConsoliAds Instance { get; } = new ConsoliAds();

    public void initialize(bool userConsent) => System.Console.WriteLine("ConsoliAds: initialize, consent " + userConsent);
}

namespace ConsoliData
{
    // Only here so that the namespace exists for `using ConsoliData;`.
    public static class Anchor { }
}
