using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DMS_TuyChonDao : BaseDao<DMS_TuyChon>
    {
        public DMS_TuyChonDao(ISession session) : base(session) { }
        public DMS_TuyChonDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>Removes every option row stored under this key (the ID column, not IDTuyChon).</summary>
        public void DeleteById(string id)
        {
            Write(() => session.CreateQuery("delete from DMS_TuyChon t where t.ID = :id")
                .SetParameter("id", new Guid(id)).ExecuteUpdate());
        }

        /// <summary>The rows of the option set with this Guid, in their order.</summary>
        public List<DMS_TuyChon> GetOptionById(Guid id)
        {
            return new List<DMS_TuyChon>(session.CreateQuery("from DMS_TuyChon where ID = :id order by STT")
                .SetGuid("id", id).List<DMS_TuyChon>());
        }
    }
}
