/*
 * Forwards reads and writes of DMS_NhomChiTiet groups, DM_TaiKhoan records, their
 * DM_TaiKhoanChiTiet rows, DM_LoaiChungTu records and a stored grid layout to DAO classes,
 * returning DAO results unchanged except where a single item is picked from a list. Each instance
 * opens one ISession and one IStatelessSession in its constructor. Every method builds a new DAO
 * over that same ISession, so entities loaded by one call stay in its first-level cache for the
 * next. Delete, both DeleteTKCT overloads and SaveLayoutGrid open a transaction here; the other
 * writes open none here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using NHibernate;
using Daldadex.Common.Utils;
namespace Daldadex.MVP
{
    public class ListGroupPresenter
    {
        /// <summary>
        /// Opened once per presenter and handed to every DAO below, so all calls on one instance
        /// share its cache and any transaction begun on it.
        /// </summary>
        ISession normalSession;
        /// <summary>
        /// Passed only to the DAOs used by ListGroupKind, ListTypeGroup and the two layout methods;
        /// every other DAO gets null in its place.
        /// </summary>
        IStatelessSession statelessSession;
        /// <summary>
        /// Opens both sessions without setting _view or _model.
        /// </summary>
        public ListGroupPresenter()
        {
            normalSession = SupportMethod.OpenISession();
            statelessSession = SupportMethod.OpenSSession();
        }

        private IListGroup _view;
        private DMS_NhomChiTiet _model;

        /// <summary>
        /// Opens a fresh pair of sessions, so two presenters never share one, and keeps the view
        /// and model passed in.
        /// </summary>
        public ListGroupPresenter(IListGroup view, DMS_NhomChiTiet model)
        {
            normalSession = SupportMethod.OpenISession();
            statelessSession = SupportMethod.OpenSSession();
            _view = view;
            _model = model;
        }

        public IList<DM_TaiKhoan> ListAccount(IList<DM_TaiKhoan> tk, IList<DM_TaiKhoan> tktc)
        {
            DM_TaiKhoanDao dapp = new DM_TaiKhoanDao(normalSession, null);
            return dapp.GetAll1(tk, tktc);
        }

        public IList<DM_TaiKhoanChiTiet> ListDetailAccount(DMS_NhomChiTiet nct)
        {
            DM_TaiKhoanChiTietDao dapp = new DM_TaiKhoanChiTietDao(normalSession, null);
            return dapp.ListDetailAccount(nct);
        }

        public IList<DM_TaiKhoan> GetListTK(List<Guid> listid)
        {
            DM_TaiKhoanDao dapp = new DM_TaiKhoanDao(normalSession, null);
            return dapp.GetList(listid);
        }

        public IList<DMS_NhomChiTiet> GetNhomCtKacID(Guid id)
        {
            DMS_NhomChiTietDao dapp = new DMS_NhomChiTietDao(normalSession, null);
            return dapp.GetNhomCTKhacID(id);
        }

        public IList<DMS_NhomChiTiet> LoadNhomTheoCha(Guid ID)
        {
            DMS_NhomChiTietDao dapp = new DMS_NhomChiTietDao(normalSession,null);
            return dapp.LoadNhomTheoCha(ID);
        }

        public IList<DM_TaiKhoan> GetTKdbdtaiKhoan(IList<DM_TaiKhoan> list)
        {
            DM_TaiKhoanDao dapp = new DM_TaiKhoanDao(normalSession, null);
            return dapp.GetTKdbdtaiKhoan(list);
        }

        public IList<DM_TaiKhoan> ListTaiKhoanTatCa()
        {
            DM_TaiKhoanDao dapp = new DM_TaiKhoanDao(normalSession, null);
            return dapp.GetAll();
        }

        public IList<DMS_NhomChiTiet> ListGroupKind()
        {
            DMS_NhomChiTietDao nhomdao = new DMS_NhomChiTietDao(normalSession, statelessSession);
            return nhomdao.ListFetchAll();
        }

        public IList<DMS_NhomType> ListTypeGroup()
        {
            DMS_NhomTypeDao type = new DMS_NhomTypeDao(normalSession, statelessSession);
            return type.LoadTatCa_NhomType();
        }

        /// <summary>
        /// Replaces the stored layout: the rows under the fixed key are deleted first, then the new
        /// list is saved inside one transaction begun on the shared session.
        /// </summary>
        public void SaveLayoutGrid(List<DMS_TuyChon> list)
        {
            DMS_TuyChonDao tuyChonDao = new DMS_TuyChonDao(normalSession, statelessSession);
            // This key must match the Guid LoadLayoutGrid reads; it is written here as a string
            // and there as a Guid, so both places change together.
            tuyChonDao.DeleteById("6d4065c7-f8f7-4248-8c3e-da1d9a12b9ca");
            // Evicts every entity the shared session already tracks, so incoming objects with the
            // same identifiers as cached ones do not clash with them when saved.
            normalSession.Clear();
            SupportMethod.BeginTransactionOn(normalSession);
            tuyChonDao.SaveAll(list);
            SupportMethod.CommitTransactionOn(normalSession);
        }

        public IList<DMS_NhomChiTiet> GetNhomCha()
        {
            DMS_NhomChiTietDao nctdao = new DMS_NhomChiTietDao(normalSession, null);
            return nctdao.GetNhomChaTheotrangThai();
        }

        public List<DMS_TuyChon> LoadLayoutGrid()
        {
            DMS_TuyChonDao tuyChonDao = new DMS_TuyChonDao(normalSession, statelessSession);
            return tuyChonDao.GetOptionById(new Guid("6d4065c7-f8f7-4248-8c3e-da1d9a12b9ca"));
        }

        #region Edit - List Group
        public void SaveRow(DMS_NhomChiTiet item)
        {
            DMS_NhomChiTietDao nctdao = new DMS_NhomChiTietDao(normalSession, null);
            nctdao.SaveRow(item);
        }

        public void SaveRowList(List<DMS_NhomChiTiet> list)
        {
            DMS_NhomChiTietDao nctdao = new DMS_NhomChiTietDao(normalSession, null);
            nctdao.SaveRowList(list);
        }

        /// <summary>
        /// Deletes the group by its ID inside a transaction; if DeleteById throws, disposing the
        /// uncommitted transaction rolls it back and the exception propagates, so 1 comes back only
        /// after a commit.
        /// </summary>
        public int Delete(DMS_NhomChiTiet item)
        {
            using (ITransaction tran = normalSession.BeginTransaction())
            {
                DMS_NhomChiTietDao nctDao = new DMS_NhomChiTietDao(normalSession, null);
                nctDao.DeleteById(item.ID);
                tran.Commit();
            }
            
            return 1;
        }

        /// <summary>
        /// All deletes share one transaction, so they commit together or, on an exception, are
        /// rolled back together; an empty list commits a transaction with no work.
        /// </summary>
        public void DeleteTKCT(IList<DM_TaiKhoanChiTiet> lst)
        {
            using (ITransaction tran = normalSession.BeginTransaction())
            {
                DM_TaiKhoanChiTietDao tkctDAO = new DM_TaiKhoanChiTietDao(normalSession, null);
                foreach (DM_TaiKhoanChiTiet item in lst)
                {
                    tkctDAO.Delete(item);
                }
                tran.Commit();
            }
            
        }

        /// <summary>
        /// Overload that deletes by group through DM_TaiKhoanDao.DeleteTC rather than row by row,
        /// with the same commit-or-roll-back pattern.
        /// </summary>
        public void DeleteTKCT(DMS_NhomChiTiet nct)
        {
            using (ITransaction tran = normalSession.BeginTransaction())
            {
                DM_TaiKhoanDao tkDAO = new DM_TaiKhoanDao(normalSession, null);
                tkDAO.DeleteTC(nct);
                tran.Commit();
            }
            
        }

        public IList<DM_TaiKhoan> GetTaiKhoan(DMS_NhomChiTiet nct)
        {
            DM_TaiKhoanDao tkDAO = new DM_TaiKhoanDao(normalSession, null);
            return tkDAO.GetByIDTaiKhoan(nct);
        }

        /// <summary>
        /// Returns the first row the DAO finds for the nct and tk pair, or null when it finds none;
        /// with two matches only the first comes back.
        /// </summary>
        public DM_TaiKhoanChiTiet GetTaiKhoanCT(DMS_NhomChiTiet nct, DM_TaiKhoan tk)
        {
            DM_TaiKhoanDao tkDAO = new DM_TaiKhoanDao(normalSession, null);
            IList<DM_TaiKhoanChiTiet> list = tkDAO.GetByIDTaiKhoanCT(nct, tk);
            if (list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// Returns the first element GetByIDNhomCT yields for nct, and null when it yields either
        /// null or an empty list.
        /// </summary>
        public DMS_NhomChiTiet GetNhomCT(DMS_NhomChiTiet nct)
        {
            DM_TaiKhoanDao tkDAO = new DM_TaiKhoanDao(normalSession, null);
            if (tkDAO.GetByIDNhomCT(nct) != null)
            {
                if (tkDAO.GetByIDNhomCT(nct).Count > 0)
                {
                    return tkDAO.GetByIDNhomCT(nct)[0];
                }
                return null;
            }
            return null;
        }

        public void SaveListTK(IList<DM_TaiKhoanChiTiet> item)
        {
            DM_TaiKhoanChiTietDao dapp = new DM_TaiKhoanChiTietDao(normalSession, null);
            dapp.SaveListTK(item);
        }
        public int LoadSTTMax()
        {
            DMS_NhomChiTietDao dapp = new DMS_NhomChiTietDao(normalSession, null);
            return dapp.LoadSTTMax();
        }
        public IList<DM_TaiKhoanChiTiet> GetTKChiTietDVIdChiTiet(Guid IDChiTiet)
        {
            DM_TaiKhoanDao dapp = new DM_TaiKhoanDao(normalSession, null);
            return dapp.GetTKChiTietDVIdChiTiet(IDChiTiet);
        }
        public DMS_NhomChiTiet GetNhomCTTheoID(Guid id)
        {
            DMS_NhomChiTietDao dapp = new DMS_NhomChiTietDao(normalSession, null);
            return dapp.GetNhomCTTheoID(id);
        }
        public IList<DM_TaiKhoan> GetTaiKhoanDVNhomCT(DMS_NhomChiTiet nctt)
        {
            DM_TaiKhoanDao dapp = new DM_TaiKhoanDao(normalSession, null);
            return dapp.GetTaiKhoanDVNhomCT(nctt);
        }
        public IList<DMS_NhomChiTiet> LoadNhomDVCha(Guid ID)
        {
            DMS_NhomChiTietDao dapp = new DMS_NhomChiTietDao(normalSession, null);
            return dapp.LoadNhomDVCha(ID);
        }
        #endregion
        #region Gui
        public DMS_ThuVienAnh GetThuVienAnhDVID(Guid id)
        {
            DMS_ThuVienHinhAnhDao dapp = new DMS_ThuVienHinhAnhDao(normalSession, null);
            return dapp.GetThuVienAnhDVID(id);
        }
        #endregion

        #region chungtu

        public List<DM_LoaiChungTu> GetLoaiChungTuDVCheck(List<Guid> lstGuil)
        {
            DM_LoaiChungTuDao dap = new DM_LoaiChungTuDao(normalSession, null);
            return dap.GetLoaiChungTuDVCheck(lstGuil);
        }
        public DM_LoaiChungTu GetLoaiChungTuDVID(Guid id)
        {
            DM_LoaiChungTuDao dap = new DM_LoaiChungTuDao(normalSession, null);
            return dap.GetLoaiChungTuDVID(id);
        }

        public IList<DM_LoaiChungTu> GetAllLoaiChungTu()
        {
            DM_LoaiChungTuDao dap = new DM_LoaiChungTuDao(normalSession, null);
            return dap.GetAllLoaiChungTu();
        }
        public IList<DM_LoaiChungTu> GetListLoaiChungTuTheoChungTuCT(Guid ID)
        {
            DM_LoaiChungTuDao dap = new DM_LoaiChungTuDao(normalSession, null);
            return dap.GetListLoaiChungTuTheoChungTuCT(ID);
        }

        public void SaveAllChungTuChiTiet(IList<DM_LoaiChungTuChiTiet> list)
        {
            DM_LoaiChungTuChiTietDao dao = new DM_LoaiChungTuChiTietDao(normalSession, null);
            dao.SaveAll(list);
        }

        public IList<DM_LoaiChungTu> GetLoaiChungTuTheoDSMa(List<string> lstxau)
        {
            DM_LoaiChungTuDao dap = new DM_LoaiChungTuDao(normalSession, null);
            return dap.GetLoaiChungTuTheoDSMa(lstxau);
        }

        /// <summary>
        /// Opens no transaction here, unlike the deletes above.
        /// </summary>
        public void DeleteChungTuChiTiet(Guid ID)
        {
            DM_LoaiChungTuChiTietDao dap = new DM_LoaiChungTuChiTietDao(normalSession, null);
            dap.DeleteChungTuChiTiet(ID);
        }

        public DM_LoaiChungTu GetLoaiChungTuTheoDSMa_isview(List<string> lstxau, bool view)
        {
            DM_LoaiChungTuDao dap = new DM_LoaiChungTuDao(normalSession, null);
            return dap.GetLoaiChungTuTheoDSMa_isview(lstxau, view);
        }

        /// <summary>
        /// Returns the first record for Ma, or null when the DAO gives back null or an empty list,
        /// so callers must handle null.
        /// </summary>
        public DM_LoaiChungTu GetLoaiChungTuTheoMa(string Ma)
        {
            DM_LoaiChungTuDao dap = new DM_LoaiChungTuDao(normalSession, null);
            var list = dap.GetLoaiCTByMa(Ma);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        #endregion
    }

}
