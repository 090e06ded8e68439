/*
 * Backs the superior field of a leave request (WniosekUrlopowy): it lists candidate managers for
 * the request's employee and reads and writes the request's Kierownik. When context sets Wniosek
 * to a newly added request, opened by a web user, that has no manager yet, the setter fills the
 * manager from PodwladniKalkulator inside a committed session transaction. The two list methods
 * differ: GetListPrzelozony always asks for the Kierownik structure type, while the Net variant
 * uses the type from the time-tracking configuration and wraps the result as a combo-box item.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Soneta.Business;
using Soneta.Business.LookupInfo;
using Soneta.Kadry;
using Soneta.Types;
using dorbenor.timetracking.Core;
using dorbenor.timetracking.Enums;
using Soneta.Web.Business;
using Soneta.Web.Business.Kadry;
using Soneta.Web.Business.Workers;

namespace dorbenor.timetracking.Extender;

public class PrzelozeniBackupWorker : BaseWorker
{
    /// <summary>
    /// Candidates come from StrukturaWniosek.KierownicyAkceptacja for the request's employee with
    /// the structure type fixed to Kierownik.
    /// </summary>
    public Pracownik[] GetListPrzelozony()
    {
        var result = new List<Pracownik>();

        // Without an employee the result is null, not an empty array.
        if (Wniosek.Pracownik == null) { return null; }

        var coreConfig = TimeTracCoreConf.GetTimeTrackingConfig(Wniosek.Pracownik.Session);
        
        var typStruktury = TypStruktury.Kierownik;

        result.AddRange(StrukturaWniosek.KierownicyAkceptacja(Wniosek.Pracownik, typStruktury));

        return result.ToArray();
    }

    public object GetListPrzelozonyNet()
    {
        var result = new List<Pracownik>();

        if (Wniosek.Pracownik == null) { return null; }

        var coreConfig = TimeTracCoreConf.GetTimeTrackingConfig(Wniosek.Pracownik.Session);

        // The structure type is taken from configuration, so the list follows whichever structure
        // the installation selects.
        var typStruktury = coreConfig.TypStruktury.ToTypStruktury();

        result.AddRange(StrukturaWniosek.KierownicyAkceptacja(Wniosek.Pracownik, typStruktury));
        
        // The list is returned as an EnumerableItem rendered as a combo box showing the Kod
        // column.
        return new EnumerableItem("T", result, new[]{"Kod"}) { ComboBox = true};
    }

    public bool IsReadOnlyPrzelozonyNet()
    {
        // A missing request counts as read-only.
        return Wniosek?.IsReadOnly() ?? true;
    }

    [Context(typeof(Pracownik), Required = false), Browsable(false)]
    public Pracownik Pracownik { get; set; }

    [Caption("Imię i nazwisko przełożonego")]
    public Pracownik Przelozony
    {
        // Reads and writes go straight to the request's Kierownik, so the field and the request
        // never diverge.
        get => Wniosek.Kierownik;
        set => Wniosek.Kierownik = value;
    }
    
    [Caption("Imię i nazwisko przełożonego")]
    public Pracownik PrzelozonyNet
    {
        get => Przelozony;
        set => Przelozony = value;
    }

    private WniosekUrlopowy _wniosek;

    [Context(typeof(WniosekUrlopowy), Required = true)]
    [Browsable(false)]

    public WniosekUrlopowy Wniosek
    {
        get => _wniosek;
        set
        {
            _wniosek = value;
            
            // Defaulting runs only for web logins, only on rows still in Added state, and never
            // overwrites an already chosen manager.
            if (_wniosek.Session.Login.WebUserInstance == null) { return; }
            if (_wniosek.State != RowState.Added) { return; }
            if (_wniosek.Kierownik != null) { return; }

            // Logout(true) opens an editable transaction; the assignment is kept by the Commit
            // below.
            using (var tran = _wniosek.Session.Logout(true))
            {
                var kalkulator = new PodwladniKalkulator(_wniosek.Session, _wniosek.Pracownik);
                if (kalkulator.Kierownik != null)
                {
                    _wniosek.Kierownik = kalkulator.Kierownik;
                }
                tran.Commit();
            }
        }
    }
}
