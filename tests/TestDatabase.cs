using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Daldadex.Tests
{
    /// <summary>
    /// Each run starts on a new database file: the one that hibernate.cfg.xml names is deleted
    /// before the first session opens, and SupportMethod creates it again with its schema.
    /// Tests share it, so each one works on rows with codes of its own.
    /// </summary>
    internal static class TestDatabase
    {
        [ModuleInitializer]
        internal static void Fresh()
        {
            File.Delete(Path.Combine(AppContext.BaseDirectory, "daldadex.fdb"));
        }

        /// <summary>Stores the entities as they are, in one transaction of their own.</summary>
        internal static void Save(params object[] entities)
        {
            using (var session = Daldadex.Common.Utils.SupportMethod.OpenISession())
            using (var trans = session.BeginTransaction())
            {
                foreach (object entity in entities)
                    session.Save(entity);
                trans.Commit();
            }
        }

        /// <summary>The count that an HQL count query gives for this id.</summary>
        internal static long Count(string hql, Guid id)
        {
            using (var session = Daldadex.Common.Utils.SupportMethod.OpenISession())
            {
                return Convert.ToInt64(session.CreateQuery(hql).SetGuid("id", id).UniqueResult<object>());
            }
        }

        /// <summary>Deletes every row of an entity, for a test that needs the table to itself.</summary>
        internal static void Clear(string entity)
        {
            using (var session = Daldadex.Common.Utils.SupportMethod.OpenISession())
            {
                session.CreateQuery("delete from " + entity).ExecuteUpdate();
            }
        }

        /// <summary>A code that no other test uses.</summary>
        internal static string Code(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }
    }
}
