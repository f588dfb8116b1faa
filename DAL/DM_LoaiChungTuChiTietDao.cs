/*
 * Manages the links between voucher types and detail groups. It lists all groups, reads one
 * voucher type's links, and removes links one at a time or for a whole group. Deletes run as bulk
 * HQL inside Write, so they act on the database directly without loading the linked rows.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_LoaiChungTuChiTietDao : BaseDao<DM_LoaiChungTuChiTiet>
    {
        public DM_LoaiChungTuChiTietDao(ISession session) : base(session) { }
        public DM_LoaiChungTuChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>All detail groups.</summary>
        public List<DMS_NhomChiTiet> ListDM_ChiTiet()
        {
            // STT is the main sort key, so Ma only breaks ties between groups that share an STT.
            return new List<DMS_NhomChiTiet>(session.CreateQuery("from DMS_NhomChiTiet order by STT, Ma").List<DMS_NhomChiTiet>());
        }

        /// <summary>The detail-group links of a voucher type.</summary>
        public IList<DM_LoaiChungTuChiTiet> GetListCTChitet(DM_LoaiChungTu lct)
        {
            return session.CreateQuery("from DM_LoaiChungTuChiTiet where IDLoaiChungTu = :id").SetParameter("id", lct.ID).List<DM_LoaiChungTuChiTiet>();
        }

        /// <summary>Deletes one voucher-type/detail-group link by its ID.</summary>
        public void DeleteByIdDMChiTiet(Guid id)
        {
            Write(() => session.CreateQuery("delete from DM_LoaiChungTuChiTiet where ID = :id").SetParameter("id", id).ExecuteUpdate());
        }

        /// <summary>Removes the voucher-type links of the detail group ID.</summary>
        public void DeleteChungTuChiTiet(Guid ID)
        {
            // Removes every link of the group across all voucher types in one statement. When no
            // rows match, nothing happens and no error is raised.
            Write(() => session.CreateQuery("delete from DM_LoaiChungTuChiTiet c where c.IDNhomChiTiet = :id")
                .SetParameter("id", ID).ExecuteUpdate());
        }
    }
}
