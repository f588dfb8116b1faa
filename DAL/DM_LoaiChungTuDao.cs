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

        /// <summary>Number of other voucher types that already use the code of item.</summary>
        public int IExistGenerate(DM_LoaiChungTu item)
        {
            return Convert.ToInt32(session.CreateQuery("select count(*) from DM_LoaiChungTu where Ma = :ma and ID <> :id")
                .SetParameter("ma", item.Ma).SetParameter("id", item.ID).UniqueResult<object>());
        }

        /// <summary>1 when the stored type is a system one, else 0.</summary>
        public int GetIsSystem(DM_LoaiChungTu item)
        {
            return Convert.ToInt32(session.CreateQuery("select count(*) from DM_LoaiChungTu where ID = :id and IsSystem = :sys")
                .SetParameter("id", item.ID).SetParameter("sys", true).UniqueResult<object>());
        }

        public List<DM_LoaiChungTu> GetAllTypeVourcher()
        {
            return new List<DM_LoaiChungTu>(session.CreateQuery("from DM_LoaiChungTu order by STT, Ma").List<DM_LoaiChungTu>());
        }

        /// <summary>The top-level types: those with no parent.</summary>
        public List<DM_LoaiChungTu> GetAllCha()
        {
            return new List<DM_LoaiChungTu>(session.CreateQuery("from DM_LoaiChungTu where Cha is null order by STT, Ma").List<DM_LoaiChungTu>());
        }

        public List<DM_LoaiChungTu> GetCha()
        {
            return GetAllCha();
        }

        /// <summary>Stores the type and returns the stored instance.</summary>
        public new DM_LoaiChungTu SaveRow(DM_LoaiChungTu item)
        {
            return Save(item, true);
        }

        /// <summary>The types with this code other than the one with this ID.</summary>
        public IList<DM_LoaiChungTu> getTaiKhoanByMa(string ma, Guid id)
        {
            return session.CreateQuery("from DM_LoaiChungTu where Ma = :ma and ID <> :id")
                .SetParameter("ma", ma).SetParameter("id", id).List<DM_LoaiChungTu>();
        }

        public DM_LoaiChungTu GetByCT(TB_ChungTu ct)
        {
            return session.Get<DM_LoaiChungTu>(ct.IDLoaiChungTu);
        }

        public List<DM_LoaiChungTuTK> listChungTuTK(DM_LoaiChungTu lct)
        {
            return new List<DM_LoaiChungTuTK>(session.CreateQuery("from DM_LoaiChungTuTK where IDLoaiChungTu = :id")
                .SetParameter("id", lct.ID).List<DM_LoaiChungTuTK>());
        }

        public List<DM_LoaiChungTuReport> listChungTuReport(DM_LoaiChungTu lct)
        {
            return new List<DM_LoaiChungTuReport>(session.CreateQuery("from DM_LoaiChungTuReport where IDLoaiChungTu = :id")
                .SetParameter("id", lct.ID).List<DM_LoaiChungTuReport>());
        }

        public List<DM_LoaiChungTuChiTiet> listChungTuChitiet(DM_LoaiChungTu lct)
        {
            return new List<DM_LoaiChungTuChiTiet>(session.CreateQuery("from DM_LoaiChungTuChiTiet where IDLoaiChungTu = :id")
                .SetParameter("id", lct.ID).List<DM_LoaiChungTuChiTiet>());
        }

        /// <summary>The reports of kind loai linked to the type lct (not to its parents).</summary>
        public IList<DMS_ChungTuReport> ListReport(DM_LoaiChungTu lct, int loai)
        {
            return session.CreateQuery("select r from DMS_ChungTuReport r, DM_LoaiChungTuReport l where l.IDReport = r.ID and l.IDLoaiChungTu = :id and r.Loai = :loai order by r.STT")
                .SetParameter("id", lct.ID).SetParameter("loai", loai).List<DMS_ChungTuReport>();
        }

        /// <summary>Deletes the type row only.</summary>
        public void DeleteDMLoaiChungTu(Guid id)
        {
            Write(() => session.CreateQuery("delete from DM_LoaiChungTu where ID = :id").SetParameter("id", id).ExecuteUpdate());
        }

        /// <summary>Deletes the type's account links.</summary>
        public void DeleteCT_LCTTaiKhoan(DM_LoaiChungTu lct)
        {
            DeleteOfType("DM_LoaiChungTuTK", lct);
        }

        /// <summary>Deletes the type's report links.</summary>
        public void DeleteCT_LCTReport(DM_LoaiChungTu lct)
        {
            DeleteOfType("DM_LoaiChungTuReport", lct);
        }

        /// <summary>Deletes the type's business entries.</summary>
        public void DeleteCT_NghiepVu(DM_LoaiChungTu lct)
        {
            DeleteOfType("TB_NghiepVu", lct);
        }

        /// <summary>Deletes the type's template postings.</summary>
        public void DeleteCT_DinhKhoanMau(DM_LoaiChungTu lct)
        {
            DeleteOfType("TB_DinhKhoanMau", lct);
        }

        /// <summary>Deletes the type's detail-group links.</summary>
        public void DeleteChungTuChiTiet(DM_LoaiChungTu lct)
        {
            DeleteOfType("DM_LoaiChungTuChiTiet", lct);
        }

        private void DeleteOfType(string entity, DM_LoaiChungTu lct)
        {
            Write(() => session.CreateQuery("delete from " + entity + " where IDLoaiChungTu = :id").SetParameter("id", lct.ID).ExecuteUpdate());
        }

        /// <summary>How many vouchers use the voucher type.</summary>
        public int CountTBChungTu(DM_LoaiChungTu lct)
        {
            return Convert.ToInt32(session.CreateQuery("select count(*) from TB_ChungTu c where c.IDLoaiChungTu = :id")
                .SetParameter("id", lct.ID).UniqueResult<object>());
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

        /// <summary>The reports attached to the voucher type.</summary>
        public IList<DMS_ChungTuReport> ListDMSChungTuReport(DM_LoaiChungTu lct)
        {
            return session.CreateQuery("from DMS_ChungTuReport r where r.ID in (select l.IDReport from DM_LoaiChungTuReport l where l.IDLoaiChungTu = :loai) order by r.STT")
                .SetGuid("loai", lct.ID).List<DMS_ChungTuReport>();
        }

        /// <summary>Every voucher type, in its order.</summary>
        public List<DM_LoaiChungTu> GetSortTypeVourcher()
        {
            return new List<DM_LoaiChungTu>(session.CreateQuery("from DM_LoaiChungTu order by STT").List<DM_LoaiChungTu>());
        }

        /// <summary>The voucher types that are not hidden, in their order.</summary>
        public IList<DM_LoaiChungTu> ListVoucherKind()
        {
            return session.CreateQuery("from DM_LoaiChungTu where An = :an order by STT").SetBoolean("an", false).List<DM_LoaiChungTu>();
        }

        public IList<DM_LoaiChungTu> GetLoaiCTByMa(string ma)
        {
            return session.CreateQuery("from DM_LoaiChungTu where Ma = :ma").SetString("ma", ma).List<DM_LoaiChungTu>();
        }

        /// <summary>The voucher-type links of the account.</summary>
        public List<DM_LoaiChungTuTK> ListDetailAccount(DM_TaiKhoan tk)
        {
            return new List<DM_LoaiChungTuTK>(session.CreateQuery("from DM_LoaiChungTuTK where IDTaiKhoan = :id")
                .SetGuid("id", tk.IDTaiKhoan).List<DM_LoaiChungTuTK>());
        }

        /// <summary>The account links of the voucher type.</summary>
        public List<DM_LoaiChungTuTK> ListDetailChungTu(DM_LoaiChungTu lct)
        {
            return new List<DM_LoaiChungTuTK>(session.CreateQuery("from DM_LoaiChungTuTK where IDLoaiChungTu = :id")
                .SetGuid("id", lct.ID).List<DM_LoaiChungTuTK>());
        }

        public void SaveLoaiCTTK(List<DM_LoaiChungTuTK> items)
        {
            Write(() => { foreach (DM_LoaiChungTuTK item in items) Store(item); });
        }

        /// <summary>Deletes every voucher-type link of the account or voucher type with this ID.</summary>
        public void DelAll(Guid id)
        {
            Write(() => session.CreateQuery("delete from DM_LoaiChungTuTK where IDTaiKhoan = :id or IDLoaiChungTu = :id")
                .SetGuid("id", id).ExecuteUpdate());
        }

        /// <summary>Deletes the account links of the voucher type on one side (heso 1 debit, -1 credit).</summary>
        public void DeleteChungTuTKByLCT(DM_LoaiChungTu lct, int heso)
        {
            Write(() => session.CreateQuery("delete from DM_LoaiChungTuTK where IDLoaiChungTu = :id and HeSo = :heso")
                .SetGuid("id", lct.ID).SetInt32("heso", heso).ExecuteUpdate());
        }
    }
}
