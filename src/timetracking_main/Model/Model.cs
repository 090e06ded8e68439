/*
 * Declares IWniosek and KonfiguracjaUI, both empty and with no members.
 */
namespace dorbenor.timetracking.Model
{
    public interface IWniosek
    {
    }

    public class KonfiguracjaUI
    {
    }
}
