/*
 * Reads and saves organization settings: the unit record, its detail record and its option
 * records. Records are looked up by code, by key, or all at once. The constructor opens one
 * ISession and one stateless session, and each method wraps the ISession in a new DAO, passing
 * null for the stateless one. The single-record getters share one shape: they run the DAO query,
 * and if it returned any rows they run it again and return the first; otherwise they return null.
 * The save methods each hand one entity to its DAO, with no transaction begun here.
 */
using Daldadex.Common.Entity;
using NHibernate;
using Daldadex.Common.Utils;
using Daldadex.DAL;
using System.Collections.Generic;

namespace Daldadex.MVP
{
    public class SystemPresenter
    {
        private ISession normalSession;
        private IStatelessSession statelessSession;

        public SystemPresenter()
        {
            //Open session to database
            normalSession = SupportMethod.OpenISession();
            statelessSession = SupportMethod.OpenSSession();

        }
        #region MaDonVi
        public DM_DonVi GetDonViDVMa(string Ma)
        {
            DM_DonViDao dao = new DM_DonViDao(normalSession, null);
            // Example: if GetDonViDuaVaoMa(Ma) yields two units, Count is 2, so the query runs a
            // second time and element 0 of that second result is returned. If there are no rows,
            // the method returns null instead of indexing an empty list.
            if (dao.GetDonViDuaVaoMa(Ma).Count > 0)
            {
                return dao.GetDonViDuaVaoMa(Ma)[0];
            }
            return null;
        }
        #endregion MaDonVi

        #region DiaChiDonVi
        public DM_DonViChiTiet GetDonViChiTietDVMa(string Ma)
        {
            DM_DonViChiTietDao dao = new DM_DonViChiTietDao(normalSession, null);
            // Uses the same count-then-refetch pattern as GetDonViDVMa, here over detail records,
            // and returns null when the query finds nothing.
            if (dao.GetDonViChiTietDuaVaoID(Ma).Count > 0)
            {
                return dao.GetDonViChiTietDuaVaoID(Ma)[0];
            }
            return null;
        }
        #endregion DiaChiDonVi

        #region DonViTuyChon
        public DM_DonViTuyChon GetDonViTuyChonDVMa(string Ma,string key)
        {
            DM_DonViTuyChonDao dao = new DM_DonViTuyChonDao(normalSession, null);
            // Ma and key are passed unchanged to both query calls; the method returns the first
            // row of the second result, or null when the first result is empty.
            if (dao.GetDonViTuyChonDuaVaoKey(Ma,key).Count > 0)
            {
                return dao.GetDonViTuyChonDuaVaoKey(Ma, key)[0];
            }
            return null;
        }
        #endregion DonViTuyChon

        #region GetDonViTuyChon
        public DM_DonViTuyChon GetDonViTuyChonDVKey(string key)
        {
            DM_DonViTuyChonDao dao = new DM_DonViTuyChonDao(normalSession, null);
            // Looks up by key alone, with no code; if several option rows come back, only the
            // first row of the second query is kept.
            if (dao.GetDonViTuyChonDVKey(key).Count > 0)
            {
                return dao.GetDonViTuyChonDVKey(key)[0];
            }
            return null;
        }
        #endregion GetDonViTuyChon

        #region GetDonViTuyChonTheoMaDV
        public IList<DM_DonViTuyChon> GetDonViTuyChonDuaVaoMaDV(string Ma)
        {
            DM_DonViTuyChonDao dao = new DM_DonViTuyChonDao(normalSession, null);
            // Returns the DAO's list as it is, without the count check and null fallback that the
            // single-record getters use.
            return dao.GetDonViTuyChonDVMaDV(Ma);
        }
        #endregion GetDonViTuyChonTheoMaDV

        #region System
        /// <summary>
        /// use Details
        /// </summary>
        /// <returns></returns>
        public IList<DM_DonVi> GetDonViAll()
        {
            DM_DonViDao dao = new DM_DonViDao(normalSession, null);
            return dao.GetDonViAll();
        }
        #endregion System

        #region ChiTietDonVi
        /// <summary>
        /// use Details
        /// </summary>
        /// <returns></returns>
        public IList<DM_DonViChiTiet> GetDonViChiTietAll()
        {
            DM_DonViChiTietDao dao = new DM_DonViChiTietDao(normalSession, null);
            return dao.GetDonViChiTietAll();
        }
        #endregion ChiTietDonVi

        #region TuyChon
        /// <summary>
        /// use Details
        /// </summary>
        /// <returns></returns>
        public IList<DM_DonViTuyChon> GetDonViTuyChonAll()
        {
            DM_DonViTuyChonDao dao = new DM_DonViTuyChonDao(normalSession, null);
            return dao.GetDonViTuyChonAll();
        }
        #endregion TuyChon
        public void SaveRow(DM_DonVi item)
        {
            DM_DonViDao dao = new DM_DonViDao(normalSession, null);
                dao.SaveRow(item);
        }
        public void SaveRowDonViChiTiet(DM_DonViChiTiet item)
        {
             DM_DonViChiTietDao dao = new DM_DonViChiTietDao(normalSession, null);
                dao.SaveRowDonViChiTiet(item);
        }
        public void SaveRowDonViTuyChon(DM_DonViTuyChon item)
        {
             DM_DonViTuyChonDao dao = new DM_DonViTuyChonDao(normalSession, null);
                dao.SaveRowDonViTuyChon(item);
        }

    }
}
