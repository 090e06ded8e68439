/*
 * Base view info that keeps a WnioskiParams in the context and builds the view from it through the
 * overridable ViewCreate.
 */
using dorbenor.timetracking.Core;
using Soneta.Business;

namespace dorbenor.timetracking.General
{
    public class StandardBaseViewInfo<T> : ViewInfo
        where T : IRow
    {

        public StandardBaseViewInfo()
        {
            this.CreateView += StandardBaseViewInfo_CreateView;
            this.InitContext += StandardBaseViewInfo_InitContext;
        }

        protected static void StandardBaseViewInfo_InitContext(object sender, ContextEventArgs args)
        {
            // Set runs only when none is present, so an existing WnioskiParams is kept.
            if (!args.Context.Contains(typeof(WnioskiParams)))
                args.Context.Set(new WnioskiParams(args.Context));
        }

        protected void StandardBaseViewInfo_CreateView(object sender, CreateViewEventArgs args)
        {
            WnioskiParams pars;
            // Without params, args.View is left untouched.
            if (!args.Context.Get(out pars))
                return;

            args.View = ViewCreate(pars);
        }

        /// <summary>
        /// Returns null unless a subclass overrides it.
        /// </summary>
        protected virtual View ViewCreate(WnioskiParams pars) { return null; }
    }
}
