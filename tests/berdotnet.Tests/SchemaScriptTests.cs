using System;
using System.Collections.Generic;
using System.Data.Entity.Core.EntityClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects.DataClasses;
using Xunit;

namespace berdotnet.Tests
{
    /// <summary>
    /// The schema scripts shipped beside berdotnet.exe (wind_cegynyit runs them on a new or opened database, read here
    /// as text): each creates, when it is missing, every table that its model's metadata maps, with every column, the
    /// key and the identity columns; the company script seeds the first login.
    /// </summary>
    public class SchemaScriptTests
    {
        private static string Szkript(string nev)
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, nev));
        }

        private static string Oszlopok(string lista)
        {
            return string.Join(",", Regex.Matches(lista, @"\[(\w+)\]").Cast<Match>().Select(m => m.Groups[1].Value.ToLowerInvariant()));
        }

        [Theory]
        [InlineData(DataModelTests.CegConn, "berdotnetdbc.sql")]
        [InlineData(DataModelTests.KozosConn, "berdotnetkozosdbc.sql")]
        public void The_script_creates_every_mapped_table_with_its_columns_key_and_identity(string conn, string szkript)
        {
            string sql = Szkript(szkript);
            List<string> hibak = new List<string>();
            MetadataWorkspace ws = new EntityConnection(conn).GetMetadataWorkspace();
            foreach (EntitySet set in ws.GetItems<EntityContainer>(DataSpace.SSpace).SelectMany(c => c.BaseEntitySets.OfType<EntitySet>()))
            {
                Match m = Regex.Match(sql, @"IF OBJECT_ID\(N'\[dbo\]\.\[" + set.Table + @"\]', N'U'\) IS NULL\s+CREATE TABLE \[dbo\]\.\[" + set.Table + @"\] \((.*?)\n\)", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                if (!m.Success) { hibak.Add(set.Table + ": not created when missing"); continue; }
                string tabla = m.Groups[1].Value;
                foreach (EdmProperty p in set.ElementType.Properties)
                {
                    Match oszlop = Regex.Match(tabla, @"^\s*\[" + p.Name + @"\] ([^\r\n,]*)", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    if (!oszlop.Success) hibak.Add(set.Table + "." + p.Name + ": no column");
                    else if (oszlop.Groups[1].Value.Contains("IDENTITY") != p.IsStoreGeneratedIdentity) hibak.Add(set.Table + "." + p.Name + ": identity differs");
                }
                Match kulcs = Regex.Match(tabla, @"PRIMARY KEY \(([^)]*)\)");
                if (!kulcs.Success || Oszlopok(kulcs.Groups[1].Value) != string.Join(",", set.ElementType.KeyMembers.Select(k => k.Name.ToLowerInvariant())))
                    hibak.Add(set.Table + ": key differs");
            }
            Assert.Empty(hibak);
        }

        /// <summary>
        /// A new row of an add window leaves the serial part of its key 0, so the second row of the same parent would
        /// clash unless the metadata leaves that key to the database (EF then reads the generated value back).
        /// </summary>
        [Fact]
        public void A_new_rows_serial_key_is_left_to_the_database()
        {
            EntityObject rec = new EditableKedvezRecord(null, 7).Record;
            string kulcs = "kedvez_azon";
            Assert.Equal(0, Convert.ToInt32(rec.GetType().GetProperty(kulcs).GetValue(rec)));
            MetadataWorkspace ws = new EntityConnection(DataModelTests.CegConn).GetMetadataWorkspace();
            EntityType tipus = ws.GetItems<EntityContainer>(DataSpace.SSpace).SelectMany(c => c.BaseEntitySets.OfType<EntitySet>())
                .Single(s => s.ElementType.Name == rec.GetType().GetCustomAttributes(typeof(EdmEntityTypeAttribute), false).Cast<EdmEntityTypeAttribute>().Single().Name).ElementType;
            Assert.Contains(kulcs, tipus.KeyMembers.Select(k => k.Name));
            Assert.True(tipus.Properties[kulcs].IsStoreGeneratedIdentity, tipus.Name + "." + kulcs + " is not identity");
        }

        [Fact]
        public void The_company_script_seeds_group_1_with_every_right_and_the_user_Tulajdonos_with_no_password()
        {
            string sql = Szkript("berdotnetdbc.sql");
            Assert.Matches(@"INSERT INTO \[dbo\]\.\[krusergroup_ber\] \(\[krusergroupid\], \[ugnev\]\) VALUES \(1, ", sql);
            Assert.Matches(@"INSERT INTO \[dbo\]\.\[kruser_ber\] \(\[krusergroupid\], \[krusernev\], \[accnev\], \[jelszo\]\) VALUES \(1, N'Tulajdonos', N'[^']+', N''\)", sql);
            HashSet<int> seeded = new HashSet<int>(Regex.Matches(Regex.Match(sql, @"INSERT INTO \[dbo\]\.\[krgrjog_ber\] \(\[krusergroupid\], \[jog\]\) SELECT 1, j\.jog FROM \(VALUES (.*?)\) AS j\(jog\)").Groups[1].Value, @"\((\d+)\)")
                .Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)));
            HashSet<int> jogok = new HashSet<int>(Enumerable.Range(0, ujogok.Jogok.GetLength(0)).Select(i => int.Parse(ujogok.Jogok[i, 1])));
            Assert.NotEmpty(jogok);
            Assert.Superset(jogok, seeded);
        }

        /// <summary>
        /// The company script gives the custom task codes (Utemezheto.kod) the seed of wind_cegynyit's own CREATE TABLE,
        /// 100: the table then exists, that CREATE is skipped, and the codes below 100 stay the program's own tasks.
        /// </summary>
        [Fact]
        public void The_company_script_starts_the_custom_task_codes_at_100()
        {
            string tabla = Regex.Match(Szkript("berdotnetdbc.sql"), @"CREATE TABLE \[dbo\]\.\[Utemezheto\] \((.*?)\n\)", RegexOptions.Singleline).Groups[1].Value;
            Assert.Matches(@"\[kod\] int IDENTITY\(100,1\) NOT NULL", tabla);
        }

        /// <summary>
        /// The task list of a year (GetAllFeladat) reads the task number from the column feladat, as wind_cegynyit's
        /// CREATE TABLE Feladat names it on an opened company database; the entity calls that property feladat1.
        /// </summary>
        [Fact]
        public void The_task_list_reads_the_task_column_that_the_company_opening_creates()
        {
            MetadataWorkspace ws = new EntityConnection(DataModelTests.CegConn).GetMetadataWorkspace();
            EntityType tabla = ws.GetItem<EntityType>("BerCegModel.Store.Feladat", DataSpace.SSpace);
            Assert.Equal(new[] { "ev", "honap", "feladat" }, tabla.KeyMembers.Select(k => k.Name));
        }
    }
}
