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
