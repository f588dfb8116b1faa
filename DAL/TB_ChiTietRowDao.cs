using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;
using System.Collections;
using System.Linq;

namespace Daldadex.DAL
{
    public class TB_ChiTietRowDao : BaseDao<TB_ChiTietRow>
    {
        public TB_ChiTietRowDao(ISession session) : base(session) { }
        public TB_ChiTietRowDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The detail rows of a posting.</summary>
        public IList<TB_ChiTietRow> HGetByID(Guid idDinhKhoan)
        {
            return session.CreateQuery("from TB_ChiTietRow where TB_DinhKhoan.IDDinhKhoan = :id").SetGuid("id", idDinhKhoan).List<TB_ChiTietRow>();
        }

        /// <summary>Deletes the detail rows with these IDs, with their detail items and tax lines.</summary>
        public void DeleteCTRow(ArrayList listRow)
        {
            if (listRow.Count == 0)
                return;
            List<Guid> ids = listRow.Cast<Guid>().ToList();
            Write(() =>
            {
                session.CreateQuery("delete TB_ChiTiet where TB_ChiTietRow.IDChiTietRow in (:ids)").SetParameterList("ids", ids, NHibernateUtil.Guid).ExecuteUpdate();
                session.CreateQuery("delete TB_ExtRow where TB_ChiTietRow.IDChiTietRow in (:ids)").SetParameterList("ids", ids, NHibernateUtil.Guid).ExecuteUpdate();
                session.CreateQuery("delete TB_ChiTietRow where IDChiTietRow in (:ids)").SetParameterList("ids", ids, NHibernateUtil.Guid).ExecuteUpdate();
            });
        }
    }
}
