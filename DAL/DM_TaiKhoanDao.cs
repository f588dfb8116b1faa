using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_TaiKhoanDao : BaseDao<DM_TaiKhoan>
    {
        public DM_TaiKhoanDao(ISession session) : base(session) { }
        public DM_TaiKhoanDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The accounts that the voucher type offers on this side (HeSo 1 debit, -1 credit).</summary>
        public IList<DM_TaiKhoan> ListKind(DM_LoaiChungTu lct, int heSo)
        {
            return session.CreateQuery("from DM_TaiKhoan tk where tk.IDTaiKhoan in (select l.IDTaiKhoan from DM_LoaiChungTuTK l where l.IDLoaiChungTu = :loai and l.HeSo = :heSo) order by tk.Ma")
                .SetGuid("loai", lct.ID).SetInt32("heSo", heSo).List<DM_TaiKhoan>();
        }

        /// <summary>The accounts registered as asset accounts (Flag "IsTaiSan").</summary>
        public IList<DM_TaiKhoan> ListTSPS()
        {
            return session.CreateQuery("from DM_TaiKhoan tk where tk.IDTaiKhoan in (select d.DM_TaiKhoan.IDTaiKhoan from TB_DangKyTaiKhoan d where d.Flag = 'IsTaiSan') order by tk.Ma")
                .List<DM_TaiKhoan>();
        }

        /// <summary>Every account by code.</summary>
        public IList<DM_TaiKhoan> ListAccount()
        {
            return session.CreateQuery("from DM_TaiKhoan order by Ma").List<DM_TaiKhoan>();
        }

        /// <summary>The accounts registered with the account property of this code.</summary>
        public IList<DM_TaiKhoan> ListAccount(string ma)
        {
            return session.CreateQuery("from DM_TaiKhoan tk where tk.IDTaiKhoan in (select d.DM_TaiKhoan.IDTaiKhoan from TB_DangKyTaiKhoan d, DMS_TinhChatTaiKhoan t where d.IDTinhChat = t.ID and t.Ma = :ma) order by tk.Ma")
                .SetString("ma", ma).List<DM_TaiKhoan>();
        }

        /// <summary>The accounts that postings are recorded on.</summary>
        public IList<DM_TaiKhoan> ListAccountReord()
        {
            return session.CreateQuery("from DM_TaiKhoan tk where tk.IDTaiKhoan in (select d.DM_TaiKhoan.IDTaiKhoan from TB_DinhKhoan d) order by tk.Ma").List<DM_TaiKhoan>();
        }

        /// <summary>The accounts that have detail groups.</summary>
        public IList<DM_TaiKhoan> ListDetail()
        {
            return session.CreateQuery("from DM_TaiKhoan tk where tk.IDTaiKhoan in (select tc.IDTaiKhoan from DM_TaiKhoanChiTiet tc) order by tk.Ma").List<DM_TaiKhoan>();
        }

        /// <summary>Every account with its registrations.</summary>
        public IList<DM_TaiKhoan> ListFetchAccount()
        {
            return session.CreateQuery("select distinct tk from DM_TaiKhoan tk left join fetch tk.TB_DangKyTaiKhoans order by tk.Ma").List<DM_TaiKhoan>();
        }
    }
}
