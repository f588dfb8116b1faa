using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_LoaiChungTuDao : BaseDao<DM_LoaiChungTu>
    {
        public DM_LoaiChungTuDao(ISession session) : base(session) { }
        public DM_LoaiChungTuDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The reports attached to the voucher type.</summary>
        public IList<DMS_ChungTuReport> ListDMSChungTuReport(DM_LoaiChungTu lct)
        {
            return session.CreateQuery("from DMS_ChungTuReport r where r.ID in (select l.IDReport from DM_LoaiChungTuReport l where l.IDLoaiChungTu = :loai) order by r.STT")
                .SetGuid("loai", lct.ID).List<DMS_ChungTuReport>();
        }

        /// <summary>The reports of this kind attached to the voucher type.</summary>
        public IList<DMS_ChungTuReport> ListReport(DM_LoaiChungTu lct, int loai)
        {
            return session.CreateQuery("from DMS_ChungTuReport r where r.Loai = :kind and r.ID in (select l.IDReport from DM_LoaiChungTuReport l where l.IDLoaiChungTu = :loai) order by r.STT")
                .SetInt32("kind", loai).SetGuid("loai", lct.ID).List<DMS_ChungTuReport>();
        }
    }
}
