/*
 * Connects callers to DMS_NhomChiTiet storage. The constructor takes a regular and a stateless
 * session from SupportMethod, and each method builds a DMS_NhomChiTietDao over them to save one
 * row or to list details.
 */
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using Daldadex.DAL;
using NHibernate;

namespace Daldadex.MVP
{
  /// <summary>
  /// Summary description for EntireDetailPresenter
  /// </summary>
  public class EntireDetailPresenter
  {
    #region properties

    private ISession normalSession;
    private IStatelessSession stateSession;
    /// <summary>
    /// Declared but never assigned or read.
    /// </summary>
    private IListItem _view;
    private TB_ChungTu _model;

    #endregion properties

    #region constructor

    public EntireDetailPresenter()
    {
      normalSession = SupportMethod.OpenISession();
      stateSession = SupportMethod.OpenSSession();
    }

    #endregion constructor

    #region methods

    public void SaveRow(DMS_NhomChiTiet item)
    {
      // Saving is the only path here that hands the stateless session to the DAO as well.
      DMS_NhomChiTietDao itemDao = new DMS_NhomChiTietDao(normalSession, stateSession);
      itemDao.SaveRow(item);
    }

    public IList<DMS_NhomChiTiet> ListDetail()
    {
      DMS_NhomChiTietDao itemDao = new DMS_NhomChiTietDao(normalSession);
      return itemDao.ListFetchAccount();
    }

    #endregion methods
  }
}
