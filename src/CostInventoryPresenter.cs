/*
 * Feeds a cost and inventory screen by passing every call to a DAO or to TypeCostInventoryBLL, all
 * built on the ISession opened in the constructor. The read methods return accounts (DM_TaiKhoan),
 * detail groups and their entries, and DM_VatTuXuatModel sums over a date range. The write methods
 * pass the caller's quantities, amounts, dates and an optional Kho entry to matching BLL update
 * methods. No method opens a transaction, so when changes are committed is decided in the BLL and
 * DAO layers.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;
using Daldadex.Common.Utils;
using Daldadex.DAL;
using Daldadex.BLL;

namespace Daldadex.MVP
{
    public class CostInventoryPresenter
    {


        private ISession normalSession;
        private IStatelessSession stateSession;


        public CostInventoryPresenter()
        {
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
        }
        /// <summary>
        /// Both this method and ListKhoHang take an account and ask the same DAO for a group list;
        /// they differ only in the query used (GetListDetail or GetListKho).
        /// </summary>
        public IList<DMS_NhomChiTiet> ListObjectGroup(DM_TaiKhoan tk)
        {
            DMS_NhomChiTietDao NCTDao = new DMS_NhomChiTietDao(normalSession, null);
            return NCTDao.GetListDetail(tk);
        }
        public IList<DMS_NhomChiTiet> ListKhoHang(DM_TaiKhoan tk)
        {
            DMS_NhomChiTietDao NCTDao = new DMS_NhomChiTietDao(normalSession, null);
            return NCTDao.GetListKho(tk);
        }


        public IList<DM_ChiTiet> ListDetail(DMS_NhomChiTiet nct)
        {
            DMS_NhomChiTietDao NCTDao = new DMS_NhomChiTietDao(normalSession, null);
            return NCTDao.ListObjectByGroup(nct);
           
        }

        /// <summary>
        /// ListAccount returns only what ListAccountDetail selects, while ListAccountAll below
        /// returns every DM_TaiKhoan through GetAll.
        /// </summary>
        public IList<DM_TaiKhoan> ListAccount()
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
            return dao.ListAccountDetail();
        }
        public IList<DM_TaiKhoan> ListAccountAll()
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
            return dao.GetAll();
        }
        public IList<DM_TaiKhoan> ListChild(DM_TaiKhoan tk)
        {
            DM_TaiKhoanDao DMTK = new DM_TaiKhoanDao(normalSession, null);
            return DMTK.ListChild(tk);
        }
        /// <summary>
        /// The date range, the code ma and the group ID go straight to SumPhatSinh; range bounds
        /// and their inclusivity are decided there.
        /// </summary>
        public List<DM_VatTuXuatModel> GetPhatSinh(DateTime fromDate, DateTime todate, String ma, Guid IDNhom)
        {
            TypeCostInventoryBLL tcibll = new TypeCostInventoryBLL(normalSession, null);
            return tcibll.SumPhatSinh(fromDate,todate,ma,IDNhom);
        }

        /// <summary>
        /// Same inputs as GetPhatSinh plus a DM_ChiTiet named IDKho, passed to SumVatTu instead of
        /// SumPhatSinh.
        /// </summary>
        public IList<DM_VatTuXuatModel> GetSumKhoHang(DateTime fromDate, DateTime todate, String ma, Guid IDNhom, DM_ChiTiet IDKho)
        {
            TypeCostInventoryBLL tcibll = new TypeCostInventoryBLL(normalSession, null);
            return tcibll.SumVatTu(fromDate, todate, ma, IDNhom, IDKho);

        }
        /// <summary>
        /// Each method named Theo Kho is the variant of its plain counterpart that also passes a
        /// Kho entry to the BLL; the plain UpDateGia and UpDateDinhKhoan take no Kho.
        /// </summary>
        public void UpDateGiaTheoKho(DM_TaiKhoan tk, DM_ChiTiet ct, Decimal Soluong, Decimal Sotien, DateTime fromdate, DateTime todate, DM_ChiTiet Kho)
        {
            TypeCostInventoryBLL tcibll = new TypeCostInventoryBLL(normalSession, null);
            tcibll.UpdateGiaTheoKho(tk, ct, Soluong, Sotien, fromdate, todate, Kho);
        }
        public void UpDateGia(DM_TaiKhoan tk, DM_ChiTiet ct, Decimal Soluong, Decimal Sotien, DateTime fromdate, DateTime todate)
        {
            TypeCostInventoryBLL tcibll = new TypeCostInventoryBLL(normalSession, null);
            tcibll.UpdateGia(tk, ct, Soluong, Sotien, fromdate, todate);
        }
        public void UpDateDinhKhoanTheoKho(DM_TaiKhoan tk,  DateTime fromdate, DateTime todate,DM_ChiTiet Kho)
        {
            TypeCostInventoryBLL tcibll = new TypeCostInventoryBLL(normalSession, null);
            tcibll.UpDateDinhKhoanTheoKho(tk,  fromdate, todate,Kho);
        }
        public void UpDateDinhKhoan(DM_TaiKhoan tk, DateTime fromdate, DateTime todate)
        {
            TypeCostInventoryBLL tcibll = new TypeCostInventoryBLL(normalSession, null);
            tcibll.UpDateDinhKhoan(tk, fromdate, todate);
        }

        public void UpDateTaiKhoanDU(DM_TaiKhoan tk, DMS_NhomChiTiet ct)
        {
            TypeCostInventoryBLL tcibll = new TypeCostInventoryBLL(normalSession, null);
            tcibll.UpdateTaiKhoanDU(tk,ct);
        }

        /// <summary>
        /// Takes the account as a plain string, unlike the other update methods, which take
        /// DM_TaiKhoan entities.
        /// </summary>
        public void UpDateChiTietRow(string tk)
        {
           TypeCostInventoryBLL tcibll = new TypeCostInventoryBLL(normalSession, null);
           tcibll.UpdateChiTietRow(tk);
        }
        /// <summary>
        /// GetDonViChiTietDuaVaoID runs twice: once for the count test and once to take element 0.
        /// When nothing matches Ma the method returns null, otherwise the first match.
        /// </summary>
        public DM_DonViChiTiet GetDonViChiTietDVMa(String Ma)
        {
            DM_DonViChiTietDao dvct = new DM_DonViChiTietDao(normalSession, null);
            if (dvct.GetDonViChiTietDuaVaoID(Ma).Count > 0)
                return dvct.GetDonViChiTietDuaVaoID(Ma)[0];
            else
                return null;
        }

        /// <summary>
        /// Saves the single entry through the DAO with no transaction opened here.
        /// </summary>
        public void SaveRowDonViChiTiet(DM_DonViChiTiet item)
        {
           DM_DonViChiTietDao dvct = new DM_DonViChiTietDao(normalSession, null);
            dvct.SaveRowDonViChiTiet(item);
       
        }

    }
}
