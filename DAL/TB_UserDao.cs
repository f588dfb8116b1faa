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

        /// <summary>The users with this code other than the one with this ID.</summary>
        public IList<TB_User> GetUserByMa(string ma, Guid id)
        {
            return session.CreateQuery("from TB_User where Ma = :ma and IDUser <> :id")
                .SetString("ma", ma).SetGuid("id", id).List<TB_User>();
        }

        public void DeleteByIdUser(Guid id)
        {
            DeleteById(id);
        }

        /// <summary>The users with the code of this one.</summary>
        public IList<TB_User> IExistGenerate(TB_User user)
        {
            return CheckExist(user.Ma);
        }

        public IList<TB_User> IsystemUser(string name)
        {
            return session.CreateQuery("from TB_User where Ma = :ma and IsSystem = :system")
                .SetString("ma", name).SetBoolean("system", true).List<TB_User>();
        }

        /// <summary>The users with this name and this stored password.</summary>
        public IList<TB_User> CheckLoginAdmin(string name, string pass)
        {
            return session.CreateQuery("from TB_User where Ma = :ma and MatKhau = :pass")
                .SetString("ma", name).SetString("pass", pass).List<TB_User>();
        }

        public IList<TB_User> CheckExist(string name)
        {
            return session.CreateQuery("from TB_User where Ma = :ma").SetString("ma", name).List<TB_User>();
        }

        public void DeleteAll()
        {
            Write(() => session.CreateQuery("delete from TB_User").ExecuteUpdate());
        }

        public IList<DM_DonVi> GetNameDonVi()
        {
            return session.CreateQuery("from DM_DonVi order by Ten").List<DM_DonVi>();
        }

        public IList<DM_DonVi> DataDonVi(string ten)
        {
            return session.CreateQuery("from DM_DonVi where Ten = :ten").SetString("ten", ten).List<DM_DonVi>();
        }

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
