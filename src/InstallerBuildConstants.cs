/// <summary>
/// Build identifiers and a public key as compile-time string constants. Build is made of a dot,
/// Day, a dot, BuildOfDay and a trailing 0, but all three are separate literals, so changing one
/// does not update the others.
/// </summary>
internal static class InstallerBuildConstants
{
    public const string Day = "8577";
    public const string BuildOfDay = "1154";
    public const string Build = ".8577.11540";
    /// <summary>
    /// One hex string split over several lines and joined at compile time by constant
    /// concatenation.
    /// </summary>
    public const string PublicKey =
            "002400000480000094000000060200000024000052534131000400000100010071E9D3E8FB4B5" +
            "21B04EA8F76D94C5FE657793FF51E88DD9DD1AD6D056525454770A74B63478A1B63ED2AD979E6" +
            "5BEE25DE44BA686242CE430F0C7DF1475C18BEB5467555F740961A969E5E411CA4567C73B471F" +
            "32815041356C9A106309D46EF9F232CB4BB0B0746475B5DB8CE1D4FCF17D99A80A0F7205DFD0" +
            "3D43B109583C2";
}
