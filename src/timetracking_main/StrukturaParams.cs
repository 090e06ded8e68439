/*
 * Keeps two filter settings, an employee and a structure type, in the shared context slots for
 * their types. Both are persisted under the "StrukturaParams" key. Each setter writes its slot and
 * then saves both values. The constructor assigns defaults, which saves them, and then loads the
 * stored ones into the context.
 */
using Soneta.Business;
using Soneta.Kadry;
using Soneta.Types;
using System;

namespace dorbenor.timetracking
{
    public class StrukturaParams : ContextBase
    {
        #region Constructor/Destructor

        public StrukturaParams(Context context)
            : base(context)
        {
            this.Pracownik = null;
            // NadglownaStruktura is also what the getter returns when the context holds no
            // structure type.
            this.TypStruktury = Enums.TypStruktury.NadglownaStruktura;

            Load();
        }

        #endregion

        #region Properties

        [Caption("Pracownik")]
        public Pracownik Pracownik
        {
            get
            {
                // No Pracownik in the context means no employee filter, so null is returned.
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

        [Caption("Typ struktury")]
        public Enums.TypStruktury TypStruktury
        {
            get
            {
                if (!base.Context.Contains(typeof(Enums.TypStruktury)))
                {
                    return Enums.TypStruktury.NadglownaStruktura;
                }
                return (Enums.TypStruktury)this.Context[typeof(Enums.TypStruktury)];
            }
            set
            {
                this.Context[typeof(Enums.TypStruktury)] = value;
                this.Save();
            }
        }

        #endregion

        #region Private fields

        private const string Key = "StrukturaParams";

        #endregion

        #region Private Methods
        /// <summary>
        /// Wczytanie ustawień
        /// </summary>
        protected void Load()
        {
            // Each value is written into the context through SetContext, not through the property
            // setters, so loading does not trigger a save.
            base.SetContext(typeof(Pracownik), this.Context.LoadProperty(this, "Pracownik", Key));
            base.SetContext(typeof(Enums.TypStruktury), this.Context.LoadProperty(this, "TypStruktury", Key));
        }

        /// <summary>
        /// Zapis ustawień
        /// </summary>
        protected void Save()
        {
            // Both values are written on every save, whichever property changed.
            this.Context.SaveProperty(this, "Pracownik", Key);
            this.Context.SaveProperty(this, "TypStruktury", Key);
        }

        #endregion
    }
}
