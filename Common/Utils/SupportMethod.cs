/*
 * Builds the process's single NHibernate session factory on first use, from hibernate.cfg.xml in
 * the program folder, and opens normal or stateless sessions on it. If the Firebird database file
 * is missing, it creates the file and then its schema. The transaction helpers begin a transaction
 * on a session and commit it only while it is still active. The conversion helpers map null,
 * DBNull and empty text to null or to a fallback.
 */
using System;
using System.IO;
using System.Reflection;
using FirebirdSql.Data.FirebirdClient;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;

namespace Daldadex.Common.Utils
{
    /// <summary>
    /// Sessions on the one session factory of the process, and the value conversions that the
    /// presenters share.
    /// </summary>
    public static class SupportMethod
    {
        /// <summary>
        /// Held for every read as well as the first build, so two threads starting at once build
        /// only one factory.
        /// </summary>
        private static readonly object factoryLock = new object();
        private static ISessionFactory sessionFactory;

        private static ISessionFactory SessionFactory
        {
            get
            {
                lock (factoryLock)
                {
                    if (sessionFactory == null)
                    {
                        Configuration cfg = new Configuration();
                        cfg.Configure(Path.Combine(AppContext.BaseDirectory, "hibernate.cfg.xml"));
                        cfg.AddAssembly(Assembly.GetExecutingAssembly());
                        // The Database entry is made relative to the program folder; Path.Combine
                        // returns the entry unchanged when it is already an absolute path.
                        FbConnectionStringBuilder cs = new FbConnectionStringBuilder(cfg.GetProperty(NHibernate.Cfg.Environment.ConnectionString));
                        cs.Database = Path.Combine(AppContext.BaseDirectory, cs.Database);
                        // Must be set before the factory is built, so that every session uses the
                        // resolved path.
                        cfg.SetProperty(NHibernate.Cfg.Environment.ConnectionString, cs.ToString());
                        if (!File.Exists(cs.Database))
                        {
                            // A new empty database file, then every mapped table: Create(false,
                            // true) executes the DDL without echoing it to the console.
                            FbConnection.CreateDatabase(cs.ToString());
                            new SchemaExport(cfg).Create(false, true);
                        }
                        sessionFactory = cfg.BuildSessionFactory();
                    }
                    return sessionFactory;
                }
            }
        }

        public static ISession OpenISession()
        {
            return SessionFactory.OpenSession();
        }

        public static IStatelessSession OpenSSession()
        {
            return SessionFactory.OpenStatelessSession();
        }

        public static void BeginTransactionOn(ISession session)
        {
            session.BeginTransaction();
        }

        public static void CommitTransactionOn(ISession session)
        {
            ITransaction trans = session.GetCurrentTransaction();
            // Does nothing when no transaction was begun or the current one has already ended.
            if (trans != null && trans.IsActive)
                trans.Commit();
        }

        /// <summary>
        /// The text of a value; null for null, DBNull and empty text.
        /// </summary>
        public static string ToString(object value)
        {
            if (value == null || value == DBNull.Value) return null;
            string text = value.ToString();
            // Only zero-length text becomes null; a single space is returned as is.
            return text.Length == 0 ? null : text;
        }

        public static decimal ToDecimal(object value, decimal fallback)
        {
            decimal result;
            if (value == null || value == DBNull.Value) return fallback;
            // Numbers go through Convert, and a failing cast returns the fallback: true gives 1,
            // while a DateTime throws InvalidCastException and returns the fallback. Text is
            // parsed in the current culture.
            if (value is IConvertible && !(value is string))
            {
                try { return Convert.ToDecimal(value); } catch (Exception) { return fallback; }
            }
            return decimal.TryParse(value.ToString(), out result) ? result : fallback;
        }
    }
}
