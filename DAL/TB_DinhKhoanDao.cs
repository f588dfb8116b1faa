using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_DinhKhoanDao : BaseDao<TB_DinhKhoan>
    {
        public TB_DinhKhoanDao(ISession session) : base(session) { }
        public TB_DinhKhoanDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        public void SaveDinhKhoan(TB_DinhKhoan item)
        {
            Write(() => Store(item));
        }

        /// <summary>The total of the postings on side HeSo of the account with code Ma; 0 when there are none.</summary>
        public decimal LoadTongTienMax(string Ma, int HeSo)
        {
            object sum = session.CreateQuery("select sum(d.SoTien) from TB_DinhKhoan d where d.DM_TaiKhoan.Ma = :ma and d.HeSo = :heso")
                .SetParameter("ma", Ma).SetParameter("heso", HeSo).UniqueResult<object>();
            return sum == null ? 0 : Convert.ToDecimal(sum);
        }

        /// <summary>The postings on side HeSo of account idTaiKhoan.</summary>
        public IList<TB_DinhKhoan> GetDinhKhoanDVIDTKHeSo(Guid idTaiKhoan, int HeSo)
        {
            return session.CreateQuery("from TB_DinhKhoan d where d.DM_TaiKhoan.IDTaiKhoan = :id and d.HeSo = :heso")
                .SetParameter("id", idTaiKhoan).SetParameter("heso", HeSo).List<TB_DinhKhoan>();
        }
    }
}
