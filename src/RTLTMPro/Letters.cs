// Stand-in for RTL TextMesh Pro's letter tables, which GlyphTable reads by name.
namespace RTLTMPro
{
    /// <summary>Arabic letters at their Unicode code points (Arabic block).</summary>
    public enum GeneralLetters
    {
        Hamza = 0x0621, AlefMaddaAbove = 0x0622, AlefHamzaAbove = 0x0623, WawHamzaAbove = 0x0624, AlefHamzaBelow = 0x0625,
        YehHamzaAbove = 0x0626, Alef = 0x0627, Beh = 0x0628, TehMarbuta = 0x0629, Teh = 0x062A, Theh = 0x062B, Jeem = 0x062C,
        Hah = 0x062D, Khah = 0x062E, Dal = 0x062F, Thal = 0x0630, Reh = 0x0631, Zain = 0x0632, Seen = 0x0633, Sheen = 0x0634,
        Sad = 0x0635, Dad = 0x0636, Tah = 0x0637, Zah = 0x0638, Ain = 0x0639, Ghain = 0x063A, Feh = 0x0641, Qaf = 0x0642,
        Kaf = 0x0643, Lam = 0x0644, Meem = 0x0645, Noon = 0x0646, Heh = 0x0647, Waw = 0x0648, AlefMaksura = 0x0649, Yeh = 0x064A
    }

    /// <summary>The same letters at their isolated forms (Arabic Presentation Forms-B).</summary>
    public enum IsolatedLetters
    {
        Hamza = 0xFE80, AlefMaddaAbove = 0xFE81, AlefHamzaAbove = 0xFE83, WawHamzaAbove = 0xFE85, AlefHamzaBelow = 0xFE87,
        YehHamzaAbove = 0xFE89, Alef = 0xFE8D, Beh = 0xFE8F, TehMarbuta = 0xFE93, Teh = 0xFE95, Theh = 0xFE99, Jeem = 0xFE9D,
        Hah = 0xFEA1, Khah = 0xFEA5, Dal = 0xFEA9, Thal = 0xFEAB, Reh = 0xFEAD, Zain = 0xFEAF, Seen = 0xFEB1, Sheen = 0xFEB5,
        Sad = 0xFEB9, Dad = 0xFEBD, Tah = 0xFEC1, Zah = 0xFEC5, Ain = 0xFEC9, Ghain = 0xFECD, Feh = 0xFED1, Qaf = 0xFED5,
        Kaf = 0xFED9, Lam = 0xFEDD, Meem = 0xFEE1, Noon = 0xFEE5, Heh = 0xFEE9, Waw = 0xFEED, AlefMaksura = 0xFEEF, Yeh = 0xFEF1
    }
}
