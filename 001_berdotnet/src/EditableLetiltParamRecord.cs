/*
 * Exposes one LetiltParam row, plus the LetiltParameter object parsed from its parameter field, as
 * bindable properties for an editor. Change notifications fire only when a value actually changes.
 * Most properties are formula strings on the parsed object. The indexer checks that required
 * formulas are filled and passes each one to the shared KifejezesKiertekelo for a syntax check.
 * BeginEdit snapshots the row and parsed object once per edit, CancelEdit restores them and
 * re-announces the parameter properties, and EndEdit discards the snapshots. Errors are reported
 * only while an edit is active.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableLetiltParamRecord : ModelBase, IEditableObject,IDataErrorInfo
    {
        #region ADattagok

        /// <summary>
        /// A szerkesztendő letiltás rekord
        /// </summary>
        private LetiltParam m_Record;

        /// <summary>
        /// A szerkesztett record eredeti adatainak letárolása a szerkesztés megkezdésekor
        /// </summary>
        private LetiltParam m_Cache;

        /// <summary>
        /// Szerkesztés alatt van-e a rekord
        /// </summary>
        private bool m_InEditMode = false;

        /// <summary>
        /// A letiltparamétereket leíró objektum
        /// </summary>
        private LetiltParameter m_LetiltPar;

        /// <summary>
        /// A letiltparamétereket leíró objektum eredeti adatainak letárolása a szerkesztés megkezdésekor
        /// </summary>
        private LetiltParameter m_LetiltParCache;

        //a kiválasztott dataprovider példány
        berdataprovider dbclient = null;

        /// <summary>
        /// The caller supplies this evaluator and it is reused for every formula check. Each
        /// validation call overwrites its Kifejezes, so after IsValid runs it holds the last
        /// formula checked.
        /// </summary>
        private KifejezesKiertekeloLib.KifejezesKiertekelo m_KifKiert = null;

        #endregion


        #region Konstruktor

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="DBClient">A dataprovider példány</param>
        /// <param name="kifkiert">A képletek ellenőrzésére használt kifejezés kiértékelő</param>
        public EditableLetiltParamRecord(berdataprovider DBClient,KifejezesKiertekeloLib.KifejezesKiertekelo kifkiert)
        {
            // For a new row, the ev field takes prgvar.Aktidoszak_id. The parameter object starts
            // with Korlatozas 0, so the limit formula is not required until that flag is switched
            // on.
            dbclient = DBClient;

            m_Record = new LetiltParam();
            m_Record.ev = prgvar.Aktidoszak_id;


            m_LetiltPar = new LetiltParameter();
            m_LetiltPar.Korlatozas = 0;

            m_KifKiert = kifkiert;
        }

        
        /// <summary>
        /// Wraps an existing row; Record returns that same instance.
        /// </summary>
        public EditableLetiltParamRecord(berdataprovider DBClient,LetiltParam letiltpar,KifejezesKiertekeloLib.KifejezesKiertekelo kifiert)
        {
            dbclient = DBClient;

            m_Record = letiltpar;

            // The provider parses the parameter object from the row's parameter field. The setters
            // below change only this parsed object, and nothing in this class writes it back into
            // the row.
            m_LetiltPar=dbclient.LetiltParameterXmlbol(m_Record.parameter);

            m_KifKiert = kifiert;
        }

        #endregion

        #region Publikus tulajdonságok

        /// <summary>
        /// Visszaadja vagy beállítja, hogy szerkesztés alatt van-e a rekord.
        /// </summary>
        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                // Unlike the other setters this one has no equality check and always raises
                // InEditMode. BeginEdit, CancelEdit and EndEdit write the field directly and raise
                // no InEditMode notification. Setting it to true turns on validation without
                // taking a snapshot.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");

            }
        }


        /// <summary>
        /// A szerkesztett letiltás rekord
        /// </summary>
        public LetiltParam Record
        {
            get
            {
                return m_Record;
            }
        }


        /// <summary>
        /// Letiltási paraméterek
        /// </summary>
        public LetiltParameter LetiltPar
        {
            get
            {
                // Returns the current parsed object; after CancelEdit this is the snapshot
                // instance, not the one that was edited.
                return m_LetiltPar;
            }
        }

        /// <summary>
        /// A letiltás alapjának képlete
        /// </summary>
        public string LetiltAlapKeplet
        {
            get
            {
                return m_LetiltPar.LetiltAlapKeplet;
            }
            set
            {
                // Like the other setters, this returns early on an unchanged value so no
                // notification fires for a no-op.
                if (m_LetiltPar.LetiltAlapKeplet == value)
                    return;

                m_LetiltPar.LetiltAlapKeplet = value;

                FirePropertyChanged("LetiltAlapKeplet");
            }

        }

        public string LetiltGyerektartasAlapKeplet
        {
            get
            {
                return m_LetiltPar.LetiltGyerektartasAlapKeplet;
            }
            set
            {
                if (m_LetiltPar.LetiltGyerektartasAlapKeplet == value)
                    return;

                m_LetiltPar.LetiltGyerektartasAlapKeplet = value;

                FirePropertyChanged("LetiltGyerektartasAlapKeplet");
            }
        }

        public decimal MaxVonhatoSzaz
        {
            get
            {
                // Validation rejects 0 and anything above 100; the setter itself accepts any
                // decimal.
                return m_LetiltPar.MaxVonhatoSzaz;
            }
            set
            {
                if (m_LetiltPar.MaxVonhatoSzaz == value)
                    return;

                m_LetiltPar.MaxVonhatoSzaz = value;

                FirePropertyChanged("MaxVonhatoSzaz");
            }
        }


        public string MinimumNettoKeplet
        {
            get
            {
                return m_LetiltPar.MinimumNettoKeplet;
            }
            set
            {
                if (m_LetiltPar.MinimumNettoKeplet == value)
                    return;

                m_LetiltPar.MinimumNettoKeplet = value;

                FirePropertyChanged("MinimumNettoKeplet");
            }
        }

        public string LetiltassalCsokkentettNettoKeplet
        {
            get
            {
                return m_LetiltPar.LetiltassalCsokkentettNettoKeplet;
            }
            set
            {
                if (m_LetiltPar.LetiltassalCsokkentettNettoKeplet == value)
                    return;

                m_LetiltPar.LetiltassalCsokkentettNettoKeplet = value;

                FirePropertyChanged("LetiltassalCsokkentettNettoKeplet");
            }
        }


        /// <summary>
        /// Bérrezsiminimum alatti korlátozás számítása vagy nem
        /// </summary>
        /// <returns></returns>
        public bool Korlatozas
        {
            get
            {
                return m_LetiltPar.Korlatozas == 1;
            }
            set
            {
                // Returns early when the requested state already matches the stored 1 or 0;
                // otherwise it stores exactly 1 or 0.
                if ((value && m_LetiltPar.Korlatozas == 1) ||
                    (!value && m_LetiltPar.Korlatozas == 0))
                    return;

                m_LetiltPar.Korlatozas = value ? (short)1 : (short)0;

                FirePropertyChanged("Korlatozas");
                // The limit formula is required only while this flag is on, so it is announced
                // too; a binding on it is refreshed and its validation result can change.
                FirePropertyChanged("KorlatozasNelkuliJovedelemHatarKeplet");


            }

        }


        /// <summary>
        /// A minimálbér alatti korlátozással vonható felső határ képlete
        /// </summary>
        public string KorlatozasNelkuliJovedelemHatarKeplet
        {
            get
            {
                return m_LetiltPar.KorlatozasNelkuliJovedelemHatarKeplet;
            }
            set
            {

                if (m_LetiltPar.KorlatozasNelkuliJovedelemHatarKeplet == value)

                    return;
                m_LetiltPar.KorlatozasNelkuliJovedelemHatarKeplet = value;

                FirePropertyChanged("KorlatozasNelkuliJovedelemHatarKeplet");
                // Korlatozas is announced in turn, so the two linked properties are refreshed
                // together from either side.
                FirePropertyChanged("Korlatozas");
            }
        }

        #endregion

        #region IEditableObject members

        /// <summary>
        /// A szerkesztési művelet kezdete
        /// </summary>
        public override void BeginEdit()
        {
            // The flag is set before the guard, so a repeated call still keeps the edit active.
            m_InEditMode = true;
            // Only the first BeginEdit of an edit takes a snapshot. Example: MaxVonhatoSzaz 50,
            // BeginEdit, change to 60, BeginEdit again, then CancelEdit restores 50.
            if (m_Cache != null)
                return;
            m_Cache = new LetiltParam();

            m_Cache.ev = m_Record.ev;
            m_Cache.parameter = m_Record.parameter;

            // A separate parameter object is filled field by field, so edits to m_LetiltPar do not
            // reach it. This list must match the properties announced in CancelEdit.
            m_LetiltParCache = new LetiltParameter();

            m_LetiltParCache.Korlatozas = m_LetiltPar.Korlatozas;
            m_LetiltParCache.KorlatozasNelkuliJovedelemHatarKeplet = m_LetiltPar.KorlatozasNelkuliJovedelemHatarKeplet;
            m_LetiltParCache.LetiltAlapKeplet = m_LetiltPar.LetiltAlapKeplet;
            m_LetiltParCache.LetiltGyerektartasAlapKeplet = m_LetiltPar.LetiltGyerektartasAlapKeplet;
            m_LetiltParCache.LetiltassalCsokkentettNettoKeplet = m_LetiltPar.LetiltassalCsokkentettNettoKeplet;
            m_LetiltParCache.MaxVonhatoSzaz = m_LetiltPar.MaxVonhatoSzaz;
            m_LetiltParCache.MinimumNettoKeplet = m_LetiltPar.MinimumNettoKeplet;

        }

        /// <summary>
        /// A szerkesztési művelet megszakítása
        /// </summary>
        public override void CancelEdit()
        {
            // Without a snapshot there is nothing to restore, so only the edit flag is cleared and
            // no notifications fire.
            if (m_Cache == null)
            {
                m_InEditMode = false;
                return;
            }
            //volt változtatás, ezért vissza kell állítani az elmentett adatokat
            m_Record.ev = m_Cache.ev;
            m_Record.parameter = m_Cache.parameter;
            // The row's fields are copied back into Record; the parsed parameter object is
            // swapped in, so LetiltPar returns a new object after a cancel.
            m_LetiltPar = m_LetiltParCache;

            m_LetiltParCache = null;
            m_Cache = null;

            // Every property that reads m_LetiltPar is announced, because the whole object has
            // just been replaced.
            FirePropertyChanged("LetiltAlapKeplet");
            FirePropertyChanged("LetiltGyerektartasAlapKeplet");
            FirePropertyChanged("MaxVonhatoSzaz");
            FirePropertyChanged("MinimumNettoKeplet");
            FirePropertyChanged("LetiltassalCsokkentettNettoKeplet");
            FirePropertyChanged("Korlatozas");
            FirePropertyChanged("KorlatozasNelkuliJovedelemHatarKeplet");

            // The flag is cleared only after the notifications, so anything that reads the indexer
            // while they fire still validates the restored values in edit mode.
            m_InEditMode = false;
        }

        /// <summary>
        /// A szerkesztési művelet vége
        /// </summary>
        public override void EndEdit()
        {
            //a változtatásokat elfogadjuk, törlöjük a cache-t
            m_Cache = null;
            // The accepted changes already live in m_Record and m_LetiltPar. Clearing the
            // snapshots lets the next BeginEdit take a fresh one, and clearing the flag stops
            // error reporting.
            m_LetiltParCache = null;

            m_InEditMode = false;

        }
        #endregion

        #region IDataerror members

        /// <summary>
        /// Indexer.
        /// </summary>
        /// <param name="propertyName">A property neve</param>
        /// <returns>A property szintű ellenőrzés eredménye</returns>
        public string this[string propertyName]
        {
            get
            {
                // A null or empty result means no error for that property name.
                return this.IsValid(propertyName);
            }
        }

        /// <summary>
        /// Ellenőrzés a teljes objektumra, tehát az ErrorMessage eredményére
        /// </summary>
        /// <returns>Igaz ha az object érvényes álapotban van</returns>
        public bool IsValid()
        {
            // Short-circuit AND of the per-property checks, so it stops at the first failing name.
            // Outside edit mode every check returns null, so the result is then true.
            return string.IsNullOrEmpty(IsValid("LetiltAlapKeplet")) &&
                    string.IsNullOrEmpty(IsValid("LetiltGyerektartasAlapKeplet")) &&
                    string.IsNullOrEmpty(IsValid("MaxVonhatoSzaz")) &&
                    string.IsNullOrEmpty(IsValid("MinimumNettoKeplet")) &&
                    string.IsNullOrEmpty(IsValid("LetiltassalCsokkentettNettoKeplet")) &&
                    string.IsNullOrEmpty(IsValid("Korlatozas")) &&
                    string.IsNullOrEmpty(IsValid("KorlatozasNelkuliJovedelemHatarKeplet"));
        }

        /// <summary>
        /// Ellenőrzést végez a megadott propertyname-re
        /// </summary>
        /// <param name="propertyName">A property neve, amelyre érvényességvizsgálatot végzünk</param>
        /// <returns>Hibaüzenettel, vagy string.empty-vel tér vissza</returns>
        private string IsValid(string propertyName)
        {
            // The result stays null for names without a case, and for all names outside edit mode.
            string error = null;

            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "LetiltAlapKeplet":

                        if (string.IsNullOrWhiteSpace(LetiltAlapKeplet))
                        {
                            error = "A letiltás alapjának képletét kötelező kitölteni!";
                        }
                        else
                        {
                            // The expression must be assigned before SzintaktikaEllenorzes runs.
                            // Hibauzenet is read right after a failed check, while it still
                            // describes this formula.
                            m_KifKiert.Kifejezes = LetiltAlapKeplet;

                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                error = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    

                    case "LetiltGyerektartasAlapKeplet":

                        if (string.IsNullOrWhiteSpace(LetiltGyerektartasAlapKeplet))
                        {
                            error = "A gyerektartás letiltás alapjának képletét kötelező kitölteni!";
                        }
                        else
                        {
                            m_KifKiert.Kifejezes = LetiltGyerektartasAlapKeplet;

                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                error = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;


                    case "MaxVonhatoSzaz":

                        // Example: 0 gives the required message, 120 gives the over-100 message,
                        // 45 gives no error, and 100 itself is accepted.
                        if (MaxVonhatoSzaz == 0)
                        {
                            error = "A maximálisan vonható százalékot kötelező kitölteni!";
                        }
                        else if (MaxVonhatoSzaz > 100)
                        {
                            error = "A maximálisan vonható százalék összesen nem haladhatja meg a 100%-ot!";
                        }
                        break;


                    case "MinimumNettoKeplet":

                        if (string.IsNullOrWhiteSpace(MinimumNettoKeplet))
                        {
                            error = "A figyelembe veendő nettó érték képletét kötelező kitölteni!";
                        }
                        else
                        {
                            m_KifKiert.Kifejezes = MinimumNettoKeplet;

                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                error = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;


                    case "LetiltassalCsokkentettNettoKeplet":

                        if (string.IsNullOrWhiteSpace(LetiltassalCsokkentettNettoKeplet))
                        {
                            error = "A letiltásokkal csökkentett nettó bér képletét kötelező kitölteni!";
                        }
                        else
                        {
                            m_KifKiert.Kifejezes = LetiltassalCsokkentettNettoKeplet;

                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                error = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;


                    case "KorlatozasNelkuliJovedelemHatarKeplet":

                        // The limit formula is checked only while Korlatozas is on. Example: with
                        // Korlatozas off an empty formula gives no error; switching it on makes
                        // the same empty formula an error.
                        if (Korlatozas)
                        {
                            if (string.IsNullOrWhiteSpace(KorlatozasNelkuliJovedelemHatarKeplet))
                            {
                                error = "Amennyiben figyelembe veszi a korlátozás nélkül végrehajtás alá vonható jövedelmet, " +
                                    "az alsó határ képletésnek megadása jötelező !";
                            }
                            else
                            {
                                m_KifKiert.Kifejezes = KorlatozasNelkuliJovedelemHatarKeplet;

                                if (!m_KifKiert.SzintaktikaEllenorzes())
                                {
                                    error = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                                }
                            }
                        }
                        break;
                }
            }


            return error;
        }

        /// <summary>
        /// Objektum szintű hibaüzenet nincs
        /// </summary>
        public string Error
        {
            // Always null, because errors are reported only per property through the indexer.
            get { return null; }
        }
        #endregion


    }
}
