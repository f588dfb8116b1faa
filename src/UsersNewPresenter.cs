/*
 * Manages users and the unit record: it saves units and users, checks whether a login name is
 * taken, deletes users and converts strings to and from Base64. All DAO calls share the session
 * opened by whichever constructor runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using Daldadex.Common.Utils;
using NHibernate;

namespace Daldadex.MVP
{
    public class UsersNewPresenter
    {
        ISession normalSession;

        /// <summary>
        /// _view and _model are set only by the two-argument constructor, so the parameterless
        /// constructor leaves both null.
        /// </summary>
        IUsersNew _view;

        DM_DonVi donvi;

        DM_DonVi _model;

        public UsersNewPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }

        public UsersNewPresenter(IUsersNew view, DM_DonVi model)
        {
            this._view = view;
            this._model = model;
            this.normalSession = SupportMethod.OpenISession();
        }

        public void SaveData(DM_DonVi donvi)
        {
            DM_DonViDao dao = new DM_DonViDao(normalSession, null);

            dao.SaveRow(donvi);
        }

        public IList<TB_User> SaveDataUser(TB_User user)
        {
            TB_UserDao dao = new TB_UserDao(normalSession, null);

            return dao.SaveRow(user);
        }

        public IList<TB_User> listuser(string ma, Guid id)
        {
            TB_UserDao dao = new TB_UserDao(normalSession, null);

            return dao.GetUserByMa(ma, id);
        }

        public string MaHoa(string str)
        {
            // Encodes the string as UTF-16 little-endian and then as Base64, so "A" becomes bytes
            // 41 00 and then "QQA=". MaHoaNguoc reverses both steps, so a round trip returns the
            // input.
            byte[] b = Encoding.Unicode.GetBytes(str);
            return Convert.ToBase64String(b);
        }

        public string MaHoaNguoc(string str)
        {
            // Throws FormatException when str is not valid Base64.
            byte[] b = Convert.FromBase64String(str);

            return Encoding.Unicode.GetString(b);
        }

        public int CheckLogin(string name)
        {
            TB_UserDao dao = new TB_UserDao(normalSession, null);

            // Returns 0 when the name already exists and 1 when it is free.
            if (dao.CheckExist(name).Count > 0)
            {
                return 0;
            }

            return 1;
        }

        public void DeleteTK(Guid id)
        {
            TB_UserDao dao = new TB_UserDao(normalSession, null);
            dao.DeleteByIdUser(id);
        }

        public void DeleteAll()
        {
            TB_UserDao dao = new TB_UserDao(normalSession, null);

            // Commit runs only if dao.DeleteAll returns normally; if it throws, the transaction is
            // disposed without committing.
            using (var tran = normalSession.BeginTransaction())
            {
                dao.DeleteAll();
                tran.Commit();
            }

        }

        public DM_DonVi GetDVbyMa()
        {
            DM_DonViDao dao = new DM_DonViDao(normalSession, null);
            // Only the first unit in the returned list is used, so at least one is expected.
            return dao.GetDonViByMa()[0];
        }
    }
}
