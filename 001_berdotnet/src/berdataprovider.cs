using System;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;

namespace berdotnet
{
    /// <summary>
    /// The data provider that the windows and records are handed as dbclient: it holds the two
    /// object contexts of the open company (BerCegEntities) and of the common data
    /// (BerKozosEntities). Its members stand in berdataprovider.*.cs, one file a part.
    /// </summary>
    public partial class berdataprovider : IDisposable
    {
        readonly string m_CegConnString;
        readonly string m_KozosConnString;
        BerCegEntities m_Ceg;
        BerKozosEntities m_Kozos;

        /// <summary>Over the open company: prgvar's entity connection strings.</summary>
        public berdataprovider()
            : this(prgvar.EFConnectionString, prgvar.KozosEFConnectionString)
        {
        }

        /// <summary>Over two entity connection strings (metadata=res://...;provider connection string=...).</summary>
        public berdataprovider(string connstring, string kozosconnstring)
        {
            m_CegConnString = connstring;
            m_KozosConnString = kozosconnstring;
        }

        /// <summary>The company's object context, opened on first use.</summary>
        protected BerCegEntities Ceg
        {
            get { return m_Ceg ?? (m_Ceg = new BerCegEntities(m_CegConnString)); }
        }

        /// <summary>The common object context, opened on first use.</summary>
        protected BerKozosEntities Kozos
        {
            get { return m_Kozos ?? (m_Kozos = new BerKozosEntities(m_KozosConnString)); }
        }

        /// <summary>A new, closed SqlConnection to the company database, for the SQL that callers hand in.</summary>
        protected SqlConnection CegSqlConnection()
        {
            return new SqlConnection(new EntityConnectionStringBuilder(m_CegConnString).ProviderConnectionString);
        }

        /// <summary>A new, closed SqlConnection to the common database.</summary>
        protected SqlConnection KozosSqlConnection()
        {
            return new SqlConnection(new EntityConnectionStringBuilder(m_KozosConnString).ProviderConnectionString);
        }

        public void Dispose()
        {
            if (m_Ceg != null) m_Ceg.Dispose();
            if (m_Kozos != null) m_Kozos.Dispose();
            m_Ceg = null;
            m_Kozos = null;
        }
    }
}
