/*
 * Lists account properties and finds them by code, and removes TB_DangKyTaiKhoan registrations one
 * at a time or all of a property's at once with HQL bulk deletes run inside Write.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DMS_TinhChatTaiKhoanDao : BaseDao<DMS_TinhChatTaiKhoan>
    {
        public DMS_TinhChatTaiKhoanDao(ISession session) : base(session) { }
        public DMS_TinhChatTaiKhoanDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>Every account property, in code order.</summary>
        public List<DMS_TinhChatTaiKhoan> GetAllTCTaiKhoan()
        {
            return new List<DMS_TinhChatTaiKhoan>(session.CreateQuery("from DMS_TinhChatTaiKhoan order by Ma").List<DMS_TinhChatTaiKhoan>());
        }

        public IList<DMS_TinhChatTaiKhoan> listTCTKByMa(string ma)
        {
            // An exact match on Ma; the result can hold several rows, or none.
            return session.CreateQuery("from DMS_TinhChatTaiKhoan where Ma = :ma").SetString("ma", ma).List<DMS_TinhChatTaiKhoan>();
        }

        /// <summary>Deletes the account registration with this ID.</summary>
        public void DeleteByIDDangKy(Guid id)
        {
            // A bulk delete bypasses the session, so registrations it already holds stay in
            // memory; BaseDao.Store rechecks the row count for that case.
            Write(() => session.CreateQuery("delete from TB_DangKyTaiKhoan where ID = :id").SetGuid("id", id).ExecuteUpdate());
        }

        /// <summary>Deletes the account registrations of the property, not the property itself.</summary>
        public void DeleteDangKyByTinhChat(DMS_TinhChatTaiKhoan tctk)
        {
            // Matches on IDTinhChat equal to tctk.ID; the property row itself stays and needs a
            // separate Delete.
            Write(() => session.CreateQuery("delete from TB_DangKyTaiKhoan where IDTinhChat = :id").SetGuid("id", tctk.ID).ExecuteUpdate());
        }
    }
}
