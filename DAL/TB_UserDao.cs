using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_UserDao : BaseDao<TB_User>
    {
        public TB_UserDao(ISession session) : base(session) { }
        public TB_UserDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>
        /// Stamps the user with this code (Ma) as online now: UsersListPresenter.NumberOnline counts
        /// the users whose DateOnline is less than a minute old.
        /// </summary>
        public void UpdateOline(string username)
        {
            Write(() => session.CreateQuery("update TB_User u set u.DateOnline = :now where u.Ma = :ma")
                .SetParameter("now", DateTime.Now).SetParameter("ma", username).ExecuteUpdate());
        }
    }
}
