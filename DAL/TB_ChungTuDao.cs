using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_ChungTuDao : BaseDao<TB_ChungTu>
    {
        public TB_ChungTuDao(ISession session) : base(session) { }
        public TB_ChungTuDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The voucher with this ID, as a list (empty when there is none).</summary>
        public IList<TB_ChungTu> GetByIDChungTu(Guid id)
        {
            return session.CreateQuery("from TB_ChungTu where IDChungTu = :id").SetParameter("id", id).List<TB_ChungTu>();
        }
    }
}
