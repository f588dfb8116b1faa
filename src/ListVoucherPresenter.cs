/*
 * Lists vouchers and their postings, details and report definitions for a voucher-list view, using
 * one regular session and, with the two-argument constructor, one stateless session. The voucher
 * queries are limited to the working year held in DaldadexStatic.NamLamViec. A selected voucher
 * type is first widened to itself plus every type below it in the tree, using the in-memory
 * recursion helpers. RemoveDistinct and the Recurse methods work only on lists the caller passes
 * in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using Daldadex.Common.Utils;
using NHibernate;
using System.Collections;

namespace Daldadex.MVP
{
    public class ListVoucherPresenter
    {
        private NHibernate.ISession normalSession;
        private NHibernate.IStatelessSession statelessSession;
        private IListVoucher _view;
        private TB_ChungTu _model;

        /// <summary>
        /// Opens only the regular session, so statelessSession stays null and every DAO built by
        /// this instance receives null for it.
        /// </summary>
        public ListVoucherPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }
        public ListVoucherPresenter(IListVoucher view, TB_ChungTu model)
        {
            normalSession = SupportMethod.OpenISession();
            statelessSession = SupportMethod.OpenSSession();
            _view = view;
            _model = model;
        }

        public IList<TB_ChungTu> ListVoucherKind1(DM_LoaiChungTu IDLoai)
        {
            // The session is cleared before querying, so the voucher list is read fresh from the
            // database.
            normalSession.Clear();
            TB_ChungTuDao dao = new TB_ChungTuDao(normalSession,statelessSession);
            return dao.ListBy(IDLoai, Common.Utils.DaldadexStatic.NamLamViec);
        }

        /// <summary>
        /// Lấy danh sách chứng từ theo loại chứng từ chứng từ
        /// </summary>
        /// <param name="IDLoai"></param>
        /// <returns></returns>
        public IList<TB_ChungTu> ListVoucherKind(DM_LoaiChungTu IDLoai,String Month)
        {
            DM_LoaiChungTuDao dmLctDao = new DM_LoaiChungTuDao(normalSession, null);
            TB_ChungTuDao dao = new TB_ChungTuDao(normalSession, statelessSession);
            // With a type given, vouchers of that type and of all its descendant types are listed.
            // With null, every voucher for the year and Month is listed.
            if (IDLoai != null)
            {
                // The full type table is loaded so RecurseVoucherBack can build the subtree in
                // memory before one grouped query runs.
                IList<DM_LoaiChungTu> cl = dmLctDao.GetAll();
                IList<DM_LoaiChungTu> loaiCTMult = RecurseVoucherBack(cl, IDLoai, 0);
                // Cleared after GetAll and before the voucher query, so the vouchers returned are
                // not earlier cached instances.
                normalSession.Clear();
                return dao.ListByGroup(loaiCTMult, Common.Utils.DaldadexStatic.NamLamViec,Month);
            }
            return dao.ListAll(Common.Utils.DaldadexStatic.NamLamViec, Month);
        }

        /// <summary>
        /// đệ quy để lấy danh sách tất cả mã con
        /// </summary>
        /// <param name="cl"></param>
        /// <param name="start"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public IList<DM_LoaiChungTu> RecurseVoucherBack(IList<DM_LoaiChungTu> cl, DM_LoaiChungTu start, int level)
        {
            // Gives the same result as VoucherParent in ActionAccountingPresenter: start first,
            // then every descendant reached through Cha.
            IList<DM_LoaiChungTu> rowList = new List<DM_LoaiChungTu>();
            rowList.Add(start);
            foreach (DM_LoaiChungTu node in cl)
            {
                if (start != null && node.Cha == start.ID)
                {
                    rowList.Add(node);
                    IList<DM_LoaiChungTu> nodeList = RecurseVoucherBack(cl, node, level + 1);
                    rowList = rowList.Union(nodeList).ToList<DM_LoaiChungTu>();
                }
            }

            return rowList;
        }

        /// <summary>
        /// lấy danh sách chứng từ report của chứng từ
        /// </summary>
        /// <param name="lct"></param>
        public IList<DMS_ChungTuReport> ListChungTuReport(DM_LoaiChungTu lct)
        {
            DM_LoaiChungTuDao dmLctDao = new DM_LoaiChungTuDao(normalSession,null);
            return dmLctDao.ListDMSChungTuReport(lct);
        }

        public IList<DMS_NhomChiTiet> ListDetailGroup(DM_TaiKhoan tk)
        {
            DM_TaiKhoanChiTietDao dao = new DM_TaiKhoanChiTietDao(normalSession, statelessSession);
            return dao.ListLikeAccount(tk);
        }

        public IList<TB_ChiTietRow> ListCTRow(Guid IDDinhKhoan)
        {
            TB_ChiTietRowDao dao = new TB_ChiTietRowDao(normalSession, statelessSession);
            return dao.HGetByID(IDDinhKhoan);
        }

        public IList<TB_ChiTiet> ListCT(TB_DinhKhoan dk)
        {
            TB_ChiTietDao dao = new TB_ChiTietDao(normalSession, statelessSession);
            return dao.ListByAccount(dk);
        }

        public IList<DM_TaiKhoanChiTiet> ListAllDetail()
        {
            DM_TaiKhoanChiTietDao dao = new DM_TaiKhoanChiTietDao(normalSession, null);
            return dao.ListAllFetch();
        }

        public IList<TB_DinhKhoan> ListGenerateAccount(TB_ChungTu ct)
        {
            TB_DinhKhoanDao dao = new TB_DinhKhoanDao(normalSession, statelessSession);
            return dao.ListByChungTu(ct);
        }

        /// <summary>
        /// lay danh sach chung tu report co id co id giong
        /// </summary>
        /// <param name="lct"></param>
        /// <returns></returns>
        public IList<DMS_ChungTuReport> ListReport(DM_LoaiChungTu lct, int loai)
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, statelessSession);
            return dao.ListReport(lct, loai);
        }

        /// <summary>
        /// Keeps the first report seen for each ID and preserves order. Example: IDs [1, 2, 1, 3]
        /// give [1, 2, 3]. Each item is checked against the whole result so far.
        /// </summary>
        public IList<DMS_ChungTuReport> RemoveDistinct(IList<DMS_ChungTuReport> la)
        {
            IList<DMS_ChungTuReport> ltct = new List<DMS_ChungTuReport>();
            foreach (DMS_ChungTuReport ct in la)
            {
                if (ltct.Where(tt => tt.ID == ct.ID).Count() <= 0)
                {
                    ltct.Add(ct);
                }
            }
            return ltct;
        }

        public IList<DM_LoaiChungTu> RecurseReport(IList<DM_LoaiChungTu> cl, DM_LoaiChungTu start , int level)
        {
            // Unlike the other walks, start itself is never added, so only nodes below it are
            // returned. With a non-null start and no null entries in cl, a leaf start gives an
            // empty list.
            IList<DM_LoaiChungTu> rowList = new List<DM_LoaiChungTu>();
            foreach (DM_LoaiChungTu node in cl)
            {
                //nếu mã gốc và danh sách hiển thị là null thì add vào
                if (start == null && node == null)
                {
                    rowList.Add(node);
                    IList<DM_LoaiChungTu> nodeList = RecurseReport(cl, node, level + 1);
                    rowList = rowList.Union(nodeList).ToList<DM_LoaiChungTu>();
                }
                //nếu mã gốc khác null và mã cha trong danh sách giống với danh sach hiển thị thì add vào
                if (start != null && node.Cha == start.ID)
                {
                    rowList.Add(node);
                    IList<DM_LoaiChungTu> nodeList = RecurseReport(cl, node, level + 1);
                    rowList = rowList.Union(nodeList).ToList<DM_LoaiChungTu>();
                }
            }
            return rowList;
        }

        /// <summary>
        /// đệ quy để lấy danh sách tất cả mã cha
        /// </summary>
        /// <param name="cl"></param>
        /// <param name="start"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public IList<DM_LoaiChungTu> RecurseReportBack(IList<DM_LoaiChungTu> cl, DM_LoaiChungTu start, int level)
        {
            // Returns start followed by its chain of ancestors, found by matching node.ID to the
            // current Cha.
            IList<DM_LoaiChungTu> rowList = new List<DM_LoaiChungTu>();
            rowList.Add(start);
            foreach (DM_LoaiChungTu node in cl)
            {
                if (start != null && node.ID == start.Cha)
                {
                    rowList.Add(node);
                    IList<DM_LoaiChungTu> nodeList = RecurseReportBack(cl, node, level + 1);
                    rowList = rowList.Union(nodeList).ToList<DM_LoaiChungTu>();
                }
            }

            return rowList;
        }

        public void DeleteRow(TB_ChungTu item)
        {
            TB_ChungTuDao dao = new TB_ChungTuDao(normalSession, statelessSession);
            // Passes the voucher straight to the DAO; no transaction is opened in this method.
            dao.Delete(item);
        }
    }
}
