using System;
using System.Collections.Generic;
using System.Reflection;

namespace berdotnet
{
    public partial class BerValtErtek
    {
        /// <summary>
        /// The value of a variable ($NEV in the templates) as text. The variable's descriptor
        /// (BValt) names the record (valt_tabla, the record's entity name) and its field
        /// (valt_mezo); the field is read from the current employee's, employment's, company's...
        /// record and formatted by the descriptor's type and format (ObjToString). Empty when the
        /// variable is unknown, its record is not loaded or it has no such field.
        /// </summary>
        public string ValtErtek(string Valtnev)
        {
            BValt valt = dbclient.GetBValt(Valtnev);
            if (valt == null || string.IsNullOrWhiteSpace(valt.valt_tabla) || string.IsNullOrWhiteSpace(valt.valt_mezo))
                return string.Empty;

            object rekord = RekordTablaNevSzerint(valt.valt_tabla.Trim());
            if (rekord == null)
                return string.Empty;
            PropertyInfo mezo = rekord.GetType().GetProperty(valt.valt_mezo.Trim(),
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (mezo == null)
                return string.Empty;
            return ObjToString(mezo.GetValue(rekord, null), valt);
        }

        /// <summary>
        /// The record whose entity name is Tabla (case-insensitive), loaded on demand by the
        /// loaders of this class; null when no such record belongs to the current keys.
        /// </summary>
        private object RekordTablaNevSzerint(string Tabla)
        {
            switch (Tabla.ToLower())
            {
                case "dolgozo": DolgozoAdatTolt(); return m_DolgozoAdat;
                case "dolgalk": return DolgAlkAdat;
                case "bceg": CegAdatTolt(); return m_CegAdat;
                case "nyptag": NyptagAdatTolt(); return m_NyptagRecord;
                case "nyug": NyptagAdatTolt(); return m_NyugRecord;
                case "sulyosfogy": SulyosFogyAdatTolt(); return m_SulyosFogyRecord;
                case "kedvez": KedvezmenyesFoglAdatTolt(); return m_KedvezmenyesFoglRecord;
                case "gyedido": GyedIdoAdatTolt(); return m_GyedIdoRecord;
                case "bnyilatk": NyilatkAdatTolt(); return m_NyilatkRecord;
            }
            // Records handed in from outside (HozzatartozoAdat, EfoglalkRecord, SzfejAdat...) are
            // matched by their entity name.
            foreach (object r in new object[] { m_HozzatartozoAdat, m_EfoglalkRecord, m_SzfejAdat, m_KiesoIdoRecord,
                                                m_BetegSzabadsagRecord, m_SzakkepzettsegRecord, m_ZalkRecord,
                                                m_AlkmodValtozasRecord, m_DolgIdoszakAdat, m_AtalanyadozoIdoszakRecord,
                                                m_CsaladikedvRecord, m_KerelemRecord, m_KATARecord, m_NemRendszeresRecord })
            {
                if (r != null && string.Equals(r.GetType().Name, Tabla, StringComparison.OrdinalIgnoreCase))
                    return r;
            }
            return null;
        }
    }
}
