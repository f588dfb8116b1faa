/*
 * Lists every DMS_KhauHao row in Ma order through the caller's session; writes and lookups by id
 * use the inherited BaseDao methods.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DMS_KhauHaoDao : BaseDao<DMS_KhauHao>
    {
        public DMS_KhauHaoDao(ISession session) : base(session) { }
        public DMS_KhauHaoDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        public IList<DMS_KhauHao> GetListKhauHao()
        {
            return session.CreateQuery("from DMS_KhauHao order by Ma").List<DMS_KhauHao>();
        }
    }
}
