/*
 * Reads the DM_DonVi record through DM_DonViDao on an NHibernate session opened at construction.
 * Each constructor also opens a stateless session, and the view-taking one keeps the view and
 * model it is given.
 */
using Daldadex.Common.Interface;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using Daldadex.DAL;
using NHibernate;

namespace Daldadex.MVP
{    
    public class AboutDaldadexPresenter
    {
        private ISession normalSession;
        private IStatelessSession stateSession;

        private IAboutDaldadex _view;
        private DM_DonVi _model;
           
        public AboutDaldadexPresenter()
        {
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
        }

        public AboutDaldadexPresenter(IAboutDaldadex view, DM_DonVi model)
        {
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
            this._view = view;
            this._model = model;
        }

        public DM_DonVi GetDonVi()
        {
            // The DAO gets only the ordinary session, with null for the stateless one, and no
            // transaction is started around this read.
            DM_DonViDao _Dao = new DM_DonViDao(normalSession, null);            
            return _Dao.getdonvi();
        }
    }
}
