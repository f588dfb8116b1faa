/*
 * Loads and saves asset records, their depreciation rows and settings, and the vouchers posted for
 * depreciation. A regular session and a stateless session are opened in the constructor. Every
 * method builds its DAO with the regular session only. The ky and thang pairs passed to
 * ListKhauHao, Delete and UpdateTSKhauHao pick the same period, so a caller can clear a period,
 * recompute it and update its vouchers by calling them with matching values. None of the methods
 * here opens a transaction, so any transaction handling is left to the DAOs.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using Daldadex.DAL;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
namespace Daldadex.MVP
{
    public class ListTaiSanPresenter
    {
        private ISession normalSession;
        private IStatelessSession stateSession;
        public ListTaiSanPresenter()
        {
            this.normalSession = SupportMethod.OpenISession();
            this.stateSession = SupportMethod.OpenSSession();
        }
        //Tính khấu hao tài sản
        public IList<DM_TaiSanKhauHao> ListKhauHao(int ky, int thang, bool isNullCT)
        {
            // The isNullCT flag is passed through unchanged. It lets the DAO choose which assets
            // to include, alongside the ky and thang period.
            DM_ChiTietTaiSanDao dao=new DM_ChiTietTaiSanDao(normalSession,null);
            return dao.ListKhauHao(ky, thang, isNullCT);

        }
        public IList<DM_TaiKhoanChiTiet> List()
        {
            DM_TaiKhoanChiTietDao dao = new DM_TaiKhoanChiTietDao(normalSession, null);
            return dao.ListAllFetch();
        }

        public IList<DMS_NhomChiTiet> ListNhomCT()
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
            // The fixed argument 4 is passed straight to ListType, so this returns only the groups
            // that the DAO selects for that value.
            return dao.ListType(4);
        }
        public IList<DM_TaiSanKhauHao> ListTSKhauHao(DM_ChiTietTaiSan ts){
            DM_ChiTietTaiSanDao dao= new DM_ChiTietTaiSanDao(normalSession,null);
            return dao.ListTS(ts);
        }

        public IList<TB_DangKyTaiKhoan> ListAccount(string s)
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
            return dao.ListByTC(s);
        }

        public IList<DM_ChiTiet> ListDetail(string ss)
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
            return dao.ListChiTiet(ss);
        }

        public DMS_NhomChiTiet GetNhomCT(DMS_NhomChiTiet nct)
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
            // Returns the first DMS_NhomChiTiet found for nct, or null if none is found. The DAO
            // query runs twice on the non-empty path.
            if (dao.GetByIDNhomCT(nct).Count > 0)
            {
                return dao.GetByIDNhomCT(nct)[0];
            }
            return null;
        }

        public IList<DM_TaiSanKhauHao> ListTS(DM_ChiTietTaiSan nct)
        {
            DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession, null);
            return dao.ListTS(nct);
        }

       public IList<DM_ChiTietTaiSan> ListTaiSan(DMS_NhomChiTiet nct) {
            DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession, null);
            return dao.ListFetch(nct);
        }

       public void Save(DM_ChiTiet ct)
       {
           DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession, null);
           dao.SaveCT(ct);
       }

       /// <summary>
       /// SaveTaiSan and SaveTS make the same DAO call, so either one can be used.
       /// </summary>
       public void SaveTaiSan(DM_ChiTietTaiSan ts) {
            DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession, null);
            dao.SaveRowChiTietTaiSan(ts);
        }

        public void SaveTS(DM_ChiTietTaiSan ts)
        {
            DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession, null);
            dao.SaveRowChiTietTaiSan(ts);
        }

        public void SaveCauHinh(IList<DM_TaiSanCauHinh> ll) {
            DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession, null);
            dao.SaveCauHinh(ll);
        }

        public void SaveKhauHao(IList<DM_TaiSanKhauHao> ll) {
           DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession,null);
           dao.SaveKhaoHao(ll);
        }


        public void Delete(DM_ChiTietTaiSan ts)
        {
            DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession, null);
            dao.Delete(ts);
        }

        /// <summary>
        /// Removes depreciation data for one ky and thang period through the DAO. Pass the same
        /// values that were used for ListKhauHao when replacing that period.
        /// </summary>
        public void Delete( int ky,int thang)
        {
            DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession, null);
            dao.Delete(ky,thang);
        }

        //Lưu chứng từ khấu hao
        public void SaveChungTu(IList<TB_ChungTu> ct, IList<TB_DinhKhoan> tt, IList<TB_ChiTietRow> cr, IList<TB_ChiTiet> c)
        {
            // Saves in a fixed order: voucher headers, then entries, then detail rows, then
            // details, each through its own DAO on the shared session. There is no transaction
            // here, so if a later save throws, the earlier saves are not undone by this method.
            TB_ChungTuDao dao = new TB_ChungTuDao(normalSession, null);
            dao.SaveAll(ct);

            TB_DinhKhoanDao tkdao = new TB_DinhKhoanDao(normalSession, null);
            tkdao.SaveAll(tt);

            TB_ChiTietRowDao tcrDao = new TB_ChiTietRowDao(normalSession, null);
            tcrDao.SaveAll(cr);

            TB_ChiTietDao tctDao = new TB_ChiTietDao(normalSession, null);
            tctDao.SaveAll(c);
        }

        //Update chứng từ khấu hao
        public void UpdateTSKhauHao(TB_ChungTu ct, int ky, int thang) {
            TB_ChungTuDao dao = new TB_ChungTuDao(normalSession, null);
            // Applies the voucher ct to the depreciation rows of the given ky and thang period,
            // using the same period values as the rest of the depreciation flow.
            dao.UpdateTSKhauHao(ct, ky, thang);
        }

        //Lấy all chi tiết vào row chi tiết
        public IList<TB_ChiTietRow> GetAllTB_ChiTietRows()
        {
            TB_ChiTietRowDao dao = new TB_ChiTietRowDao(normalSession, null);
            return dao.GetAllTB_ChiTietRows();
        }

        //Lây tất cả tài sản tính khấu hao
        public IList<DM_ChiTietTaiSan> ListTaiSanPS(string TKQL, Guid IdNhom) {
            DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession, null);
            return dao.ListTaiSanPS( TKQL, IdNhom);
        }

        //Danh sách tài sản theo nhóm
        public IList<DM_ChiTietTaiSan> getDMChiTaiSan(DMS_NhomChiTiet nhomChiTiet)
        {
            DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession, null);
            return dao.getDMChiTaiSan(nhomChiTiet);
        }
    }
}
