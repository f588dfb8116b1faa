using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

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
    }
}
