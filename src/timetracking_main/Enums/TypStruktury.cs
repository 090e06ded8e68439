namespace dorbenor.timetracking.Enums
{
    /// <summary>
    /// Struktura akceptacji wniosków
    /// </summary>
    public enum TypStruktury
    {
        NadglownaStruktura,
        Kierownik,
        SDC,
        HR,
        CR,
        Dzialy
    }

    /// <summary>
    /// Typ struktury wybierany w konfiguracji
    /// </summary>
    public enum TypStrukturyUI
    {
        Standardowa,
        SDC
    }
}
