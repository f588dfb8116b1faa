using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DMS_NhomChiTietDao : BaseDao<DMS_NhomChiTiet>
    {
        public DMS_NhomChiTietDao(ISession session) : base(session) { }
        public DMS_NhomChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>TypeID of the group type that holds the warehouses.</summary>
        public const int LoaiKho = 8;

        /// <summary>The groups linked to the account (DM_TaiKhoanChiTiet), in their order.</summary>
        public IList<DMS_NhomChiTiet> ListDetailByAccount(DM_TaiKhoan tk)
        {
            return session.CreateQuery("select g from DMS_NhomChiTiet g, DM_TaiKhoanChiTiet l where l.IDNhomChiTiet = g.ID and l.IDTaiKhoan = :tk order by g.STT, g.Ma")
                .SetParameter("tk", tk.IDTaiKhoan).List<DMS_NhomChiTiet>();
        }

        /// <summary>The items of the group, by code.</summary>
        public IList<DM_ChiTiet> ListObjectByGroup(DMS_NhomChiTiet nct)
        {
            return session.CreateQuery("from DM_ChiTiet where IDNhom = :nhom order by Ma").SetParameter("nhom", nct.ID).List<DM_ChiTiet>();
        }

        /// <summary>The groups linked to the account other than its warehouse groups.</summary>
        public IList<DMS_NhomChiTiet> GetListDetail(DM_TaiKhoan tk)
        {
            return ListByAccountAndType(tk, "<>");
        }

        /// <summary>The warehouse groups linked to the account.</summary>
        public IList<DMS_NhomChiTiet> GetListKho(DM_TaiKhoan tk)
        {
            return ListByAccountAndType(tk, "=");
        }

        private IList<DMS_NhomChiTiet> ListByAccountAndType(DM_TaiKhoan tk, string compare)
        {
            return session.CreateQuery("select g from DMS_NhomChiTiet g, DM_TaiKhoanChiTiet l where l.IDNhomChiTiet = g.ID and l.IDTaiKhoan = :tk and g.DMS_NhomType.TypeID " + compare + " :kho order by g.STT, g.Ma")
                .SetParameter("tk", tk.IDTaiKhoan).SetParameter("kho", LoaiKho).List<DMS_NhomChiTiet>();
        }
    }
}
