/*
 * Exposes the DMS_NhomType records to callers: one ISession is taken from SupportMethod when the
 * object is built, and each call wraps it in a fresh DMS_NhomTypeDao.
 */
using System.Collections.Generic;
using NHibernate;
using Daldadex.Common.Utils;
using Daldadex.DAL;
using Daldadex.Common.Entity;

namespace Daldadex.MVP
{
   public class Class1
    {
        #region Properties
        private ISession normalSession;

        #endregion
       #region Constructors
       public Class1()
        {
            normalSession = SupportMethod.OpenISession();

        }
       #endregion

       #region Method
        public IList<DMS_NhomType> GetAllNhomtype()
        {
            DMS_NhomTypeDao itemDao = new DMS_NhomTypeDao(normalSession);
            return itemDao.GetAll();
        }
       #endregion
    }
}
