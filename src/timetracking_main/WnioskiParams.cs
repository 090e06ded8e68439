/*
 * Keeps a period and an employee in the context slots for their types and persists both under the
 * "WnioskiParams" key. The AutoTaskLog views' WParams use the same key string. The constructor
 * sets the current month and no employee, each assignment saving at once, and then loads the
 * stored values into the context.
 */
using Soneta.Business;
using Soneta.Kadry;
using Soneta.KadryPlace;
using Soneta.Types;
using System.Linq;

namespace dorbenor.timetracking
{
    public class WnioskiParams : ContextBase
    {
        #region Constructor/Destructor

        public WnioskiParams(Context context)
            : base(context)
        {
            this.Okres = (FromTo)Date.Today.ToYearMonth();
            this.Pracownik = null;

            Load();
        }

        #endregion

        #region Properties

        [Caption("Okres")]
        public FromTo Okres
        {
            get
            {
                // An empty slot gives FromTo.Empty, not the current month.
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

        [Caption("Pracownik")]
        public Pracownik Pracownik
        {
            get
            {
                // A null result means no employee is selected.
                if (!base.Context.Contains(typeof(Pracownik)))
                {
                    return null;
                }
                return (Pracownik)this.Context[typeof(Pracownik)];
            }
            set
            {
                this.Context[typeof(Pracownik)] = value;
                this.Save();
            }
        }

        #endregion

        #region Private fields

        private const string Key = "WnioskiParams";

        #endregion

        #region Private Methods
        /// <summary>
        /// Wczytanie ustawień
        /// </summary>
        protected void Load()
        {
            // Loading writes the slots through SetContext and so bypasses the setters and their
            // saves.
            base.SetContext(typeof(FromTo), this.Context.LoadProperty(this, "Okres", Key));
            base.SetContext(typeof(Pracownik), this.Context.LoadProperty(this, "Pracownik", Key));

        }

        /// <summary>
        /// Zapis ustawień
        /// </summary>
        protected void Save()
        {
            // Both properties are saved on every change, whichever one was set.
            this.Context.SaveProperty(this, "Pracownik", Key);
            this.Context.SaveProperty(this, "Okres", Key);

        }

        #endregion
    }
}
