/*
 * Gives a list form of DM_ChiTiet records and their detail records (CongNo, VatTu, TaiSan,
 * HopDong, Lai) a way to load, save and delete them through one NHibernate ISession. Each
 * constructor opens that session once, and every method then uses it for the rest of the
 * presenter's life. Most methods build a short-lived DAO over that session and pass their
 * arguments straight through to it. The single-record lookups return the first element of the
 * DAO's list, or null when there is none. The methods that load a whole group clear the session
 * first, and the deletes run inside their own transaction.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using NHibernate;
using Daldadex.Common.Utils;

namespace Daldadex.MVP
{
    /// <summary>
    /// Holds no state of its own besides the session and the view and model references. Every DAO
    /// it creates shares normalSession, so whatever one call loads stays in that session's
    /// first-level cache until something clears it.
    /// </summary>
    public class ListDanhMucFormPresenter
    {
        /// <summary>
        /// The one session behind every call. NHibernate sessions are not thread-safe, so one
        /// presenter instance should only be used from one thread at a time.
        /// </summary>
        ISession normalSession;
        IStatelessSession statelessSession;
        /// <summary>
        /// The view and model are only set by the two-argument constructor; with the parameterless
        /// constructor both stay null.
        /// </summary>
        IListGroup _view;
        DM_ChiTiet _model;


        /*
         * CONSTRUCT
         */
        public ListDanhMucFormPresenter()
        {
            // The session is opened eagerly here, so constructing a presenter already opens a
            // session even if no method is ever called.
            normalSession = SupportMethod.OpenISession();
        }

        public ListDanhMucFormPresenter(IListGroup view, DM_ChiTiet model)
        {
            // Opens the session the same way as the parameterless constructor, then keeps the view
            // and model passed in.
            normalSession = SupportMethod.OpenISession();
            _view = view;
            _model = model;
        }

        /// <summary>
        /// Updates an existing debt detail and ignores one that is not stored. Get looks the row up
        /// by ct.ID, either from the session cache or from the database. When a row exists, Merge
        /// copies ct's state onto that persistent instance and Flush writes the change to the
        /// database at once. When Get finds nothing, the method returns without inserting anything.
        /// </summary>
        public void SaveSession(DM_ChiTietCongNo ct)
        {
            DM_ChiTietCongNo ctExists = normalSession.Get<DM_ChiTietCongNo>(ct.ID);
            if (ctExists != null)
            {
                normalSession.Merge(ct);
                normalSession.Flush();
            }
        }
        public IList<DM_ChiTiet> GetDanhMucByIDNhom(DMS_NhomChiTiet nhomChiTiet)
        {
            // Clear evicts every entity the session holds and drops any changes not yet flushed.
            // The group is then read fresh from the database instead of reusing cached instances.
            // Entities returned by earlier calls become detached, and any pending edits to them
            // are lost unless they were flushed before this call.
            normalSession.Clear();
            DM_ChiTietDao<DM_ChiTiet> dmct = new DM_ChiTietDao<DM_ChiTiet>(normalSession, statelessSession);
            return dmct.getDanhMucByIDNhom(nhomChiTiet);
        }
     

        /// <summary>
        /// Hands the whole update to the DAO. The presenter passes in no arguments, starts no
        /// transaction and does not clear or flush the session.
        /// </summary>
        public void UpdateMaAoDanhMuc()
        {
            DM_ChiTietDao<DM_ChiTiet> dmct = new DM_ChiTietDao<DM_ChiTiet>(normalSession, statelessSession);
            dmct.UpdateMaAoDanhMuc();
        }
        /// <summary>
        /// Stores grid layout options through DMS_TuyChonDao. LoadLayoutGrid reads them back by a
        /// Guid key.
        /// </summary>
        public void SaveLayoutGrid(List<DMS_TuyChon> list)
        {
            DMS_TuyChonDao dmlg = new DMS_TuyChonDao(normalSession, statelessSession);
            dmlg.SaveAll(list);
        }
        /// <summary>
        /// Returns whatever list GetOptionById gives for G; nothing here checks for an empty
        /// result.
        /// </summary>
        public List<DMS_TuyChon> LoadLayoutGrid(Guid G)
        {
            DMS_TuyChonDao dmlg = new DMS_TuyChonDao(normalSession, statelessSession);
            return dmlg.GetOptionById(G);
        }
        /// <summary>
        /// Runs the account DAO query for the group and returns the first match, or null when the
        /// count is zero. If the query returns three groups, only the one at index 0 comes back, so
        /// the DAO's query order decides which one that is.
        /// </summary>
        public DMS_NhomChiTiet GetNhomCT(DMS_NhomChiTiet nct)
        {
            DM_TaiKhoanDao dmtk = new DM_TaiKhoanDao(normalSession, null);
            if (dmtk.GetByIDNhomCT(nct).Count > 0)
            {
                return dmtk.GetByIDNhomCT(nct)[0];
            }

            return null;
        }
        /// <summary>
        /// Same first-or-null pattern as GetNhomCT, but for the DM_ChiTiet records that
        /// GetDMCTByID_MaCha returns for ct.
        /// </summary>
        public DM_ChiTiet GetDMCTByid_MaCha(DM_ChiTiet ct)
        {
            DM_ChiTietDao<DM_ChiTiet> dao = new DM_ChiTietDao<DM_ChiTiet>(normalSession, null);
            if (dao.GetDMCTByID_MaCha(ct).Count > 0)
            {
                return dao.GetDMCTByID_MaCha(ct)[0];
            }
            return null;
        }
        /// <summary>
        /// Returns the first debt detail the DAO matches to ctcn, or null if it matches none.
        /// </summary>
        public DM_ChiTietCongNo getDMChiTietCongNoByID(DM_ChiTietCongNo ctcn)
        {
            DM_ChiTietCongNoDao ctcndao = new DM_ChiTietCongNoDao(normalSession, statelessSession);
            if (ctcndao.getDMChiTietCongNoByID(ctcn).Count > 0)
            {
                return ctcndao.getDMChiTietCongNoByID(ctcn)[0];
            }

            return null;
        }
        /// <summary>
        /// Finds the debt detail attached to the DM_ChiTiet with this ID and returns the first
        /// match, or null.
        /// </summary>
        public DM_ChiTietCongNo getDMChiTietCongNoByIDChiTiet(Guid ID)
        {
            DM_ChiTietCongNoDao ctcndao = new DM_ChiTietCongNoDao(normalSession, null);
            if (ctcndao.getDMChiTietCongNoByIDChiTiet(ID).Count > 0)
            {
                return ctcndao.getDMChiTietCongNoByIDChiTiet(ID)[0];
            }
            return null;
        }
        /// <summary>
        /// Before it reads the count, this lookup also checks the DAO's list for null. A null list
        /// and an empty list both give null, and otherwise the element at index 0 is returned. The
        /// TaiSan, HopDong and Lai lookups below follow the same steps.
        /// </summary>
        public DM_ChiTietVatTu getDMChiTietVatTuByIDChiTiet(Guid ID)
        {
            DM_ChiTietVatTuDao dao = new DM_ChiTietVatTuDao(normalSession, null);
            if (dao.getDMChiTietVatTuByIDChiTiet(ID) != null && dao.getDMChiTietVatTuByIDChiTiet(ID).Count > 0)
            {
                return dao.getDMChiTietVatTuByIDChiTiet(ID)[0];
            }
            return null;
        }
        public DM_ChiTietTaiSan getDMChiTietTaiSanByIDChiTiet(Guid ID)
        {
            DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession, null);
            if (dao.getDMChiTietTaiSanByIDChiTiet(ID) != null && dao.getDMChiTietTaiSanByIDChiTiet(ID).Count > 0)
            {
                return dao.getDMChiTietTaiSanByIDChiTiet(ID)[0];
            }
            return null;
        }
        /// <summary>
        /// Returns the full depreciation list from the DAO, with no filter and no clearing of the
        /// session.
        /// </summary>
        public IList<DMS_KhauHao> GetListKhauHao()
        {
            DMS_KhauHaoDao dao = new DMS_KhauHaoDao(normalSession, null);
            return dao.GetListKhauHao();
        }
        public DM_ChiTietHopDong getDMChiTietHopDongByIDChiTiet(Guid ID)
        {
            DM_ChiTietHopDongDao dao = new DM_ChiTietHopDongDao(normalSession, null);
            if (dao.getDMChiTietHopDongByIDChiTiet(ID) != null && dao.getDMChiTietHopDongByIDChiTiet(ID).Count > 0)
            {
                return dao.getDMChiTietHopDongByIDChiTiet(ID)[0];
            }
            return null;
        }
        public DM_ChiTietLai getDMChiTietLaiByIDChiTiet(Guid ID)
        {
            DM_ChiTietLaiDao dao = new DM_ChiTietLaiDao(normalSession, null);
            if (dao.getDMChiTietLaiByIDChiTiet(ID) != null && dao.getDMChiTietLaiByIDChiTiet(ID).Count > 0)
            {
                return dao.getDMChiTietLaiByIDChiTiet(ID)[0];
            }
            return null;
        }
        /// <summary>
        /// Returns the element at index 0 of the list the DAO gives for ctvt. The TaiSan, HopDong
        /// and Lai versions below work the same way.
        /// </summary>
        public DM_ChiTietVatTu getDMChiTietVatTuByID(DM_ChiTietVatTu ctvt)
        {
            DM_ChiTietVatTuDao dao = new DM_ChiTietVatTuDao(normalSession, null);

        
                return dao.getDMChiTietVatTuByID(ctvt)[0];
            
        }
        public DM_ChiTietTaiSan getDMChiTietTaiSanByID(DM_ChiTietTaiSan ctts)
        {
            DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession, null);
                return dao.getDMChiTietTaiSanByID(ctts)[0];
           
        }
        public DM_ChiTietHopDong getDMChiTietHopDongByID(DM_ChiTietHopDong cthd)
        {
            DM_ChiTietHopDongDao dao = new DM_ChiTietHopDongDao(normalSession, null);
                return dao.getDMChiTietHopDongByID(cthd)[0];
        }
        public DM_ChiTietLai getDMChiTietLaiByID(DM_ChiTietLai ctl)
        {
            DM_ChiTietLaiDao dao = new DM_ChiTietLaiDao(normalSession, null);
            return dao.getDMChiTietLaiByID(ctl)[0];
        }

        /// <summary>
        /// ISession.Get returns the cached instance if the session already holds this ID, otherwise
        /// it loads the row from the database. It returns null when there is no row.
        /// </summary>
        public DM_ChiTiet GetChiTiet(Guid ID)
        {
            return normalSession.Get<DM_ChiTiet>(ID);
        }
        /// <summary>
        /// Returns the DAO's list for ct as it is, with no first-element step.
        /// </summary>
        public IList<DM_ChiTiet> GetDanhMucByID(DM_ChiTiet ct)
        {
            DM_ChiTietDao<DM_ChiTiet> dmct = new DM_ChiTietDao<DM_ChiTiet>(normalSession, statelessSession);
            return dmct.getDanhMucByID(ct);
        }
        /// <summary>
        /// Returns the first record from getDanhMucDuaVaoID, or null when the list is null or
        /// empty.
        /// </summary>
        public DM_ChiTiet GetDanhMucDuaVaoID(Guid ID)
        {
            DM_ChiTietDao<DM_ChiTiet> dmct = new DM_ChiTietDao<DM_ChiTiet>(normalSession, statelessSession);
            if (dmct.getDanhMucDuaVaoID(ID) != null && dmct.getDanhMucDuaVaoID(ID).Count > 0)
            {
                return dmct.getDanhMucDuaVaoID(ID)[0];
            }
            return null;
        }
        /// <summary>
        /// Passes the code, the group Guid and the ID unchanged to the DAO. The five ...ByMa
        /// methods below do the same for each detail type.
        /// </summary>
        public IList<DM_ChiTiet> getDanhMucByMa(string Ma, Guid MaNhom, Guid ID)
        {
            DM_ChiTietDao<DM_ChiTiet> dmct = new DM_ChiTietDao<DM_ChiTiet>(normalSession, statelessSession);
            return dmct.getDanhMucByMa(Ma, MaNhom, ID);
        }

        public IList<DM_ChiTietCongNo> getDMCTCongNoByMa(string Ma, Guid MaNhom, Guid ID)
        {
            DM_ChiTietCongNoDao dao = new DM_ChiTietCongNoDao(normalSession, statelessSession);
            return dao.getDMCTCongNoByMa(Ma, MaNhom, ID);
        }
        public IList<DM_ChiTietVatTu> getDMCTVatTuByMa(string Ma, Guid MaNhom, Guid ID)
        {
            DM_ChiTietVatTuDao dao = new DM_ChiTietVatTuDao(normalSession, statelessSession);
            return dao.getDMCTVatTuByMa(Ma, MaNhom, ID);
        }
        public IList<DM_ChiTietTaiSan> getDMCTTaiSanByMa(string Ma, Guid MaNhom, Guid ID)
        {
            DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession, statelessSession);
            return dao.getDMCTTaiSanByMa(Ma, MaNhom, ID);
        }
        public IList<DM_ChiTietHopDong> getDMCTHopDongByMa(string Ma, Guid MaNhom, Guid ID)
        {
            DM_ChiTietHopDongDao dao = new DM_ChiTietHopDongDao(normalSession, statelessSession);
            return dao.getDMCTHopDongByMa(Ma, MaNhom, ID);
        }
        public IList<DM_ChiTietLai> getDMCTLaiByMa(string Ma, Guid MaNhom, Guid ID)
        {
            DM_ChiTietLaiDao dao = new DM_ChiTietLaiDao(normalSession, statelessSession);
            return dao.getDMCTLaiByMa(Ma, MaNhom, ID);
        }

        /// <summary>
        /// getNoDeDMChiTietByID works from one record ID; getNoDeDMChiTiet below works from a group
        /// ID.
        /// </summary>
        public IList<DM_ChiTiet> getNoDeDMChiTietByID(Guid ID)
        {
            DM_ChiTietDao<DM_ChiTiet> dmct = new DM_ChiTietDao<DM_ChiTiet>(normalSession, statelessSession);
            return dmct.getNoDeDMChiTietByID(ID);
        }
        public IList<DM_ChiTiet> getNoDeDMChiTiet(Guid IDNhom)
        {
            DM_ChiTietDao<DM_ChiTiet> dmct = new DM_ChiTietDao<DM_ChiTiet>(normalSession, null);
            return dmct.getNoDeDMChiTiet(IDNhom);
        }
        /// <summary>
        /// Like GetDanhMucByIDNhom, this clears the session first so the group's debt details come
        /// back fresh from the database. Any unflushed changes in the session are thrown away. The
        /// VatTu, TaiSan, HopDong and Lai loaders below clear the session the same way.
        /// </summary>
        public IList<DM_ChiTietCongNo> getDMChiTietCongNo(DMS_NhomChiTiet nct)
        {
            normalSession.Clear();
            DM_ChiTietCongNoDao dmctcn = new DM_ChiTietCongNoDao(normalSession, statelessSession);
            return dmctcn.getDMCongNo(nct);
        }
        public IList<DM_ChiTietVatTu> getDMChiTietVatTu(DMS_NhomChiTiet nct)
        {
            normalSession.Clear();
            DM_ChiTietVatTuDao dmctvt = new DM_ChiTietVatTuDao(normalSession, statelessSession);
            return dmctvt.getDMChiTietVatTu(nct);
        }
        public IList<DM_ChiTietTaiSan> getDMChiTietTaiSan(DMS_NhomChiTiet nct)
        {
            normalSession.Clear();
            DM_ChiTietTaiSanDao dmcts = new DM_ChiTietTaiSanDao(normalSession, statelessSession);
            return dmcts.getDMChiTaiSan(nct);
        }
        public IList<DM_ChiTietHopDong> getDMChiTietHopDong(DMS_NhomChiTiet nct)
        {
            normalSession.Clear();
            DM_ChiTietHopDongDao dmcthd = new DM_ChiTietHopDongDao(normalSession, statelessSession);
            return dmcthd.getDMChiTietHopDong(nct);
        }
        public IList<DM_ChiTietLai> getDMChiTietLai(DMS_NhomChiTiet nct)
        {
            normalSession.Clear();
            DM_ChiTietLaiDao dmctl = new DM_ChiTietLaiDao(normalSession, statelessSession);
            return dmctl.getDMChiTietLai(nct);
        }

        /// <summary>
        /// Hands both the ID and the group to the DAO. The ...ByKacId methods below follow the same
        /// two-argument pattern for each detail type.
        /// </summary>
        public IList<DM_ChiTiet> getDanhMucByMaCha(Guid ID, DMS_NhomChiTiet nhomChiTiet)
        {
            DM_ChiTietDao<DM_ChiTiet> dmct = new DM_ChiTietDao<DM_ChiTiet>(normalSession, statelessSession);
            return dmct.getDanhMucByMaCha(ID,nhomChiTiet);
        }
        public IList<DM_ChiTietLai> GetDMCTLaiByKacId(Guid ID, DMS_NhomChiTiet nhomChiTiet)
        {
            DM_ChiTietLaiDao dmctl = new DM_ChiTietLaiDao(normalSession, statelessSession);
            return dmctl.getDMCTLaiByKacID(ID, nhomChiTiet);
        }
        public IList<DM_ChiTietTaiSan> GetDMCTTaiSanByKacId(Guid ID, DMS_NhomChiTiet nhomChiTiet)
        {
            DM_ChiTietTaiSanDao dmct = new DM_ChiTietTaiSanDao(normalSession, statelessSession);
            return dmct.getDMCTTaiSanByKacID(ID, nhomChiTiet);
        }

        public IList<DM_ChiTietVatTu> GetDMCTVatTuByKacId(Guid ID, DMS_NhomChiTiet nhomChiTiet)
        {
            DM_ChiTietVatTuDao dmct = new DM_ChiTietVatTuDao(normalSession, statelessSession);
            return dmct.getDMCTVatTuByKacID(ID, nhomChiTiet);
        }
        public IList<DM_ChiTietHopDong> GetDMCTHopDongByKacId(Guid ID, DMS_NhomChiTiet nhomChiTiet)
        {
            DM_ChiTietHopDongDao dmct = new DM_ChiTietHopDongDao(normalSession, statelessSession);
            return dmct.getDMCTHopDongByKacID(ID, nhomChiTiet);
        }
        public IList<DM_ChiTietCongNo> GetDMCTCongNoByKacId(Guid ID, DMS_NhomChiTiet nhomChiTiet)
        {
            DM_ChiTietCongNoDao dmct = new DM_ChiTietCongNoDao(normalSession, statelessSession);
            return dmct.getDMCTCongNoByKacID(ID, nhomChiTiet);
        }
        /// <summary>
        /// Builds the tree list for ct within nhomChiTiet through LoadCayDMChiTiet. The detail-type
        /// variants below take a MaAo string instead of an entity.
        /// </summary>
        public IList<DM_ChiTiet> GetDMCayThuMuc(DM_ChiTiet ct, DMS_NhomChiTiet nhomChiTiet)
        {
            DM_ChiTietDao<DM_ChiTiet> dao = new DM_ChiTietDao<DM_ChiTiet>(normalSession, null);
            return dao.LoadCayDMChiTiet(ct, nhomChiTiet);
        }
        public IList<DM_ChiTietCongNo> GetDMCayThuMucCongNo(string MaAo, DMS_NhomChiTiet nhomChiTiet)
        {
            DM_ChiTietCongNoDao dao = new DM_ChiTietCongNoDao(normalSession, null);
            return dao.GetDMCayThuMucCongNo(MaAo, nhomChiTiet);
        }
        public IList<DM_ChiTietVatTu> GetDMCayThuMucVatTu(string MaAo, DMS_NhomChiTiet nhomChiTiet)
        {
            DM_ChiTietVatTuDao dao = new DM_ChiTietVatTuDao(normalSession, null);
            return dao.GetDMCayThuMucVatTu(MaAo, nhomChiTiet);
        }
        public IList<DM_ChiTietTaiSan> GetDMCayThuMucTaiSan(string MaAo, DMS_NhomChiTiet nhomChiTiet)
        {
            DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession, null);
            return dao.GetDMCayThuMucTaiSan(MaAo, nhomChiTiet);
        }
        public IList<DM_ChiTietHopDong> GetDMCayThuMucHopDong(string MaAo, DMS_NhomChiTiet nhomChiTiet)
        {
            DM_ChiTietHopDongDao dao = new DM_ChiTietHopDongDao(normalSession, null);
            return dao.GetDMCayThuMucHopDong(MaAo, nhomChiTiet);
        }
        public IList<DM_ChiTietLai> GetDMCayThuMucLai(string MaAo, DMS_NhomChiTiet nhomChiTiet)
        {
            DM_ChiTietLaiDao dao = new DM_ChiTietLaiDao(normalSession, null);
            return dao.GetDMCayThuMucLai(MaAo, nhomChiTiet);
        }

        /// <summary>
        /// Each ...DVMaAo method passes one entity of its type to the matching DAO and returns that
        /// DAO's list.
        /// </summary>
        public IList<DM_ChiTietCongNo> GetDMChitietcongnoDVMaAo(DM_ChiTietCongNo ctcn)
        {
            DM_ChiTietCongNoDao dao = new DM_ChiTietCongNoDao(normalSession, null);
            return dao.GetDMChitietcongnoDVMaAo(ctcn);
        }
        public IList<DM_ChiTiet> GetDMChitietDVMaAo(DM_ChiTiet ct)
        {
            DM_ChiTietDao<DM_ChiTiet> dao = new DM_ChiTietDao<DM_ChiTiet>(normalSession, null);
            return dao.GetDMChitietDVMaAo(ct);
        }
        public IList<DM_ChiTietHopDong> GetDMChitiethopdongDVMaAo(DM_ChiTietHopDong hd)
        {
            DM_ChiTietHopDongDao dao = new DM_ChiTietHopDongDao(normalSession, null);
            return dao.GetDMChitiethopdongDVMaAo(hd);
        }
        public IList<DM_ChiTietLai> GetDMChitietlaiDVMaAo(DM_ChiTietLai lai)
        {
            DM_ChiTietLaiDao dao = new DM_ChiTietLaiDao(normalSession, null);
            return dao.GetDMChitietLaiDVMaAo(lai);
        }
        public IList<DM_ChiTietTaiSan> GetDMChitiettaisanDVMaAo(DM_ChiTietTaiSan lai)
        {
            DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession, null);
            return dao.GetDMChitiettaisanDVMaAo(lai);
        }
        public IList<DM_ChiTietVatTu> GetDMChitietvattuDVMaAo(DM_ChiTietVatTu vt)
        {
            DM_ChiTietVatTuDao dao = new DM_ChiTietVatTuDao(normalSession, null);
            return dao.GetDMChitietvattuDVMaAo(vt);
        }

        /// <summary>
        /// Saving is left to the DAO. The presenter starts no transaction and does not flush, so
        /// when the write reaches the database depends on the DAO. The five SaveRow... methods
        /// below work the same way.
        /// </summary>
        public void SaveRow(DM_ChiTiet item)
        {
            DM_ChiTietDao<DM_ChiTiet> ctR = new DM_ChiTietDao<DM_ChiTiet>(normalSession, null);
            ctR.SaveRow(item);
        }

        public void SaveRowChiTietCongNo(DM_ChiTietCongNo item)
        {
            DM_ChiTietCongNoDao ctdao = new DM_ChiTietCongNoDao(normalSession, null);
            ctdao.SaveRowChiTietCongNo(item);
        }

        public void SaveRowChiTietVatTu(DM_ChiTietVatTu item)
        {
            DM_ChiTietVatTuDao ctdao = new DM_ChiTietVatTuDao(normalSession, null);
            ctdao.SaveRowChiTietVatTu(item);
        }

        public void SaveRowChiTietTaiSan(DM_ChiTietTaiSan item)
        {
            DM_ChiTietTaiSanDao ctdao = new DM_ChiTietTaiSanDao(normalSession, null);
            ctdao.SaveRowChiTietTaiSan(item);
        }

        public void SaveRowChiTietHopDong(DM_ChiTietHopDong item)
        {
            DM_ChiTietHopDongDao ctdao = new DM_ChiTietHopDongDao(normalSession, null);
            ctdao.SaveRowChiTietHopDong(item);
        }

        public void SaveRowChiTietLai(DM_ChiTietLai item)
        {
            DM_ChiTietLaiDao ctdao = new DM_ChiTietLaiDao(normalSession, null);
            ctdao.SaveRowChiTietLai(item);
        }


        /// <summary>
        /// The DAO's delete runs inside a transaction on the shared session. Commit is reached only
        /// if DeleteDanhMuc returns normally. If it throws, the using block disposes the
        /// uncommitted transaction, which rolls it back. The five detail-type deletes below follow
        /// the same pattern.
        /// </summary>
        public void DeleteDanhMuc(DM_ChiTiet ct)
        {
            using (ITransaction trans = normalSession.BeginTransaction())
            {
                DM_ChiTietDao<DM_ChiTiet> ctdao = new DM_ChiTietDao<DM_ChiTiet>(normalSession, null);
                ctdao.DeleteDanhMuc(ct);
                trans.Commit();
            }
        }

        public void DeleteDMChiTietCongNo(DM_ChiTietCongNo ctcn)
        {
            using (ITransaction trans = normalSession.BeginTransaction())
            {
                DM_ChiTietCongNoDao ctdao = new DM_ChiTietCongNoDao(normalSession, null);
                ctdao.DeleteDMChiTietCN(ctcn);
                trans.Commit();
            }
        }
        public void DeleteDMChiTietVatTu(DM_ChiTietVatTu ctvt)
        {
            using (ITransaction trans = normalSession.BeginTransaction())
            {
                DM_ChiTietVatTuDao ctdao = new DM_ChiTietVatTuDao(normalSession, null);
                ctdao.DeleteDMChiTietVatTu(ctvt);
                trans.Commit();
            }
        }
        public void DeleteDMChiTietTaiSan(DM_ChiTietTaiSan ctts)
        {
            using (ITransaction trans = normalSession.BeginTransaction())
            {
                DM_ChiTietTaiSanDao ctdao = new DM_ChiTietTaiSanDao(normalSession, null);
                ctdao.DeleteDMChiTietTaiSan(ctts);
                trans.Commit();
            }
        }
        public void DeleteDMChiTietHopDong(DM_ChiTietHopDong cthd)
        {
            using (ITransaction trans = normalSession.BeginTransaction())
            {
                DM_ChiTietHopDongDao ctdao = new DM_ChiTietHopDongDao(normalSession, null);
                ctdao.DeleteDMChiTietHopDong(cthd);
                trans.Commit();
            }
        }
        public void DeleteChiTietLai(DM_ChiTietLai ctl)
        {
            using (ITransaction trans = normalSession.BeginTransaction())
            {
                DM_ChiTietLaiDao ctdao = new DM_ChiTietLaiDao(normalSession, null);
                ctdao.DeleteDMChiTietLai(ctl);
                trans.Commit();
            }
        }

        /// <summary>
        /// Returns the pricing-method list from its DAO with no filter.
        /// </summary>
        public IList<DMS_TinhGia> GetTinhGia()
        {
            DMS_TinhGiaDao tgdao = new DMS_TinhGiaDao(normalSession, null);
            return tgdao.GetTinhGia();
        }
        /// <summary>
        /// Returns a List rather than an IList, matching what GetAllUnit gives back.
        /// </summary>
        public List<DM_DVT> GetAllDVT()
        {
            DM_DVTDao dvtdao = new DM_DVTDao(normalSession, null);
            return dvtdao.GetAllUnit();
        }
        /// <summary>
        /// Reads the group list through DMS_NhomChiTietDao.ListFetchAccount and returns it
        /// unchanged.
        /// </summary>
        public IList<DMS_NhomChiTiet> ListFetchAccount()
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
            return dao.ListFetchAccount();
        }
        /// <summary>
        /// Looks up the TB_ChiTiet linked to a DM_ChiTiet ID through TB_ChiTietDao. What comes back
        /// when no row matches depends on the DAO.
        /// </summary>
        public TB_ChiTiet GetTB_ChiTietTheoIDDanhMuc(Guid id)
        {
            TB_ChiTietDao dao = new TB_ChiTietDao(normalSession, null);
            return dao.GetTB_ChiTietTheoIDDanhMuc(id);
        }
        /// <summary>
        /// Goes through the DAO's own query by ID instead of ISession.Get like GetChiTiet, so what
        /// it returns for a missing ID depends on the DAO.
        /// </summary>
        public DM_ChiTiet getDanhMucTheoID(Guid id)
        {
            DM_ChiTietDao<DM_ChiTiet> dao = new DM_ChiTietDao<DM_ChiTiet>(normalSession, null);
            return dao.getDanhMucTheoID(id);
        }
    }
}
