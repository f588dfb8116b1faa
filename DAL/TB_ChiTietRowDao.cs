using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_ChiTietRowDao : BaseDao<TB_ChiTietRow>
    {
        public TB_ChiTietRowDao(ISession session) : base(session) { }
        public TB_ChiTietRowDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>Deletes the row with its items and tax lines.</summary>
        public void DeleteByChiTietRow(Guid id)
        {
            Write(() =>
            {
                session.CreateQuery("delete from TB_ExtRow e where e.TB_ChiTietRow.IDChiTietRow = :id").SetGuid("id", id).ExecuteUpdate();
                session.CreateQuery("delete from TB_ChiTiet t where t.TB_ChiTietRow.IDChiTietRow = :id").SetGuid("id", id).ExecuteUpdate();
                session.CreateQuery("delete from TB_ChiTietRow r where r.IDChiTietRow = :id").SetGuid("id", id).ExecuteUpdate();
            });
        }
    }
}
