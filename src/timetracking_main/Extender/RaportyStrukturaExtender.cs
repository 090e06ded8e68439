/*
 * Holds the structure-report context and returns the injected Pracownik from PracHistoria as
 * Kierownik.
 */
using Soneta.Business;
using Soneta.Business.App;
using Soneta.Kadry;

namespace dorbenor.timetracking.Extender;

public class RaportyStrukturaExtender
{
    [Context]
    public Session Session { get; set; }

    [Context]
    public Login Login { get; set; }

    [Context]
    public Pracownik PracHistoria { get; set; }

    public Pracownik Kierownik
    {
        get => PracHistoria;
    }
}
