using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;

namespace Daldadex.DAL
{
    /// <summary>
    /// The members that most DAOs share. A write joins the transaction that is active on the
    /// session and commits only one that it opened itself.
    /// </summary>
    public class BaseDao<T>
    {
        protected ISession session;
        protected IStatelessSession statelessSession;

        public BaseDao(ISession session) : this(session, null) { }

        public BaseDao(ISession session, IStatelessSession statelessSession)
        {
            this.session = session;
            this.statelessSession = statelessSession;
        }

        /// <summary>
        /// Runs the work inside the session's active transaction, or in one of its own that it
        /// commits.
        /// </summary>
        protected void Write(Action work)
        {
            if (session.GetCurrentTransaction() != null && session.GetCurrentTransaction().IsActive)
            {
                work();
                session.Flush();
                return;
            }
            using (ITransaction trans = session.BeginTransaction())
            {
                work();
                trans.Commit();
            }
        }

        /// <summary>
        /// Stores a new, detached or loaded entity: an empty id gets a new Guid, then the row is
        /// inserted or updated. Returns the instance that the session holds.
        /// </summary>
        protected object Store(object entity)
        {
            var meta = session.SessionFactory.GetClassMetadata(NHibernate.Proxy.NHibernateProxyHelper.GuessClass(entity));
            if (meta.GetIdentifier(entity) is Guid id && id == Guid.Empty)
                meta.SetIdentifier(entity, Guid.NewGuid());
            if (session.Contains(entity))
            {
                // A bulk delete may have removed its row behind the session: then it is inserted again.
                session.Evict(entity);
                if (Convert.ToInt64(session.CreateQuery("select count(*) from " + meta.EntityName + " where id = :id")
                    .SetParameter("id", meta.GetIdentifier(entity)).UniqueResult()) == 0)
                    session.Save(entity);
                else
                    session.Update(entity);
                return entity;
            }
            return session.Merge(entity);
        }

        public T GetById(object id, bool lockIt)
        {
            return lockIt ? session.Get<T>(id) : session.Load<T>(id);
        }

        public List<T> GetAll()
        {
            return session.CreateCriteria(typeof(T)).List<T>().ToList();
        }

        public virtual List<T> SaveRow(T item)
        {
            Write(() => Store(item));
            return GetAll();
        }

        public List<T> SaveAll(IList<T> items)
        {
            Write(() => { foreach (T item in items) Store(item); });
            return GetAll();
        }

        public List<T> SaveAll(IList<T> items, bool flush)
        {
            return SaveAll(items);
        }

        public T Save(T entity, bool flush)
        {
            T saved = default(T);
            Write(() => saved = (T)Store(entity));
            return saved;
        }

        public void Delete(T entity)
        {
            Write(() => session.Delete(session.Contains(entity) ? entity : session.Merge(entity)));
        }

        public void DeleteById(object id)
        {
            Write(() =>
            {
                T item = session.Get<T>(id);
                if (item != null) session.Delete(item);
            });
        }

        public void HDelete<TItem>(IList<TItem> items) where TItem : class
        {
            Write(() =>
            {
                foreach (TItem item in items)
                    session.Delete(session.Contains(item) ? item : session.Merge(item));
            });
        }
    }
}
