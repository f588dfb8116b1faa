/*
 * Handles user records for a users view: it lists, saves, looks up and deletes TB_User rows,
 * checks logins and system users, counts users online, and reads unit (DM_DonVi) data. The
 * constructor opens the sessions that every DAO built later depends on. Several checks return 0
 * when the DAO finds a match and 1 when it finds none. A pair of methods converts strings to and
 * from Base64 over UTF-16 bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Daldadex.Common.Entity;
using NHibernate;
using Daldadex.DAL;
using Daldadex.Common.Utils;
using System.Data;

namespace Daldadex.MVP
{
   public class UsersListPresenter
    {
        private ISession m_NormalSession;
        private IStatelessSession m_StateSession;

        private IUsersList _view;
        private TB_User _model;

        /// <summary>
        /// OpenSession must run here before anything else, because every method builds its DAO on
        /// the sessions it sets.
        /// </summary>
        public UsersListPresenter(IUsersList view, TB_User model)
        {
            this._view = view;
            this._model = model;
            this.OpenSession();
        }


         /// <summary>
         /// Open session nhibernate
         /// </summary>
        private void OpenSession()
        {
            m_NormalSession = SupportMethod.OpenISession();
            m_StateSession = SupportMethod.OpenSSession();
        }
       /// <summary>
       /// get all Tb_User for view
       /// </summary>
       /// <returns> List<TB_User> </returns>
        public List<TB_User> GetAllUsers()
        {
            TB_UserDao userdao = new TB_UserDao(m_NormalSession, m_StateSession);
            return userdao.GetAll();
        }


        /// <summary>
        /// Passes both sessions to the DAO and returns the list its SaveRow returns.
        /// </summary>
        public IList<TB_User> SaveRow(TB_User item)
        {
            TB_UserDao tb_userdao = new TB_UserDao(m_NormalSession, m_StateSession);

            return tb_userdao.SaveRow(item);
        }

        public IList<TB_User> listUser(string ma , Guid ID)
        {
            TB_UserDao tb_userdao = new TB_UserDao(m_NormalSession, null);

            return tb_userdao.GetUserByMa(ma ,ID);
        }

        /// <summary>
        /// Deletes by user.IDUser inside a transaction; a throw skips Commit and disposal rolls it
        /// back.
        /// </summary>
        public void DeleteItem(TB_User user)
        {
            TB_UserDao userdao = new TB_UserDao(m_NormalSession, null);

            using (ITransaction trans=m_NormalSession.BeginTransaction())
            {
                userdao.DeleteByIdUser(user.IDUser);
                trans.Commit();

            }
        }
        /// <summary>
        /// Returns 0 when IExistGenerate finds at least one row and 1 when it finds none, so 0
        /// means the user exists.
        /// </summary>
        public int isExist(TB_User tk)
        {
            TB_UserDao userdao = new TB_UserDao(m_NormalSession, null);
           
                if (userdao.IExistGenerate(tk).Count > 0)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
        }

        /// <summary>
        /// Same convention: 0 when IsystemUser returns any row for the name, 1 otherwise.
        /// </summary>
        public int IsSystemUser(string name)
        {
            TB_UserDao userdao = new TB_UserDao(m_NormalSession, null);

            if (userdao.IsystemUser(name).Count > 0)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }


        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian, two bytes per character: "A" becomes bytes 41
        /// 00, which encode to "QQA=".
        /// </summary>
        public string EncodeStringToBase64(string src)
        {
            byte[] encbuff = System.Text.Encoding.Unicode.GetBytes(src);
            return Convert.ToBase64String(encbuff);
        }

        /// <summary>
        /// FromBase64String throws FormatException on malformed input. The bytes are read back as
        /// UTF-16, so only text encoded the same way as in EncodeStringToBase64 comes back
        /// unchanged.
        /// </summary>
        public string DecodeBase64ToString(string src)
        {
            byte[] decbuff = Convert.FromBase64String(src);
            return Encoding.Unicode.GetString(decbuff);
        }

        public int NumberOnline()
        {
            // Counts users whose DATEONLINE plus one minute is later than the current time, that
            // is, whose stamp falls within the last minute: a stamp of 10:00:30 checked at
            // 10:01:10 gives 10:01:30, so that user is counted.
            String sqlstring = "select count(IDUSER) from TB_USER where dateadd (1 MINUTE  to DATEONLINE) > CURRENT_TIMESTAMP";


            // UniqueResult returns the single scalar, and Convert.ToInt32 turns the database's
            // count type into an int.
            return Convert.ToInt32(m_NormalSession.CreateSQLQuery(sqlstring).UniqueResult());
        }

        /// <summary>
        /// Returns 0 when CheckLoginAdmin returns any row for the name and password, and 1
        /// otherwise.
        /// </summary>
        public int CheckLogin(string name, string pass)
        {
            TB_UserDao userdao = new TB_UserDao(m_NormalSession, null);
            if (userdao.CheckLoginAdmin(name, pass).Count > 0)
            {

                return 0;
            }
            else
            {

                return 1;
            }
        }




        public IList<DM_DonVi> GetNameDonVi()
        {
            TB_UserDao userdao = new TB_UserDao(m_NormalSession, null);
            return userdao.GetNameDonVi();
        }

        /// <summary>
        /// Returns element 0 of the rows matching the name, so the caller must expect at least one
        /// match.
        /// </summary>
        public DM_DonVi GetDataDonVi(string ten)
        {
            TB_UserDao userdao = new TB_UserDao(m_NormalSession, null);
            return userdao.DataDonVi(ten)[0];
        }

        public DM_DonViChiTiet GetDonViChiTietDuaVaoMa(String Ma)
        {
            DM_DonViChiTietDao dv = new DM_DonViChiTietDao(m_NormalSession, null);
            return dv.GetDonViChiTietDuaVaoMa(Ma);
        }


        /// <summary>
        /// Takes a code string and passes it to GetDonViTuyChonDuaVaoID, returning every matching
        /// option row.
        /// </summary>
        public IList<DM_DonViTuyChon> GetDonViTuyChonDuaVaoMa(string Ma)
        {
            DM_DonViTuyChonDao dvtc = new DM_DonViTuyChonDao(m_NormalSession, null);
            return dvtc.GetDonViTuyChonDuaVaoID(Ma);
        
        }
    }
}
