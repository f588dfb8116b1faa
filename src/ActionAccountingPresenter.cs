/*
 * Serves a voucher-type screen by passing its requests to DM_LoaiChungTu and related DAOs, and by
 * walking a voucher-type tree held in memory. Each instance opens one regular NHibernate session
 * and one stateless session when it is built. Every call creates a fresh DAO over those sessions,
 * so all calls through one presenter share the regular session's cached entities. Lookups, saves
 * and image-library reads go straight to DAOs, while the two delete methods wrap their DAO calls
 * in a transaction. VoucherParent and ChildVoucher work only on a list the caller has already
 * loaded, following the Cha link down or up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using Daldadex.Common.Utils;
using NHibernate;


namespace Daldadex.MVP
{
    public class ActionAccountingPresenter
    {
        /// <summary>
        /// Opened once per presenter and reused by every DAO this class builds, so entities loaded
        /// by one call stay cached for the next until the session is cleared.
        /// </summary>
        private NHibernate.ISession normalSession;
        /// <summary>
        /// Passed to only some DAOs; the rest get null in its place.
        /// </summary>
        private NHibernate.IStatelessSession stateSession;
        private IActionAccounting _view;
        private DM_LoaiChungTu _model;

        /// <summary>
        /// Opens both sessions but leaves the view and model unset.
        /// </summary>
        public ActionAccountingPresenter()
        {
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
        }
        public ActionAccountingPresenter(IActionAccounting view, DM_LoaiChungTu model)
        {
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
            _view = view;
            _model = model;
        }

        /// <summary>
        /// kiểm tra mã của bản ghi có tồn tại hay ko
        /// </summary>
        /// <param name="tk"></param>
        /// <returns></returns>
        public int isExist(DM_LoaiChungTu tk)
        {
            DM_LoaiChungTuDao lctDao = new DM_LoaiChungTuDao(normalSession, null);
            // The result is inverted: a positive DAO count gives 0 and any other count gives 1, so
            // callers must treat 0 as the "exists" case.
            if (lctDao.IExistGenerate(tk) > 0)
            {
                return 0;
            }
            else
                return 1;
        }

        /// <summary>
        /// Trả về 0 nếu là chứng từ hệ thống, trả về 1 nếu ko phải chứng từ hệ thống
        /// </summary>
        /// <param name="tk"></param>
        /// <returns></returns>
        public int isSystem(DM_LoaiChungTu tk)
        {
            DM_LoaiChungTuDao lctDao = new DM_LoaiChungTuDao(normalSession, null);
            // Same inverted convention as isExist: a positive count from GetIsSystem gives 0.
            if (lctDao.GetIsSystem(tk) > 0)
            {
                return 0;
            }
            else
                return 1;

        }

        public List<DM_LoaiChungTu> GetTypeVocher()
        {
            DM_LoaiChungTuDao lctDao = new DM_LoaiChungTuDao(normalSession, stateSession);
            return lctDao.GetAllTypeVourcher();
        }

        public List<DM_LoaiChungTu> GetAllCha()
        {
            // Clearing first drops cached entities, so the parents list is read fresh from the
            // database and not from earlier calls in this session.
            normalSession.Clear();
            DM_LoaiChungTuDao lctDao = new DM_LoaiChungTuDao(normalSession, stateSession);
            return lctDao.GetAllCha();
        }

        public DM_LoaiChungTu SaveRow(DM_LoaiChungTu item)
        {
            DM_LoaiChungTuDao lctDao = new DM_LoaiChungTuDao(normalSession, stateSession);
            return lctDao.SaveRow(item);
        }

        public IList<DM_LoaiChungTu> SaveAll(IList<DM_LoaiChungTu> items)
        {
            DM_LoaiChungTuDao lctDao = new DM_LoaiChungTuDao(normalSession, stateSession);
            return lctDao.SaveAll(items);
        }

        public IList<DM_LoaiChungTu> GetLoaiCTByMa(string Ma, Guid ID)
        {
            DM_LoaiChungTuDao lctDao = new DM_LoaiChungTuDao(normalSession, null);
            return lctDao.getTaiKhoanByMa(Ma, ID);
        }

        /// <summary>
        /// Returns start followed by every node below it, found by matching each node's Cha to the
        /// current ID and recursing. Example: B.Cha = A and C.Cha = B, starting at A, gives [A, B,
        /// C]. If start is null, the result holds a single null.
        /// </summary>
        public IList<DM_LoaiChungTu> VoucherParent(IList<DM_LoaiChungTu> cl, DM_LoaiChungTu start, int level)
        {
            IList<DM_LoaiChungTu> rowList = new List<DM_LoaiChungTu>();
            rowList.Add(start);
            foreach (DM_LoaiChungTu node in cl)
            {
                if (start != null && node.Cha == start.ID)
                {
                    rowList.Add(node);
                    IList<DM_LoaiChungTu> nodeList = VoucherParent(cl, node, level + 1);
                    // Union drops entries already present, such as node itself, which also heads
                    // nodeList, so each node is kept once.
                    rowList = rowList.Union(nodeList).ToList<DM_LoaiChungTu>();
                }
            }

            return rowList;
        }

        /// <summary>
        /// Walks upward instead: returns start followed by its parent, the parent's parent and so
        /// on. Example: A.Cha = B and B.Cha = C, starting at A, gives [A, B, C].
        /// </summary>
        public IList<DM_LoaiChungTu> ChildVoucher(IList<DM_LoaiChungTu> cl, DM_LoaiChungTu start, int level)
        {
            IList<DM_LoaiChungTu> rowList = new List<DM_LoaiChungTu>();
            rowList.Add(start);
            foreach (DM_LoaiChungTu node in cl)
            {
                if (start != null && node.ID == start.Cha)
                {
                    rowList.Add(node);
                    IList<DM_LoaiChungTu> nodeList = ChildVoucher(cl, node, level + 1);
                    rowList = rowList.Union(nodeList).ToList<DM_LoaiChungTu>();
                }
            }
            return rowList;
        }

        public void DeleteItem(DM_LoaiChungTu lct)
        {
            DM_LoaiChungTuDao lctDao = new DM_LoaiChungTuDao(normalSession, null);
            // Disposing the transaction without reaching Commit rolls it back, so a failing delete
            // leaves nothing half-applied.
            using (ITransaction trans = normalSession.BeginTransaction())
            {
                lctDao.DeleteDMLoaiChungTu(lct.ID);
                trans.Commit();
            }
        }

        public void DeleteCT(DM_LoaiChungTu lct)
        {
            // All five kinds of dependent rows are removed in one transaction, so they are either
            // all deleted or none are. The record passed in is not deleted here; DeleteItem does
            // that by ID.
            using (ITransaction trans = normalSession.BeginTransaction())
            {
                DM_LoaiChungTuDao lctDao = new DM_LoaiChungTuDao(normalSession, null);
                lctDao.DeleteCT_LCTTaiKhoan(lct);
                lctDao.DeleteCT_LCTReport(lct);
                lctDao.DeleteCT_NghiepVu(lct);
                lctDao.DeleteCT_DinhKhoanMau(lct);
                lctDao.DeleteChungTuChiTiet(lct);
                trans.Commit();
            }
        }

        public IList<DMS_Forms> listForms()
        {
            DMS_FormsDao dao = new DMS_FormsDao(normalSession, stateSession);
            return dao.GetAllForms();
        }

        public List<DM_LoaiChungTuTK> lisChungTuTK(DM_LoaiChungTu tk)
        {
            DM_LoaiChungTuDao lctDao = new DM_LoaiChungTuDao(normalSession,null);
            return lctDao.listChungTuTK(tk);
        }

        public List<DM_LoaiChungTuReport> lisChungTuReport(DM_LoaiChungTu tk)
        {
            DM_LoaiChungTuDao lctDao = new DM_LoaiChungTuDao(normalSession, null);
            return lctDao.listChungTuReport(tk);
        }

        public List<DM_LoaiChungTuChiTiet> lisChungTuChitiet(DM_LoaiChungTu tk)
        {
            DM_LoaiChungTuDao lctDao = new DM_LoaiChungTuDao(normalSession, null);
            return lctDao.listChungTuChitiet(tk);
        }

        #region lay hinh anh
        public IList<DMS_ThuVienAnh> GetItem()
        {
            DMS_ThuVienHinhAnhDao dao = new DMS_ThuVienHinhAnhDao(normalSession,null);
            return dao.GetAll();
        }
        /// <summary>
        /// Indexes the first result, so an ID with no match throws.
        /// </summary>
        public DMS_ThuVienAnh SelectItem(Guid ID)
        {
            DMS_ThuVienHinhAnhDao dao = new DMS_ThuVienHinhAnhDao(normalSession, null);
            // Looks up the DMS_ThuVienAnh with this ID through a new DAO on the regular session.
            return dao.SelectItem(ID)[0];
        }
        #endregion
        
    }
}
