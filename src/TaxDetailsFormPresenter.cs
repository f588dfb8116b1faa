/*
 * Supplies a tax-details form with lookups: unit for a material item, detail groups, detail
 * objects, extra rows and a single group by ID. The constructor opens a regular and a stateless
 * session, and each method creates a fresh DAO over them. Some DAOs get null in place of the
 * stateless session. No view or model is kept.
 */
using Daldadex.Common.Entity;
using System;
using System.Collections.Generic;
using Daldadex.DAL;
using Daldadex.Common;
using NHibernate;

namespace Daldadex.MVP
{
    public class TaxDetailsFormPresenter
    {
        private NHibernate.ISession normalSession;
        private NHibernate.IStatelessSession statelessSession;

        public TaxDetailsFormPresenter()
        {
            normalSession = Common.Utils.SupportMethod.OpenISession();
            statelessSession = Common.Utils.SupportMethod.OpenSSession();
        }

        public string DVT(Guid hhvt)
        {
            DM_ChiTietDao<DM_ChiTietVatTu> daoVatTu = new DM_ChiTietDao<DM_ChiTietVatTu>(normalSession, statelessSession);
            // Reads the DVT value from the DM_ChiTietVatTu that GetObjectByID returns for hhvt.
            return daoVatTu.GetObjectByID(hhvt).DVT;
        }

        /// <summary>
        /// lấy danh sách tài khoản có hiệu lực
        /// </summary>
        /// <returns></returns>
        public IList<DMS_NhomChiTiet> ListDetailAccount(string ms)
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
            // The string ms is passed as-is to ListTax for filtering.
            return dao.ListTax(ms);
        }

        public System.Collections.Generic.List<DM_ChiTiet> ListDetailObject(Guid idNhom)
        {
            DM_ChiTietDao<DM_ChiTiet> dao = new DM_ChiTietDao<DM_ChiTiet>(normalSession, statelessSession);
            // Unlike ListItemPresenter.ListNghiepVu, this takes the group ID directly and passes
            // the stateless session as well.
            return dao.HGetByIDNhom(idNhom);
        }
        public IList<DM_ChiTiet> ListDetail()
        {
            DM_ChiTietDao<DM_ChiTiet> dao = new DM_ChiTietDao<DM_ChiTiet>(normalSession, null);
            return dao.ListDetail();
        }
        public IList<TB_ExtRow> ListExt(string flag)
        {
            TB_ExtRowDao dao = new TB_ExtRowDao(normalSession,null);
            return dao.ListInput(flag);
        }
        public IList<DMS_NhomChiTiet> ListGroupByAccount(DM_TaiKhoan taiKhoan)
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
            // Returns the detail groups the DAO links to taiKhoan.
            return dao.ListDetailByAccount(taiKhoan);
        }

        public DMS_NhomChiTiet GetNhomChiTiet(Guid n)
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
            return dao.GetById(n,true);
        }
    }
}
