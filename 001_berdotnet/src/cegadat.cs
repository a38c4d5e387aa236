/*
 * One company entry with Id, Nev, Reg, Del and Data, plus two sets of SQL Server connection
 * values. Each set has a server, catalog, user id, Paswword and integrated-security flag, and the
 * second set carries the Kozos prefix. Every value lives in a private field behind an
 * expression-bodied property with no checks, so any value, null included, can be stored.
 */
using System;

namespace berdotnet
{
    public  class cegadat
    {
        private int id = 0;
        private string nev = string.Empty;
        private string reg = string.Empty;
        private int del = 0;
        private string data = string.Empty;
        private string sqlserver = string.Empty;
        private string catalog = string.Empty;
        private string cegguid = string.Empty;
        private string userid = string.Empty;
        private string paswword = string.Empty;
        /// <summary>
        /// Both integrated-security flags start true, while the user id and Paswword fields start
        /// empty.
        /// </summary>
        private bool integratedSecurity = true;
        private int licenszkod = 0;
        /// <summary>
        /// Stays DateTime.MinValue until a real time is stored.
        /// </summary>
        private DateTime save = DateTime.MinValue;
        private string kozos_sqlserver = string.Empty;
        private string kozoscatalog = string.Empty;
        private bool kozos_integratedSecurity = true;
        private string kozos_userid = string.Empty;
        private string kozos_paswword = string.Empty;

        public int Id { get => id; set => id = value; }
        public string Nev { get => nev; set => nev = value; }
        public string Reg { get => reg; set => reg = value; }
        public int Del { get => del; set => del = value; }
        public string Data { get => data; set => data = value; }
        public string Sqlserver { get => sqlserver; set => sqlserver = value; }
        public string Catalog { get => catalog; set => catalog = value; }
        public string CegGuid { get => cegguid; set => cegguid = value; }
        public string Userid { get => userid; set => userid = value; }
        public string Paswword { get => paswword; set => paswword = value; }
        public bool IntegratedSecurity { get => integratedSecurity; set => integratedSecurity = value; }
        public int Licenszkod { get => licenszkod; set => licenszkod = value; }
        public DateTime Save { get => save; set => save = value; }
        public string KozosSqlserver { get => kozos_sqlserver; set => kozos_sqlserver = value; }
        public string KozosCatalog { get => kozoscatalog; set => kozoscatalog = value; }
        public bool KozosIntegratedSecurity { get => kozos_integratedSecurity; set => kozos_integratedSecurity = value; }
        public string KozosUserid { get => kozos_userid; set => kozos_userid = value; }
        public string KozosPaswword { get => kozos_paswword; set => kozos_paswword = value; }
    }
}
