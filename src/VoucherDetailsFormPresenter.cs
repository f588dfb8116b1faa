/*
 * Backs the voucher detail form with unit, stock, group and FIFO cost lookups. The constructor
 * opens both a normal and a stateless session. DVT and ListDetailObject give both sessions to
 * their DAO, while the other methods pass only the normal one. CostMaterialFiFo hands its work to
 * CostFiFo instead of a DAO.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using NHibernate;
using Daldadex.Common.Utils;
using Daldadex.BLL;

namespace Daldadex.MVP
{
    public class VoucherDetailsFormPresenter
    {
        ISession normalSession;
        IStatelessSession statelessSession;

        public VoucherDetailsFormPresenter()
        {
            normalSession = SupportMethod.OpenISession();
            statelessSession = SupportMethod.OpenSSession();
        }

        public string DVT(Guid hhvt)
        {
            DM_ChiTietDao<DM_ChiTietVatTu> dao = new DM_ChiTietDao<DM_ChiTietVatTu>(normalSession, statelessSession);

            // Returns only the DVT field of the material whose ID is hhvt.
            return dao.GetObjectByID(hhvt).DVT;
        }

        public decimal TonKho(DM_ChiTiet kho, DM_ChiTiet hh)
        {
            TB_ChungTuDao dao = new TB_ChungTuDao(normalSession, null);

            // A null kho sends null as the warehouse argument. hh must be non-null in both
            // branches, because its ID is always read.
            if (kho == null)
            {
                return dao.TonKho(null, hh.ID.ToFireBird());
            }

            return dao.TonKho(kho.ID.ToFireBird(), hh.ID.ToFireBird());
        }

        public List<DM_ChiTiet> ListDetailObject(Guid idNhom)
        {
            DM_ChiTietDao<DM_ChiTiet> dao = new DM_ChiTietDao<DM_ChiTiet>(normalSession, statelessSession);

            return dao.HGetByIDNhom(idNhom);
        }

        public IList<DMS_NhomChiTiet> ListGroupByAccount(DM_TaiKhoan taiKhoan)
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);

            return dao.ListDetailByAccount(taiKhoan);
        }

        public DMS_NhomChiTiet GetNhomChiTiet(Guid n)
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);

            return dao.GetById(n, true);
        }

        public decimal CostMaterialFiFo(Guid wareHouse, Guid material, decimal quantity)
        {
            CostFiFo costFiFo = new CostFiFo(normalSession, null);

            // Passes warehouse, material and quantity straight through and returns the cost
            // computed by FiFoVoucher.
            return costFiFo.FiFoVoucher(wareHouse, material, quantity);
        }
    }
}
