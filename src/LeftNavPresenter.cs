/*
 * Loads and maintains the voucher kinds, detail groups, reports, accounts and images behind a
 * navigation tree, all over one regular session opened in the constructor. Most methods pass
 * straight through to a fresh DAO. The delete methods wrap their DAO calls in a transaction, and
 * DeleteItem first checks for dependent TB_ChungTu rows. The two recursive helpers work purely in
 * memory on lists that have already been loaded, walking from a node up through its parents.
 * Several loaders call Clear first, so those reads never return instances cached earlier in the
 * long-lived session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using Daldadex.DAL;
using Daldadex.Common.Entity;
using NHibernate.Criterion;
using Daldadex.Common.Utils;

namespace Daldadex.MVP
{
    public class LeftNavPresenter
    {
        private ISession normalSession;
        public LeftNavPresenter()
        {
            this.normalSession =  SupportMethod.OpenISession();
        }
        public void Savetype(DMS_NhomType type)
        {
            DMS_NhomTypeDao dao = new DMS_NhomTypeDao(normalSession, null);
            dao.Savetype(type);
            
        }
        public void SaveRowList(List<DMS_NhomChiTiet> list)
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
            dao.SaveRowList(list);

        }
        public IList<DM_LoaiChungTu> LoadVoucher()
        {
            // Clear evicts every entity the session holds and cancels any changes that have not
            // been flushed, so the voucher kinds are read fresh from the database instead of being
            // served from the cache.
            normalSession.Clear();
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);
            return dao.ListVoucherKind();
        }

        public List<DMS_NhomChiTiet> LoadList()
        {
            normalSession.Clear();
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession,null);
            return dao.GetAll();
        }
        public IList<DM_ChiTiet> ListChiTiet()
        {
            DM_ChiTietDao<DM_ChiTiet> dao = new DM_ChiTietDao<DM_ChiTiet>(normalSession, null);
            return dao.ListDetail();
        }
        public void DeleteCT(DM_LoaiChungTu lct)
        {
            // All five dependent deletes run in one transaction. They commit together, or roll
            // back together if any one throws before Commit. The DM_LoaiChungTu row itself is not
            // deleted here.
            using (ITransaction transaction = normalSession.BeginTransaction())
            {
                DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);
                
                dao.DeleteCT_LCTTaiKhoan(lct);
                dao.DeleteCT_LCTReport(lct);
                dao.DeleteCT_NghiepVu(lct);
                dao.DeleteCT_DinhKhoanMau(lct);
                dao.DeleteChungTuChiTiet(lct);
                transaction.Commit();
            }
        }

        public void SaveLct(DMS_ChungTuReport ctrp)
        {
            DMS_ChungTuReportDao dao = new DMS_ChungTuReportDao(normalSession, null);
            dao.SaveRow(ctrp);
        }
        public DMS_ChungTuReport GetChungTuDVID(Guid ID)
        {
            DMS_ChungTuReportDao dao = new DMS_ChungTuReportDao(normalSession, null);
            return dao.GetChungTuDVID(ID);
        }
        public int DeleteItem(DM_LoaiChungTu lct)
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);
            // Returns 0 and deletes nothing when any TB_ChungTu still counts against this voucher
            // kind. Otherwise it deletes by lct.ID inside a transaction and returns 1, so the
            // caller can tell the two outcomes apart.
            if (dao.CountTBChungTu(lct) > 0)
            {
                return 0;
            }
            using (ITransaction transaction = normalSession.BeginTransaction())
            {
                dao.DeleteDMLoaiChungTu(lct.ID);
                transaction.Commit();
            }
            return 1;
        }


        public DM_LoaiChungTu UpDateHide(DM_LoaiChungTu lct)
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);
            return dao.SaveRow(lct);
        }

        public void UpdateOnline(string username)
        {
            TB_UserDao dao = new TB_UserDao(normalSession, null);
            dao.UpdateOline(username);
        }

        public DMS_NhomChiTiet LoadNhomTheoMaNC5()
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
            return dao.LoadNhomTheoMaNC5();
        }

        public DMS_NhomChiTiet LoadChaDVID(Guid ID)
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
            // Returns the first parent the DAO finds, or null when the list is empty. GetCha is
            // queried a second time to fetch that element.
            if (dao.GetCha(ID).Count > 0)
            {
                return dao.GetCha(ID)[0];
            }
            return null;
        }
        public IList<DMS_ChungTuReport> LoadReport()
        {
            DMS_ChungTuReportDao dao = new DMS_ChungTuReportDao(normalSession, null);
            return dao.ListReport();
        }
        public List<DM_TaiKhoan> LoadListAccount()
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
            return dao.GetAll();
        }

        #region Các hàm đệ qui xây cây
        /// <summary>
        /// Builds a list that starts with start and is followed by its ancestors, nearest first,
        /// matching each item's ID against the current node's Cha. Example: for cl = [A, B with Cha
        /// = A.ID, C with Cha = B.ID] and start = C, the call adds B and recurses on B, which adds
        /// A and recurses on A. A finds no parent and returns [A]. The B level gives [B, A], and
        /// the top level returns [C, B, A]. A null start gives a one-element list holding null.
        /// </summary>
        public IList<DM_LoaiChungTu> RecurseVoucherBack(IList<DM_LoaiChungTu> cl, DM_LoaiChungTu start, int level)
        {
            IList<DM_LoaiChungTu> ul = new List<DM_LoaiChungTu>();
            ul.Add(start);
            foreach(DM_LoaiChungTu l in cl)
            {
                if (start != null)
                {
                    if (l.ID == start.Cha)
                    {
                        ul.Add(l);
                        IList<DM_LoaiChungTu> rl = RecurseVoucherBack(cl, l, level + 1);
                        // Union drops items that are already present under the entity's equality,
                        // so a parent returned both directly and by the recursion appears only
                        // once.
                        ul = ul.Union(rl).ToList();
                    }
                }
            }
            return ul;
        }
        /// <summary>
        /// Same upward walk as RecurseVoucherBack, except that the parent link is the model's NHOM
        /// property matched against another model's ID.
        /// </summary>
        public IList<DMS_ChungTuReportModel> RecurseReportBack(IList<DMS_ChungTuReportModel> cl, DMS_ChungTuReportModel start, int level)
        {
            IList<DMS_ChungTuReportModel> ul = new List<DMS_ChungTuReportModel>();
            ul.Add(start);
            foreach (DMS_ChungTuReportModel l in cl)
            {
                if (start != null)
                {
                    if (l.ID == start.NHOM)
                    {
                        ul.Add(l);
                        IList<DMS_ChungTuReportModel> rl = RecurseReportBack(cl, l, level + 1);
                        ul = ul.Union(rl).ToList();
                    }
                }
            }
            return ul;
        }
        #endregion




        public IList<DM_LoaiChungTu> GetAllLoaiCT()
        {         
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);
            return dao.GetAllLoaiChungTu();
        }

        //Xác định nhóm chi tiết menu
        public DMS_NhomChiTiet LoadDMS_NhomCT(Guid ID)
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
            return dao.LoadDMS_NhomCT(ID);
        }

        //Save lại nhóm chi tiết
        public void SaveRow(DMS_NhomChiTiet item) {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
            dao.SaveRow(item);
        }

        public void SaveRow(DM_LoaiChungTu item)
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);
            dao.SaveRow(item);
        }

        public IList<DM_TaiKhoanChiTiet> GetTKChiTietDVIdChiTiet(Guid IDChiTiet)
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
            return dao.GetTKChiTietDVIdChiTiet(IDChiTiet);
        }

        //Xóa Tài khoản chi tiết
        public void DeleteTKCT(DMS_NhomChiTiet nct)
        {
            // Removes the detail-account rows tied to the group nct through DeleteTC. Disposing
            // the transaction without a commit rolls the delete back if the DAO throws.
            using (ITransaction transaction = normalSession.BeginTransaction())
            {
                DM_TaiKhoanDao tkdao = new DM_TaiKhoanDao(normalSession, null);
                tkdao.DeleteTC(nct);
                transaction.Commit();
            }
         }

        /// <summary>
        /// Returns 1 whenever the call completes. Unlike DeleteItem, it has no dependency check, so
        /// a failure shows up only as an exception.
        /// </summary>
        public int Delete(DMS_NhomChiTiet item) {
            using (ITransaction transaction = normalSession.BeginTransaction())
            {
                DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
                dao.DeleteById(item.ID);
                transaction.Commit();
            }
            return 1;
        }

        //Tìm chứng từ tổng hợp
        public DM_LoaiChungTu GetLoaiChungTuDVMaTongHop()
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);
            return dao.GetLoaiChungTuDVMaTongHop();
        }

        //Lấy loại chứng từ dựa vào id
        public DM_LoaiChungTu GetLoaiChungTuDVID(Guid id)
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);
            return dao.GetLoaiChungTuDVID(id);
        }

        public DMS_ThuVienAnh GetThuVienAnhDVID(Guid id)
        {
            DMS_ThuVienHinhAnhDao dao = new DMS_ThuVienHinhAnhDao(normalSession, null);
            return dao.GetThuVienAnhDVID(id);
        }

        public IList<DMS_ThuVienAnh> GetItem()
        {
            DMS_ThuVienHinhAnhDao dao = new DMS_ThuVienHinhAnhDao(normalSession, null);
            return dao.GetAll();
        }

        //Set logo vào đối tượng theo ma loại
        public IList<DM_HeThongHinhAnh> GetObject(string MaLoai)
        {
            DM_HeThongHinhAnhDao dao = new DM_HeThongHinhAnhDao(normalSession, null);
            return dao.GetHeThongAnhTheoMaLoai(MaLoai);
        }

        public List<DM_LoaiChungTu> GetLoaiChungTuDVCheck(List<Guid> lstGuil)
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);
            return dao.GetLoaiChungTuDVCheck(lstGuil);
        }

        public IList<DMS_ChungTuReport> LoadReportChungTu()
        {
            // Clear is needed for the same reason as in LoadVoucher: without it, report rows
            // already held by the shared session would be returned as cached rather than re-read.
            normalSession.Clear();
            DMS_ChungTuReportDao dao = new DMS_ChungTuReportDao(normalSession, null);
            return dao.GetSoSach();
        }

        //Lấy những cái nhóm báo cáo
        public IList<DM_LoaiChungTu> GetLCTbyReport()
        {
            DMS_ChungTuReportDao dao = new DMS_ChungTuReportDao(normalSession, null);
            return dao.GetNhomReport();
        }

        /// <summary>
        /// Generic pass-through: the type argument T picks the DM_ChiTietDao instantiation, so one
        /// method saves lists of any detail entity type that the DAO accepts.
        /// </summary>
        public void SaveDetail<T>(IList<T> ll)
        {
            DM_ChiTietDao<T> dao = new DM_ChiTietDao<T>(normalSession, null);
            dao.SaveList(ll);
        }
}
}
