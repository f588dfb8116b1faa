/*
 * Read-only lookups that load accounts, DMS_NhomChiTiet groups and the DM_ChiTiet objects in a
 * group. A single regular session is opened in the constructor and shared by every call. Each
 * method wraps it in a throwaway DAO with no stateless session, so entities loaded by earlier
 * calls stay cached in that session.
 */
using System.Collections.Generic;
using NHibernate;
using Daldadex.DAL;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
namespace Daldadex.MVP
{
    public  class GeneratedDetailAccountPresenter
    {

                private ISession normalSession;
                public GeneratedDetailAccountPresenter() {
                    this.normalSession = SupportMethod.OpenISession();
                }

                public IList<DM_TaiKhoan> ListAccount() {
                    DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
                    return dao.ListDetail();
                }

                public IList<DMS_NhomChiTiet> ListGroupObject() {
                    DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
                    return dao.GetAll();
                }

                /// <summary>
                /// Overload of ListGroupObject: it restricts the groups to the given accounts
                /// through the DAO's ListDetailByList instead of returning all groups.
                /// </summary>
                public IList<DMS_NhomChiTiet> ListGroupObject(IList<DM_TaiKhoan> ll)
                {
                    DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
                    return dao.ListDetailByList(ll);
                }

                public IList<DM_ChiTiet> ListDetail(DMS_NhomChiTiet nct) {
                    DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
                    return dao.ListObjectByGroup(nct);
                }

    }
}
