using System;
using System.Collections.Generic;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Reflection;
using Xunit;

namespace berdotnet.Tests
{
    /// <summary>
    /// The two models' metadata embedded in berdotnet.exe, opened with no database: the mapping
    /// between the conceptual model and the tables is valid, and every ObjectSet of the object
    /// context finds its entity set and entity type, property for property. (EF's own scan of
    /// berdotnet.exe for entity classes can't run under Mono, which can't load the WPF types.)
    /// </summary>
    public class DataModelTests
    {
        internal const string CegConn = "metadata=res://*/BerCegdataModel.csdl|res://*/BerCegdataModel.ssdl|res://*/BerCegdataModel.msl;provider=System.Data.SqlClient;provider connection string='Data Source=127.0.0.1;Initial Catalog=berceg;Integrated Security=True;MultipleActiveResultSets=True'";
        internal const string KozosConn = "metadata=res://*/BerKozosDataModel.csdl|res://*/BerKozosDataModel.ssdl|res://*/BerKozosDataModel.msl;provider=System.Data.SqlClient;provider connection string='Data Source=127.0.0.1;Initial Catalog=berkozos;Integrated Security=True;MultipleActiveResultSets=True'";

        private static List<string> Elteresek(string conn, Type context, string container)
        {
            List<string> hibak = new List<string>();
            MetadataWorkspace ws = new EntityConnection(conn).GetMetadataWorkspace();
            List<EdmSchemaError> nezethibak = new List<EdmSchemaError>();
            ((StorageMappingItemCollection)ws.GetItemCollection(DataSpace.CSSpace)).GenerateViews(nezethibak);
            hibak.AddRange(nezethibak.Select(e => e.Message));

            EntityContainer c = ws.GetEntityContainer(container, DataSpace.CSpace);
            foreach (PropertyInfo p in context.GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(ObjectSet<>)))
            {
                Type entity = p.PropertyType.GetGenericArguments()[0];
                EdmEntityTypeAttribute tipus = entity.GetCustomAttribute<EdmEntityTypeAttribute>();
                EntitySet set;
                if (tipus == null) { hibak.Add(entity.Name + ": no EdmEntityType"); continue; }
                if (!c.TryGetEntitySetByName(p.Name, false, out set)) { hibak.Add(p.Name + ": no entity set"); continue; }
                if (set.ElementType.Name != tipus.Name) { hibak.Add(p.Name + ": " + set.ElementType.Name + " <> " + tipus.Name); continue; }
                foreach (PropertyInfo prop in entity.GetProperties())
                {
                    EdmScalarPropertyAttribute a = prop.GetCustomAttribute<EdmScalarPropertyAttribute>();
                    if (a == null) continue;
                    EdmMember m;
                    if (!set.ElementType.Members.TryGetValue(prop.Name, false, out m)) { hibak.Add(tipus.Name + "." + prop.Name + ": not in the model"); continue; }
                    if (((EdmProperty)m).Nullable != a.IsNullable) hibak.Add(tipus.Name + "." + prop.Name + ": nullable differs");
                    if (set.ElementType.KeyMembers.Contains(m) != a.EntityKeyProperty) hibak.Add(tipus.Name + "." + prop.Name + ": key differs");
                    Type clr = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                    if (((PrimitiveType)((EdmProperty)m).TypeUsage.EdmType).ClrEquivalentType != clr) hibak.Add(tipus.Name + "." + prop.Name + ": type differs");
                }
            }
            return hibak;
        }

        [Fact]
        public void BerCegEntities_metadata_maps_every_set_of_the_context()
        {
            Assert.Empty(Elteresek(CegConn, typeof(BerCegEntities), "BerCegEntities"));
        }

        [Fact]
        public void BerKozosEntities_metadata_maps_every_set_of_the_context()
        {
            Assert.Empty(Elteresek(KozosConn, typeof(BerKozosEntities), "BerKozosEntities"));
        }
    }
}
