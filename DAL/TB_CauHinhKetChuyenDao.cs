/*
 * Lists the closing-transfer settings sorted by STT and deletes one by its Guid key. Both go
 * through the session and helpers inherited from BaseDao.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_CauHinhKetChuyenDao : BaseDao<TB_CauHinhKetChuyen>
    {
        public TB_CauHinhKetChuyenDao(ISession session) : base(session) { }
        public TB_CauHinhKetChuyenDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The closing-transfer settings, in their order.</summary>
        public IList<TB_CauHinhKetChuyen> GetAllKetChuyen()
        {
            // There is no filter, so every setting is returned. Rows with equal STT come back in
            // whatever order the database gives.
            return session.CreateQuery("from TB_CauHinhKetChuyen k order by k.STT").List<TB_CauHinhKetChuyen>();
        }

        public void DeleteKetChuyen(Guid id)
        {
            DeleteById(id);
        }
    }
}
