using System;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Entity;
using NHibernate;
using NHibernate.Criterion;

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

        /// <summary>The account links (DM_TaiKhoanChiTiet) of the detail group IDChiTiet.</summary>
        public IList<DM_TaiKhoanChiTiet> GetTKChiTietDVIdChiTiet(Guid IDChiTiet)
        {
            return session.CreateQuery("from DM_TaiKhoanChiTiet c where c.IDNhomChiTiet = :id")
                .SetParameter("id", IDChiTiet).List<DM_TaiKhoanChiTiet>();
        }

        /// <summary>Removes the account links of the group.</summary>
        public void DeleteTC(DMS_NhomChiTiet nct)
        {
            Write(() => session.CreateQuery("delete from DM_TaiKhoanChiTiet c where c.IDNhomChiTiet = :id")
                .SetParameter("id", nct.ID).ExecuteUpdate());
        }

        /// <summary>The accounts in neither list, that is not chosen yet, by code.</summary>
        public IList<DM_TaiKhoan> GetAll1(IList<DM_TaiKhoan> tk, IList<DM_TaiKhoan> tktc)
        {
            List<Guid> ids = tk.Concat(tktc).Select(t => t.IDTaiKhoan).ToList();
            ICriteria criteria = session.CreateCriteria<DM_TaiKhoan>().AddOrder(Order.Asc("Ma"));
            if (ids.Count > 0)
            {
                criteria.Add(Restrictions.Not(Restrictions.In("IDTaiKhoan", ids)));
            }
            return criteria.List<DM_TaiKhoan>();
        }

        /// <summary>The accounts whose IDs are in the list.</summary>
        public IList<DM_TaiKhoan> GetList(List<Guid> listid)
        {
            return session.CreateCriteria<DM_TaiKhoan>()
                .Add(Restrictions.In("IDTaiKhoan", listid)).AddOrder(Order.Asc("Ma")).List<DM_TaiKhoan>();
        }

        /// <summary>The accounts whose code begins with the code of an account in the list.</summary>
        public IList<DM_TaiKhoan> GetTKdbdtaiKhoan(IList<DM_TaiKhoan> list)
        {
            Disjunction codes = Restrictions.Disjunction();
            foreach (DM_TaiKhoan item in list)
            {
                codes.Add(Restrictions.Like("Ma", item.Ma, MatchMode.Start));
            }
            return session.CreateCriteria<DM_TaiKhoan>().Add(codes).AddOrder(Order.Asc("Ma")).List<DM_TaiKhoan>();
        }

        /// <summary>The accounts linked to the group.</summary>
        public IList<DM_TaiKhoan> GetByIDTaiKhoan(DMS_NhomChiTiet nct)
        {
            return session.CreateQuery("from DM_TaiKhoan t where t.IDTaiKhoan in (select c.IDTaiKhoan from DM_TaiKhoanChiTiet c where c.IDNhomChiTiet = :id) order by t.Ma")
                .SetParameter("id", nct.ID).List<DM_TaiKhoan>();
        }

        public IList<DM_TaiKhoan> GetTaiKhoanDVNhomCT(DMS_NhomChiTiet nctt)
        {
            return GetByIDTaiKhoan(nctt);
        }

        /// <summary>The link of the account to the group.</summary>
        public IList<DM_TaiKhoanChiTiet> GetByIDTaiKhoanCT(DMS_NhomChiTiet nct, DM_TaiKhoan tk)
        {
            return session.CreateQuery("from DM_TaiKhoanChiTiet c where c.IDNhomChiTiet = :nhom and c.IDTaiKhoan = :tk")
                .SetParameter("nhom", nct.ID).SetParameter("tk", tk.IDTaiKhoan).List<DM_TaiKhoanChiTiet>();
        }

        /// <summary>The group as stored, with its type.</summary>
        public IList<DMS_NhomChiTiet> GetByIDNhomCT(DMS_NhomChiTiet nct)
        {
            return session.CreateQuery("from DMS_NhomChiTiet n left join fetch n.DMS_NhomType where n.ID = :id")
                .SetParameter("id", nct.ID).List<DMS_NhomChiTiet>();
        }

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
