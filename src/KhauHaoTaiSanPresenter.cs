/*
 * Gathers the data access needed for asset depreciation work behind one object. The constructor
 * opens a regular and a stateless session through SupportMethod and keeps them for the object's
 * lifetime. Every method creates a new DAO over the regular session, passes its arguments on
 * unchanged and returns the DAO's result. Reads and saves made through one presenter instance
 * therefore all run in the same ISession. The class keeps no other state and needs no call order
 * beyond construction.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Utils;
using NHibernate;
using Daldadex.Common.Entity;
using Daldadex.DAL;

namespace Daldadex.MVP
{
    public class KhauHaoTaiSanPresenter
    {
        #region Properties
        /// <summary>
        /// Shared by every DAO this class builds; it is set once in the constructor and never
        /// replaced.
        /// </summary>
        private ISession normalSession;
        private IStatelessSession statelessSession;
        #endregion

        #region Constructors
        public KhauHaoTaiSanPresenter()
        {
            normalSession = SupportMethod.OpenISession();
            statelessSession = SupportMethod.OpenSSession();

        }
        #endregion

        #region Method
        public IList<DM_TaiKhoan> GetAllTaiKhoan()
        {
            DM_TaiKhoanDao itemDao = new DM_TaiKhoanDao(normalSession);
            return itemDao.GetAll();
        }
        /// <summary>
        /// Looks accounts up through DM_TaiKhoanDao but returns TB_DangKyTaiKhoan items; the string
        /// is passed straight to ListByTC.
        /// </summary>
        public IList<TB_DangKyTaiKhoan> ListAccount(string s)
        {
            DM_TaiKhoanDao accountDao = new DM_TaiKhoanDao(normalSession);
            return accountDao.ListByTC(s);
        }
        public IList<DM_TaiKhoanChiTiet> List()
        {
            DM_TaiKhoanChiTietDao itemDao = new DM_TaiKhoanChiTietDao(normalSession);
            return itemDao.ListAllFetch();
        }
        /// <summary>
        /// Returns a concrete List rather than an IList, so callers can use List members on the
        /// result directly.
        /// </summary>
        public List<DM_TaiKhoan> GetTaiKhoanDVTaiSan()
        {
            DM_TaiKhoanDao itemDao = new DM_TaiKhoanDao(normalSession);
            return itemDao.GetTaiKhoanDVTaiSan();
        }
        /// <summary>
        /// HeSo is passed on as-is; no range check happens here.
        /// </summary>
        public IList<TB_ChiTietRow> GetAllTB_ChiTietRowDVHeSo(int HeSo)
        {
            TB_ChiTietRowDao itemDao = new TB_ChiTietRowDao(normalSession);
            return itemDao.GetAllTB_ChiTietRowDVHeSo(HeSo);
        }
        /// <summary>
        /// Goes through TB_ChiTietRowDao even though the result is a list of TB_ChiTiet items keyed
        /// by the given row ID.
        /// </summary>
        public IList<TB_ChiTiet> GetTb_ChiTietDVIdRow(Guid IDrow)
        {
            TB_ChiTietRowDao itemDao = new TB_ChiTietRowDao(normalSession);
            return itemDao.GetTb_ChiTietDVIdRow(IDrow);
        }

        public DMS_NhomChiTiet LoadNhomDVDanhMucCon(Guid ID)
        {
            DMS_NhomChiTietDao itemDao = new DMS_NhomChiTietDao(normalSession);
            return itemDao.LoadNhomDVDanhMucCon(ID);
        }
        public IList<DMS_NhomChiTiet> LoadNhomDVTaiKhoan()
        {
            DMS_NhomChiTietDao itemDao = new DMS_NhomChiTietDao(normalSession);
            return itemDao.LoadNhomDVTaiKhoan();
        }
        public IList<TB_ChiTietRow> GetAllTB_ChiTietRowDVMaTK(string MaTaiKhoan)
        {
            TB_ChiTietRowDao itemDao = new TB_ChiTietRowDao(normalSession);
            return itemDao.GetAllTB_ChiTietRowDVMaTK(MaTaiKhoan);
        }
        public IList<TB_ChiTietRow> GetAllTB_ChiTietRowDVIDTK(Guid ID)
        {
            TB_ChiTietRowDao itemDao = new TB_ChiTietRowDao(normalSession);
            return itemDao.GetAllTB_ChiTietRowDVIDTK(ID);
        }
        /// <summary>
        /// Resolves a DM_LoaiChungTu by its code through TB_ChungTuDao, not through a DAO of its
        /// own.
        /// </summary>
        public DM_LoaiChungTu GetLoaiChungTuTheoMa(string Ma)
        {
            TB_ChungTuDao itemDao = new TB_ChungTuDao(normalSession);
            return itemDao.GetLoaiChungTuTheoMa(Ma);
        }

        /// <summary>
        /// Saves share the regular session with the reads above, so an item loaded through this
        /// presenter and then saved here stays in one session.
        /// </summary>
        public void SaveChungTu(TB_ChungTu item)
        {
            TB_ChungTuDao itemDao = new TB_ChungTuDao(normalSession);
            itemDao.SaveChungTu(item);
        }

        public DM_TaiKhoan GetDM_TaiKhoanTheoMa(string Ma)
        {
            DM_TaiKhoanDao itemDao = new DM_TaiKhoanDao(normalSession);
            return itemDao.GetDM_TaiKhoanTheoMa(Ma);
        }

        public DM_TaiKhoan GetDM_TaiKhoanTheoID(Guid ID)
        {
            DM_TaiKhoanDao itemDao = new DM_TaiKhoanDao(normalSession);
            return itemDao.GetDM_TaiKhoanTheoID(ID);
        }

        public void SaveDinhKhoan(TB_DinhKhoan item)
        {
            TB_DinhKhoanDao itemDao = new TB_DinhKhoanDao(normalSession);
            itemDao.SaveDinhKhoan(item);
        }

        public DM_ChiTietTaiSan getDMChiTietTaiSanByTypeID(Guid ID)
        {
            DM_ChiTietTaiSanDao itemDao = new DM_ChiTietTaiSanDao(normalSession);
            return itemDao.getDMChiTietTaiSanByTypeID(ID);
        }

        /// <summary>
        /// Returns a decimal straight from the DAO; what it yields when nothing matches is decided
        /// by TB_DinhKhoanDao.
        /// </summary>
        public decimal LoadTongTienMax(string Ma, int HeSo){
            TB_DinhKhoanDao itemDao = new TB_DinhKhoanDao(normalSession);
            return itemDao.LoadTongTienMax(Ma, HeSo);
        }
        /// <summary>
        /// Hands the whole list to TB_ChiTietRowDao.SaveAll in one call rather than saving row by
        /// row.
        /// </summary>
        public void SaVellListTB_ChiTietRow(IList<TB_ChiTietRow> listrow)
        {
            TB_ChiTietRowDao itemDao = new TB_ChiTietRowDao(normalSession);
            itemDao.SaveAll(listrow);
        }
        public DM_ChiTiet getDanhMucTheoID(Guid id)
        {
            // The generic DAO is closed over DM_ChiTiet here, so results come back typed as that
            // entity.
            DM_ChiTietDao<DM_ChiTiet> itemDao = new DM_ChiTietDao<DM_ChiTiet>(normalSession);
            return itemDao.getDanhMucTheoID(id);
        }
        public void SaveAllTB_ChiTiet(IList<TB_ChiTiet> items)
        {
            TB_ChiTietDao itemDao = new TB_ChiTietDao(normalSession);
            itemDao.SaveAllTB_ChiTiet(items);
        }
        /// <summary>
        /// TBS_TaiKhoanQuanLyKhauHao records are saved through the row DAO, not through a DAO named
        /// after them.
        /// </summary>
        public void SaveTKQuanLyKhauHao(TBS_TaiKhoanQuanLyKhauHao qlkh)
        {
            TB_ChiTietRowDao itemDao = new TB_ChiTietRowDao(normalSession);
            itemDao.SaveTKQuanLyKhauHao(qlkh);
        }
        public IList<TB_DinhKhoan> GetDinhKhoanDVIDTKHeSo(Guid idTaiKhoan, int HeSo)
        {
            TB_DinhKhoanDao itemDao = new TB_DinhKhoanDao(normalSession);
            return itemDao.GetDinhKhoanDVIDTKHeSo(idTaiKhoan, HeSo);
        }

        /// <summary>
        /// Takes the ID of the managing account and returns the rows the row DAO links to it.
        /// </summary>
        public IList<TB_ChiTietRow> GetTB_ChiTietRow(Guid IDTaiKhoanQuanLy)
        {
            TB_ChiTietRowDao itemDao = new TB_ChiTietRowDao(normalSession);
            return itemDao.GetTB_ChiTietRow(IDTaiKhoanQuanLy);
        }

        public IList<DM_ChiTietTaiSan> GetChiTietTaiSanKhauHao()
        {
            DM_ChiTietTaiSanDao itemDao = new DM_ChiTietTaiSanDao(normalSession);
            return itemDao.GetChiTietTaiSanKhauHao();
        }

        /// <summary>
        /// Loai is passed through to the asset DAO, which uses it to pick the configuration entries
        /// to return.
        /// </summary>
        public IList<DM_TaiSanCauHinh> GetTaiSanCauHinh(string Loai)
        {
            DM_ChiTietTaiSanDao itemDao = new DM_ChiTietTaiSanDao(normalSession);
            return itemDao.GetTaiSanCauHinh(Loai);
        }

        public IList<DM_ChiTiet> getDanhMucChiTiet()
        {
            DM_ChiTietDao<DM_ChiTiet> itemDao = new DM_ChiTietDao<DM_ChiTiet>(normalSession);
            return itemDao.getDanhMucChiTiet();
        }
   
	/// <summary>
	/// Unlike GetAllTB_ChiTietRowDVHeSo and the other filtered row queries, this one takes no
	/// filter argument.
	/// </summary>
	public IList<TB_ChiTietRow> GetAllTB_ChiTietRows()
        {
            TB_ChiTietRowDao itemDao = new TB_ChiTietRowDao(normalSession);
            return itemDao.GetAllTB_ChiTietRows();
        }	
	#endregion

    }
}
