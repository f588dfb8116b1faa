using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;
using System.Collections;
using System.Linq;

namespace Daldadex.DAL
{
    public class TB_ChiTietRowDao : BaseDao<TB_ChiTietRow>
    {
        public TB_ChiTietRowDao(ISession session) : base(session) { }
        public TB_ChiTietRowDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The detail rows on side HeSo.</summary>
        public IList<TB_ChiTietRow> GetAllTB_ChiTietRowDVHeSo(int HeSo)
        {
            return session.QueryOver<TB_ChiTietRow>().Where(x => x.HeSo == HeSo).List();
        }

        /// <summary>The items of one detail row.</summary>
        public IList<TB_ChiTiet> GetTb_ChiTietDVIdRow(Guid IDrow)
        {
            return session.CreateQuery("from TB_ChiTiet c where c.TB_ChiTietRow.IDChiTietRow = :id")
                .SetParameter("id", IDrow).List<TB_ChiTiet>();
        }

        /// <summary>The detail rows of the postings on the account with code MaTaiKhoan.</summary>
        public IList<TB_ChiTietRow> GetAllTB_ChiTietRowDVMaTK(string MaTaiKhoan)
        {
            return session.CreateQuery("from TB_ChiTietRow r where r.TB_DinhKhoan.DM_TaiKhoan.Ma = :ma")
                .SetParameter("ma", MaTaiKhoan).List<TB_ChiTietRow>();
        }

        /// <summary>The detail rows of the postings on account ID.</summary>
        public IList<TB_ChiTietRow> GetAllTB_ChiTietRowDVIDTK(Guid ID)
        {
            return session.CreateQuery("from TB_ChiTietRow r where r.TB_DinhKhoan.DM_TaiKhoan.IDTaiKhoan = :id")
                .SetParameter("id", ID).List<TB_ChiTietRow>();
        }

        public void SaveTKQuanLyKhauHao(TBS_TaiKhoanQuanLyKhauHao qlkh)
        {
            Write(() => Store(qlkh));
        }

        /// <summary>The detail rows of the postings on the managing account IDTaiKhoanQuanLy.</summary>
        public IList<TB_ChiTietRow> GetTB_ChiTietRow(Guid IDTaiKhoanQuanLy)
        {
            return GetAllTB_ChiTietRowDVIDTK(IDTaiKhoanQuanLy);
        }

        public IList<TB_ChiTietRow> GetAllTB_ChiTietRows()
        {
            return GetAll();
        }

        /// <summary>Deletes the row with its items and tax lines.</summary>
        public void DeleteByChiTietRow(Guid id)
        {
            Write(() =>
            {
                session.CreateQuery("delete from TB_ExtRow e where e.TB_ChiTietRow.IDChiTietRow = :id").SetGuid("id", id).ExecuteUpdate();
                session.CreateQuery("delete from TB_ChiTiet t where t.TB_ChiTietRow.IDChiTietRow = :id").SetGuid("id", id).ExecuteUpdate();
                session.CreateQuery("delete from TB_ChiTietRow r where r.IDChiTietRow = :id").SetGuid("id", id).ExecuteUpdate();
            });
        }

        /// <summary>The detail rows of a posting.</summary>
        public IList<TB_ChiTietRow> HGetByID(Guid idDinhKhoan)
        {
            return session.CreateQuery("from TB_ChiTietRow where TB_DinhKhoan.IDDinhKhoan = :id").SetGuid("id", idDinhKhoan).List<TB_ChiTietRow>();
        }

        /// <summary>Deletes the detail rows with these IDs, with their detail items and tax lines.</summary>
        public void DeleteCTRow(ArrayList listRow)
        {
            if (listRow.Count == 0)
                return;
            List<Guid> ids = listRow.Cast<Guid>().ToList();
            Write(() =>
            {
                session.CreateQuery("delete TB_ChiTiet where TB_ChiTietRow.IDChiTietRow in (:ids)").SetParameterList("ids", ids, NHibernateUtil.Guid).ExecuteUpdate();
                session.CreateQuery("delete TB_ExtRow where TB_ChiTietRow.IDChiTietRow in (:ids)").SetParameterList("ids", ids, NHibernateUtil.Guid).ExecuteUpdate();
                session.CreateQuery("delete TB_ChiTietRow where IDChiTietRow in (:ids)").SetParameterList("ids", ids, NHibernateUtil.Guid).ExecuteUpdate();
            });
        }
    }
}
