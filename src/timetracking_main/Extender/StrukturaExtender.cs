/*
 * Builds grid views of an employee's structure rows, filtered by employee and structure type, for
 * several tabs: one for the configured type and fixed ones for HR, CR and departments. The static
 * IsVisibility methods show or hide those tabs based on configuration flags. GenerateView runs the
 * query only when the grid asks for it and attaches a NewRow attribute, so that added rows are
 * created as the row class that matches the type.
 */
using System;
using Soneta.Business;
using Soneta.Kadry;
using dorbenor.timetracking.Core;
using dorbenor.timetracking.Enums;

namespace dorbenor.timetracking.Extender;

public class StrukturaExtender
{
    [Context]
    public Session Session { get; set; }

    [Context]
    public PracHistoria PracHistoria { get; set; }

    public ViewInfo View()
    {
        // The configured structure type is converted with ToTypStruktury before the view is built.
        var typStruktury = Session.TimeTrackingCoreConfig().TypStruktury.ToTypStruktury();
        return GenerateView(typStruktury);
    }

    public ViewInfo ViewHR()
    {
        return GenerateView(TypStruktury.HR);
    }

    public ViewInfo ViewCr()
    {
        return GenerateView(TypStruktury.CR);
    }

    public static bool IsVisibilityHr(Context context)
    {
        var config = context.Session.TimeTrackingCoreConfig();
        return config.StrukturaHr;
    }

    public static bool IsVisibilityCr(Context context)
    {
        var config = context.Session.TimeTrackingCoreConfig();
        return config.StrukturaCr;
    }

    public ViewInfo ViewDzial()
    {
        return GenerateView(TypStruktury.Dzialy);
    }

    public static bool IsVisibilityDzial(Context context)
    {
        var config = context.Session.TimeTrackingCoreConfig();
        return config.StrukturaDzial;
    }

    private ViewInfo GenerateView(TypStruktury typStruktury)
    {
        ViewInfo info = new ViewInfo();

        void CreateView(object _, CreateViewEventArgs args)
        {
            // The rows are looked up in the WgPracownikTyp key by the employee from PracHistoria
            // and the captured type when the view is created, not when GenerateView returns.
            args.View = Session.GetTimeTrackingCore().StrukturyWniosek.WgPracownikTyp[PracHistoria.Pracownik, typStruktury]
                .CreateView();
        }

        info.CreateView += CreateView;
        info.NewRows = NewRowAttrs(Session, typStruktury);

        return info;
    }


    /// <summary>
    /// Each of the five handled types maps to exactly one row class; any other value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public NewRowAttribute[] NewRowAttrs(Session session, TypStruktury typ)
    {
        var list = new System.Collections.Generic.List<NewRowAttribute>();

        switch (typ)
        {
            case TypStruktury.Kierownik:
                list.Add(new NewRowAttribute(typeof(StrukturaWniosekKierownik)));
                break;
            case TypStruktury.CR:
                list.Add(new NewRowAttribute(typeof(StrukturaWniosekKierownikCr)));
                break;
            case TypStruktury.SDC:
                list.Add(new NewRowAttribute(typeof(StrukturaWniosekKierownikSdc)));
                break;
            case TypStruktury.HR:
                list.Add(new NewRowAttribute(typeof(StrukturaWniosekKierownikHr)));
                break;
            case TypStruktury.Dzialy:
                list.Add(new NewRowAttribute(typeof(StrukturaWniosekDzial)));
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(typ), typ, null);
        }

        // When this point is reached the list holds a single entry, which is marked as the default
        // new-row type.
        if (list.Count > 0)
        {
            list[0].Default = true;
        }

        return list.ToArray();
    }
}
