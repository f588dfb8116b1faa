using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;
using NHibernate.Criterion;

namespace Daldadex.DAL
{
    public class DM_LoaiChungTuDao : BaseDao<DM_LoaiChungTu>
    {
        public DM_LoaiChungTuDao(ISession session) : base(session) { }
        public DM_LoaiChungTuDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The voucher types of the menu, in their order.</summary>
        public IList<DM_LoaiChungTu> ListVoucherKind()
        {
            return session.CreateQuery("from DM_LoaiChungTu l order by l.STT, l.Ma").List<DM_LoaiChungTu>();
        }

        public void DeleteCT_LCTTaiKhoan(DM_LoaiChungTu lct)
        {
            DeleteOfType("DM_LoaiChungTuTK", lct);
        }

        public void DeleteCT_LCTReport(DM_LoaiChungTu lct)
        {
            DeleteOfType("DM_LoaiChungTuReport", lct);
        }

        public void DeleteCT_NghiepVu(DM_LoaiChungTu lct)
        {
            DeleteOfType("TB_NghiepVu", lct);
        }

        public void DeleteCT_DinhKhoanMau(DM_LoaiChungTu lct)
        {
            DeleteOfType("TB_DinhKhoanMau", lct);
        }

        public void DeleteChungTuChiTiet(DM_LoaiChungTu lct)
        {
            DeleteOfType("DM_LoaiChungTuChiTiet", lct);
        }

        /// <summary>Removes the rows of the given entity that belong to the voucher type.</summary>
        private void DeleteOfType(string entity, DM_LoaiChungTu lct)
        {
            Write(() => session.CreateQuery("delete from " + entity + " x where x.IDLoaiChungTu = :id")
                .SetParameter("id", lct.ID).ExecuteUpdate());
        }

        /// <summary>How many vouchers use the voucher type.</summary>
        public int CountTBChungTu(DM_LoaiChungTu lct)
        {
            return Convert.ToInt32(session.CreateQuery("select count(*) from TB_ChungTu c where c.IDLoaiChungTu = :id")
                .SetParameter("id", lct.ID).UniqueResult<object>());
        }

        public void DeleteDMLoaiChungTu(Guid id)
        {
            Write(() => session.CreateQuery("delete from DM_LoaiChungTu l where l.ID = :id")
                .SetParameter("id", id).ExecuteUpdate());
        }

        /// <summary>Stores the voucher type and returns the stored instance.</summary>
        public new DM_LoaiChungTu SaveRow(DM_LoaiChungTu item)
        {
            return Save(item, true);
        }

        public IList<DM_LoaiChungTu> GetAllLoaiChungTu()
        {
            return session.CreateQuery("from DM_LoaiChungTu l order by l.STT, l.Ma").List<DM_LoaiChungTu>();
        }

        /// <summary>The voucher type that sums the others: the one with code TH, or null.</summary>
        public DM_LoaiChungTu GetLoaiChungTuDVMaTongHop()
        {
            return session.CreateQuery("from DM_LoaiChungTu l where l.Ma = :ma")
                .SetParameter("ma", "TH").SetMaxResults(1).UniqueResult<DM_LoaiChungTu>();
        }

        public DM_LoaiChungTu GetLoaiChungTuDVID(Guid id)
        {
            return session.Get<DM_LoaiChungTu>(id);
        }

        /// <summary>The voucher types whose IDs are in the list.</summary>
        public List<DM_LoaiChungTu> GetLoaiChungTuDVCheck(List<Guid> lstGuil)
        {
            return new List<DM_LoaiChungTu>(session.CreateCriteria<DM_LoaiChungTu>()
                .Add(Restrictions.In("ID", lstGuil)).AddOrder(Order.Asc("STT")).List<DM_LoaiChungTu>());
        }

        /// <summary>The voucher types linked to the detail group ID.</summary>
        public IList<DM_LoaiChungTu> GetListLoaiChungTuTheoChungTuCT(Guid ID)
        {
            return session.CreateQuery("from DM_LoaiChungTu l where l.ID in (select c.IDLoaiChungTu from DM_LoaiChungTuChiTiet c where c.IDNhomChiTiet = :id) order by l.STT")
                .SetParameter("id", ID).List<DM_LoaiChungTu>();
        }

        /// <summary>The voucher types whose codes are in the list.</summary>
        public IList<DM_LoaiChungTu> GetLoaiChungTuTheoDSMa(List<string> lstxau)
        {
            return session.CreateCriteria<DM_LoaiChungTu>()
                .Add(Restrictions.In("Ma", lstxau)).AddOrder(Order.Asc("STT")).List<DM_LoaiChungTu>();
        }

        /// <summary>
        /// The first voucher type with a code in the list that is shown (view true, An false) or
        /// hidden (view false, An true); null when there is none.
        /// </summary>
        public DM_LoaiChungTu GetLoaiChungTuTheoDSMa_isview(List<string> lstxau, bool view)
        {
            return session.CreateCriteria<DM_LoaiChungTu>()
                .Add(Restrictions.In("Ma", lstxau)).Add(Restrictions.Eq("An", !view))
                .AddOrder(Order.Asc("STT")).SetMaxResults(1).UniqueResult<DM_LoaiChungTu>();
        }

        /// <summary>The voucher types with this code.</summary>
        public IList<DM_LoaiChungTu> GetLoaiCTByMa(string ma)
        {
            return session.CreateQuery("from DM_LoaiChungTu l where l.Ma = :ma")
                .SetParameter("ma", ma).List<DM_LoaiChungTu>();
        }
    }
}
