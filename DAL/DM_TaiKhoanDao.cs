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
                + "where l.IDNhomChiTiet = n.ID and n.DMS_NhomType.TypeID = :type) order by tk.Ma")
                .SetInt32("type", 4).List<DM_TaiKhoan>().ToList();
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
            return session.CreateQuery("from DM_TaiKhoan tk where tk.IDTaiKhoan in (select d.DM_TaiKhoan.IDTaiKhoan from TB_DangKyTaiKhoan d where d.Flag = :flag) order by tk.Ma")
                .SetString("flag", "IsTaiSan").List<DM_TaiKhoan>();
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

        /// <summary>Every account with its registrations.</summary>
        public IList<DM_TaiKhoan> ListFetchAccount()
        {
            return session.CreateQuery("select distinct tk from DM_TaiKhoan tk left join fetch tk.TB_DangKyTaiKhoans order by tk.Ma").List<DM_TaiKhoan>();
        }

        /// <summary>Every account, in code order.</summary>
        public IList<DM_TaiKhoan> GetAllTaiKhoan()
        {
            return session.CreateQuery("from DM_TaiKhoan order by Ma").List<DM_TaiKhoan>();
        }

        /// <summary>Every account with its registrations loaded, in code order.</summary>
        public List<DM_TaiKhoan> GetAllAccount()
        {
            return new List<DM_TaiKhoan>(session.CreateQuery("from DM_TaiKhoan a left join fetch a.TB_DangKyTaiKhoans order by a.Ma")
                .SetResultTransformer(NHibernate.Transform.Transformers.DistinctRootEntity).List<DM_TaiKhoan>());
        }

        public DM_TaiKhoan saveRow(DM_TaiKhoan item)
        {
            return Save(item, true);
        }

        public void DeleteByIdTaiKhoan(Guid id)
        {
            DeleteById(id);
        }

        /// <summary>How many accounts have the code of the given one.</summary>
        public int IExistGenerate(DM_TaiKhoan tk)
        {
            return Convert.ToInt32(session.CreateQuery("select count(*) from DM_TaiKhoan where Ma = :ma")
                .SetString("ma", tk.Ma).UniqueResult<object>());
        }

        /// <summary>Deletes the account; its registrations reference it, so they go first.</summary>
        public void DeleteTK(DM_TaiKhoan tk)
        {
            DeleteDangKyTK(tk);
            Execute("delete from DM_TaiKhoan where IDTaiKhoan = :id", tk.IDTaiKhoan);
        }

        /// <summary>Deletes the property registrations of the account.</summary>
        public void DeleteDangKyTK(DM_TaiKhoan tk)
        {
            Execute("delete from TB_DangKyTaiKhoan where DM_TaiKhoan.IDTaiKhoan = :id", tk.IDTaiKhoan);
        }

        /// <summary>Deletes the account's business entries.</summary>
        public void DeleteTB_NghiepVu(DM_TaiKhoan tk)
        {
            Execute("delete from TB_NghiepVu where IDTaiKhoan = :id", tk.IDTaiKhoan);
        }

        /// <summary>Deletes the account's voucher-type links.</summary>
        public void DeleteLoaiCTTK(DM_TaiKhoan tk)
        {
            Execute("delete from DM_LoaiChungTuTK where IDTaiKhoan = :id", tk.IDTaiKhoan);
        }

        /// <summary>Deletes the postings on the account, with the detail rows under them.</summary>
        public void DeleteDinhKhoan(DM_TaiKhoan tk)
        {
            const string rows = "select r.IDChiTietRow from TB_ChiTietRow r where r.TB_DinhKhoan.DM_TaiKhoan.IDTaiKhoan = :id";
            Execute("delete from TB_ChiTiet where TB_ChiTietRow.IDChiTietRow in (" + rows + ")", tk.IDTaiKhoan);
            Execute("delete from TB_ExtRow where TB_ChiTietRow.IDChiTietRow in (" + rows + ")", tk.IDTaiKhoan);
            Execute("delete from TB_ChiTietRow where TB_DinhKhoan.IDDinhKhoan in (select d.IDDinhKhoan from TB_DinhKhoan d where d.DM_TaiKhoan.IDTaiKhoan = :id)", tk.IDTaiKhoan);
            Execute("delete from TB_DinhKhoan where DM_TaiKhoan.IDTaiKhoan = :id", tk.IDTaiKhoan);
        }

        private void Execute(string hql, Guid id)
        {
            Write(() => session.CreateQuery(hql).SetGuid("id", id).ExecuteUpdate());
        }

        /// <summary>The accounts with this code other than the one with this ID.</summary>
        public IList<DM_TaiKhoan> getTaiKhoanByMa(string ma, Guid id)
        {
            return session.CreateQuery("from DM_TaiKhoan where Ma = :ma and IDTaiKhoan <> :id")
                .SetString("ma", ma).SetGuid("id", id).List<DM_TaiKhoan>();
        }

        /// <summary>The detail accounts: those that are no account's parent, in code order.</summary>
        public List<DM_TaiKhoan> getIsTaiKhoanChiTiet()
        {
            return new List<DM_TaiKhoan>(session.CreateQuery(
                "from DM_TaiKhoan a where not exists (from DM_TaiKhoan c where c.Cha = a.IDTaiKhoan) order by a.Ma")
                .List<DM_TaiKhoan>());
        }

        /// <summary>The accounts that can be the parent of tk: all but tk and its descendants.</summary>
        public List<DM_TaiKhoan> ListChaAccount(DM_TaiKhoan tk)
        {
            List<DM_TaiKhoan> all = new List<DM_TaiKhoan>(GetAllTaiKhoan());
            HashSet<Guid> excluded = new HashSet<Guid> { tk.IDTaiKhoan };
            int count = 0;
            while (count != excluded.Count)
            {
                count = excluded.Count;
                foreach (DM_TaiKhoan a in all)
                    if (a.Cha.HasValue && excluded.Contains(a.Cha.Value))
                        excluded.Add(a.IDTaiKhoan);
            }
            return all.FindAll(a => !excluded.Contains(a.IDTaiKhoan));
        }

        public List<DM_TaiKhoanChiTiet> listTKCT(DM_TaiKhoan tk)
        {
            return new List<DM_TaiKhoanChiTiet>(session.CreateQuery("from DM_TaiKhoanChiTiet where IDTaiKhoan = :id")
                .SetGuid("id", tk.IDTaiKhoan).List<DM_TaiKhoanChiTiet>());
        }

        public List<DM_LoaiChungTuTK> listChungTuTK(DM_TaiKhoan tk)
        {
            return new List<DM_LoaiChungTuTK>(session.CreateQuery("from DM_LoaiChungTuTK where IDTaiKhoan = :id")
                .SetGuid("id", tk.IDTaiKhoan).List<DM_LoaiChungTuTK>());
        }

        /// <summary>The properties registered on the account.</summary>
        public List<DMS_TinhChatTaiKhoan> lisTinhChatTK(DM_TaiKhoan tk)
        {
            return new List<DMS_TinhChatTaiKhoan>(session.CreateQuery(
                "from DMS_TinhChatTaiKhoan p where p.ID in (select r.IDTinhChat from TB_DangKyTaiKhoan r where r.DM_TaiKhoan.IDTaiKhoan = :id) order by p.Ma")
                .SetGuid("id", tk.IDTaiKhoan).List<DMS_TinhChatTaiKhoan>());
        }

        public IList<DM_TaiKhoan> getTaiKhoanDuaVaoID(Guid id)
        {
            return session.CreateQuery("from DM_TaiKhoan where IDTaiKhoan = :id").SetGuid("id", id).List<DM_TaiKhoan>();
        }

        public IList<DM_TaiKhoan> GetListTaiKhoanNotID(Guid id)
        {
            return session.CreateQuery("from DM_TaiKhoan where IDTaiKhoan <> :id order by Ma").SetGuid("id", id).List<DM_TaiKhoan>();
        }

        /// <summary>The accounts with these IDs, in code order.</summary>
        public IList<DM_TaiKhoan> GetList(List<Guid> ids)
        {
            return session.CreateCriteria<DM_TaiKhoan>().Add(NHibernate.Criterion.Restrictions.In("IDTaiKhoan", ids.ToArray()))
                .AddOrder(NHibernate.Criterion.Order.Asc("Ma")).List<DM_TaiKhoan>();
        }

        /// <summary>The accounts registered to the property with this code.</summary>
        public List<DM_TaiKhoan> GetAccountByMa(string ma)
        {
            return new List<DM_TaiKhoan>(session.CreateQuery(
                "from DM_TaiKhoan a where exists (from TB_DangKyTaiKhoan r, DMS_TinhChatTaiKhoan p where r.DM_TaiKhoan = a and r.IDTinhChat = p.ID and p.Ma = :ma) order by a.Ma")
                .SetString("ma", ma).List<DM_TaiKhoan>());
        }

        /// <summary>The accounts linked to the voucher type with this code on one side (heso 1 debit, -1 credit).</summary>
        public IList<DM_TaiKhoan> GetAccountByLCT(string ma, int heso)
        {
            return session.CreateQuery(
                "from DM_TaiKhoan a where exists (from DM_LoaiChungTuTK l, DM_LoaiChungTu t where l.IDTaiKhoan = a.IDTaiKhoan and l.IDLoaiChungTu = t.ID and t.Ma = :ma and l.HeSo = :heso) order by a.Ma")
                .SetString("ma", ma).SetInt32("heso", heso).List<DM_TaiKhoan>();
        }

        /// <summary>Every account, in code order.</summary>
        public IList<DM_TaiKhoan> ListAccount()
        {
            return GetAllTaiKhoan();
        }

        /// <summary>The accounts that carry detail groups, in code order.</summary>
        public IList<DM_TaiKhoan> ListDetail()
        {
            return session.CreateQuery(
                "from DM_TaiKhoan a where exists (from DM_TaiKhoanChiTiet l where l.IDTaiKhoan = a.IDTaiKhoan) order by a.Ma")
                .List<DM_TaiKhoan>();
        }

        /// <summary>The accounts that carry a registration with this property flag, such as "IsTaiSan".</summary>
        public IList<DM_TaiKhoan> ListAccountByOption(string flag)
        {
            return session.CreateQuery(
                "from DM_TaiKhoan a where exists (from TB_DangKyTaiKhoan r where r.DM_TaiKhoan = a and r.Flag = :flag) order by a.Ma")
                .SetString("flag", flag).List<DM_TaiKhoan>();
        }

        /// <summary>The accounts that have postings, in code order.</summary>
        public IList<DM_TaiKhoan> ListBiAccount()
        {
            return session.CreateQuery(
                "from DM_TaiKhoan a where exists (from TB_DinhKhoan d where d.DM_TaiKhoan = a) order by a.Ma")
                .List<DM_TaiKhoan>();
        }

        /// <summary>The accounts with these codes, in code order.</summary>
        public IList<DM_TaiKhoan> ListReload(string[] codes)
        {
            return session.CreateCriteria<DM_TaiKhoan>().Add(NHibernate.Criterion.Restrictions.In("Ma", codes))
                .AddOrder(NHibernate.Criterion.Order.Asc("Ma")).List<DM_TaiKhoan>();
        }
    }
}
