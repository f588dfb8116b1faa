using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_HistoryDataDao : BaseDao<TB_HistoryBackup>
    {
        public TB_HistoryDataDao(ISession session) : base(session) { }
        public TB_HistoryDataDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The Loai of a backup entry and of a restore entry.</summary>
        public const int Backup = 0;
        public const int Restore = 1;

        /// <summary>The backups, newest first.</summary>
        public List<TB_HistoryBackup> GetAllData()
        {
            return ListByLoai(Backup);
        }

        /// <summary>The restores, newest first.</summary>
        public List<TB_HistoryBackup> GetAllRestore()
        {
            return ListByLoai(Restore);
        }

        /// <summary>Saves the entry and returns the list it belongs to: the backups or the restores.</summary>
        public override List<TB_HistoryBackup> SaveRow(TB_HistoryBackup item)
        {
            Write(() => Store(item));
            return ListByLoai(item.Loai);
        }

        private List<TB_HistoryBackup> ListByLoai(int loai)
        {
            return new List<TB_HistoryBackup>(session.CreateQuery("from TB_HistoryBackup where Loai = :loai order by Ngay desc").SetInt32("loai", loai).List<TB_HistoryBackup>());
        }
    }
}
