/*
 * Builds a read-only web view for a logged-in employee: after the base handlers run,
 * WnioskiNetParams is added to the context, and view creation passes it to the subclass's
 * ViewCreate before turning off new, update and remove.
 */
using dorbenor.timetracking.Core;
using Soneta.Business;
using Soneta.Kadry.UI.KadryNet.ViewInfo;
using Soneta.Kadry;

namespace dorbenor.timetracking.General
{
    public class PracownikNetBaseViewInfo<T> : KadryNetViewInfo
        where T : Soneta.Business.IRow
    {
        public PracownikNetBaseViewInfo()
        {
            // A T named Wniosek, for example, gives the resource name PracownikNetWniosek.
            ResourceName = "PracownikNet" + typeof(T).Name;
            this.InitContext += PracownikNetBaseViewInfo_InitContext;
            this.CreateView += PracownikNetBaseViewInfo_CreateView;
        }

        public static bool IsVisible(Context context)
        {
            // Visible only when the web user's host type is Pracownik or derives from it.
            return typeof(Soneta.Kadry.Pracownik).IsAssignableFrom(context.Login.WebUserInstance.HostType);
        }

        void PracownikNetBaseViewInfo_InitContext(object sender, ContextEventArgs args)
        {
            base.KadryNetViewInfo_InitContext(sender, args);
            args.Context.TryAdd<WnioskiNetParams>(() => new WnioskiNetParams(args.Context));
        }

        void PracownikNetBaseViewInfo_CreateView(object sender, CreateViewEventArgs args)
        {
            base.KadryNetViewInfo_CreateView(sender, args);
            WnioskiNetParams pars;
            if (args.Context.Get(out pars))
            {
                // Overrides whatever the base handler put in args.View; a null result would fail
                // on the flag assignments below.
                args.View = ViewCreate(pars);
                args.View.AllowNew = false;
                args.View.AllowUpdate = false;
                args.View.AllowRemove = false;
            }
        }

        /// <summary>
        /// Returns null unless a subclass overrides it.
        /// </summary>
        protected virtual View ViewCreate(WnioskiNetParams pars) { return null; }
    }
}
