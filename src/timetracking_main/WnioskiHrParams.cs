/*
 * Keeps a single period setting in the context slot for FromTo and persists it under the
 * "WnioskiHrParams" key. The value is saved on each set. The constructor starts from the current
 * month and then loads the stored value into the context.
 */
using Soneta.Business;
using Soneta.Kadry;
using Soneta.Types;
using System;

namespace dorbenor.timetracking
{
    public class WnioskiHrParams : ContextBase
    {
        #region Constructor/Destructor

        public WnioskiHrParams(Context context)
            : base(context)
        {
            this.Okres = (FromTo)Date.Today.ToYearMonth();

            Load();
        }

        #endregion

        #region Properties

        [Caption("Okres")]
        public FromTo Okres
        {
            get
            {
                // An empty context slot reads as FromTo.Empty, not as the current month.
                if (!base.Context.Contains(typeof(FromTo)))
                {
                    return FromTo.Empty;
                }
                return (FromTo)this.Context[typeof(FromTo)];
            }
            set
            {
                base.Context[typeof(FromTo)] = value;
                this.Save();
            }
        }

        #endregion

        #region Private fields

        private const string Key = "WnioskiHrParams";

        #endregion

        #region Private Methods

        /// <summary>
        /// Wczytanie ustawień
        /// </summary>
        protected void Load()
        {
            // SetContext writes the slot directly, so loading does not go through the setter and
            // does not save again.
            base.SetContext(typeof(FromTo), this.Context.LoadProperty(this, "Okres", Key));
        }

        /// <summary>
        /// Zapis ustawień
        /// </summary>
        protected void Save()
        {
            this.Context.SaveProperty(this, "Okres", Key);
        }

        #endregion
    }
}
