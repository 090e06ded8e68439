// Does enova365's part, with the stand-in host of stubs/Soneta: a session with employees, a manager logged in
// as a web user, the add-on's config and structure rows; then opens some of the add-on's lists and its worker.
using System;
using System.Collections;
using System.Linq;
using dorbenor.timetracking;
using dorbenor.timetracking.Core;
using dorbenor.timetracking.Extender;
using dorbenor.timetracking.General;
using Soneta.Business;
using Soneta.Business.App;
using Soneta.Business.LookupInfo;
using Soneta.Kadry;

// Builds an in-memory session with four employees, logs KOWALSKI in as the web user and turns on
// the CR flag in the add-on's config row. It then adds structure rows through the default new-row
// type of two lists and prints both lists. It also prints the filter lists of KOWALSKI's
// subordinates and the filter period. Last, it prints what a worker reports for a new leave
// request and what an extender reports for one employee.
var login = new Login();
var session = new Session(login);
var kadry = session.GetKadry();
Pracownik Zatrudnij(string kod)
{
    var pracownik = new Pracownik { Kod = kod };
    kadry.Pracownicy.AddRow(pracownik);
    return pracownik;
}
var kierownik = Zatrudnij("KOWALSKI");
var nowak = Zatrudnij("NOWAK");
var wisniewska = Zatrudnij("WIŚNIEWSKA");
var zajac = Zatrudnij("ZAJĄC");
// Only NOWAK gets the Kierownik field set directly; the other links below come only from structure
// rows.
nowak.Kierownik = kierownik;
// Every Context below stores this same Login object under typeof(Login), so objects made with
// Context.Create can receive it.
login.WebUserInstance = new WebUser(kierownik);

var context = new Context(session);
var config = context.Create<TimeTrackingCoreConfigExtender>().TimeTrackingConfig;
config.StrukturaCr = true;

string Wiersze(IEnumerable rows) => string.Join(", ", rows.Cast<object>()
    .Select(r => r is StrukturaWniosek s ? $"{s.Pracownik} -> {s.Kierownik}" : r.ToString()));

// Wiersze struktur tworzone z typów NewRows list, jak robi to host.
void Dodaj(ViewInfo lista, Pracownik pracownik, Pracownik akceptujacy)
{
    lista.Open(context);
    // Open runs the list's InitContext and CreateView handlers before NewRows is read. The single
    // NewRows entry marked Default then gives the row class, and Single throws if no entry or more
    // than one is marked.
    var wiersz = (StrukturaWniosek)Activator.CreateInstance(lista.NewRows.Single(n => n.Default).Type);
    wiersz.Pracownik = pracownik;
    wiersz.Kierownik = akceptujacy;
    // Rows from both lists go into the one StrukturyWniosek table, and each row's structure type
    // comes only from the class created above.
    session.GetTimeTrackingCore().StrukturyWniosek.AddRow(wiersz);
}
var struktura = new StrukturaWniosekViewInfo();
var strukturaCr = new StrukturaWniosekCrViewInfo();
Dodaj(struktura, nowak, kierownik);
Dodaj(struktura, wisniewska, kierownik);
Dodaj(strukturaCr, zajac, kierownik);

// Each list is opened again and its view enumerated, so the output shows what that list selects
// from the rows added above.
Console.WriteLine($"{struktura.ResourceName}: {Wiersze(struktura.Open(context))}");
Console.WriteLine($"{strukturaCr.ResourceName}: {Wiersze(strukturaCr.Open(context))}");

var filtry = new WnioskiNetParams(context);
Console.WriteLine($"Podwładni {kierownik}: {Wiersze(((EnumerableItem)filtry.GetListPracownik()).Items)}");
Console.WriteLine($"Podwładni {kierownik} w strukturze CR: {Wiersze(((EnumerableItem)filtry.GetListPracownikCr()).Items)}");
Console.WriteLine($"Okres filtrów: {filtry.Okres}");

var wniosek = new WniosekUrlopowy { Pracownik = nowak };
kadry.WnioskiUrlopowe.AddRow(wniosek);
// Each object gets a fresh context because Context.Set stores a value by its runtime type. Create
// fills [Context] properties from that map, here from the WniosekUrlopowy.
var kontekstWniosku = new Context(session);
kontekstWniosku.Set(wniosek);
var worker = kontekstWniosku.Create<PrzelozeniBackupWorker>();
Console.WriteLine($"Nowy wniosek {nowak}: przełożony {worker.PrzelozonyNet}");
Console.WriteLine($"Akceptujący w strukturze: {Wiersze(((EnumerableItem)worker.GetListPrzelozonyNet()).Items)}");

var kontekstPracownika = new Context(session);
kontekstPracownika.Set(wisniewska);
Console.WriteLine($"Domyślny kierownik {wisniewska}: {kontekstPracownika.Create<PracHistorieExtender>().DomyslnyKierownik}");
// Counts every row in the table, whatever its structure type.
Console.WriteLine($"Wierszy struktur: {session.GetTimeTrackingCore().StrukturyWniosek.Count()}");
