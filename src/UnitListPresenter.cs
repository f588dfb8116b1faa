/*
 * Handles a list of units (DM_DVT): it loads all of them or those matching a name, saves a row,
 * looks up rows by code and ID, and deletes by ID. Both constructors open a normal and a stateless
 * session, and each method builds a new DM_DVTDao over them. Only SaveRow hands the stateless
 * session to the DAO.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using NHibernate;
using Daldadex.DAL;

namespace Daldadex.MVP
{
    public class UnitListPresenter
    {
        private ISession normalSession;
        private IStatelessSession stateSession;

        private IUnitList _view;
        private DM_DonVi _model;


        /// <summary>
        /// This constructor opens only the sessions and leaves _view and _model null.
        /// </summary>
        public UnitListPresenter()
        {
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
        }
        public UnitListPresenter(IUnitList view, DM_DonVi model)
        {
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
            this._view = view;
            this._model = model;         
        }
        public List<DM_DVT> GetAllDVT()
        {
            DM_DVTDao _DVTdao = new DM_DVTDao(normalSession,null);
            return _DVTdao.GetAllUnit();

        }
        /// <summary>
        /// Returns the list that the DAO's SaveRow gives back. This is the one call here that
        /// passes the stateless session as well.
        /// </summary>
        public IList<DM_DVT> SaveRow(DM_DVT item)
        {
            DM_DVTDao DVTdao = new DM_DVTDao(normalSession, stateSession);
            return DVTdao.SaveRow(item);
        }
        /// <summary>
        /// Calls CountDVTByMa with the code and an ID, but returns the matching rows rather than a
        /// number; the caller decides what their presence means.
        /// </summary>
        public IList<DM_DVT> listDVT(string ma , Guid ID)
        {
            DM_DVTDao DVTdao = new DM_DVTDao(normalSession, null);
            return DVTdao.CountDVTByMa(ma,ID);
        }

        /// <summary>
        /// Deletes by dvt.ID only, so the other fields of the passed object are ignored. A throw
        /// skips Commit, and disposal rolls the delete back.
        /// </summary>
        public void DeleteItem(DM_DVT dvt)
        {
            DM_DVTDao DVTdao = new DM_DVTDao(normalSession, null);
            using(ITransaction trans=normalSession.BeginTransaction())
            {
              DVTdao.DeleteDVTById(dvt.ID);
              trans.Commit();
            }
        }
        public List<DM_DVT> GetDVTByTen(string ten)
        {
            DM_DVTDao _DVTdao = new DM_DVTDao(normalSession, null);
            return _DVTdao.GetDataByTen(ten);
        }
    }
}
