using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_ExtRowDao : BaseDao<TB_ExtRow>
    {
        public TB_ExtRowDao(ISession session) : base(session) { }
        public TB_ExtRowDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The tax lines of a row.</summary>
        public IList<TB_ExtRow> GetByID(TB_ChiTietRow row)
        {
            return session.CreateQuery("from TB_ExtRow where TB_ChiTietRow.IDChiTietRow = :row").SetGuid("row", row.IDChiTietRow).List<TB_ExtRow>();
        }

        /// <summary>Gives every tax line of the voucher the voucher's posting date.</summary>
        public void UpdateTax(Guid idChungTu)
        {
            Write(() =>
            {
                TB_ChungTu ct = session.Get<TB_ChungTu>(idChungTu);
                session.CreateQuery("update TB_ExtRow set NgayGhiSo = :ngay where TB_ChiTietRow.IDChiTietRow in (select r.IDChiTietRow from TB_ChiTietRow r where r.TB_DinhKhoan.IDDinhKhoan in (select d.IDDinhKhoan from TB_DinhKhoan d where d.TB_ChungTu.IDChungTu = :id))")
                    .SetDateTime("ngay", ct.NgayGhiSo).SetGuid("id", idChungTu).ExecuteUpdate();
            });
        }
    }
}
