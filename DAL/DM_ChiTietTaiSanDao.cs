using System;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_ChiTietTaiSanDao : BaseDao<DM_ChiTietTaiSan>
    {
        public DM_ChiTietTaiSanDao(ISession session) : base(session) { }
        public DM_ChiTietTaiSanDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>
        /// The depreciation of month thang of year ky for each asset in use by then: a row already
        /// stored for that month, else its cost over its months, never more than what the months
        /// before have left; the last of its months takes all that is left, and no month after it
        /// gets anything. With isNullCT only the rows not yet posted to a voucher are kept.
        /// </summary>
        public IList<DM_TaiSanKhauHao> ListKhauHao(int ky, int thang, bool isNullCT)
        {
            DateTime nextMonth = new DateTime(ky, thang, 1).AddMonths(1);
            IList<DM_ChiTietTaiSan> assets = session.QueryOver<DM_ChiTietTaiSan>()
                .Where(x => x.NgaySuDung < nextMonth && x.SoThang > 0).OrderBy(x => x.Ma).Asc.List();
            IList<DM_TaiSanKhauHao> rows = session.CreateQuery("from DM_TaiSanKhauHao k where k.Ky < :ky or (k.Ky = :ky and k.Thang <= :thang)")
                .SetParameter("ky", ky).SetParameter("thang", thang).List<DM_TaiSanKhauHao>();
            List<DM_TaiSanKhauHao> result = new List<DM_TaiSanKhauHao>();
            foreach (DM_ChiTietTaiSan ts in assets)
            {
                DM_TaiSanKhauHao kh = rows.FirstOrDefault(r => r.IDTaiSan == ts.ID && r.Ky == ky && r.Thang == thang);
                if (kh == null)
                {
                    decimal left = ts.NguyenGia - rows.Where(r => r.IDTaiSan == ts.ID && (r.Ky != ky || r.Thang != thang)).Sum(r => r.SoTien);
                    int thangThu = (ky - ts.NgaySuDung.Year) * 12 + thang - ts.NgaySuDung.Month + 1;
                    decimal soTien = thangThu < ts.SoThang ? Math.Min(Math.Round(ts.NguyenGia / ts.SoThang, 0), left)
                        : thangThu == ts.SoThang ? left : 0;
                    if (soTien <= 0) continue;
                    kh = new DM_TaiSanKhauHao { ID = Guid.NewGuid(), IDTaiSan = ts.ID, Ky = ky, Thang = thang, SoTien = soTien };
                }
                if (!isNullCT || kh.IDChungTu == Guid.Empty) result.Add(kh);
            }
            return result;
        }

        /// <summary>The depreciation rows of one asset, in period order.</summary>
        public IList<DM_TaiSanKhauHao> ListTS(DM_ChiTietTaiSan ts)
        {
            return session.QueryOver<DM_TaiSanKhauHao>().Where(x => x.IDTaiSan == ts.ID)
                .OrderBy(x => x.Ky).Asc.ThenBy(x => x.Thang).Asc.List();
        }

        /// <summary>The assets of a group.</summary>
        public IList<DM_ChiTietTaiSan> ListFetch(DMS_NhomChiTiet nct)
        {
            return session.QueryOver<DM_ChiTietTaiSan>().Where(x => x.IDNhom == nct.ID).OrderBy(x => x.Ma).Asc.List();
        }

        public void SaveCT(DM_ChiTiet ct)
        {
            Write(() => Store(ct));
        }

        public void SaveCauHinh(IList<DM_TaiSanCauHinh> ll)
        {
            Write(() => { foreach (DM_TaiSanCauHinh item in ll) Store(item); });
        }

        public void SaveKhaoHao(IList<DM_TaiSanKhauHao> ll)
        {
            Write(() => { foreach (DM_TaiSanKhauHao item in ll) Store(item); });
        }

        /// <summary>Deletes the depreciation rows of month thang of year ky.</summary>
        public void Delete(int ky, int thang)
        {
            Write(() => session.CreateQuery("delete from DM_TaiSanKhauHao where Ky = :ky and Thang = :thang")
                .SetParameter("ky", ky).SetParameter("thang", thang).ExecuteUpdate());
        }

        /// <summary>The assets of group IdNhom that depreciate (months to depreciate over), managed on the account whose code is TKQL.</summary>
        public IList<DM_ChiTietTaiSan> ListTaiSanPS(string TKQL, Guid IdNhom)
        {
            return session.CreateQuery("select ts from DM_ChiTietTaiSan ts, DM_TaiKhoan tk where ts.IDTaiKhoan = tk.IDTaiKhoan and tk.Ma = :ma and ts.IDNhom = :nhom and ts.SoThang > 0 order by ts.Ma")
                .SetParameter("ma", TKQL).SetParameter("nhom", IdNhom).List<DM_ChiTietTaiSan>();
        }

        /// <summary>The asset stored under the id of its catalogue item; null when there is none.</summary>
        public DM_ChiTietTaiSan getDMChiTietTaiSanByTypeID(Guid ID)
        {
            return session.Get<DM_ChiTietTaiSan>(ID);
        }

        /// <summary>The assets that depreciate: those with months to depreciate over.</summary>
        public IList<DM_ChiTietTaiSan> GetChiTietTaiSanKhauHao()
        {
            return session.QueryOver<DM_ChiTietTaiSan>().Where(x => x.SoThang > 0).OrderBy(x => x.Ma).Asc.List();
        }

        /// <summary>The settings of asset kind Loai.</summary>
        public IList<DM_TaiSanCauHinh> GetTaiSanCauHinh(string Loai)
        {
            int loai = Convert.ToInt32(Loai);
            return session.QueryOver<DM_TaiSanCauHinh>().Where(x => x.Loai == loai).List();
        }

        private DM_ChiTietDao<DM_ChiTietTaiSan> KindDao()
        {
            return new DM_ChiTietDao<DM_ChiTietTaiSan>(session, statelessSession);
        }

        /// <summary>The rows of the group other than the one with this ID.</summary>
        public IList<DM_ChiTietTaiSan> getDMCTTaiSanByKacID(Guid id, DMS_NhomChiTiet nhom)
        {
            return KindDao().getDanhMucByKacID(id, nhom);
        }

        /// <summary>The rows with this code in the group, leaving out the one with this ID.</summary>
        public IList<DM_ChiTietTaiSan> getDMCTTaiSanByMa(string ma, Guid idNhom, Guid id)
        {
            return KindDao().getDanhMucByMa(ma, idNhom, id);
        }

        public IList<DM_ChiTietTaiSan> getDMChiTietTaiSanByID(DM_ChiTietTaiSan ctts)
        {
            return KindDao().getDanhMucDuaVaoID(ctts.ID);
        }

        /// <summary>The row of the item with this ID (a kind shares its item's ID); empty when the item is not of this kind.</summary>
        public IList<DM_ChiTietTaiSan> getDMChiTietTaiSanByIDChiTiet(Guid id)
        {
            return KindDao().getDanhMucDuaVaoID(id);
        }

        public IList<DM_ChiTietTaiSan> getDMChiTaiSan(DMS_NhomChiTiet nhom)
        {
            return KindDao().getDanhMucByIDNhom(nhom);
        }

        public IList<DM_ChiTietTaiSan> GetDMCayThuMucTaiSan(string maAo, DMS_NhomChiTiet nhom)
        {
            return KindDao().GetCayThuMuc(maAo, nhom);
        }

        public IList<DM_ChiTietTaiSan> GetDMChitiettaisanDVMaAo(DM_ChiTietTaiSan ctts)
        {
            return KindDao().GetDMChitietDVMaAo(ctts);
        }

        public void SaveRowChiTietTaiSan(DM_ChiTietTaiSan item)
        {
            KindDao().SaveKinds(new[] { item });
        }

        public void SaveListChiTietTaiSan(List<DM_ChiTietTaiSan> items)
        {
            KindDao().SaveKinds(items);
        }

        public void DeleteDMChiTietTaiSan(DM_ChiTietTaiSan ctts)
        {
            Delete(ctts);
        }
    }
}
