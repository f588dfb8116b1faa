using System;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_TaiKhoanDao : BaseDao<DM_TaiKhoan>
    {
        public DM_TaiKhoanDao(ISession session) : base(session) { }
        public DM_TaiKhoanDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The account registrations whose property has code s.</summary>
        public IList<TB_DangKyTaiKhoan> ListByTC(string s)
        {
            return session.CreateQuery("select d from TB_DangKyTaiKhoan d, DMS_TinhChatTaiKhoan t where d.IDTinhChat = t.ID and t.Ma = :ma")
                .SetParameter("ma", s).List<TB_DangKyTaiKhoan>();
        }

        /// <summary>The items of the groups linked to the accounts registered with property code ss.</summary>
        public IList<DM_ChiTiet> ListChiTiet(string ss)
        {
            return session.CreateQuery("from DM_ChiTiet c where c.IDNhom in (select l.IDNhomChiTiet from DM_TaiKhoanChiTiet l, TB_DangKyTaiKhoan d, DMS_TinhChatTaiKhoan t "
                + "where l.IDTaiKhoan = d.DM_TaiKhoan.IDTaiKhoan and d.IDTinhChat = t.ID and t.Ma = :ma) order by c.Ma")
                .SetParameter("ma", ss).List<DM_ChiTiet>();
        }

        /// <summary>The group nct when accounts are attached to it (DM_TaiKhoanChiTiet); empty otherwise.</summary>
        public IList<DMS_NhomChiTiet> GetByIDNhomCT(DMS_NhomChiTiet nct)
        {
            return session.CreateQuery("from DMS_NhomChiTiet n where n.ID = :id and n.ID in (select c.IDNhomChiTiet from DM_TaiKhoanChiTiet c)")
                .SetGuid("id", nct.ID).List<DMS_NhomChiTiet>();
        }

        /// <summary>The accounts whose detail groups are asset groups (group type 4).</summary>
        public List<DM_TaiKhoan> GetTaiKhoanDVTaiSan()
        {
            return session.CreateQuery("from DM_TaiKhoan tk where tk.IDTaiKhoan in (select l.IDTaiKhoan from DM_TaiKhoanChiTiet l, DMS_NhomChiTiet n "
                + "where l.IDNhomChiTiet = n.ID and n.DMS_NhomType.TypeID = 4) order by tk.Ma")
                .List<DM_TaiKhoan>().ToList();
        }

        /// <summary>The account with code Ma; null when there is none.</summary>
        public DM_TaiKhoan GetDM_TaiKhoanTheoMa(string Ma)
        {
            return session.QueryOver<DM_TaiKhoan>().Where(x => x.Ma == Ma).Take(1).SingleOrDefault();
        }

        public DM_TaiKhoan GetDM_TaiKhoanTheoID(Guid ID)
        {
            return session.Get<DM_TaiKhoan>(ID);
        }

        public DM_TaiKhoan saveRow(DM_TaiKhoan item)
        {
            return Save(item, true);
        }

        public void savelistRow(List<DM_TaiKhoan> items)
        {
            SaveAll(items);
        }

        /// <summary>Every account-detail-group link.</summary>
        public IList<DM_TaiKhoanChiTiet> GetTaiKhoanChiTiet()
        {
            return session.CreateQuery("from DM_TaiKhoanChiTiet").List<DM_TaiKhoanChiTiet>();
        }
    }
}
