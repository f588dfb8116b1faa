/*
 * Holds one NHibernate session per presenter and uses it to list the DM_ChiTiet entries that
 * belong to a detail group.
 */
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using Daldadex.Common.Utils;
using NHibernate;
using System.Collections;

namespace Daldadex.MVP
{
    public class ListItemPresenter
    {
        private NHibernate.ISession normalSession;
        private IListItem _view;
        private TB_ChungTu _model;

        System.Collections.Hashtable htDeterminant = new System.Collections.Hashtable();
        System.Collections.Hashtable htDetailRow = new System.Collections.Hashtable();


        public ListItemPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }
        public ListItemPresenter(IListItem view, TB_ChungTu model)
        {
            normalSession = SupportMethod.OpenISession();
            _view = view;
            _model = model;
        }

        public IList<DM_ChiTiet> ListNghiepVu(DMS_NhomChiTiet nhomCT)
        {
            DM_ChiTietDao<DM_ChiTiet> dao = new DM_ChiTietDao<DM_ChiTiet>(normalSession,null);
            // nhomCT must not be null, because its ID is read to filter the entries.
            return dao.HGetByIDNhom(nhomCT.ID);
        }
    }
}
