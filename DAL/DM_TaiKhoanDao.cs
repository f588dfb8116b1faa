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

        /// <summary>The registration flags (TB_DangKyTaiKhoan.Flag) of an inventory account.</summary>
        public static readonly string[] InventoryFlags = { "IsVatTu", "IsHangHoa", "IsThanhPham" };

        /// <summary>The inventory accounts: those registered with a stock flag, by code.</summary>
        public IList<DM_TaiKhoan> ListAccountDetail()
        {
            return session.CreateQuery("from DM_TaiKhoan a where exists (from TB_DangKyTaiKhoan g where g.DM_TaiKhoan = a and g.Flag in (:flags)) order by a.Ma")
                .SetParameterList("flags", InventoryFlags).List<DM_TaiKhoan>();
        }

        /// <summary>The sub-accounts of the account, by code.</summary>
        public IList<DM_TaiKhoan> ListChild(DM_TaiKhoan tk)
        {
            return session.CreateQuery("from DM_TaiKhoan where Cha = :cha order by Ma").SetParameter("cha", tk.IDTaiKhoan).List<DM_TaiKhoan>();
        }
    }
}
