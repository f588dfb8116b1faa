/*
 * Reads and edits the pieces of a report layout through the inherited NHibernate session: columns,
 * cell values, cell definitions with their detail-group values, and the list of calculation
 * methods. A cell is addressed by a line id (IDChiTieu), a column id (IDCol) and a report code.
 * The two cell queries join lines and columns and require both to carry that report code. Saves
 * run Store inside a Write callback, and deletes pass a one-element array to HDelete.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TBS_TCReportColDao : BaseDao<TBS_TCReportCols>
    {
        public TBS_TCReportColDao(ISession session) : base(session) { }
        public TBS_TCReportColDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The columns of a report, in order.</summary>
        public IList<TBS_TCReportCols> GetReportReportCol(string maReport)
        {
            return session.CreateQuery("from TBS_TCReportCols where MaReport = :ma order by STT").SetParameter("ma", maReport).List<TBS_TCReportCols>();
        }

        /// <summary>The values of the line with this id.</summary>
        public IList<TBS_TCReportColValues> ReportChiTieuGroup(int idChiTieu)
        {
            // Only the line id is filtered, so values from every column of that line come back,
            // whatever report the columns belong to.
            return session.CreateQuery("from TBS_TCReportColValues where IDChiTieu = :id")
                .SetParameter("id", idChiTieu).List<TBS_TCReportColValues>();
        }

        /// <summary>The column with this id.</summary>
        public IList<TBS_TCReportCols> GetReportReportColDVIDCol(int idCol)
        {
            // Returns a list, so an unknown id gives an empty list instead of null.
            return session.CreateQuery("from TBS_TCReportCols where IDCol = :id").SetParameter("id", idCol).List<TBS_TCReportCols>();
        }

        public IList<TBS_TCReportColValues> GetallTBS_TCReportColValues()
        {
            return session.CreateQuery("from TBS_TCReportColValues").List<TBS_TCReportColValues>();
        }

        public IList<TBS_TCReportDefinitions> GetallTBS_TCReportDefinitions()
        {
            return session.CreateQuery("from TBS_TCReportDefinitions").List<TBS_TCReportDefinitions>();
        }

        public TBS_TCReportDefinitions GetallTBS_TCReportDefinition(Guid id)
        {
            // NHibernate's Get returns null when no definition has this key.
            return session.Get<TBS_TCReportDefinitions>(id);
        }

        /// <summary>The definitions of one cell: line idChiTieu, column idCol of the report.</summary>
        public IList<TBS_TCReportDefinitions> GetallTBS_TCReportDefinitions(int idChiTieu, int idCol, string maReport)
        {
            return session.CreateQuery("select d from TBS_TCReportDefinitions d, TBS_TCReportChiTieus c, TBS_TCReportCols k where d.IDChiTieu = c.IDChiTieu and d.IDCol = k.IDCol"
                + " and c.IDChiTieu = :ct and k.IDCol = :col and c.MaReport = :ma and k.MaReport = :ma")
                .SetParameter("ct", idChiTieu).SetParameter("col", idCol).SetParameter("ma", maReport).List<TBS_TCReportDefinitions>();
        }

        /// <summary>The calculation methods.</summary>
        public IList<TBS_TCCachTinh> GetDaTa()
        {
            // Sorted by Ma, so callers get the methods in code order.
            return session.CreateQuery("from TBS_TCCachTinh order by Ma").List<TBS_TCCachTinh>();
        }

        public void SaveRowTion(TBS_TCReportDefinitions item)
        {
            Write(() => Store(item));
        }

        public void Savelistrow(List<TBS_NCTColValue> list)
        {
            // Every item is stored within one Write callback. An empty list stores nothing.
            Write(() => { foreach (TBS_NCTColValue item in list) Store(item); });
        }

        /// <summary>The detail-group values of one definition row.</summary>
        public List<TBS_NCTColValue> GetDaTaNctColVaLue(Guid idRow)
        {
            // The IList from NHibernate is copied into a List<T> to match the declared return
            // type.
            return new List<TBS_NCTColValue>(session.CreateQuery("from TBS_NCTColValue where IDRow = :id").SetParameter("id", idRow).List<TBS_NCTColValue>());
        }

        public void DeleteNCTColValue(TBS_NCTColValue item)
        {
            // HDelete takes a collection, so the single item is wrapped in an array.
            HDelete(new[] { item });
        }

        /// <summary>The value of one cell: column idCol, line idChiTieu of the report; null when unset.</summary>
        public TBS_TCReportColValues GetTBS_TCReportColValuedvColRepCT(int idCol, int idChiTieu, string maReport)
        {
            // SetMaxResults(1) comes before UniqueResult. If several values match the cell, the
            // first row returned is used instead of raising a non-unique error. The query has no
            // ordering, so which row is first is up to the database. The result is null when the
            // cell has no value.
            return session.CreateQuery("select v from TBS_TCReportColValues v, TBS_TCReportChiTieus c, TBS_TCReportCols k where v.IDChiTieu = c.IDChiTieu and v.IDCol = k.IDCol"
                + " and c.IDChiTieu = :ct and k.IDCol = :col and c.MaReport = :ma and k.MaReport = :ma")
                .SetParameter("ct", idChiTieu).SetParameter("col", idCol).SetParameter("ma", maReport).SetMaxResults(1).UniqueResult<TBS_TCReportColValues>();
        }

        public void DeLeTeTBS_TCReportColValue(TBS_TCReportColValues item)
        {
            HDelete(new[] { item });
        }

        public void SaveTBS_TCReportColValue(TBS_TCReportColValues item)
        {
            Write(() => Store(item));
        }

        public void DeleteTBS_TCReportDefinition(TBS_TCReportDefinitions item)
        {
            HDelete(new[] { item });
        }
    }
}
